using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// Windows Forms under mono wants one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CyveDex.Controls.Tests
{
	/// <summary>
	/// Puts controls on a shown form, presses the mouse on them and paints them to bitmaps.
	/// </summary>
	static class Ui
	{
		public static Form Show(params System.Windows.Forms.Control[] controls)
		{
			Form form = new Form();
			form.Controls.AddRange(controls);
			form.Show();
			Application.DoEvents();
			return form;
		}

		public static void Mouse(System.Windows.Forms.Control control, string handler, int x, int y)
		{
			typeof(System.Windows.Forms.Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
		}

		public static void Click(System.Windows.Forms.Control control, int x, int y)
		{
			Mouse(control, "OnMouseDown", x, y);
			Mouse(control, "OnMouseUp", x, y);
		}

		public static Bitmap Paint(System.Windows.Forms.Control control)
		{
			Bitmap bitmap = new Bitmap(control.Width, control.Height);
			control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, control.Size));
			return bitmap;
		}

		public static bool Near(Color a, Color b, int tolerance)
		{
			return System.Math.Abs(a.R - b.R) <= tolerance && System.Math.Abs(a.G - b.G) <= tolerance && System.Math.Abs(a.B - b.B) <= tolerance;
		}

		/// <summary>
		/// The bounds of the pixels near a colour inside an area, empty when there are none.
		/// </summary>
		public static Rectangle Find(Bitmap bitmap, Rectangle area, Color color, int tolerance)
		{
			int left = int.MaxValue, top = int.MaxValue, right = -1, bottom = -1;
			for (int x = area.Left; x < area.Right; x++)
				for (int y = area.Top; y < area.Bottom; y++)
					if (Near(bitmap.GetPixel(x, y), color, tolerance))
					{
						left = System.Math.Min(left, x); top = System.Math.Min(top, y);
						right = System.Math.Max(right, x); bottom = System.Math.Max(bottom, y);
					}
			return right < 0 ? Rectangle.Empty : Rectangle.FromLTRB(left, top, right + 1, bottom + 1);
		}
	}
}
