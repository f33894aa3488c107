/*
 * A toggle control that draws as a plain button, a check box or a radio button and keeps its
 * pressed state in step with a bound value. Every change arrives through the Value setter, whether
 * it comes from the source channel's ValueChanged event, from SetButtonState or from a mouse
 * release. That setter maps the value to a state, repaints through SetState and SetLook, and
 * passes new values to the destination channel and then to ValueChanged subscribers. Repaint lays
 * out the box and text rectangles in CalcBoxRect before DrawText and DrawBox use them. A nested
 * license provider decides at construction whether the control also paints a demo notice.
 */
using System;
using System.Runtime.CompilerServices;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using CyveDex.Channels;
using CyveDex.Values;
using Microsoft.Win32;
using CyveDex.Controls;

namespace CyveDex.Controls
{
	[LicenseProvider(typeof(Button.LicenseProvider))]
	[System.Drawing.ToolboxBitmapAttribute(typeof(Button))]
	[DefaultProperty("Value")]
	public class Button : Control, IButton
	{
		/// <summary>
		/// Filled by LicenseManager.IsValid in the constructor and released in Dispose.
		/// </summary>
		private System.ComponentModel.License license = null;
		private IChannel sourceChannel;
		private IChannel destinationChannel;
		private string source;
		private string destination;
		private ButtonStyles style;
		private bool boxOnLeft;
		private string text;
		private TextOrientations orientation;
		private object value;
		private ButtonReturnTypes type;
		private bool useSourceFormat, inputEnabled;
		/// <summary>
		/// Built once in the constructor so that the SourceChannel setter attaches and detaches the
		/// same delegate instances.
		/// </summary>
		private ValueChangedEventHandler srcHdlr;
		private PropertyChangedEventHandler propertyHdlr;
		private Container components = null;
  		protected Rectangle boundsRect;
  		private Rectangle textRect;
  		private bool demoMode;
  		private Rectangle boxRect;
  		/// <summary>
  		/// Holds the last Value object that was accepted. The Value setter compares against it to
  		/// suppress duplicates, and DestinationChannel pushes it on attach.
  		/// </summary>
  		private Value currentValue;
  		/// <summary>
  		/// oldState and newState record, for the Normal return type, the state before a press and
  		/// the toggled state it would become. Mouse move and mouse up use them to preview, restore
  		/// or commit.
  		/// </summary>
  		private ButtonStates state, oldState, newState;
  		/// <summary>
  		/// The border style used by BasicRepainting. SetLook recomputes it from style and state.
  		/// </summary>
  		private BorderStyles appearance;

		public Button()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// If IsValid fails, the short-circuit skips reading LicenseKey. Only a license whose
			// key is "Run" (see the nested provider) turns demo mode off.
			demoMode = !LicenseManager.IsValid(typeof(Button), this, out license) || license.LicenseKey != "Run";
			srcHdlr = new ValueChangedEventHandler(OnValueChanged);
			propertyHdlr = new PropertyChangedEventHandler(OnSourcePropertyChanged);
			borderStyle = BorderStyles.None;
			style = ButtonStyles.Button;
			boxOnLeft = true;
			text = "CyveDex Button";
			orientation = TextOrientations.Normal;
			value = 0;
			sourceChannel = null;
			destinationChannel = null;
			source = "";
			destination = "";
			type = ButtonReturnTypes.Normal;
			useSourceFormat = true;
			inputEnabled = true;
			boxRect = Rectangle.Empty;
            textRect = Rectangle.Empty;
            boundsRect = Rectangle.Empty;
            currentValue = Values.Values.False;
            state = ButtonStates.Unpressed;
			oldState = ButtonStates.Unpressed;
			newState = ButtonStates.Unpressed;
			appearance = BorderStyles.RaisedThin;
			// With the Button style and Unpressed state, SetLook computes RaisedThin again, so
			// this call leaves appearance unchanged.
			SetLook();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The license is released whether or not disposing is true.
			if (license != null)
			{
				license.Dispose();
				license = null;
			}
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Name = "Button";
			this.Size = new System.Drawing.Size(100, 40);
		}
		#endregion

		[Category("Button"),
			Description("Gets or sets the style of the Button"),
			DefaultValue(ButtonStyles.Button)]
		public ButtonStyles Style
		{
			get { return style; }
			set 
			{
				// A style change also sets resized and reruns SetLook, because only the Button
				// style gets a raised or sunken border.
				if (style != value)
				{
					style = value;
					resized = true;
					SetLook();
					AddToQueue(true);
					OnPropertyChanged("Style");
				}

			}
		}
		[Category("Button"),
			Description("Gets or sets whether the box in Radio button and Checkbox styles is on the left"),
			DefaultValue(true)]
		public bool BoxOnLeft
		{
			get { return boxOnLeft; }
			set
			{
				if (boxOnLeft != value)
				{
					boxOnLeft = value;
					AddToQueue(false);
					OnPropertyChanged("BoxOnLeft");
				}
			}
		}

		[Category("Button"),
			Description("Gets or sets the Text displayed by the button"),
			DefaultValue("CyveDex Button"),
			Browsable(true),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override string Text
		{
			get { return text; }
			set
			{
				if (text != value)
				{
					text = value; 
					AddToQueue(false);
					OnPropertyChanged("Text");
				}
			}
		}
		[Category("Button"),
			Description("Gets or sets the orientation of the Text"),
			DefaultValue(TextOrientations.Normal)]
		public TextOrientations Orientation
		{
			get { return orientation; }
			set 
			{
				if (orientation != value)
				{
					orientation = value; 
					AddToQueue(false);
					OnPropertyChanged("Orientation");
				}
			}
		}
		[Category("Button"),
			Description("Gets or sets the current value"),
			DefaultValue(0),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object Value
		{
			get { return value; }
			set
			{
				// The raw object is stored even when it is not a Value, so the getter returns
				// exactly what was assigned.
				this.value = value;
				Value newValue = value as Value;
				// Anything that is not a Value, such as a channel with no value yet, is Invalid and
				// is never passed on.
				if (newValue == null)
				{
					SetState(ButtonStates.Invalid);
					return;
				}
				// Any nonzero number counts as pressed. For example, 0.5 gives Pressed and 0 gives
				// Unpressed.
				SetState(newValue.ToDouble() != 0 ? ButtonStates.Pressed : ButtonStates.Unpressed);
				// The state is refreshed even for a repeated value, but the destination write and
				// the event happen only on a real change. Assigning True twice raises ValueChanged
				// once.
				if (!newValue.Equals(currentValue))
				{
					currentValue = newValue;
					if (destinationChannel != null) destinationChannel.Value = currentValue;
					OnValueChanged();
				}
			}
		}
		[Category("Button"),
			Description("Gets the state of the Button represented by the current Value")]
		public ButtonStates State
		{
			get
			{
				return state;
			}
		}
		#region "Source and Destination properties
		[Category("Button"),
			Description("Gets or sets the object that is the Source of the Button's value" )]
		public IChannel SourceChannel
		{
			get { return sourceChannel; }
			set	
			{ 
				if (sourceChannel != value) 
				{
					if (sourceChannel != null)
					{
						sourceChannel.ValueChanged -= srcHdlr;
                        sourceChannel.PropertyChanged -= propertyHdlr;
					}
					sourceChannel = value;
					if (sourceChannel != null)
					{
						sourceChannel.ValueChanged += srcHdlr; 
                        sourceChannel.PropertyChanged += propertyHdlr;
						// Pulls the channel's value at once so the display matches the channel as
						// soon as it is bound. SetFormat may then replace Text and ToolTipText.
						Value = sourceChannel.Value;
						SetFormat();
					}
					OnPropertyChanged("SourceChannel");
				}
			}
		}
		/// <summary>
		/// The designer persists the Source and Destination names rather than the channel objects,
		/// and Connect resolves the names again.
		/// </summary>
		private bool ShouldSerializeSourceChannel()	{return false;}
		
		[Category("Button"),
			Description("Gets or sets the object that is the Destination for the Button's value" )]
		public IChannel DestinationChannel
		{
			get	{ return destinationChannel; }
			set	
			{ 
				if (destinationChannel != value) 
				{
					destinationChannel = value;
					if (destinationChannel != null)
					{
						// A newly attached destination receives the current value at once, before
						// any further change.
						destinationChannel.Value = currentValue;
					}
					OnPropertyChanged("DestinationChannel");
				}
			}
		}
		private bool ShouldSerializeDestinationChannel() {return false;}

		[Category("Button"),
			Description("Gets or sets the name of the object to be the Button's Source" ),
			DefaultValue("")]
		public string Source
		{
			get	{ return source; }
			set	
			{ 
				if (source != value) 
				{
					source = value; 
					OnPropertyChanged("Source");
				}
				// The lookup runs even when the name is unchanged, so assigning the same name
				// re-resolves it. A result that is null or not an IChannel detaches the source.
				SourceChannel = OnObjectSearch(source) as IChannel;
			}
		}

		[Category("Button"),
			Description("Gets or sets the name of the object to be the Button's Destination" ),
			DefaultValue("")]
		public string Destination
		{
			get	{ return destination; }
			set	
			{ 
				if (destination != value) 
				{
					destination = value; 
					OnPropertyChanged("Destination");
				}
				// As with Source, a name that does not resolve to an IChannel leaves
				// DestinationChannel null.
				DestinationChannel = OnObjectSearch(destination) as IChannel;
			}
		}
		#endregion
		
		[Category("Button"),
			Description("Gets or sets the return type"),
			DefaultValue(ButtonReturnTypes.Normal)]
		public ButtonReturnTypes Type
		{
			get	{ return type; }
			set	
			{ 
				if (type != value) 
				{
					type = value;
					OnPropertyChanged("Type");
				}
			}
		}

		[Category("Button"),
			Description("Gets or sets whether the Button gets its ToolTip and Text from its Source channel"),
			DefaultValue(true)]
		public bool UseSourceFormat
		{
			get	{ return useSourceFormat; }
			set	
			{
				if (useSourceFormat != value) 
				{
					useSourceFormat = value; 
					// Turning the option off keeps the Text and ToolTipText already copied from
					// the source.
					if (useSourceFormat) { SetFormat(); }
					OnPropertyChanged("UseSourceFormat");
				}
			}
		}

		[Category("Button"), 
			Description("Gets or sets whether Input is Enabled"),
			DefaultValue(true)]
		public bool InputEnabled
		{
			get	{ return inputEnabled; }
			set	
			{
				if (inputEnabled != value) 
				{
					inputEnabled = value; 
					SetLook();
					AddToQueue(false);
					OnPropertyChanged("InputEnabled");
				}
			}
		}

  		protected override void Repaint(bool FullRedraw, Graphics g)
  		{
  			BasicRepainting(FullRedraw, g);
  			DrawText(g);
  			DrawBox(g);
  		}

		protected virtual void BasicRepainting(bool FullRedraw, Graphics g)
  		{
  			// Offset is +1 when pressed and -1 when unpressed. It stays 0 for Invalid or a
  			// non-Button style, and CalcBoxRect uses it to shift the text so a pressed button's
  			// label moves down and right.
  			int Offset = 0;
  			
  			if (style == ButtonStyles.Button)
  			{
	  			if (state == ButtonStates.Pressed)
  				{
  					Offset = 1;
  				}
  				else if (state == ButtonStates.Unpressed)
  				{
  					Offset = -1;
  				}
 			}

 			CalculateDisplayRectangle();
			g.FillRectangle(backBrush, this.ClientRectangle);
  			
			DrawBorder(g);
			SetDisplayRegion(g);
  			
			// A non-square shape is clipped to its path while its border is drawn, and the saved
			// clip is put back before the regions and path are disposed.
			if (shape == Shapes.Square)
				Control.DrawSquareBorder(g, this.DisplayRectangle, appearance, this.BackColor, 2);
			else
			{
                GraphicsPath path = CalculateShapePath(this.DisplayRectangle, shape);
                Region rgn = new Region(path);
                Region old = g.Clip;
                g.Clip = rgn;
                DrawShapedBorder(g, this.DisplayRectangle, appearance, this.BackColor, shape, 2);
                g.Clip = old;
                old.Dispose();
                rgn.Dispose();
                path.Dispose();
			}
			
			// Must run after the display rectangle is calculated, because DrawText and DrawBox
			// both read the rectangles it sets.
			CalcBoxRect(Offset);

			if (demoMode)
			{
				// The brightness threshold picks the lighter notice color on dark backgrounds and
				// the darker one on light backgrounds.
				if (this.BackColor.GetBrightness() < 0.6) 
					DrawDemoTextColor(g, this.DisplayRectangle, Color.Orchid);
				else
					DrawDemoTextColor(g, this.DisplayRectangle, Color.DarkOrchid);
			}
  		}

		/// <summary>
		/// The box is a square as tall as the display area, cut from one side. For a 100×20 area
		/// with the box on the left, boxRect is (0,0,20,20) and boundsRect is (20,0,80,20). With
		/// the box on the right, boundsRect is (0,0,80,20) and the box starts at X=80.
		/// </summary>
		private void CalcBoxRect(int Offset)
		{
			boundsRect = this.DisplayRectangle;
			if (style == ButtonStyles.Button)
			{
				boxRect = Rectangle.Empty;
			}
			else
			{
				boxRect = this.DisplayRectangle;
				boxRect.Width = boxRect.Height;
				boundsRect.Width -= boxRect.Width;
				if (boxOnLeft) boundsRect.X = boxRect.Right;
				else boxRect.X = boundsRect.Right;
			}
			textRect = boundsRect;
			textRect.Offset(Offset, Offset);
		}

		protected void DrawText(Graphics g)
		{
			if (text.Length > 0)
			{
				Color c;
				StringFormat sf = new StringFormat();
				SolidBrush sb;
				Rectangle rect;
				int r, gC, b;
				
				if (!inputEnabled)
				{
					// A disabled label is two thirds background and one third foreground. A white
					// background with black text gives 170 per channel.
					r = (2 * BackColor.R + ForeColor.R) / 3;
					gC = (2 * BackColor.G + ForeColor.G) / 3;
					b = (2 * BackColor.B + ForeColor.B) / 3;
					c = Color.FromArgb(r,gC,b);
				}
				else c = ForeColor;
				
				sb = new SolidBrush(c);
				sf.LineAlignment = StringAlignment.Center;
				sf.Alignment = StringAlignment.Center;

				switch (orientation)
				{
					// The swapped textRect field is overwritten here. Repaint recalculates it
					// through CalcBoxRect before each DrawText call it makes.
					case TextOrientations.Right:
						rect = textRect;
						textRect.X = rect.Y;
						textRect.Y = rect.X;
						textRect.Width = rect.Height;
						textRect.Height = rect.Width;
						g.RotateTransform(90);
						// Both transforms prepend, so points are translated and then rotated. A
						// point (u, v) in the swapped rectangle lands at (rect.Right + rect.X − v,
						// u), inside the original rectangle.
						g.TranslateTransform(0, -1 * (rect.Right + rect.X));
						if (style != ButtonStyles.Button)
						{
							// After a quarter turn the text's line direction runs across the
							// original width, so the side away from the box is set through
							// LineAlignment instead of Alignment.
							if (boxOnLeft) sf.LineAlignment = StringAlignment.Near;
							else sf.LineAlignment = StringAlignment.Far;
						}
						break;
					case TextOrientations.Left:
						rect = textRect;
						textRect.X = rect.Y;
						textRect.Y = rect.X;
						textRect.Width = rect.Height;
						textRect.Height = rect.Width;
						g.RotateTransform(-90);
						// With the −90° turn, a point (u, v) lands at (v, ClientRectangle.Height −
						// u).
						g.TranslateTransform(-1 * ClientRectangle.Height, 0);
						if (style != ButtonStyles.Button)
						{
							if (boxOnLeft) sf.LineAlignment = StringAlignment.Far;
							else sf.LineAlignment = StringAlignment.Near;
						}
						break;
					case TextOrientations.Inverted:
						g.RotateTransform(180);
						// A point (x, y) lands at (Right + X − x, Bottom + Y − y), which maps
						// textRect onto itself turned upside down.
						g.TranslateTransform(-1 * (textRect.Right + textRect.X), -1 * (textRect.Bottom + textRect.Y));
						if (style != ButtonStyles.Button)
						{
							if (boxOnLeft) sf.Alignment = StringAlignment.Near;
							else sf.Alignment = StringAlignment.Far;
						}
						break;
					case TextOrientations.Normal:
						if (style != ButtonStyles.Button)
						{
							if (boxOnLeft) sf.Alignment = StringAlignment.Far;
							else sf.Alignment = StringAlignment.Near;
						}
						break;
				}
				
				g.DrawString(text, Font, sb, textRect, sf);
				// Clears every transform on g, including any that were set before DrawText was
				// called.
				g.ResetTransform();
				sb.Dispose();
				sf.Dispose();
  			}
		}

		protected void DrawBox(Graphics g)
		{
			if (style == ButtonStyles.Button) return;
			
			switch (style)
			{
				case ButtonStyles.CheckBox:
					// The cast keeps the numeric value of state, and ControlPaint draws whatever
					// ButtonState that number denotes.
					ControlPaint.DrawCheckBox(g, boxRect, (ButtonState)state);
					break;
				case ButtonStyles.RadioButton:
					ControlPaint.DrawRadioButton(g, boxRect, (ButtonState)state);
					break;
 			}
		}

		private void SetState(ButtonStates newState)
		{
			// Repeated states do nothing, so the Value setter can call this freely without queuing
			// redraws.
			if (newState != state)
			{
				state = newState;
				SetLook();
				AddToQueue(false);
			}
		}

		protected virtual void SetLook()
		{
			// Non-Button styles and the Invalid state get no border.
			BorderStyles newAppearance = BorderStyles.None;
			
			if (style == ButtonStyles.Button)
			{
  				if (state == ButtonStates.Pressed)
  				{
  					newAppearance = BorderStyles.SunkenThin;
  				}
  				else if (state == ButtonStates.Unpressed)
  				{
  					newAppearance = BorderStyles.RaisedThin;
  				}
  			}
  			if (appearance != newAppearance)
  			{
  				appearance = newAppearance;
  				AddToQueue(false);
  			}
		}

		private void SetFormat()
		{
			if (useSourceFormat)
			{
				IInfoChannel inf = sourceChannel as IInfoChannel;
				if (inf != null)
				{
					// Null strings become empty. Text is set through its property, so a change
					// raises a Text property change as well.
					ToolTipText = inf.ToolTip != null ? inf.ToolTip : "";
					Text = inf.Description != null ? inf.Description : "";
				}
			}
		}
		
		protected override void OnMouseDown(MouseEventArgs e)
		{
			HandleMouseDown(e);
			base.OnMouseDown(e);
		}

		private void OnPictureMouseDown(object sender, MouseEventArgs e)
		{
			HandleMouseDown(e);
		}

		/// <summary>
		/// AutoReturn captures the mouse and sends True, and mouse up sends False. Sticky only
		/// sends True and never releases through the mouse. Normal only changes the shown state,
		/// and the value is committed on mouse up.
		/// </summary>
		protected void HandleMouseDown(MouseEventArgs e)
		{
			if (inputEnabled)
			{
				switch (type)
				{
					case ButtonReturnTypes.AutoReturn:
						Capture = true;
						Value = Values.Values.True;
						break;
					case ButtonReturnTypes.Sticky:
						if (state != ButtonStates.Pressed) Value = Values.Values.True;
						break;
					default:
						Capture = true;
						oldState = state;
						// Any state other than Unpressed, including Invalid, toggles to Unpressed.
						newState = (state == ButtonStates.Unpressed) ? ButtonStates.Pressed : ButtonStates.Unpressed;
	  					SetState(newState);
						break;
				}
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (inputEnabled && Capture && type == ButtonReturnTypes.Normal)
			{
				// Dragging outside the control shows the state from before the press again, and
				// moving back inside shows the toggled state.
				if (!ClientRectangle.Contains(e.X, e.Y))
				{
					if (state != oldState)
					{
						SetState(oldState);
					}
				}
				else if (state != newState)
				{
					SetState(newState);
				}
			}
			base.OnMouseMove(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (inputEnabled && Capture)
			{
				if (type == ButtonReturnTypes.Normal)
				{
					if (ClientRectangle.Contains(e.X, e.Y))
					{
						// The committed value follows the shown state at release. The following
						// SetState call finds no change and queues nothing.
						Value = (state == ButtonStates.Unpressed) ? Values.Values.False : Values.Values.True;
					}
					else SetState(oldState);
				}
				else if (type == ButtonReturnTypes.AutoReturn)
				{
					Value = Values.Values.False;
				}
			}
			// Capture is released for every return type, even when input is disabled.
			if (Capture) Capture = false;
			base.OnMouseUp (e);
		}

		protected override void OnDragEnter(DragEventArgs e)
		{
			if (this.AllowDrop && e.Data.GetDataPresent(DataFormats.Text))
				e.Effect = DragDropEffects.Copy;
			else
				e.Effect = DragDropEffects.None;
			base.OnDragEnter (e);
		}

		protected override void OnDragDrop(DragEventArgs e)
		{
			if (this.AllowDrop && e.Data.GetDataPresent(DataFormats.Text))
				Source = e.Data.GetData(DataFormats.Text).ToString();
			base.OnDragDrop (e);
		}
		#region "ValueChanged stuff"
		
		public void SetButtonState(bool Pressed)
		{
			// Goes through the Value setter, so the destination channel and ValueChanged
			// subscribers are updated as for a click.
			Value = Pressed ? Values.Values.True : Values.Values.False;
		}

		private void OnValueChanged(object sender, Value newValue)
		{
			Value = newValue;
		}

		private void OnSourcePropertyChanged(object sender, PropertyChangedEventArgs e)
 		{
 			SetFormat();
 		}

		public event ValueChangedEventHandler ValueChanged;

		/// <summary>
		/// Called only after currentValue changes, and it passes the new value.
		/// </summary>
		protected virtual void OnValueChanged()
		{
			if (ValueChanged  != null)
				ValueChanged(this, currentValue);
		}
		#endregion
		#region "Standard Connect and Disconnect"
		public override void Connect()
		{
			base.Connect ();
			// An empty name leaves any channel that is already bound in place.
			if (source != "")
			{
				SourceChannel = OnObjectSearch(source) as IChannel;
			}
			if (destination != "")
			{
				DestinationChannel = OnObjectSearch(destination) as IChannel;
			}
		}

		public override void Disconnect()
		{
			base.Disconnect ();
			// Clearing through the properties makes SourceChannel remove its event handlers.
			if (sourceChannel != null)
			{
				SourceChannel = null;
			}
			if (destinationChannel != null)
			{
				DestinationChannel = null;
			}
		}
		#endregion
  		string IButton.Name
  		{
  		 	get
  		 	{
  		 		return base.Name;
  		 	}
  		}

		public class LicenseProvider : System.ComponentModel.LicenseProvider
		{
		    /// <summary>
		    /// At design time the provider reads a registry value under HKLM named after the type's
		    /// full name. If that value is missing or not one of the two accepted strings, it shows
		    /// LicenceForm and reads the value again. At run time it uses the key saved in the
		    /// context. A null context returns a null license.
		    /// </summary>
		    public override System.ComponentModel.License GetLicense(System.ComponentModel.LicenseContext context, Type type, object instance, bool allowExceptions)
			{
				License license = null;
				if (context != null)
				{
					string licenseKey = null;
				    if (context.UsageMode == LicenseUsageMode.Designtime)
					{
						RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ZENLETRA Dordano\" + type.FullName);
						if (key != null)
						{
							licenseKey = key.GetValue("RegKey") as string;
						}
						if (licenseKey == null || (licenseKey != "29BA636DFC43" && licenseKey != "4CD0571EE68D"))
						{
							LicenceForm lForm = new LicenceForm(type.FullName);
							lForm.ShowDialog();
							key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ZENLETRA Dordano\" + type.FullName);
							if (key != null)
							{
								licenseKey = key.GetValue("RegKey") as string;
							}
						}
						if (licenseKey != null)
						{
							// Either accepted value is mapped to one common key before saving, so
							// run-time checks compare against a single string.
							if (licenseKey == "29BA636DFC43" || licenseKey == "4CD0571EE68D")  licenseKey = "{29BA636D-FC43-4710-BD8F-AAC640865A0F}";
						}
						// The key is saved under typeof(Button) rather than type, and it is saved
						// even when it is null.
						context.SetSavedLicenseKey(typeof(Button), licenseKey);
					}
					if (licenseKey == null) licenseKey = context.GetSavedLicenseKey(typeof(Button), null);
					if (licenseKey == "{29BA636D-FC43-4710-BD8F-AAC640865A0F}")
					{
						license = new License("Run");
					}
					else
					{
						// Exceptions are thrown only outside design time. Otherwise an unmatched
						// key yields a "None" license, which puts the control into demo mode.
						if (allowExceptions && context.UsageMode != LicenseUsageMode.Designtime)
						{
							throw new LicenseException(type, instance, type.FullName + @": Invalid Licence Key - Please contact www.vendor.example");
						}
						license = new License("None");
					}
				}
				return license;
			}

	  		/// <summary>
	  		/// Carries only the key string, and its Dispose holds nothing to release.
	  		/// </summary>
	  		private class License : System.ComponentModel.License
			{
				private string key;

				public License(string key)
				{
					this.key = key;
				}

				public override string LicenseKey
				{
					get 
					{
						return key;
					}
				}

				public override void Dispose()
				{
				}
			}
		}

	}
}
