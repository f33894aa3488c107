using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;

namespace CyveDex.Controls
{
	/// <summary>
	/// Picture shows an image across its display area, with each of its VariableColors drawn in the
	/// colour that replaces it.
	/// </summary>
	public class Picture : Control
	{
		private Image image;
		private VariableColorCollection variableColors = new VariableColorCollection(new ReplaceableColor[] {});

		[Category("Picture"), DefaultValue(null), Description("Gets or sets the image shown")]
		public Image Image
		{
			get { return image; }
			set
			{
				if (image != value)
				{
					image = value;
					AddToQueue(true);
					OnPropertyChanged("Image");
				}
			}
		}

		[Category("Picture"), Description("Gets or sets the colours of the image drawn in other colours")]
		public VariableColorCollection VariableColors
		{
			get { return variableColors; }
			set
			{
				variableColors = value;
				AddToQueue(true);
				OnPropertyChanged("VariableColors");
			}
		}

		protected override void Repaint(bool FullRedraw, Graphics g)
		{
			CalculateDisplayRectangle();
			g.FillRectangle(backBrush, ClientRectangle);
			DrawBorder(g);
			if (image == null) return;

			ColorMap[] map = new ColorMap[variableColors.Count];
			for (int loop = 0; loop < map.Length; loop++)
			{
				map[loop] = new ColorMap();
				map[loop].OldColor = variableColors[loop].Color;
				map[loop].NewColor = variableColors[loop].Replacement;
			}
			using (ImageAttributes attributes = new ImageAttributes())
			{
				// An empty remap table is refused, so one is set only when there are colours to replace.
				if (map.Length > 0) attributes.SetRemapTable(map);
				g.DrawImage(image, DisplayRectangle, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
			}
		}
	}

	/// <summary>
	/// A colour of an image and the colour drawn in its place.
	/// </summary>
	public class ReplaceableColor
	{
		private Color color;
		private Color replacement;

		public ReplaceableColor(Color color, Color replacement)
		{
			this.color = color;
			this.replacement = replacement;
		}

		public Color Color
		{
			get { return color; }
		}

		public Color Replacement
		{
			get { return replacement; }
		}
	}

	/// <summary>
	/// The replaceable colours of a Picture.
	/// </summary>
	public class VariableColorCollection : ReadOnlyCollection<ReplaceableColor>
	{
		public VariableColorCollection(ReplaceableColor[] colors) : base(colors)
		{
		}
	}
}
