/*
 * Paints buttons to bitmaps with Ui.Paint and checks the colours found in chosen areas. The first
 * test runs every ButtonStyles and TextOrientations value, pressed and unpressed, enabled and
 * disabled, on a 160 by 60 button. The second checks the ellipse border and edge of a 100 by 60
 * button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace CyveDex.Controls.Tests
{
	public class PaintTests
	{
		[Fact]
		public void Button_paints_edge_text_box_and_demo_marker_in_every_style_state_and_orientation()
		{
			foreach (ButtonStyles style in Enum.GetValues(typeof(ButtonStyles)))
				foreach (TextOrientations orientation in Enum.GetValues(typeof(TextOrientations)))
					foreach (bool pressed in new bool[] { false, true })
						foreach (bool enabled in new bool[] { true, false })
						{
							Button button = new Button();
							button.Size = new Size(160, 60);
							button.Style = style;
							button.Orientation = orientation;
							button.Text = "Hello";
							button.InputEnabled = enabled;
							button.SetButtonState(pressed);
							Bitmap bitmap = Ui.Paint(button);
							string where = style + " " + orientation + " pressed " + pressed + " enabled " + enabled;
							Color back = button.BackColor, fore = button.ForeColor;

							// A plain button's text lies inside a 4-pixel margin.
							Rectangle textArea = new Rectangle(4, 4, 152, 52);
							if (style != ButtonStyles.Button)
							{
								// Other styles draw a 60-pixel box at the left, with the text to
								// its right from x 62.
								textArea = new Rectangle(62, 2, 96, 56);
								Rectangle box = new Rectangle(0, 0, 60, 60);
								Assert.False(Ui.Find(bitmap, box, SystemColors.Window, 2).IsEmpty, where + ": no box");
								// The black mark in the box is expected exactly when the button is
								// pressed.
								Assert.True(pressed == !Ui.Find(bitmap, box, Color.Black, 40).IsEmpty, where + ": box mark");
							}
							else
							{
								// Pressed sinks with its text, unpressed stands raised.
								Color edge = pressed ? ControlPaint.Dark(back) : ControlPaint.Light(back);
								// Pixel (0, 30) is on the left edge at mid-height.
								Assert.True(Ui.Near(edge, bitmap.GetPixel(0, 30), 2), where + ": edge " + bitmap.GetPixel(0, 30));
							}

							// Disabled text is two parts back colour to one part fore colour; a
							// back of (240, 240, 240) with black fore gives (160, 160, 160).
							Color textColor = enabled ? fore : Color.FromArgb((2 * back.R + fore.R) / 3, (2 * back.G + fore.G) / 3, (2 * back.B + fore.B) / 3);
							Rectangle text = Ui.Find(bitmap, textArea, textColor, 12);
							Assert.False(text.IsEmpty, where + ": no text");
							bool upright = orientation == TextOrientations.Normal || orientation == TextOrientations.Inverted;
							// Upright text is wider than tall, and the rotated orientations are
							// taller than wide.
							Assert.True(upright == text.Width > text.Height, where + ": text " + text);

							Assert.False(Ui.Find(bitmap, button.ClientRectangle, Color.DarkOrchid, 10).IsEmpty, where + ": no demo marker");
						}
		}

		[Fact]
		public void Ellipse_button_paints_its_shaped_edge_inside_its_border()
		{
			Button button = new Button();
			button.Size = new Size(100, 60);
			button.Text = "";
			button.Shape = Shapes.Ellipse;
			button.BorderStyle = ControlBase.BorderStyles.RaisedThin;
			// A width of 4 is at least 1, so it counts as pixels, and the display area shrinks by
			// 4 on each side from (0, 0, 100, 60).
			button.BorderWidth = 4;
			Bitmap bitmap = Ui.Paint(button);
			Color back = button.BackColor;

			// The control's raised border and, inside it, the button's edge, raised while unpressed, are ellipses.
			Assert.Equal(new Rectangle(4, 4, 92, 52), button.DisplayRectangle);
			// The corner lies outside the ellipse and keeps the back colour.
			Assert.True(Ui.Near(back, bitmap.GetPixel(1, 1), 2));
			// The raised border is light on its left arc at x 1 and dark on its right arc at x 98;
			// the button's raised edge just inside it shows the same shades at x 5 and x 94.
			Assert.True(Ui.Near(ControlPaint.Light(back), bitmap.GetPixel(1, 30), 2));
			Assert.True(Ui.Near(ControlPaint.Light(back), bitmap.GetPixel(5, 30), 2));
			Assert.True(Ui.Near(ControlPaint.Dark(back), bitmap.GetPixel(94, 30), 2));
			Assert.True(Ui.Near(ControlPaint.Dark(back), bitmap.GetPixel(98, 30), 2));
		}
	}
}
