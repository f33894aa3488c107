/*
 * Builds and shows MainForm, then clicks the push button and checks that its write to Pump reaches
 * the label and the check box. It then presses the picture button, down on its inner Picture and
 * up on the button itself, and checks that Light reaches the label, the radio button and the down
 * picture.
 */
using CyveDex.Example;
using Xunit;

namespace CyveDex.Controls.Tests
{
	public class ExampleTests
	{
		[Fact]
		public void A_click_writes_the_destination_channel_and_the_buttons_with_that_source_follow()
		{
			MainForm form = new MainForm();
			form.Show();
			Button pushButton = (Button)form.Controls["pushButton"];
			Button checkBox = (Button)form.Controls["checkBox"];
			PictureButton pictureButton = (PictureButton)form.Controls["pictureButton"];
			Assert.Equal("Pump", pushButton.Text);

			Ui.Click(pushButton, 5, 5);
			Assert.Equal("Pump = 1   Light = 0   Horn = 0   ", form.Controls["values"].Text);
			Assert.Equal(ButtonStates.Pressed, checkBox.State);

			Ui.Mouse(pictureButton.Picture, "OnMouseDown", 5, 5);
			Ui.Mouse(pictureButton, "OnMouseUp", 5, 5);
			Assert.Equal("Pump = 1   Light = 1   Horn = 0   ", form.Controls["values"].Text);
			Assert.Equal(ButtonStates.Pressed, ((Button)form.Controls["radioButton"]).State);
			Assert.True(pictureButton.DownPicture.Visible);
			form.Dispose();
		}
	}
}
