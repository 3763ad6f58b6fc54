using System;
using System.Windows.Forms;

namespace upico
{
	/// <summary>
	/// Entry point of the widget
	/// </summary>
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.Run(new Box());
		}
	}
}
