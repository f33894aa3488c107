namespace CyveDex.Controls {
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms; 

	#region PictureButton class
	/// <summary>
	/// PictureButton is a push button control, which should be used where the button's appearance
	/// needs to differ when it is pressed and when released.</para>
	///	<para>The key properties of the button are -
	///		<list type="bullet">
	///			<item><i><see cref="PictureButton.Picture"/>, <see cref="PictureButton.DownPicture"/> and <see cref="PictureButton.DisabledPicture"/></i> which define the pictures to be shown when button is	'unpressed', 'pressed' and 'disabled'</item>
	///			<item><i><see cref="PictureButton.PictureEnabled"/>, <see cref="PictureButton.DownPictureEnabled"/> and <see cref="PictureButton.DisabledPictureEnabled"/></i> which determine whether whether the 'unpressed', 'pressed' and 'disabled' pictures are shown or not.</item>
	///			<item><i><see cref="Button.DigitalExpression"/></i> which defines the Digital expression determining whether the button's pressed state.</item>
	///			<item><i><see cref="Button.Type"/></i> which determines whether the button is Normal (returns when not pressed), Sticky (remains in pressed state once pressed once) or Auto-Return (returns automatically after the executions defined in <see cref="Button.AutoReturnScriptTargetId"/> have been executed) </item>
	///		</list>
	/// </para>
	/// <para>The font, font scale factor, border properties, text and tooltip are all derived from Control.</para>
	/// </summary>
	[
		ToolboxBitmap(typeof(PictureButton)),
		DefaultProperty("Value"),
		LicenseProvider(typeof(Button.LicenseProvider))
	]
	public class PictureButton: Button, IButton
	{	
	
		#region Protected/private members
		Picture		picture;
		Picture		downPicture;
		Picture		disabledPicture;

		bool downPictureEnabled;
		bool disabledPictureEnabled;
		bool pictureEnabled;

		ObjectSearchEventHandler searchHdlr;
		MouseEventHandler	clickHdlr;
		
		bool gotVisiblePicture;
		#endregion

		#region Construction/disposal

		/// <summary>
		/// Sets up a button whose three child pictures share one ObjectSearch handler and one
		/// MouseDown handler; all three start switched off, so the button draws its own text until
		/// a picture is enabled.
		/// </summary>
		public PictureButton()
		{
			InitializeComponent();

			searchHdlr = new ObjectSearchEventHandler(OnObjectSearch);
			clickHdlr =  new MouseEventHandler(OnPictureMouseDown);

			// The pictures cover the button's face and would swallow clicks, so their MouseDown is
			// routed back to the button's own press handling.
			downPicture.ObjectSearch += searchHdlr;
			downPicture.MouseDown    += clickHdlr;
			disabledPicture.ObjectSearch += searchHdlr;
			disabledPicture.MouseDown    += clickHdlr;
			picture.ObjectSearch += searchHdlr;
			picture.MouseDown    += clickHdlr;

			// These must be set before SetLook, which reads them to decide visibility and whether
			// text is drawn.
			pictureEnabled = false;
			downPictureEnabled     = false; 
			disabledPictureEnabled = false;
			
			// InitializeComponent has already created the pictures, so SetLook gets past its null
			// check here.
			SetLook();
		}

		#region Designer generated constructor
		/// <summary>
		/// Stays null; Dispose checks for null before disposing it.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( components != null ) 
					components.Dispose();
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
			picture = new Picture();
			downPicture = new Picture();
			disabledPicture = new Picture();
			SuspendLayout();
			// 
			// Picture
			// 
			picture.BorderStyle = BorderStyles.None;
			picture.Name = "picture";
			picture.Size = new Size(2, 2);
			picture.TabIndex = 0;
			picture.VariableColors = new VariableColorCollection(new ReplaceableColor[] {});
			// 
			// downPicture
			// 
			downPicture.BorderStyle = BorderStyles.None;
			downPicture.Name = "downPicture";
			downPicture.Size = new Size(2, 2);
			downPicture.TabIndex = 1;
			downPicture.VariableColors = new VariableColorCollection(new ReplaceableColor[] {});
			// 
			// disabledPicture
			// 
			disabledPicture.BorderStyle = BorderStyles.None;
			disabledPicture.Name = "disabledPicture";
			disabledPicture.Size = new Size(2, 2);
			disabledPicture.TabIndex = 2;
			disabledPicture.VariableColors = new VariableColorCollection(new ReplaceableColor[] {});
			// 
			// PictureButton
			// 
			Controls.AddRange(new System.Windows.Forms.Control[] { disabledPicture, downPicture, picture });
			Name = "PictureButton";
			Size = new Size(100, 40);
			ResumeLayout(false);

		}
		#endregion
		#endregion
		#endregion


		#region Public properties

		/// <summary>
		/// Gets or Sets the style of the Control's Border
		/// </summary>
		[
			Category("Control"),
			DefaultValue(ControlBase.BorderStyles.SunkenInner),
			Description("Gets or Sets the style of the Control's Border")
		]
		public override BorderStyles BorderStyle
		{
			set 
			{
				base.BorderStyle = value; 
				// A border change alters the inner bounds, so the flag makes the next Repaint move
				// and resize the pictures to fit.
				resized = true;
			}
			get {return base.BorderStyle;}
		}

		/// <summary>
		/// Gets or Sets the width of the Control's Border: 0 - 0.5 as proprtion of width of control, or >= 1 as a number of pixels
		/// </summary>		
		[
			Category("Control"),
			DefaultValue(0.1),
			Description("Gets or Sets the width of the Control's Border: 0 - 0.5 as proprtion of width of control, or >= 1 as a number of pixels")
		]
		public override double BorderWidth
		{
			set 
			{
				base.BorderWidth = value; 
				// Same as BorderStyle: the pictures are refitted on the next Repaint.
				resized = true;
			}
			get {return base.BorderWidth;}
		}

		/// <summary>
		/// Gets the component's picture (displayed in unpressed state)
		/// </summary>
		[Category("Pictures"), Description("Gets the Picture shown in unpressed state")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Picture Picture
		{
			get {return picture;}
		}

		/// <summary>
		/// Gets the component's Down Picture (displayed in pressed state)
		/// </summary>
		[Category("Pictures"), Description("Gets the Picture shown in pressed state")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Picture DownPicture
		{
			get {return downPicture;}
		}

		/// <summary>
		/// Gets the component's Disabled Picture (displayed when control is disabled)
		/// </summary>
		[Category("Pictures"), Description("Gets the Picture shown when button is disabled")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Picture DisabledPicture
		{
			get {return disabledPicture;}
		}

		/// <summary>
		/// Gets/sets whether the normal (up) picture is shown
		/// </summary>
		[
			Category("Pictures"), 
			DefaultValue(false),
			Description("Gets or sets whether to show the unpressed state picture")
		]
		public bool PictureEnabled
		{
			set
			{
				// Setting the same value does nothing, so no queue entry and no PropertyChanged
				// event.
				if (pictureEnabled != value)
				{
					pictureEnabled = value;
					// Visibility is recomputed at once; with no picture shown, Repaint falls back
					// to drawing the text.
					SetLook();

					AddToQueue(false);
					OnPropertyChanged("PictureEnabled");
				}
			}
			get {return pictureEnabled;}
		}

		/// <summary>
		/// Gets/sets whether the down picture is shown when the button is pressed
		/// </summary>
		[
			Category("Pictures"), 
			DefaultValue(false),
			Description("Gets or sets whether to show the unpressed state picture")
		]
		public bool DownPictureEnabled
		{
			set
			{
				if (downPictureEnabled != value)
				{
					downPictureEnabled = value;
					// Takes effect only while the state is Pressed and input is enabled.
					SetLook();
					
					AddToQueue(false);
					OnPropertyChanged("DownPictureEnabled");
				}
			}
			get {return downPictureEnabled;}
		}

		/// <summary>
		/// Gets/sets whether the disabled picture is shown when the button is disabled
		/// </summary>
		[
			Category("Pictures"), 
			DefaultValue(false),
			Description("Gets or sets whether to show the disabled state picture")
		]
		public bool DisabledPictureEnabled
		{
			set
			{
				if (disabledPictureEnabled != value)
				{
					disabledPictureEnabled = value;
					// Takes effect only while input is disabled, in either the Pressed or the
					// Unpressed state.
					SetLook();

					AddToQueue(false);
					OnPropertyChanged("DisabledPictureEnabled");
				}
			}
			get {return disabledPictureEnabled;}
		}

		/// <summary>
		/// Sets the Tool Tip Text that appears when hovering over the control (here this overrides the normal behaviour)
		/// </summary>
		[
			Category("Control"),
			DefaultValue(""),
			Description("Gets or Sets the Tool Tip Text that appears when hovering over the control")
		]
		public override string ToolTipText 
		{
			set
			{
				// The pictures sit on top of the button, so each one needs the same tooltip for it
				// to show wherever the mouse hovers.
				base.ToolTipText          = value;

				picture.ToolTipText	    = value;
				downPicture.ToolTipText    = value;
				disabledPicture.ToolTipText = value;
			}
		}
		#endregion


		#region Private/Protected routines
		/// <summary>
		/// Controls appearance of control. Overidden because it must draw text itself in case of no pictures being visible.
		/// </summary>
		/// <param name="FullRedraw">true if a full redraw is required</param>
		/// <param name="g">A Graphics object for drawing</param>
		protected override void Repaint(bool FullRedraw, Graphics g) 
		{
			//Do all the drawing
			BasicRepainting(FullRedraw, g);

			//If a picture is not visible, draw the text
			if (!gotVisiblePicture)
				DrawText(g);

			//Otherwise resize the pictures
			else if (resized)
			{
				// Only refitted when the flag is set and a picture is visible; while text is drawn
				// the flag stays set, so the pictures are refitted once a picture shows again.
				resized = false;
				// All three pictures are stacked on the same rectangle inside the border; only one
				// is visible at a time.
				Rectangle r = boundsRect;

				//Resize/move the picture(s)	
				picture.Size      = new Size(r.Width, r.Height);
				picture.Location  = new Point(r.X, r.Y);

				downPicture.Size     = picture.Size;
				disabledPicture.Size = picture.Size;
				downPicture.Location     = picture.Location;
				disabledPicture.Location = picture.Location;
			}			
		
			//Draw up shadows
			DrawBox(g);
		}

		/// <summary>
		/// Sets which pictures are visible, and if none passes back to basic routine for text.
		/// </summary>
		protected override void SetLook() 
		{
			//Don't do this if haven't been created
			if (picture == null || downPicture == null || disabledPicture == null)
				return;

			//Set button up apperance
			bool set = false;
			// At most one picture is visible. Pressed with input enabled shows DownPicture;
			// Unpressed with input enabled shows Picture; with input disabled DisabledPicture
			// replaces either of them, if it is enabled.
			switch (State)
			{
				// Invalid hides every picture and leaves set false, so the text is drawn.
				case ButtonStates.Invalid:
					picture.Visible       = false;
					downPicture.Visible   = false;
					disabledPicture.Visible = false;
					break;

				case ButtonStates.Pressed:
					picture.Visible     = false;
					set                   = InputEnabled && downPictureEnabled;
					downPicture.Visible   = set;
					bool disabledPictureShown = !InputEnabled && disabledPictureEnabled;
					disabledPicture.Visible = disabledPictureShown;
					set|=disabledPictureShown;
					break;

				case ButtonStates.Unpressed:
					set                   = InputEnabled && pictureEnabled;
					picture.Visible     = set;
					downPicture.Visible   = false;
					disabledPictureShown = !InputEnabled && disabledPictureEnabled;
					disabledPicture.Visible = disabledPictureShown;
					set|=disabledPictureShown;
					break;
			}

			//Check to see if any pictures are visible
			gotVisiblePicture = set;

			// Called after gotVisiblePicture is updated, so the base class and Repaint see the new
			// value.
			base.SetLook();
		}

		/// <summary>
		/// A press on any picture is handled as if the button itself was pressed.
		/// </summary>
		private void OnPictureMouseDown(object sender, MouseEventArgs e)
		{HandleMouseDown(e);}
		

		#endregion
		#region Connection and IButton implementation

		/// <summary>
		/// Connects control to source of data
		/// </summary>
		public override void Connect()
		{	base.Connect();
			// The pictures get data from the source themselves, so each is connected along with
			// the button; the null checks cover calls made before the pictures exist.
			if (picture         != null) picture         .Connect();
			if (downPicture     != null) downPicture     .Connect();
			if (disabledPicture != null) disabledPicture .Connect();
		}

		/// <summary>
		/// Disconnects control from source of data
		/// </summary>
		public override void Disconnect()
		{ 
			// Mirrors Connect so no picture stays attached to the data source.
			base.Disconnect();
			if (picture         != null) picture         .Disconnect();
			if (downPicture     != null) downPicture     .Disconnect();
			if (disabledPicture != null) disabledPicture .Disconnect();
		}
		
		/// <summary>
		/// Gets name of control
		/// </summary>
		string IButton.Name 
		{get {return Name;}}

		#endregion

	}
	#endregion

}
