/*
 * Starts a local image server process for tests and points the code under test at it through
 * UPICO_SERVER. It also swaps the browser for a script that records each URL it is asked to open.
 * Construction waits until the server accepts connections or about ten seconds pass, and Dispose
 * stops the process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace upico.Tests
{
	/// <summary>
	/// Runs stubs/imagehost on a free port of 127.0.0.1 with one account, and points the widget
	/// and the browser at this machine
	/// </summary>
	public class ImageHost : IDisposable
	{
		public const String Email = "user@example.com";
		public const String Password = "secret";
		public readonly String Store = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		public readonly String BrowserLog;
		private readonly Process server_;

		public ImageHost()
		{
			// Binding port 0 lets the system pick an unused port, which is read back and released
			// for the server to take.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			String script = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/imagehost/server.py"));
			server_ = Process.Start(new ProcessStartInfo("python3", String.Format("{0} --port {1} --store {2} --user {3}:{4}", script, port, Store, Email, Password)) { UseShellExecute = false });
			Environment.SetEnvironmentVariable("UPICO_SERVER", String.Format("http://127.0.0.1:{0}/", port));

			Directory.CreateDirectory(Store);
			BrowserLog = Path.Combine(Store, "browser.log");
			String browser = Path.Combine(Store, "browser.sh");
			// Each run appends its first argument as one line to BrowserLog, so tests can read
			// which URLs were opened.
			File.WriteAllText(browser, "#!/bin/sh\necho \"$1\" >> " + BrowserLog + "\n");
			Process.Start("chmod", "+x " + browser).WaitForExit();
			Environment.SetEnvironmentVariable("BROWSER", browser);

			// Polls at most 100 times, 100 ms apart; if the server never answers, the constructor
			// still returns.
			for (int i = 0; i < 100 && !Listening(port); i++)
				Thread.Sleep(100);
		}

		private static bool Listening(int port)
		{
			try
			{
				new TcpClient("127.0.0.1", port).Close();
				return true;
			}
			catch (SocketException)
			{
				return false;
			}
		}

		public void Dispose()
		{
			server_.Kill();
		}
	}
}
