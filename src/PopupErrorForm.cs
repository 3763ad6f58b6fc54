using System;
using System.Windows.Forms;

namespace upico
{
	/// <summary>
	/// Small window that shows an error message until the user closes it
	/// </summary>
	public partial class PopupErrorForm : Form
	{
		public PopupErrorForm(String message)
		{
			InitializeComponent();
			messageLabel.Text = message;
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			Close();
		}
	}
}
