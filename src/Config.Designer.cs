namespace upico
{
	partial class Config
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label emailLabel;
		private System.Windows.Forms.TextBox emailTextBox;
		private System.Windows.Forms.Label passwordLabel;
		private System.Windows.Forms.TextBox passwordTextBox;
		private System.Windows.Forms.CheckBox autorunCheckBox;
		private System.Windows.Forms.CheckBox albumCheckBox;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.emailLabel = new System.Windows.Forms.Label();
			this.emailTextBox = new System.Windows.Forms.TextBox();
			this.passwordLabel = new System.Windows.Forms.Label();
			this.passwordTextBox = new System.Windows.Forms.TextBox();
			this.autorunCheckBox = new System.Windows.Forms.CheckBox();
			this.albumCheckBox = new System.Windows.Forms.CheckBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// emailLabel
			// 
			this.emailLabel.Location = new System.Drawing.Point(12, 15);
			this.emailLabel.Size = new System.Drawing.Size(60, 20);
			this.emailLabel.Text = "E-mail:";
			// 
			// emailTextBox
			// 
			this.emailTextBox.Location = new System.Drawing.Point(80, 12);
			this.emailTextBox.Name = "emailTextBox";
			this.emailTextBox.Size = new System.Drawing.Size(220, 20);
			// 
			// passwordLabel
			// 
			this.passwordLabel.Location = new System.Drawing.Point(12, 41);
			this.passwordLabel.Size = new System.Drawing.Size(60, 20);
			this.passwordLabel.Text = "Пароль:";
			// 
			// passwordTextBox
			// 
			this.passwordTextBox.Location = new System.Drawing.Point(80, 38);
			this.passwordTextBox.Name = "passwordTextBox";
			this.passwordTextBox.Size = new System.Drawing.Size(220, 20);
			this.passwordTextBox.UseSystemPasswordChar = true;
			// 
			// autorunCheckBox
			// 
			this.autorunCheckBox.Location = new System.Drawing.Point(12, 66);
			this.autorunCheckBox.Name = "autorunCheckBox";
			this.autorunCheckBox.Size = new System.Drawing.Size(288, 22);
			this.autorunCheckBox.Text = "Запускать вместе с системой";
			// 
			// albumCheckBox
			// 
			this.albumCheckBox.Location = new System.Drawing.Point(12, 90);
			this.albumCheckBox.Name = "albumCheckBox";
			this.albumCheckBox.Size = new System.Drawing.Size(288, 22);
			this.albumCheckBox.Text = "Загружать в последний альбом";
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(144, 120);
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.Text = "OK";
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(225, 120);
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.Text = "Отмена";
			// 
			// Config
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(312, 155);
			this.Controls.Add(this.emailLabel);
			this.Controls.Add(this.emailTextBox);
			this.Controls.Add(this.passwordLabel);
			this.Controls.Add(this.passwordTextBox);
			this.Controls.Add(this.autorunCheckBox);
			this.Controls.Add(this.albumCheckBox);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Config";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Настройки";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
