using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CyveDex.Controls
{
	/// <summary>
	/// What every CyveDex control shares: the repaint queue, the tool tip, the notice of changed
	/// properties and the search of the host system for objects by name.
	/// </summary>
	public class ControlBase : System.Windows.Forms.Control
	{
		/// <summary>
		/// The 3D edges a control can have.
		/// </summary>
		public enum BorderStyles {None = 0, SunkenThin, RaisedThin, SunkenInner}

		/// <summary>
		/// Set when the size changes; a control clears it once it has fitted its contents.
		/// </summary>
		protected bool resized;
		private bool fullRedraw = true;
		private string toolTipText = "";
		private ToolTip toolTip;

		public ControlBase()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && toolTip != null)
			{
				toolTip.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Asks for a repaint. A full redraw asked for stays asked for until the repaint happens.
		/// </summary>
		protected void AddToQueue(bool FullRedraw)
		{
			fullRedraw |= FullRedraw;
			Invalidate();
		}

		/// <summary>
		/// Draws the control; the controls override it.
		/// </summary>
		protected virtual void Repaint(bool FullRedraw, Graphics g)
		{
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			bool full = fullRedraw;
			fullRedraw = false;
			Repaint(full, e.Graphics);
			base.OnPaint(e);
		}

		protected override void OnResize(EventArgs e)
		{
			resized = true;
			AddToQueue(true);
			base.OnResize(e);
		}

		[Category("Control"), DefaultValue(""),
			Description("Gets or Sets the Tool Tip Text that appears when hovering over the control")]
		public virtual string ToolTipText
		{
			get { return toolTipText; }
			set
			{
				toolTipText = value;
				if (toolTip == null) toolTip = new ToolTip();
				toolTip.SetToolTip(this, value);
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(string PropertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(PropertyName));
		}

		public event ObjectSearchEventHandler ObjectSearch;

		/// <summary>
		/// Asks the host system for the object with this name.
		/// </summary>
		/// <returns>The object found, or null with no handler</returns>
		protected object OnObjectSearch(string ObjectName)
		{
			if (ObjectSearch == null)
				return null;
			return ObjectSearch(ObjectName);
		}

		/// <summary>
		/// Joins the control to the objects it names.
		/// </summary>
		public virtual void Connect()
		{
		}

		/// <summary>
		/// Lets go of the objects joined by Connect.
		/// </summary>
		public virtual void Disconnect()
		{
		}
	}
}
