/*
 * Tests Button's licence check at design time and ButtonInterlock's at run time. Under a
 * design-time LicenseContext each new Button shows LicenceForm. Answer runs on Application.Idle
 * while that dialog is open, types the key into its text box and clicks OK, or Cancel when no key
 * is set, and counts the dialogs. The finally block restores the previous context, unhooks Answer
 * and removes the registry key, so other tests see neither.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace CyveDex.Controls.Tests
{
	public class LicenceTests
	{
		private const string KeyPath = @"SOFTWARE\ZENLETRA Dordano\CyveDex.Controls.Button";
		private string typed;
		private int dialogs;

		private class DesignTimeContext : LicenseContext
		{
			public override LicenseUsageMode UsageMode
			{
				get { return LicenseUsageMode.Designtime; }
			}
		}

		/// <summary>
		/// Answers the licence dialog: types the key and confirms it, or cancels when there is none.
		/// </summary>
		private void Answer(object sender, EventArgs e)
		{
			foreach (Form form in Application.OpenForms)
			{
				if (form is LicenceForm && form.Visible)
				{
					dialogs++;
					foreach (System.Windows.Forms.Control control in form.Controls)
						if (control is TextBox) control.Text = typed;
					(typed == null ? form.CancelButton : form.AcceptButton).PerformClick();
					return;
				}
			}
		}

		[Fact]
		public void At_design_time_the_dialog_stores_the_typed_key_and_a_wrong_one_leaves_demo_mode()
		{
			LicenseContext before = LicenseManager.CurrentContext;
			// False stops the delete from throwing when the key is absent.
			Registry.LocalMachine.DeleteSubKeyTree(KeyPath, false);
			Application.Idle += Answer;
			LicenseManager.CurrentContext = new DesignTimeContext();
			try
			{
				// No key is set yet, so Answer cancels and nothing is stored.
				new Button();
				Assert.Equal(1, dialogs);
				Assert.Null(Registry.LocalMachine.OpenSubKey(KeyPath));

				typed = "0123456789AB";
				Button button = new Button();
				Assert.Equal(2, dialogs);
				Assert.Equal(typed, Registry.LocalMachine.OpenSubKey(KeyPath).GetValue("RegKey"));
				// The typed key is stored, yet the painted button still shows the DarkOrchid demo
				// marker.
				Assert.False(Ui.Find(Ui.Paint(button), button.ClientRectangle, Color.DarkOrchid, 10).IsEmpty);
			}
			finally
			{
				LicenseManager.CurrentContext = before;
				Application.Idle -= Answer;
				Registry.LocalMachine.DeleteSubKeyTree(KeyPath, false);
			}
		}

		[Fact]
		public void ButtonInterlock_is_refused_at_run_time_and_never_joins_its_container()
		{
			// Outside design time the constructor throws with this message.
			LicenseException refused = Assert.Throws<LicenseException>(() => new ButtonInterlock());
			Assert.Contains("Invalid Licence Key", refused.Message);
			Container container = new Container();
			Assert.Throws<LicenseException>(() => new ButtonInterlock(container));
			// The refused component is not left in the container.
			Assert.Empty(container.Components);
		}
	}
}
