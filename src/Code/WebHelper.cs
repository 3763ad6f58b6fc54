using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Net;
using System.Text;

namespace upico.Code
{
	/// <summary>
	/// Talks to the image-hosting site
	/// </summary>
	public static class WebHelper
	{
		/// <summary>
		/// Address of the site; the environment variable UPICO_SERVER overrides it
		/// </summary>
		public static String Server
		{
			get { return Environment.GetEnvironmentVariable("UPICO_SERVER") ?? "http://imagehost.example/"; }
		}

		/// <summary>
		/// Logs in and gives the session hash; false when the site refuses or can't be reached
		/// </summary>
		public static bool LoginToServer(String email, String password, out String hash)
		{
			hash = String.Empty;
			NameValueCollection form = new NameValueCollection();
			form.Add("email", email);
			form.Add("password", password);
			try
			{
				using (WebClient client = new WebClient())
				{
					hash = Encoding.UTF8.GetString(client.UploadValues(Server + "login", form));
				}
				return true;
			}
			catch (WebException)
			{
				return false;
			}
		}

		/// <summary>
		/// Opens the page in the default browser
		/// </summary>
		public static void OpenSiteInDefaultBrowser(String url)
		{
			// Mono's shell execute hands a URL to no program; on Unix the desktop's opener takes it
			if (Environment.OSVersion.Platform == PlatformID.Unix)
				Process.Start("xdg-open", url);
			else
				Process.Start(url);
		}
	}
}
