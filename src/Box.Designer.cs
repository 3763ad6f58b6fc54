namespace upico {
	partial class Box {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.NotifyIcon notifyIcon;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem сделатьСкриншотЭкранаToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem захватитьОбластьЭкранаToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem захватитьОкноToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem настройкиToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem помощьToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem выходToolStripMenuItem;
		private System.Windows.Forms.SaveFileDialog saveScreenShot;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Box));
            this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.сделатьСкриншотЭкранаToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.захватитьОкноToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.захватитьОбластьЭкранаToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.настройкиToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.помощьToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.выходToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveScreenShot = new System.Windows.Forms.SaveFileDialog();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // notifyIcon
            // 
            this.notifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon.Icon")));
            this.notifyIcon.Text = "uPico";
            this.notifyIcon.Visible = true;
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.сделатьСкриншотЭкранаToolStripMenuItem,
            this.захватитьОкноToolStripMenuItem,
            this.захватитьОбластьЭкранаToolStripMenuItem,
            this.toolStripMenuItem1,
            this.настройкиToolStripMenuItem,
            this.toolStripMenuItem3,
            this.помощьToolStripMenuItem,
            this.toolStripMenuItem4,
            this.toolStripMenuItem2,
            this.выходToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(333, 214);
            // 
            // сделатьСкриншотЭкранаToolStripMenuItem
            // 
            this.сделатьСкриншотЭкранаToolStripMenuItem.Name = "сделатьСкриншотЭкранаToolStripMenuItem";
            this.сделатьСкриншотЭкранаToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl + F12";
            this.сделатьСкриншотЭкранаToolStripMenuItem.Size = new System.Drawing.Size(332, 22);
            this.сделатьСкриншотЭкранаToolStripMenuItem.Text = "Сделать скриншот экрана";
            this.сделатьСкриншотЭкранаToolStripMenuItem.Click += new System.EventHandler(this.сделатьСкриншотЭкранаToolStripMenuItem_Click);
            // 
            // захватитьОкноToolStripMenuItem
            // 
            this.захватитьОкноToolStripMenuItem.Checked = true;
            this.захватитьОкноToolStripMenuItem.CheckOnClick = true;
            this.захватитьОкноToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.захватитьОкноToolStripMenuItem.Name = "захватитьОкноToolStripMenuItem";
            this.захватитьОкноToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl + F11";
            this.захватитьОкноToolStripMenuItem.Size = new System.Drawing.Size(332, 22);
            this.захватитьОкноToolStripMenuItem.Text = "Делать скриншот активного окна по ";
            // 
            // захватитьОбластьЭкранаToolStripMenuItem
            // 
            this.захватитьОбластьЭкранаToolStripMenuItem.Name = "захватитьОбластьЭкранаToolStripMenuItem";
            this.захватитьОбластьЭкранаToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl + F10";
            this.захватитьОбластьЭкранаToolStripMenuItem.Size = new System.Drawing.Size(332, 22);
            this.захватитьОбластьЭкранаToolStripMenuItem.Text = "Захватить область экрана";
            this.захватитьОбластьЭкранаToolStripMenuItem.Click += new System.EventHandler(this.захватитьОбластьЭкранаToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(329, 6);
            // 
            // настройкиToolStripMenuItem
            // 
            this.настройкиToolStripMenuItem.Name = "настройкиToolStripMenuItem";
            this.настройкиToolStripMenuItem.Size = new System.Drawing.Size(332, 22);
            this.настройкиToolStripMenuItem.Text = "Настройки";
            this.настройкиToolStripMenuItem.Click += new System.EventHandler(this.настройкиToolStripMenuItem_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(332, 22);
            this.toolStripMenuItem3.Text = "Перейти на сайт";
            this.toolStripMenuItem3.Click += new System.EventHandler(this.OpenSite);
            // 
            // помощьToolStripMenuItem
            // 
            this.помощьToolStripMenuItem.Name = "помощьToolStripMenuItem";
            this.помощьToolStripMenuItem.Size = new System.Drawing.Size(332, 22);
            this.помощьToolStripMenuItem.Text = "Помощь";
            this.помощьToolStripMenuItem.Click += new System.EventHandler(this.OpenSiteHelp);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(329, 6);
            // 
            // выходToolStripMenuItem
            // 
            this.выходToolStripMenuItem.Name = "выходToolStripMenuItem";
            this.выходToolStripMenuItem.Size = new System.Drawing.Size(332, 22);
            this.выходToolStripMenuItem.Text = "Выход";
            this.выходToolStripMenuItem.Click += new System.EventHandler(this.ExitToolStripMenuItem_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.BackgroundImage")));
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(38, 38);
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(332, 22);
            this.toolStripMenuItem4.Text = "Сообщить об ошибке";
            this.toolStripMenuItem4.Click += new System.EventHandler(this.OpenSiteError);
            // 
            // Box
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(38, 38);
            this.ContextMenuStrip = this.contextMenuStrip;
            this.ControlBox = false;
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximumSize = new System.Drawing.Size(38, 38);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(38, 38);
            this.Name = "Box";
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.Load += new System.EventHandler(this.Box_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Box_Paint);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.Box_DragDrop);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Box_MouseDown);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.Box_DragEnter);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Box_FormClosing);
            this.contextMenuStrip.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
		}
		#endregion
	}
}
