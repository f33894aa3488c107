/*
 * Checks that a PictureButton shows only the picture for its current state, and that a press on a
 * picture reaches the button. It also checks that the text is drawn when a state has no picture,
 * and that the pictures refit on paint after size or border changes. A second test checks that a
 * Picture draws with its replaceable colours swapped. Controls are driven and painted through the
 * Ui helpers.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace CyveDex.Controls.Tests
{
	public class PictureButtonTests
	{
		private static Bitmap Solid(Color color)
		{
			Bitmap bitmap = new Bitmap(8, 8);
			using (Graphics g = Graphics.FromImage(bitmap)) g.Clear(color);
			return bitmap;
		}

		private static Picture Shown(PictureButton button)
		{
			Picture shown = null;
			foreach (Picture picture in new Picture[] { button.Picture, button.DownPicture, button.DisabledPicture })
				if (picture.Visible) { Assert.Null(shown); shown = picture; }
			return shown;
		}

		[Fact]
		public void Shows_the_picture_of_its_state_passes_picture_clicks_on_and_refits_the_pictures()
		{
			PictureButton button = new PictureButton();
			button.Text = "Hello";
			button.Picture.Image = Solid(Color.Green);
			button.DownPicture.Image = Solid(Color.Red);
			button.DisabledPicture.Image = Solid(Color.Gray);
			button.PictureEnabled = true;
			button.DownPictureEnabled = true;
			button.DisabledPictureEnabled = true;
			Form form = Ui.Show(button);
			Assert.Same(button.Picture, Shown(button));

			// The press goes to the picture and the release to the button, so Pressed shows the
			// picture's click reached the button.
			Ui.Mouse(button.Picture, "OnMouseDown", 5, 5);
			Ui.Mouse(button, "OnMouseUp", 5, 5);
			Assert.Equal(ButtonStates.Pressed, button.State);
			Assert.Same(button.DownPicture, Shown(button));
			button.InputEnabled = false;
			Assert.Same(button.DisabledPicture, Shown(button));
			button.InputEnabled = true;

			// Pressed with no down picture: the text shows instead.
			button.DownPictureEnabled = false;
			Assert.Null(Shown(button));
			// Tolerance 12 allows for anti-aliased text edges.
			Assert.False(Ui.Find(Ui.Paint(button), button.ClientRectangle, button.ForeColor, 12).IsEmpty);
			button.SetButtonState(false);

			Ui.Paint(button);
			Assert.Equal(new Rectangle(0, 0, 100, 40), button.Picture.Bounds);
			button.Size = new Size(120, 60);
			Ui.Paint(button);
			// The hidden down picture is also resized, so every picture refits, not just the shown
			// one.
			Assert.Equal(new Rectangle(0, 0, 120, 60), button.DownPicture.Bounds);
			button.BorderStyle = ControlBase.BorderStyles.SunkenInner;
			Ui.Paint(button);
			// At 120x60 this border leaves an inset of 12 on each side: 120-24=96 and 60-24=36.
			Assert.Equal(new Rectangle(12, 12, 96, 36), button.Picture.Bounds);
			button.BorderWidth = 4;
			Ui.Paint(button);
			// 120-8=112 and 60-8=52.
			Assert.Equal(new Rectangle(4, 4, 112, 52), button.DisabledPicture.Bounds);
			form.Dispose();
		}

		[Fact]
		public void Picture_draws_its_replaceable_colours_replaced()
		{
			Picture picture = new Picture();
			picture.Size = new Size(20, 20);
			picture.Image = Solid(Color.Red);
			// ToArgb is compared because Color equality also compares names.
			Assert.Equal(Color.Red.ToArgb(), Ui.Paint(picture).GetPixel(10, 10).ToArgb());
			picture.VariableColors = new VariableColorCollection(new ReplaceableColor[] { new ReplaceableColor(Color.Red, Color.Yellow) });
			Assert.Equal(Color.Yellow.ToArgb(), Ui.Paint(picture).GetPixel(10, 10).ToArgb());
		}
	}
}
