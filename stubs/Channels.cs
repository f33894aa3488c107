// Stand-in for the host program's channel system. A real host hands the controls its data channels
// and answers their ObjectSearch by name; this small working replacement does that for the example
// and the tests. It is not part of the library.
using System.Collections.Generic;
using System.ComponentModel;
using CyveDex.Channels;
using CyveDex.Values;

namespace CyveDex.Stubs
{
	/// <summary>
	/// A named data channel: it raises ValueChanged only when its value changes, and PropertyChanged
	/// when its Description or ToolTip does.
	/// </summary>
	public class Channel : IInfoChannel
	{
		private readonly string name;
		private Value value;
		private string description;
		private string toolTip;

		public Channel(string name)
		{
			this.name = name;
		}

		public string Name
		{
			get { return name; }
		}

		public Value Value
		{
			get { return value; }
			set
			{
				if (Equals(this.value, value)) return;
				this.value = value;
				if (ValueChanged != null) ValueChanged(this, value);
			}
		}

		public string Description
		{
			get { return description; }
			set { description = value; OnPropertyChanged("Description"); }
		}

		public string ToolTip
		{
			get { return toolTip; }
			set { toolTip = value; OnPropertyChanged("ToolTip"); }
		}

		public event ValueChangedEventHandler ValueChanged;
		public event PropertyChangedEventHandler PropertyChanged;
		public event ObjectSearchEventHandler ObjectSearch;

		private void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		public object FindObject(string ObjectName)
		{
			return ObjectSearch == null ? null : ObjectSearch(ObjectName);
		}

		/// <summary>
		/// A stand-in channel is joined to nothing.
		/// </summary>
		public void Connect()
		{
		}

		public void Disconnect()
		{
		}
	}

	/// <summary>
	/// The host's channels by name. Find answers an ObjectSearch.
	/// </summary>
	public class ChannelDirectory
	{
		private readonly Dictionary<string, Channel> channels = new Dictionary<string, Channel>();

		public Channel Add(string name)
		{
			Channel channel = new Channel(name);
			channels[name] = channel;
			return channel;
		}

		public object Find(string ObjectName)
		{
			Channel channel;
			channels.TryGetValue(ObjectName, out channel);
			return channel;
		}
	}
}
