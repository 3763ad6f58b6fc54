/*
 * These tests run the widget's behaviour end to end against the ImageHost fixture: first start,
 * settings, drop upload, screenshots, exit, help, the upload queue and both hooks. Reflection
 * helpers read and set Box's private fields and call its private handlers. OnShown queues an
 * action for a modal dialog before the click that opens it, and WaitFor pumps messages until the
 * work from the worker thread or the hooks shows up in the host's album folders. xdotool drives
 * real key and pointer input on the display.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using upico.Code;
using Xunit;

namespace upico.Tests
{
	/// <summary>
	/// The widget's jobs, run through Box as the program joins its parts, and the parts they
	/// rest on; the registry is the one under the HOME that the test command gives
	/// </summary>
	public class BoxTests : IClassFixture<ImageHost>
	{
		private readonly ImageHost host_;

		public BoxTests(ImageHost host)
		{
			host_ = host;
			// Each test starts in the first-start state: no settings record, no Run entry, no
			// albums for the test account, and no forms left over from an earlier test.
			Registry.CurrentUser.DeleteSubKeyTree(@"Software\upico", false);
			RegistryHelper.RemoveFromAutorun();
			if (Directory.Exists(Path.Combine(host.Store, ImageHost.Email)))
				Directory.Delete(Path.Combine(host.Store, ImageHost.Email), true);
			foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
				form.Dispose();
		}

		private static T Get<T>(Box box, String name)
		{
			// Reads a private instance field by name; a misspelt name makes GetField return null,
			// so the call fails with a NullReferenceException instead of a clear message.
			return (T)typeof(Box).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
		}

		private static void Set(Box box, String name, object value)
		{
			typeof(Box).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(box, value);
		}

		private static void Click(Box box, String item)
		{
			Get<ToolStripMenuItem>(box, item).PerformClick();
		}

		/// <summary>
		/// Runs act on the first visible form of that type name that shows while a modal loop runs
		/// </summary>
		private static void OnShown(String type, Action<Form> act)
		{
			EventHandler idle = null;
			// Application.Idle keeps firing inside the dialog's modal loop, so this handler runs
			// while ShowDialog blocks the click that opened it. The handler unhooks itself before
			// acting, so the action runs only once.
			idle = delegate
			{
				Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == type);
				if (form != null)
				{
					Application.Idle -= idle;
					act(form);
				}
			};
			Application.Idle += idle;
		}

		private static bool WaitFor(Func<bool> done)
		{
			// Waits at most 200 rounds of 50 ms, about 10 seconds. DoEvents is needed because hook
			// callbacks and marshalled UI updates arrive only while this thread pumps messages.
			for (int i = 0; i < 200 && !done(); i++)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(50);
			}
			// The final check decides the result, so a condition that becomes true during the last
			// sleep still passes.
			return done();
		}

		/// <summary>
		/// Puts the account into the settings of a started box, as the settings dialog would
		/// </summary>
		private static void SignIn(Box box, String password)
		{
			// Changes the live settings object in place, so the next upload logs in with this
			// account without going through the dialog.
			ConfigData data = Get<ConfigData>(box, "cfgData_");
			data.Email = ImageHost.Email;
			data.Password = password;
		}

		private static Box Start()
		{
			Box box = new Box();
			box.Show();
			return box;
		}

		private String[] Album(int number)
		{
			String folder = Path.Combine(host_.Store, ImageHost.Email, number.ToString());
			// Albums are numbered folders under the account's folder in host_.Store. A missing
			// folder counts as empty, and names are sorted so comparisons do not depend on
			// directory order.
			return Directory.Exists(folder) ? Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n).ToArray() : new String[0];
		}

		private String[] TwoFiles()
		{
			File.WriteAllText(Path.Combine(host_.Store, "a.png"), "first");
			File.WriteAllText(Path.Combine(host_.Store, "b.png"), "second");
			return new[] { Path.Combine(host_.Store, "a.png"), Path.Combine(host_.Store, "b.png") };
		}

		private static void Drop(Box box, String[] files)
		{
			// Calls the private Box_DragDrop handler directly with a FileDrop payload, so no real
			// drag-and-drop takes place.
			DragEventArgs args = new DragEventArgs(new DataObject(DataFormats.FileDrop, files), 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
			typeof(Box).GetMethod("Box_DragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { box, args });
		}

		[Fact]
		public void FirstStartStoresDefaultsAndLaterStartLoadsLogsInAndPlaces()
		{
			using (Box box = Start())
			{
				ConfigData data;
				Assert.True(RegistryHelper.LoadUserInformationFromRegistry(out data));
				// The defaults checked here are the values AddRegistryRecord writes, in
				// ConfigData's constructor order.
				Assert.Equal(new object[] { String.Empty, String.Empty, true, true, true, 10, 10 }, new object[] { data.Email, data.Password, data.UseAutorun, data.LoadToLastSessionAlbum, data.Reserved, data.Left, data.Top });
				Assert.Equal(Application.ExecutablePath, Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run").GetValue("upico"));
				Assert.DoesNotContain(Application.OpenForms.OfType<PopupErrorForm>(), f => f.Controls.Cast<Control>().Any(c => c.Text.Contains("автозапуск")));
			}

			// With the record present the second start loads these values. The settings turn
			// autorun off, the box logs in at once, which leaves hash_ non-empty, and its position
			// comes from Left 20 and Top 30.
			RegistryHelper.SaveUserInformationToRegistry(new ConfigData(ImageHost.Email, ImageHost.Password, false, true, true, 20, 30));
			using (Box box = Start())
			{
				Assert.False(Get<ConfigData>(box, "cfgData_").UseAutorun);
				Assert.NotEmpty(Get<String>(box, "hash_"));
				Assert.Equal(new[] { 20, 30 }, new[] { box.Left, box.Top });
			}
		}

		[Fact]
		public void SettingsOkKeepsWhatWasTypedAndDropsTheSessionCancelKeepsAll()
		{
			using (Box box = Start())
			{
				Set(box, "hash_", "session");
				// Cancel discards the typed email and keeps the existing session hash.
				OnShown("Config", f => { f.Controls["emailTextBox"].Text = "other@example.com"; f.CancelButton.PerformClick(); });
				Click(box, "настройкиToolStripMenuItem");
				Assert.Equal(String.Empty, Get<ConfigData>(box, "cfgData_").Email);
				Assert.Equal("session", Get<String>(box, "hash_"));

				OnShown("Config", f => { f.Controls["emailTextBox"].Text = "other@example.com"; f.Controls["passwordTextBox"].Text = "pw"; ((CheckBox)f.Controls["autorunCheckBox"]).Checked = false; f.AcceptButton.PerformClick(); });
				Click(box, "настройкиToolStripMenuItem");
				ConfigData data = Get<ConfigData>(box, "cfgData_");
				// OK takes the typed fields. LoadToLastSessionAlbum stays true and Left stays 10
				// because the dialog copies the fields it does not show from the data it was
				// opened with. The cleared hash_ means the next upload logs in with the new
				// account.
				Assert.Equal(new object[] { "other@example.com", "pw", false, true, 10 }, new object[] { data.Email, data.Password, data.UseAutorun, data.LoadToLastSessionAlbum, data.Left });
				Assert.Equal(String.Empty, Get<String>(box, "hash_"));
			}
		}

		[Fact]
		public void DropLogsInAndUploadsAllFilesIntoOneAlbum()
		{
			using (Box box = Start())
			{
				SignIn(box, ImageHost.Password);
				Drop(box, TwoFiles());
				// Both dropped files must land in album 1 as one task, and the progress must
				// return to 0 once the queue is empty.
				Assert.True(WaitFor(() => Album(1).Length == 2));
				Assert.Equal(new[] { "a.png", "b.png" }, Album(1));
				Assert.True(WaitFor(() => Get<int>(box, "uploadProgress") == 0));
			}
		}

		[Fact]
		public void DropWithAWrongPasswordShowsThePopupAndUploadsNothing()
		{
			using (Box box = Start())
			{
				SignIn(box, "wrong");
				Drop(box, TwoFiles());
				// A refused login leaves hash_ empty, shows the pef popup and never creates an
				// upload manager, so nothing reaches the host.
				Assert.Empty(Get<String>(box, "hash_"));
				Assert.True(Get<PopupErrorForm>(box, "pef").Visible);
				Assert.Null(Get<UploadTaskManager>(box, "utm_"));
			}
		}

		[Fact]
		public void ExitStoresSettingsAndPositionAndDropsTheAutorunEntry()
		{
			Box box = Start();
			// With UseAutorun false, the exit item must save the position 50,60 and delete the Run
			// value.
			Get<ConfigData>(box, "cfgData_").UseAutorun = false;
			box.Location = new System.Drawing.Point(50, 60);
			Click(box, "выходToolStripMenuItem");

			ConfigData data;
			Assert.True(RegistryHelper.LoadUserInformationFromRegistry(out data));
			Assert.Equal(new object[] { false, 50, 60 }, new object[] { data.UseAutorun, data.Left, data.Top });
			Assert.Null(Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run").GetValue("upico"));
		}

		[Fact]
		public void ScreenShotIsSavedPreviewedAndUploadedOnOk()
		{
			// The current directory is set to the store so the saved file lands there. The
			// uploaded image must have exactly the primary screen's size.
			Directory.SetCurrentDirectory(host_.Store);
			using (Box box = Start())
			{
				SignIn(box, ImageHost.Password);
				OnShown("DialogForm", f => f.AcceptButton.PerformClick());
				OnShown("PreviewForm", f => f.AcceptButton.PerformClick());
				Click(box, "сделатьСкриншотЭкранаToolStripMenuItem");
				Assert.True(WaitFor(() => Album(1).Length == 1));
				Assert.Matches(@"^screenshot_\d+_\d+_\d+_\d+_\d+_\d+\.png$", Album(1)[0]);
				using (System.Drawing.Image image = System.Drawing.Image.FromFile(Path.Combine(host_.Store, ImageHost.Email, "1", Album(1)[0])))
					Assert.Equal(Screen.PrimaryScreen.Bounds.Size, image.Size);
			}
		}

		private static void Mouse(Box box, String handler, int x, int y)
		{
			typeof(Box).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { box, new Code.Mouse.MouseHook.MouseHookEventArgs(x, y) });
		}

		[Fact]
		public void AreaFromThePressPointIsSavedPreviewedAndUploadedAndAStartAgainUnhooksTheFirst()
		{
			// An empty folder: Mono's save dialog hangs when OK comes while it draws thumbnails
			Directory.SetCurrentDirectory(Directory.CreateDirectory(Path.Combine(host_.Store, "area")).FullName);
			using (Box box = Start())
			{
				SignIn(box, ImageHost.Password);
				// The second click must unhook the first mhClick hook: xdotool moves the real
				// pointer, and the move handler attached to that hook must not run.
				Click(box, "захватитьОбластьЭкранаToolStripMenuItem");
				int moves = 0;
				Get<Code.Mouse.MouseHook>(box, "mhClick").MouseMove += (s, e) => moves++;
				Click(box, "захватитьОбластьЭкранаToolStripMenuItem");
				Xdotool("mousemove 30 40 sleep 0.2 mousemove 50 60 sleep 0.2");
				Assert.Equal(0, moves);

				OnShown("DialogForm", f => f.AcceptButton.PerformClick());
				OnShown("PreviewForm", f => f.AcceptButton.PerformClick());
				// The area runs from the press point 300,300 to the release point 400,380, giving
				// 400 − 300 = 100 wide and 380 − 300 = 80 high. The earlier move to 200,250 does
				// not change the expected size.
				Mouse(box, "IfMouseDown", 300, 300);
				Mouse(box, "IfMouseMove", 200, 250);
				Mouse(box, "IfMouseMove", 400, 380);
				Mouse(box, "IfMouseUp", 400, 380);
				Assert.True(WaitFor(() => Album(1).Length == 1));
				Assert.Matches(@"^selectedarea_\d+_\d+_\d+_\d+_\d+_\d+\.png$", Album(1)[0]);
				using (System.Drawing.Image image = System.Drawing.Image.FromFile(Path.Combine(host_.Store, ImageHost.Email, "1", Album(1)[0])))
					Assert.Equal(new System.Drawing.Size(100, 80), image.Size);
			}
		}

		[Fact]
		public void HelpOpensTheSitePageInTheBrowser()
		{
			using (Box box = Start())
			{
				Click(box, "помощьToolStripMenuItem");
				Assert.True(WaitFor(() => File.Exists(host_.BrowserLog)));
				// The expected URL is the default Server address joined with "static.faq", read
				// from the line written to host_.BrowserLog.
				Assert.Equal("http://imagehost.example/static.faq", File.ReadAllText(host_.BrowserLog).Trim());
			}
		}

		[Fact]
		public void ManagerPassesOverARefusedTaskAndOpensANewAlbumPerTask()
		{
			String hash;
			Assert.True(WebHelper.LoginToServer(ImageHost.Email, ImageHost.Password, out hash));
			List<int> progress = new List<int>();
			// Passing false makes every task ask for a new album. The made-up hash is refused, and
			// Run swallows the WebException and goes on. The two valid tasks then open album 1
			// with a.png and album 2 with b.png, progress reaches 100 on the last chunk and
			// returns to 0 when the queue empties.
			UploadTaskManager manager = new UploadTaskManager(p => { lock (progress) progress.Add(p); return true; }, false);
			String[] files = TwoFiles();
			manager.Start();
			manager.AddTask(new UploadTask(files, "made-up"));
			manager.AddTask(new UploadTask(files.Take(1).ToArray(), hash));
			manager.AddTask(new UploadTask(files.Skip(1).ToArray(), hash));
			Assert.True(WaitFor(() => Album(2).Length == 1 && progress.Last() == 0));
			manager.Stop();
			Assert.Equal(new[] { "a.png" }, Album(1));
			Assert.Equal(new[] { "b.png" }, Album(2));
			Assert.Contains(100, progress);
		}

		private static void Xdotool(String commands)
		{
			System.Diagnostics.Process.Start("xdotool", commands).WaitForExit();
		}

		[Fact]
		public void HotKeyPressedOnTheDisplayRaisesKeyPressedAndATakenOneThrows()
		{
			KeyboardHook hook = new KeyboardHook();
			int pressed = 0;
			hook.KeyPressed += (s, e) => pressed++;
			hook.RegisterHotKey(Code.ModifierKeys.Control | Code.ModifierKeys.Shift, Keys.F9);
			Xdotool("key ctrl+shift+F9");
			Assert.True(WaitFor(() => pressed == 1));
			// The combination is still registered by the first hook, so the system refuses it for
			// a second window and RegisterHotKey throws.
			Assert.Throws<InvalidOperationException>(() => new KeyboardHook().RegisterHotKey(Code.ModifierKeys.Control | Code.ModifierKeys.Shift, Keys.F9));
		}

		[Fact]
		public void PressMoveAndReleaseRaiseTheMouseHookEventsUntilItIsDisposed()
		{
			List<String> events = new List<String>();
			Code.Mouse.MouseHook hook = new Code.Mouse.MouseHook();
			hook.LeftButtonKeyDown += (s, e) => { lock (events) events.Add(String.Format("down {0},{1}", e.X, e.Y)); };
			hook.MouseMove += (s, e) => { lock (events) events.Add(String.Format("move {0},{1}", e.X, e.Y)); };
			// Disposing the hook inside the up handler means the final move to 10,10 raises
			// nothing, so "up 150,170" must be the last event recorded.
			hook.LeftButtonKeyUp += (s, e) => { lock (events) events.Add(String.Format("up {0},{1}", e.X, e.Y)); hook.Dispose(); };
			Xdotool("mousemove 100 120 sleep 0.2 mousedown 1 sleep 0.2 mousemove 150 170 sleep 0.2 mouseup 1 sleep 0.2 mousemove 10 10 sleep 0.2");
			lock (events)
			{
				Assert.Equal("up 150,170", events.Last());
				Assert.True(events.IndexOf("down 100,120") >= 0 && events.IndexOf("down 100,120") < events.IndexOf("move 150,170"));
			}
		}
	}
}
