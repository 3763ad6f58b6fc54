using System.Windows.Forms;

namespace upico.Forms {
	/// <summary>
	/// Form to out selecting frame in application
	/// </summary>
	public partial class ScreenshotForm : Form {
		/// <summary>
		/// Only X,Y screen cordinates
		/// </summary>
		public ScreenshotForm(int x, int y) {
			// Position and size are set before InitializeComponent. Its Manual start position
			// keeps these coordinates on Show, and the 1x1 frame grows from the press point.
			Left = x;
			Top = y;
			Width = 1;
			Height = 1;
			InitializeComponent();
		}

		/// <summary>
		/// Handling paint event
		/// </summary>
		private void ScreenshotForm_Paint(object sender, PaintEventArgs e) {
			//Handling Paint event
		}

		/// <summary>
		/// Handling mousedown event
		/// </summary>
		private void ScreenshotForm_MouseDown(object sender, MouseEventArgs e) {
			//At this event mouse0hook handling movements
		}

		/// <summary>
		/// Doesn't handle click
		/// </summary>
		private void ScreenshotForm_MouseClick(object sender, MouseEventArgs e) {
			//Click handling second mousehook
		}
	}
}
