/*
 * Builds a demo window that creates three channels in a ChannelDirectory, places five buttons on
 * them by Source and Destination, and adds a label listing every channel's value. Each channel
 * starts False and calls ShowValues when it changes. Only after all controls are added does the
 * constructor route each button's ObjectSearch to the directory's Find and call Connect, so every
 * channel name a button holds can already be found. Buttons on one channel (push button and check
 * box on Pump, radio button and picture button on Light) therefore follow each other's writes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CyveDex.Controls;
using CyveDex.Stubs;
using Button = CyveDex.Controls.Button;

namespace CyveDex.Example
{
	/// <summary>
	/// Does the host program's part: owns the channels, answers the controls' ObjectSearch and
	/// connects them. Buttons that share a channel follow each other, and the label shows the values.
	/// </summary>
	public class MainForm : Form
	{
		private readonly ChannelDirectory channels = new ChannelDirectory();
		/// <summary>
		/// Gives both the channels to create and the order of the label text.
		/// </summary>
		private readonly string[] names = {"Pump", "Light", "Horn"};
		private readonly Label values = new Label();

		public MainForm()
		{
			Text = "CyveDex Controls";
			ClientSize = new Size(370, 220);
			foreach (string name in names)
			{
				Channel channel = channels.Add(name);
				channel.Description = name;
				channel.ToolTip = "The " + name + " channel";
				channel.Value = CyveDex.Values.Values.False;
				// Subscribing after the first value is set matters: ShowValues casts Find's result
				// for every name, and a name not yet added gives null, so an earlier call would
				// throw.
				channel.ValueChanged += delegate { ShowValues(); };
			}

			AddButton("pushButton", new Button(), "Pump", 10, 10);
			Button checkBox = AddButton("checkBox", new Button(), "Pump", 190, 10);
			checkBox.Style = ButtonStyles.CheckBox;
			Button radioButton = AddButton("radioButton", new Button(), "Light", 10, 60);
			radioButton.Style = ButtonStyles.RadioButton;
			Button autoReturn = AddButton("autoReturn", new Button(), "Horn", 10, 110);
			autoReturn.Type = ButtonReturnTypes.AutoReturn;
			// The cast holds because AddButton returns the very object passed in.
			PictureButton pictureButton = (PictureButton)AddButton("pictureButton", new PictureButton(), "Light", 190, 60);
			pictureButton.Size = new Size(170, 90);
			pictureButton.Picture.Image = Lamp(Color.Gray);
			pictureButton.DownPicture.Image = Lamp(Color.Red);
			// The down picture's lamp is drawn red and shown yellow.
			pictureButton.DownPicture.VariableColors = new VariableColorCollection(new ReplaceableColor[] { new ReplaceableColor(Color.Red, Color.Yellow) });
			pictureButton.DisabledPicture.Image = Lamp(Color.LightGray);
			pictureButton.PictureEnabled = true;
			pictureButton.DownPictureEnabled = true;
			pictureButton.DisabledPictureEnabled = true;

			values.Name = "values";
			values.SetBounds(10, 170, 350, 40);
			Controls.Add(values);
			// Starts the label at "Pump = 0   Light = 0   Horn = 0   ".
			ShowValues();

			foreach (System.Windows.Forms.Control control in Controls)
			{
				// The values label is not a Button, so it is skipped here.
				Button button = control as Button;
				if (button != null)
				{
					button.ObjectSearch += new ObjectSearchEventHandler(channels.Find);
					button.Connect();
				}
			}
		}

		/// <summary>
		/// Gives every button the same 170 by 40 bounds and one channel as both source and
		/// destination; callers resize afterwards where needed.
		/// </summary>
		private Button AddButton(string name, Button button, string channel, int x, int y)
		{
			button.Name = name;
			button.SetBounds(x, y, 170, 40);
			button.Source = channel;
			button.Destination = channel;
			Controls.Add(button);
			return button;
		}

		private static Bitmap Lamp(Color color)
		{
			// A white 32 by 32 square with a 24-pixel circle inset by 4 on each side.
			Bitmap lamp = new Bitmap(32, 32);
			using (Graphics g = Graphics.FromImage(lamp))
			using (SolidBrush brush = new SolidBrush(color))
			{
				g.Clear(Color.White);
				g.FillEllipse(brush, 4, 4, 24, 24);
			}
			return lamp;
		}

		private void ShowValues()
		{
			string text = "";
			foreach (string name in names)
			{
				// After a click on Pump this gives "Pump = 1   Light = 0   Horn = 0   ".
				text += name + " = " + ((Channel)channels.Find(name)).Value + "   ";
			}
			values.Text = text;
		}

		[STAThread]
		public static void Main()
		{
			Application.Run(new MainForm());
		}
	}
}
