using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace CyveDex.Controls
{
	/// <summary>
	/// Asks for the registration key of a component that needs a licence, and on OK stores what was
	/// typed where Button.LicenseProvider reads it. The provider alone judges the key.
	/// </summary>
	public class LicenceForm : Form
	{
		private string componentName;
		private Label messageLabel;
		private TextBox keyTextBox;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;

		public LicenceForm(string componentName)
		{
			this.componentName = componentName;
			InitializeComponent();
			messageLabel.Text = componentName + " needs a licence. Please enter its registration key:";
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			messageLabel = new Label();
			keyTextBox = new TextBox();
			okButton = new System.Windows.Forms.Button();
			cancelButton = new System.Windows.Forms.Button();
			SuspendLayout();
			// 
			// messageLabel
			// 
			messageLabel.Location = new Point(12, 9);
			messageLabel.Name = "messageLabel";
			messageLabel.Size = new Size(320, 36);
			messageLabel.TabIndex = 0;
			// 
			// keyTextBox
			// 
			keyTextBox.Location = new Point(12, 48);
			keyTextBox.Name = "keyTextBox";
			keyTextBox.Size = new Size(320, 20);
			keyTextBox.TabIndex = 1;
			// 
			// okButton
			// 
			okButton.DialogResult = DialogResult.OK;
			okButton.Location = new Point(176, 80);
			okButton.Name = "okButton";
			okButton.Size = new Size(75, 23);
			okButton.TabIndex = 2;
			okButton.Text = "OK";
			okButton.Click += new EventHandler(okButton_Click);
			// 
			// cancelButton
			// 
			cancelButton.DialogResult = DialogResult.Cancel;
			cancelButton.Location = new Point(257, 80);
			cancelButton.Name = "cancelButton";
			cancelButton.Size = new Size(75, 23);
			cancelButton.TabIndex = 3;
			cancelButton.Text = "Cancel";
			// 
			// LicenceForm
			// 
			AcceptButton = okButton;
			CancelButton = cancelButton;
			ClientSize = new Size(344, 115);
			Controls.AddRange(new System.Windows.Forms.Control[] { messageLabel, keyTextBox, okButton, cancelButton });
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "LicenceForm";
			StartPosition = FormStartPosition.CenterScreen;
			Text = "Licence";
			ResumeLayout(false);
		}
		#endregion

		private void okButton_Click(object sender, EventArgs e)
		{
			RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\ZENLETRA Dordano\" + componentName);
			key.SetValue("RegKey", keyTextBox.Text);
			key.Close();
		}
	}
}
