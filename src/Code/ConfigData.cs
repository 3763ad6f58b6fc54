using System;

namespace upico.Code
{
	/// <summary>
	/// User settings that are kept in the registry between starts
	/// </summary>
	public class ConfigData
	{
		public ConfigData(String email, String password, bool useAutorun, bool loadToLastSessionAlbum, bool reserved, int left, int top)
		{
			Email = email;
			Password = password;
			UseAutorun = useAutorun;
			LoadToLastSessionAlbum = loadToLastSessionAlbum;
			Reserved = reserved;
			Left = left;
			Top = top;
		}

		/// <summary>
		/// Account email on the image-hosting site
		/// </summary>
		public String Email { get; set; }

		/// <summary>
		/// Account password on the image-hosting site
		/// </summary>
		public String Password { get; set; }

		/// <summary>
		/// Start the program with the system
		/// </summary>
		public bool UseAutorun { get; set; }

		/// <summary>
		/// Upload into the newest album instead of a new one
		/// </summary>
		public bool LoadToLastSessionAlbum { get; set; }

		/// <summary>
		/// Third flag: stored and persisted, nothing reads it
		/// </summary>
		public bool Reserved { get; set; }

		/// <summary>
		/// Saved position of the widget
		/// </summary>
		public int Left { get; set; }
		public int Top { get; set; }
	}
}
