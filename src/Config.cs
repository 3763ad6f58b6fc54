using System;
using System.Windows.Forms;
using upico.Code;

namespace upico
{
	/// <summary>
	/// Settings dialog
	/// </summary>
	public partial class Config : Form
	{
		/// <summary>
		/// Settings the dialog started from; the fields it doesn't show are kept from them
		/// </summary>
		private readonly ConfigData data_;

		public Config(ConfigData data)
		{
			InitializeComponent();
			data_ = data;
			emailTextBox.Text = data.Email;
			passwordTextBox.Text = data.Password;
			autorunCheckBox.Checked = data.UseAutorun;
			albumCheckBox.Checked = data.LoadToLastSessionAlbum;
		}

		/// <summary>
		/// Settings as edited in the dialog
		/// </summary>
		public ConfigData ConfigData
		{
			get
			{
				return new ConfigData(emailTextBox.Text, passwordTextBox.Text, autorunCheckBox.Checked, albumCheckBox.Checked, data_.Reserved, data_.Left, data_.Top);
			}
		}
	}
}
