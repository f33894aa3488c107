using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CyveDex.Controls
{
	/// <summary>
	/// The outlines a control can have.
	/// </summary>
	public enum Shapes {Square, Ellipse}

	/// <summary>
	/// The CyveDex control: a back brush in step with BackColor, a border around the display area,
	/// the 3D edges of squares and shapes, and the demo marker.
	/// </summary>
	public class Control : ControlBase
	{
		protected Brush backBrush;
		protected BorderStyles borderStyle;
		protected Shapes shape;
		private double borderWidth = 0.1;
		private Rectangle displayRectangle;

		public Control()
		{
			backBrush = new SolidBrush(BackColor);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				backBrush.Dispose();
			}
			base.Dispose(disposing);
		}

		protected override void OnBackColorChanged(EventArgs e)
		{
			if (backBrush != null) backBrush.Dispose();
			backBrush = new SolidBrush(BackColor);
			AddToQueue(true);
			base.OnBackColorChanged(e);
		}

		[Category("Control"), DefaultValue(BorderStyles.None),
			Description("Gets or Sets the style of the Control's Border")]
		public virtual BorderStyles BorderStyle
		{
			get { return borderStyle; }
			set
			{
				if (borderStyle != value)
				{
					borderStyle = value;
					AddToQueue(true);
					OnPropertyChanged("BorderStyle");
				}
			}
		}

		[Category("Control"), DefaultValue(0.1),
			Description("Gets or Sets the width of the Control's Border: 0 - 0.5 as proportion of width of control, or >= 1 as a number of pixels")]
		public virtual double BorderWidth
		{
			get { return borderWidth; }
			set
			{
				if (borderWidth != value)
				{
					borderWidth = value;
					AddToQueue(true);
					OnPropertyChanged("BorderWidth");
				}
			}
		}

		[Category("Control"), DefaultValue(Shapes.Square),
			Description("Gets or Sets the outline of the Control")]
		public Shapes Shape
		{
			get { return shape; }
			set
			{
				if (shape != value)
				{
					shape = value;
					AddToQueue(true);
					OnPropertyChanged("Shape");
				}
			}
		}

		/// <summary>
		/// The border's width in pixels: none without a border style.
		/// </summary>
		private int BorderPixels
		{
			get
			{
				if (borderStyle == BorderStyles.None) return 0;
				return borderWidth < 1 ? (int)(borderWidth * Width) : (int)borderWidth;
			}
		}

		/// <summary>
		/// The area inside the border, as last worked out by CalculateDisplayRectangle.
		/// </summary>
		public override Rectangle DisplayRectangle
		{
			get { return displayRectangle; }
		}

		protected void CalculateDisplayRectangle()
		{
			displayRectangle = ClientRectangle;
			displayRectangle.Inflate(-BorderPixels, -BorderPixels);
		}

		/// <summary>
		/// Draws the control's own border around the display area.
		/// </summary>
		protected void DrawBorder(Graphics g)
		{
			DrawShapedBorder(g, ClientRectangle, borderStyle, BackColor, shape, BorderPixels);
		}

		/// <summary>
		/// Keeps what is drawn next inside the shape of the display area.
		/// </summary>
		protected void SetDisplayRegion(Graphics g)
		{
			using (GraphicsPath path = CalculateShapePath(displayRectangle, shape))
			{
				g.SetClip(path, CombineMode.Intersect);
			}
		}

		protected GraphicsPath CalculateShapePath(Rectangle r, Shapes shape)
		{
			GraphicsPath path = new GraphicsPath();
			if (shape == Shapes.Ellipse) path.AddEllipse(r);
			else path.AddRectangle(r);
			return path;
		}

		/// <summary>
		/// Shades of the back colour: dark at the top-left of a sunken edge, light at the top-left of a raised one.
		/// </summary>
		private static void EdgeColors(BorderStyles style, Color back, out Color topLeft, out Color bottomRight)
		{
			bool inner = style == BorderStyles.SunkenInner;
			Color dark = inner ? ControlPaint.DarkDark(back) : ControlPaint.Dark(back);
			Color light = inner ? ControlPaint.LightLight(back) : ControlPaint.Light(back);
			topLeft = style == BorderStyles.RaisedThin ? light : dark;
			bottomRight = style == BorderStyles.RaisedThin ? dark : light;
		}

		/// <summary>
		/// Draws a 3D edge of the given width just inside the rectangle.
		/// </summary>
		public static void DrawSquareBorder(Graphics g, Rectangle r, BorderStyles style, Color back, int width)
		{
			DrawShapedBorder(g, r, style, back, Shapes.Square, width);
		}

		/// <summary>
		/// Draws a 3D edge of the given width just inside the shape that fills the rectangle.
		/// </summary>
		public static void DrawShapedBorder(Graphics g, Rectangle r, BorderStyles style, Color back, Shapes shape, int width)
		{
			if (style == BorderStyles.None) return;
			Color topLeft, bottomRight;
			EdgeColors(style, back, out topLeft, out bottomRight);
			if (shape == Shapes.Square)
			{
				Point innerTopRight = new Point(r.Right - width, r.Top + width);
				Point innerBottomLeft = new Point(r.Left + width, r.Bottom - width);
				using (SolidBrush b = new SolidBrush(topLeft))
					g.FillPolygon(b, new Point[] {new Point(r.Left, r.Bottom), r.Location, new Point(r.Right, r.Top),
						innerTopRight, new Point(r.Left + width, r.Top + width), innerBottomLeft});
				using (SolidBrush b = new SolidBrush(bottomRight))
					g.FillPolygon(b, new Point[] {new Point(r.Right, r.Top), new Point(r.Right, r.Bottom), new Point(r.Left, r.Bottom),
						innerBottomLeft, new Point(r.Right - width, r.Bottom - width), innerTopRight});
				return;
			}
			// The pen runs along the middle of the edge, so the ellipse lies half a width inside.
			RectangleF e = new RectangleF(r.X + width / 2f, r.Y + width / 2f, r.Width - width, r.Height - width);
			using (Pen pen = new Pen(topLeft, width)) g.DrawArc(pen, e, 135, 180);
			using (Pen pen = new Pen(bottomRight, width)) g.DrawArc(pen, e, 315, 180);
		}

		/// <summary>
		/// Writes the demo marker across the rectangle.
		/// </summary>
		protected void DrawDemoTextColor(Graphics g, Rectangle r, Color c)
		{
			using (StringFormat sf = new StringFormat())
			using (Font font = new Font(Font.FontFamily, Math.Max(1, r.Height / 2f), FontStyle.Bold, GraphicsUnit.Pixel))
			using (SolidBrush b = new SolidBrush(c))
			{
				sf.Alignment = StringAlignment.Center;
				sf.LineAlignment = StringAlignment.Center;
				g.DrawString("DEMO", font, b, r, sf);
			}
		}
	}
}
