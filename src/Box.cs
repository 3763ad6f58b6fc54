/*
 * Keeps a small borderless, always-on-top form that captures screenshots (the whole primary
 * screen, the foreground window, or an area dragged with the mouse) and hands the saved PNG files,
 * or files dropped on the form, to a background uploader. Box_Load registers three global Ctrl
 * hotkeys, then reads or creates the registry config and logs in when credentials exist;
 * Box_FormClosing writes the position and autorun state back. Every capture path runs in the same
 * order: save dialog, preview dialog, login only if hash_ is still empty, then one shared
 * UploadTaskManager created on first use, which reports through ShowProgress to repaint the
 * progress bar. Area capture is driven by a mouse hook: press creates the selection form, move
 * resizes it, release captures and tears everything down.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using upico.Code;

namespace upico
{
	/// <summary>
	/// Main form class
	/// </summary>
	public partial class Box : Form
	{
		/// <summary>
		/// Rasing from 0 to 100 while uploading process is not done
		/// </summary>
		private int uploadProgress;

		/// <summary>
		/// Each hook is registered in Box_Load for one Ctrl hotkey: F11 for the active window, F12
		/// for the full screen, F10 for an area.
		/// </summary>
		private Code.KeyboardHook khWindowShot;
		private Code.KeyboardHook khScreenShot;
		private Code.KeyboardHook khAreaShot;

		/// <summary>
		/// Created anew for each area capture and disposed on left-button release; IfMouseDown adds
		/// the move handler to it.
		/// </summary>
		private Code.Mouse.MouseHook mhClick;
		/// <summary>
		/// Selection rectangle shown from the mouse press; its Left, Top, Width and Height define
		/// the area captured in IfMouseUp, after which it is closed.
		/// </summary>
		private Forms.ScreenshotForm blankForm_;
		/// <summary>
		/// Holds only the most recently shown error popup; each failure replaces the reference.
		/// </summary>
		private PopupErrorForm pef;

		/// <summary>
		/// Start point of the selected screen area
		/// </summary>
		private int lastX; //last X
		private int lastY; //last Y

		/// <summary>
		/// Config data, include email, pass, autorun and other
		/// </summary>
		ConfigData cfgData_;

		/// <summary>
		/// Session hash for uploading
		/// </summary>
		String hash_;

		/// <summary>
		/// Null until the first upload, then created and started once by whichever path needs it;
		/// later tasks queue onto the same instance, and it is stopped on close.
		/// </summary>
		UploadTaskManager utm_;

		/// <summary>
		/// Guards the write of uploadProgress and the repaint in ShowProgress, the callback handed
		/// to the upload manager.
		/// </summary>
		private object indexLock = new Object();
		
		/// <summary>
		/// constructor will set start position and startup system hook
		/// </summary>
		public Box()
		{
			// Set before InitializeComponent; Box_Load later centers the form itself and switches
			// to Manual.
			StartPosition = FormStartPosition.CenterScreen;
			InitializeComponent();

			// The tray icon and the form share one context menu, so both show the same items.
			notifyIcon.ContextMenuStrip = contextMenuStrip;
			notifyIcon.Visible = true;

			ShowInTaskbar = false;
		}

		/// <summary>
		/// Setup initials values at load handle("Autorun", "configfileexist" and other)
		/// </summary>
		private void Box_Load(object sender, System.EventArgs e) {
			//Reg system keys
			hash_ = String.Empty;
			utm_ = null;
			// If one registration throws, the hotkeys after it are skipped and a single popup is
			// shown.
			try {
				khScreenShot = new Code.KeyboardHook();
				khScreenShot.RegisterHotKey(upico.Code.ModifierKeys.Control, Keys.F12);
				khScreenShot.KeyPressed += new EventHandler<KeyPressedEventArgs> (this.сделатьСкриншотЭкранаToolStripMenuItem_Click);

				khWindowShot = new Code.KeyboardHook();
				khWindowShot.KeyPressed += new EventHandler<KeyPressedEventArgs> (this.IfPressed);
				khWindowShot.RegisterHotKey(Code.ModifierKeys.Control, Keys.F11);

				khAreaShot = new Code.KeyboardHook();
				khAreaShot.KeyPressed += new EventHandler<KeyPressedEventArgs>(this.захватитьОбластьЭкранаToolStripMenuItem_Click);
				khAreaShot.RegisterHotKey(upico.Code.ModifierKeys.Control, Keys.F10);
			}
			catch {
				pef = new PopupErrorForm("Не удалось зарегистрировать системный\r хук");
				pef.Show();
			}
			
			#region Registry
			//Take data about user
			if (RegistryHelper.HaveRegistryRecord())
			{
				if (RegistryHelper.LoadUserInformationFromRegistry(out cfgData_))
				{
					// Login is tried only when both email and password are non-empty; a failed
					// login leaves hash_ empty, so the next upload tries again.
					if (!String.IsNullOrEmpty(cfgData_.Email) && !String.IsNullOrEmpty(cfgData_.Password)
					&& !WebHelper.LoginToServer(cfgData_.Email, cfgData_.Password, out hash_))
					{
						hash_ = String.Empty;
					}
				}
				else
				{
					pef = new PopupErrorForm("Не удалось загрузить данные\rиз реестра");
					pef.Show();
				}

				//Add app to Autorun
				if (cfgData_.UseAutorun)
				{
					// When autorun is enabled, the entry is written again at every start.
					RegistryHelper.AddToAutorun(Application.ExecutablePath);
				}
			}
			else
			{
				if (RegistryHelper.AddRegistryRecord())
				{
					// First-run defaults have empty credentials, so no login happens until
					// settings are saved with an email and password.
					cfgData_ = new ConfigData(String.Empty, String.Empty, true, true, true, 10, 10);
					
					if (!RegistryHelper.AddToAutorun(Application.ExecutablePath))
					{
						pef = new PopupErrorForm("Не удалось добавить программу\r в автозапуск");
						pef.Show();
					}
				}
				else
				{
					pef = new PopupErrorForm("Не удалось добавить запись\r о программе в реестр");
					pef.Show();
				}
			}
			#endregion

			// Mono places a CenterScreen form after Load, over the position set here: the form is
			// centered now and kept where Load leaves it.
			CenterToScreen();
			StartPosition = FormStartPosition.Manual;

			// The saved position is used only if it lies left of or above the far edge of the
			// primary working area; for example, a Left of 2000 on a 1920-wide area is ignored and
			// the centered X stays.
			if (Screen.PrimaryScreen.WorkingArea.Width > cfgData_.Left)
				Left = cfgData_.Left;
			if (Screen.PrimaryScreen.WorkingArea.Height > cfgData_.Top)
				Top = cfgData_.Top;
		}

		void OpenSiteError(object sender, EventArgs e)
		{
			// Each of the three link menu items opens a fixed page in the default browser.
			WebHelper.OpenSiteInDefaultBrowser("http://imagehost.example/feedback/");
		}

		void OpenSite(object sender, EventArgs e)
		{
			WebHelper.OpenSiteInDefaultBrowser("http://imagehost.example/");
		}

		void OpenSiteHelp(object sender, EventArgs e)
		{
			WebHelper.OpenSiteInDefaultBrowser("http://imagehost.example/static.faq");
		}

		#region base handlers
		
		private void Box_MouseDown(object sender, MouseEventArgs e) {
			if (e.Button == MouseButtons.Left) {
				Code.WinApiWrapper.User32.ReleaseCapture();
				// Releasing capture and sending a non-client left-button press with a caption
				// hit-test makes Windows treat it as a title-bar drag, so the borderless form
				// moves when its body is dragged.
				Code.WinApiWrapper.User32.SendMessage(this.Handle, (int)Code.WinApiWrapper.Enumerations.Messages.WM_NCLBUTTONDOWN, (int)Code.WinApiWrapper.Enumerations.HitTest.HTCAPTION, 0);
			}
		}



		/// <summary>
		/// When user clicks Exit element of context menu
		/// </summary>
		private void ExitToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			Close();
		}
		
		/// <summary>
		/// Taking data and trying to upload
		/// </summary>
		private void Box_DragDrop(object sender, DragEventArgs e)
		{
			// Only the FileDrop string array is read, which DragEnter already limits drops to.
			e.Effect = DragDropEffects.All;
			String[] arr = (String[])e.Data.GetData(DataFormats.FileDrop);

            // Login happens only when there is no hash yet; if it fails, the popup is shown and
            // the dropped files are not queued.
            if (String.IsNullOrEmpty(hash_) && !WebHelper.LoginToServer(cfgData_.Email, cfgData_.Password, out hash_))
            {
                hash_ = String.Empty;
                pef = new PopupErrorForm("Сервис не доступен или вы не ввели\r данные для авторизации\r");
                pef.Show();
            }
            //Ok, hash ok!
            if (arr.Length > 0 && !String.IsNullOrEmpty(hash_))
            {
                if (utm_ == null)
                {
                    // Created once with ShowProgress as its progress callback; later drops and
                    // captures reuse it.
                    utm_ = new UploadTaskManager(ShowProgress, cfgData_.LoadToLastSessionAlbum);
                    utm_.Start();
                }
                // All dropped paths go into one task together with the current session hash.
                utm_.AddTask(new UploadTask(arr, hash_));
            }			
		}

		/// <summary>
		/// Calck if user drag it with file data. We must select drag effect
		/// </summary>
		private void Box_DragEnter(object sender, DragEventArgs e)
		{
			// Without an Effect the drop is refused, so only file drops reach Box_DragDrop.
			if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
			{
				e.Effect = DragDropEffects.All;
			}
		}

		/// <summary>
		/// Shows config form
		/// </summary>
		private void настройкиToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Config cfg = new Config(cfgData_);
			if (cfg.ShowDialog() == DialogResult.OK)
			{
				cfgData_ = cfg.ConfigData;
				// Clearing the hash forces a fresh login, with possibly changed credentials, on
				// the next upload.
				hash_ = String.Empty;
			}
		}

		/// <summary>
		/// Writes info from ConfigData to registry at close app
		/// </summary>
		private void Box_FormClosing(object sender, FormClosingEventArgs e)
		{
			// The current window position is stored so the next Box_Load can restore it.
			cfgData_.Top = Top;
			cfgData_.Left = Left;

			RegistryHelper.SaveUserInformationToRegistry(cfgData_);
			if (cfgData_.UseAutorun)
			{
				RegistryHelper.AddToAutorun(Application.ExecutablePath);
			}
			else
			{
				// Autorun is synced to the setting at every close, in both directions.
				RegistryHelper.RemoveFromAutorun();
			}

			if (utm_ != null)
			{
				utm_.Stop();
			}
		}
		#endregion

		/// <summary>
		/// Make screenshot
		/// </summary>
		private void сделатьСкриншотЭкранаToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The dialog starts in the process's current directory.
			saveScreenShot.InitialDirectory = Directory.GetCurrentDirectory();
			// Fields are unpadded and day-first; for example day 5, month 3, hour 14, minute 7,
			// second 9 give 5_3_<year>_14_7_9.
			String timestring = String.Format("{0}_{1}_{2}_{3}_{4}_{5}",  DateTime.Now.Day, DateTime.Now.Month, DateTime.Now.Year, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
			saveScreenShot.FileName = String.Format("screenshot_{0}.png", timestring);
			saveScreenShot.Filter = "Png files|*.png";

			if (saveScreenShot.ShowDialog() == DialogResult.OK)
			{
				// The form is hidden and the UI thread sleeps 300 ms so the form is not in the
				// image.
				this.Hide();
				Thread.Sleep(300); //Wait form hide

				//Make screenshot
				Bitmap bmp = new Bitmap(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
				Graphics gr = Graphics.FromImage(bmp);

				//Copy screen
				gr.CopyFromScreen(Screen.PrimaryScreen.Bounds.X, Screen.PrimaryScreen.Bounds.Y, 0, 0, Screen.PrimaryScreen.Bounds.Size, CopyPixelOperation.SourceCopy);
				bmp.Save(saveScreenShot.FileName, System.Drawing.Imaging.ImageFormat.Png);
				gr.Dispose();
				bmp.Dispose();
				
				Show(); //Return main form

				//PreviewForm
				PreviewForm prev = new PreviewForm(saveScreenShot.FileName);
				if (prev.ShowDialog() == DialogResult.OK)
				{
                    if (String.IsNullOrEmpty(hash_) && !WebHelper.LoginToServer(cfgData_.Email, cfgData_.Password, out hash_))
                    {
                        hash_ = String.Empty;
                        pef = new PopupErrorForm("Сервис не доступен или вы не ввели\r данные для авторизации\r");
                        pef.Show();
                    }

                    //Ok, hash ok!
                    if (!String.IsNullOrEmpty(hash_))
                    {
                        if (utm_ == null)
                        {
                            utm_ = new UploadTaskManager(ShowProgress, cfgData_.LoadToLastSessionAlbum);
                            utm_.Start();
                        }
                        // The single saved file is queued as its own task.
                        utm_.AddTask(new UploadTask(new String[] { saveScreenShot.FileName }, hash_));
                    }
				}
			}
		}

		private bool ShowProgress(int pr)
		{
				lock (indexLock)
				{
					uploadProgress = pr;
					// Refresh repaints at once, so Box_Paint draws the new percentage before this
					// returns; the return value is always true.
					this.Refresh();
				}
			return true;
		}

		/// <summary>
		/// Rised while form handled OnPaint event
		/// </summary>
		private void Box_Paint(object sender, PaintEventArgs e)
		{
			// The bar fills from the bottom with height 38*uploadProgress/100 in integer math. At 50
			// the top edge is 38-19=19, and at 0 the rectangle starts below the client area.
			using (Brush fill = new SolidBrush(Color.FromArgb(255,255,15)))
				e.Graphics.FillRectangle(fill, 0, 38 - (38 * uploadProgress / 100), 38, 38);
			
			// The percentage label is drawn at x=21 in the top row only while progress is
			// non-zero.
			if (uploadProgress != 0)
			{
				using (Font font = new Font("Arial", 6.0F))
					e.Graphics.DrawString(String.Format("{0}%", uploadProgress.ToString()), font, Brushes.Black, 21, 0);
				
			}
		}

		private void pictureBox1_MouseDown(object sender, MouseEventArgs e) {
			if (e.Button == MouseButtons.Left) {
				Code.WinApiWrapper.User32.ReleaseCapture();
				Code.WinApiWrapper.User32.SendMessage(this.Handle, (int)Code.WinApiWrapper.Enumerations.Messages.WM_NCLBUTTONDOWN, (int)Code.WinApiWrapper.Enumerations.HitTest.HTCAPTION, 0);
			}
		}
		#region Hotkeys

		/// <summary>
		/// Handling active window screenshot
		/// </summary>
		private void IfPressed(object sender, KeyPressedEventArgs e) {
            // Works only while the menu item is checked; it starts checked and CheckOnClick lets
            // the user toggle it.
            if (захватитьОкноToolStripMenuItem.Checked) {
                try {
                    IntPtr hwnd = Code.WinApiWrapper.User32.GetForegroundWindow();

                    Code.WinApiWrapper.User32.RECT rect;

                    // The foreground window is captured with its frame: its window DC is copied
                    // into a compatible bitmap the size of its rectangle.
                    Code.WinApiWrapper.User32.GetWindowRect(hwnd, out rect);

                    IntPtr sourceDC = Code.WinApiWrapper.User32.GetWindowDC(hwnd);

                    IntPtr memoryDC = Code.WinApiWrapper.GDI32.CreateCompatibleDC(sourceDC);

                    IntPtr hBitmap = Code.WinApiWrapper.GDI32.CreateCompatibleBitmap(sourceDC, rect.Width, rect.Height);
                    Code.WinApiWrapper.GDI32.SelectObject(memoryDC, hBitmap);
                    Code.WinApiWrapper.GDI32.BitBlt(memoryDC, 0, 0, rect.Width, rect.Height, sourceDC, 0, 0, CopyPixelOperation.SourceCopy);

                    // DCs are released before conversion, and the GDI bitmap is deleted right
                    // after FromHbitmap has made a managed Bitmap from it.
                    Code.WinApiWrapper.User32.ReleaseDC(hwnd, sourceDC);
                    Code.WinApiWrapper.GDI32.DeleteDC(memoryDC);

                    Bitmap im = Image.FromHbitmap(hBitmap);
                    Code.WinApiWrapper.GDI32.DeleteObject(hBitmap);

                    //Make
                    saveScreenShot.InitialDirectory = Directory.GetCurrentDirectory();
                    String timestring = String.Format("{0}_{1}_{2}_{3}_{4}_{5}", DateTime.Now.Day, DateTime.Now.Month, DateTime.Now.Year, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
                    saveScreenShot.FileName = String.Format("activewindow_{0}.png", timestring);
                    saveScreenShot.Filter = "Png files|*.png";

                    // The capture comes before the dialog, so the dialog never appears in the
                    // image.
                    if (saveScreenShot.ShowDialog() == DialogResult.OK) {
                        im.Save(saveScreenShot.FileName, System.Drawing.Imaging.ImageFormat.Png);

                        //PreviewForm
                        PreviewForm prev = new PreviewForm(im);
                        if (prev.ShowDialog() == DialogResult.OK) {
                            if (String.IsNullOrEmpty(hash_) && !WebHelper.LoginToServer(cfgData_.Email, cfgData_.Password, out hash_)) {
                                hash_ = String.Empty;
                                pef = new PopupErrorForm("Сервис не доступен или вы не ввели\r данные для авторизации\r");
                                pef.Show();
                            }

                            //Ok, hash ok!
                            if (!String.IsNullOrEmpty(hash_)) {
                                if (utm_ == null) {
                                    utm_ = new UploadTaskManager(ShowProgress, cfgData_.LoadToLastSessionAlbum);
                                    utm_.Start();
                                }
                                utm_.AddTask(new UploadTask(new String[] { saveScreenShot.FileName }, hash_));
                            }
                        }
                    }
                }
                catch {

                }
            }
		}

		private void захватитьОбластьЭкранаToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// A capture started again before the release unhooks the earlier hook first.
			if (mhClick != null)
				mhClick.Dispose();
			// Only button events are hooked here; movement is added in IfMouseDown after a press.
			mhClick = new Code.Mouse.MouseHook();
			mhClick.LeftButtonKeyUp += new EventHandler<Code.Mouse.MouseHook.MouseHookEventArgs>(this.IfMouseUp);
			mhClick.LeftButtonKeyDown += new EventHandler<Code.Mouse.MouseHook.MouseHookEventArgs>(this.IfMouseDown);
		}

		/// <summary>
		/// Event rised while mouse move
		/// </summary>
		private void IfMouseMove(object sender, Code.Mouse.MouseHook.MouseHookEventArgs e)
		{
			// Orders the corners between the anchor and the pointer so Width stays positive when
			// dragging left; for example, anchor 100 and pointer 40 give Left 40, Width 60.
			if (e.X > lastX)
			{
				blankForm_.Left = lastX;
				blankForm_.Width = e.X - blankForm_.Left;
			}
			else 
			{ 
				blankForm_.Left = e.X; 
				blankForm_.Width = lastX - e.X; 
			}

			// Same ordering vertically, so dragging upward gives the pointer as Top and a positive
			// Height.
			if (e.Y > lastY)
			{
				blankForm_.Top = lastY;
				blankForm_.Height = e.Y - blankForm_.Top;
			}
			else 
			{ 
				blankForm_.Top = e.Y;
				blankForm_.Height = lastY - e.Y;
			}
		}

		/// <summary>
		/// Event rised while mouse up
		/// </summary>
		private void IfMouseUp(object sender, Code.Mouse.MouseHook.MouseHookEventArgs e)
		{
			// The hook is disposed first so no more move or button events arrive during capture,
			// and the selection form is hidden so it is not in the image.
			mhClick.Dispose();
			blankForm_.Hide();

			//Make screenshot
			try 
			{
				// Copies from the desktop window's DC, starting at the selection's screen offset,
				// into a bitmap sized to the selection.
				IntPtr hwnd = Code.WinApiWrapper.User32.GetDesktopWindow();
				
				IntPtr sourceDC = Code.WinApiWrapper.User32.GetWindowDC(hwnd);

				IntPtr memoryDC = Code.WinApiWrapper.GDI32.CreateCompatibleDC(sourceDC);
				
				IntPtr hBitmap = Code.WinApiWrapper.GDI32.CreateCompatibleBitmap(sourceDC, blankForm_.Width, blankForm_.Height);
				Code.WinApiWrapper.GDI32.SelectObject(memoryDC, hBitmap);
				Code.WinApiWrapper.GDI32.BitBlt(memoryDC, 0, 0, blankForm_.Left + blankForm_.Width, blankForm_.Top + blankForm_.Height, sourceDC, blankForm_.Left, blankForm_.Top, CopyPixelOperation.SourceCopy);

				Code.WinApiWrapper.User32.ReleaseDC(hwnd, sourceDC);
				Code.WinApiWrapper.GDI32.DeleteDC(memoryDC);

				Bitmap im = Image.FromHbitmap(hBitmap);
				Code.WinApiWrapper.GDI32.DeleteObject(hBitmap);

                //Make
                saveScreenShot.InitialDirectory = Directory.GetCurrentDirectory();
                String timestring = String.Format("{0}_{1}_{2}_{3}_{4}_{5}", DateTime.Now.Day, DateTime.Now.Month, DateTime.Now.Year, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
                saveScreenShot.FileName = String.Format("selectedarea_{0}.png", timestring);
                saveScreenShot.Filter = "Png files|*.png";

                if (saveScreenShot.ShowDialog() == DialogResult.OK) {
                    im.Save(saveScreenShot.FileName, System.Drawing.Imaging.ImageFormat.Png);

                    //PreviewForm
                    PreviewForm prev = new PreviewForm(im);
                    if (prev.ShowDialog() == DialogResult.OK) {
                        if (String.IsNullOrEmpty(hash_) && !WebHelper.LoginToServer(cfgData_.Email, cfgData_.Password, out hash_)) {
                            hash_ = String.Empty;
                            pef = new PopupErrorForm("Сервис не доступен или вы не ввели\r данные для авторизации\r");
                            pef.Show();
                        }

                        //Ok, hash ok!
                        if (!String.IsNullOrEmpty(hash_)) {
                            if (utm_ == null) {
                                utm_ = new UploadTaskManager(ShowProgress, cfgData_.LoadToLastSessionAlbum);
                                utm_.Start();
                            }
                            utm_.AddTask(new UploadTask(new String[] { saveScreenShot.FileName }, hash_));
                        }
                    }
                }
			}
			catch {

			}
			// The selection form is closed after the try block, whether capture succeeded or not.
			blankForm_.Close();
		}

		/// <summary>
		/// Event rised while mouse down
		/// </summary>
		private void IfMouseDown(object sender, Code.Mouse.MouseHook.MouseHookEventArgs e)
		{
			// The move handler is attached only after a press, so the rectangle follows the
			// pointer only while dragging.
			mhClick.MouseMove += new EventHandler<Code.Mouse.MouseHook.MouseHookEventArgs>(this.IfMouseMove);
			// The selection starts as a 1x1 form at the press point, and that point is kept as the
			// fixed anchor.
			blankForm_ = new Forms.ScreenshotForm(e.X, e.Y);
			lastX = e.X;
			lastY = e.Y;
			blankForm_.Show();
		}

		#endregion
	}
}
