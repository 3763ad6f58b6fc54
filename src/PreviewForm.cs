using System;
using System.Drawing;
using System.Windows.Forms;

namespace upico
{
	/// <summary>
	/// Shows a screenshot before it is uploaded; OK means upload
	/// </summary>
	public partial class PreviewForm : Form
	{
		/// <summary>
		/// Preview of a saved image file
		/// </summary>
		public PreviewForm(String fileName)
		{
			InitializeComponent();
			pictureBox.Load(fileName);
		}

		/// <summary>
		/// Preview of an image in memory
		/// </summary>
		public PreviewForm(Image image)
		{
			InitializeComponent();
			pictureBox.Image = image;
		}
	}
}
