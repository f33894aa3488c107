/*
 * Tests Button against channels held in a ChannelDirectory. Bind sets a button's press type and
 * channel names, routes its ObjectSearch to the directory and records each value its ValueChanged
 * reports in raised, then calls Connect. Channels must be added before Bind so that Connect can
 * find them. One test lets a source channel drive state, caption and tool tip until Disconnect.
 * The other presses Normal, Sticky and AutoReturn buttons on a shown form and checks the shared
 * destination channel and the order of raised values.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using CyveDex.Stubs;
using Xunit;

namespace CyveDex.Controls.Tests
{
	public class ButtonTests
	{
		private readonly ChannelDirectory host = new ChannelDirectory();
		/// <summary>
		/// Shared by every button bound in a test, so it holds their values in the order they were
		/// raised.
		/// </summary>
		private readonly List<double> raised = new List<double>();

		private Button Bind(ButtonReturnTypes type, string source, string destination)
		{
			Button button = new Button();
			button.Type = type;
			button.Source = source;
			button.Destination = destination;
			button.ObjectSearch += host.Find;
			button.ValueChanged += delegate(object sender, CyveDex.Values.Value value) { raised.Add(value.ToDouble()); };
			button.Connect();
			return button;
		}

		[Fact]
		public void Source_channel_drives_state_and_text_until_disconnected()
		{
			Channel source = host.Add("Pump");
			source.Description = "Pump";
			source.ToolTip = "Runs the pump";
			// The empty destination means this button writes nowhere.
			Button button = Bind(ButtonReturnTypes.Normal, "Pump", "");
			// The channel has no value yet, so the state is Invalid.
			Assert.Equal(ButtonStates.Invalid, button.State);
			Assert.Equal("Pump", button.Text);
			Assert.Equal("Runs the pump", button.ToolTipText);

			source.Value = Values.Values.True;
			Assert.Equal(ButtonStates.Pressed, button.State);
			Assert.Same(Values.Values.True, button.Value);
			// Changing the description after Connect still reaches the caption.
			source.Description = "Main pump";
			Assert.Equal("Main pump", button.Text);
			source.Value = Values.Values.False;
			Assert.Equal(ButtonStates.Unpressed, button.State);

			button.Disconnect();
			// After Disconnect a channel change no longer reaches the button.
			source.Value = Values.Values.True;
			Assert.Equal(ButtonStates.Unpressed, button.State);
		}

		[Fact]
		public void Each_press_type_writes_its_destination_and_raises_ValueChanged()
		{
			Channel destination = host.Add("Out");
			Button normal = Bind(ButtonReturnTypes.Normal, "", "Out");
			Button sticky = Bind(ButtonReturnTypes.Sticky, "", "Out");
			Button autoReturn = Bind(ButtonReturnTypes.AutoReturn, "", "Out");
			Form form = Ui.Show(normal, sticky, autoReturn);

			// Normal toggles on release inside, and goes back when released outside.
			Ui.Click(normal, 5, 5);
			Assert.Equal(ButtonStates.Pressed, normal.State);
			Assert.Equal(1, destination.Value.ToDouble());
			// Pressing a pressed Normal button shows it unpressed while held, and releasing at x
			// 500, outside it, puts it back.
			Ui.Mouse(normal, "OnMouseDown", 5, 5);
			Assert.Equal(ButtonStates.Unpressed, normal.State);
			Ui.Mouse(normal, "OnMouseUp", 500, 5);
			Assert.Equal(ButtonStates.Pressed, normal.State);
			normal.SetButtonState(false);
			Assert.Equal(ButtonStates.Unpressed, normal.State);
			// The press and outside release raised nothing, so only the click's 1 and
			// SetButtonState's 0 are recorded.
			Assert.Equal(new double[] { 1, 0 }, raised);

			// Sticky latches: a second press does not release it.
			Ui.Click(sticky, 5, 5);
			Ui.Click(sticky, 5, 5);
			Assert.Equal(ButtonStates.Pressed, sticky.State);
			Assert.Equal(1, destination.Value.ToDouble());
			// Releasing the sticky button writes 0, which raised records.
			sticky.SetButtonState(false);

			// AutoReturn is pressed only while held.
			Ui.Mouse(autoReturn, "OnMouseDown", 5, 5);
			Assert.Equal(ButtonStates.Pressed, autoReturn.State);
			Assert.Equal(1, destination.Value.ToDouble());
			Ui.Mouse(autoReturn, "OnMouseUp", 5, 5);
			Assert.Equal(ButtonStates.Unpressed, autoReturn.State);
			// Two values from each of the three buttons: 1 then 0 each time.
			Assert.Equal(new double[] { 1, 0, 1, 0, 1, 0 }, raised);

			// With input disabled a press changes nothing.
			autoReturn.InputEnabled = false;
			Ui.Click(autoReturn, 5, 5);
			Assert.Equal(6, raised.Count);
			form.Dispose();
		}
	}
}
