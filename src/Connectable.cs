using System.ComponentModel;
using CyveDex.Values;

namespace CyveDex
{
	/// <summary>
	/// Raised by a button or a channel when its value changes.
	/// </summary>
	public delegate void ValueChangedEventHandler(object sender, Value newValue);

	/// <summary>
	/// Finds an object of the host system by its name.
	/// </summary>
	public delegate object ObjectSearchEventHandler(string ObjectName);

	/// <summary>
	/// An object that finds its partners by name through ObjectSearch and is joined to them by Connect.
	/// </summary>
	public interface IConnectable
	{
		event PropertyChangedEventHandler PropertyChanged;
		event ObjectSearchEventHandler ObjectSearch;
		object FindObject(string ObjectName);
		void Connect();
		void Disconnect();
	}
}

namespace CyveDex.Values
{
	/// <summary>
	/// A value carried by channels and buttons; two values are equal when their numbers are.
	/// </summary>
	public class Value
	{
		private readonly double number;

		public Value(double number)
		{
			this.number = number;
		}

		public double ToDouble()
		{
			return number;
		}

		public override bool Equals(object obj)
		{
			Value other = obj as Value;
			return other != null && other.number == number;
		}

		public override int GetHashCode()
		{
			return number.GetHashCode();
		}

		public override string ToString()
		{
			return number.ToString();
		}
	}

	/// <summary>
	/// The digital values.
	/// </summary>
	public static class Values
	{
		public static readonly Value True = new Value(1);
		public static readonly Value False = new Value(0);
	}
}

namespace CyveDex.Channels
{
	/// <summary>
	/// A data channel of the host system that a button reads from or writes to.
	/// </summary>
	public interface IChannel : IConnectable
	{
		Value Value {get; set;}
		event ValueChangedEventHandler ValueChanged;
	}

	/// <summary>
	/// A channel that also describes itself, for a button to show.
	/// </summary>
	public interface IInfoChannel : IChannel
	{
		string ToolTip {get;}
		string Description {get;}
	}
}
