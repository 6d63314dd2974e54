namespace Symbol.StandardForms
{
	using System;
	using System.Runtime.InteropServices;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// About dialog showing the application description and a notice, scaled to the device screen.
	/// </summary>
	public class About : Form
	{
		
		#region Windows API
		[DllImport("coredll.dll")]
		internal static extern int GetDeviceCaps(IntPtr hdc, int index);

		[DllImport("coredll.dll")]
		internal static extern int GetCapture();

		[DllImport("coredll.dll")]
		private static extern IntPtr GetDC(IntPtr hWnd);

		[DllImport("coredll.dll")]
		private static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);
		#endregion Windows API

		#region Constants
		private const double maxLength = 3.5;
		#endregion Constants

		#region Windows Designer Generated Code
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.ListBox listBox1;
		private System.Windows.Forms.Label Description;
		#endregion Windows Designer Generated Code

		#region Member
		private bool bInitialScale = true;
		private bool bSkipMaxLen = false;
		private static bool bPortrait = true;
		private int resWidthReference = 246;
		private int resHeightReference = 295;
		#endregion Member

		#region Methods


		/// <summary>
		/// Sets the Form size based on the resolution of the device screen.
		/// </summary>
		public void DoScale()
		{
			Rectangle screenRectangle = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
			int screenWidth = screenRectangle.Width;
        
			if (screenWidth > System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height)
				bPortrait = false;

			if (this.WindowState == System.Windows.Forms.FormWindowState.Maximized)
				bSkipMaxLen = true;

			if ((Win32.PlatformType.IndexOf("WinCE") != -1 ) ||
				(Win32.PlatformType.IndexOf("WindowsCE") != -1 ) ||
				(Win32.PlatformType.IndexOf("Windows CE") != -1 ))
			{
				resWidthReference = this.Width;
				resHeightReference = this.Height;
			}

			Scale(this);
		}

		private static void Scale(About frm)
		{
			Rectangle screenRectangle = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea;
			int screenWidth	= screenRectangle.Width;
			int screenHeight = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height;

			if ((System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width <= (1.5 * System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height)) && 
				(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height <= (1.5 * System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width)))
			{}
			else
				if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width > System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height)
				screenWidth = (int)(1.33 * screenHeight);

			float DPIX = GetDPIX();

			if (frm.bInitialScale)
			{
				if (Win32.PlatformType.IndexOf("PocketPC") != -1)
					frm.Width = screenWidth;
				else
					frm.Width = frm.Width * screenWidth / frm.resWidthReference;
			}

			if (frm.Width <= (maxLength * DPIX) || frm.bSkipMaxLen)
			{
				foreach(Control c in frm.Controls)
				{
					c.Width = c.Width * frm.Width / frm.resWidthReference;
					c.Left = c.Left * frm.Width / frm.resWidthReference;
#if !SFCOMPACT
					if (c is TabControl )
						foreach(TabPage tap in c.Controls)
							foreach (Control t in tap.Controls)
							{
								t.Width = t.Width * frm.Width / frm.resWidthReference;
								t.Left = t.Left * frm.Width / frm.resWidthReference;
							}
#endif //!SFCOMPACT
				}
			}
			else
			{
				foreach(Control c in frm.Controls)
				{
					c.Width = (int)(c.Width * screenWidth * (maxLength * DPIX) / (frm.resWidthReference * frm.Width));
					c.Left = (int)(c.Left * screenWidth * (maxLength * DPIX) / (frm.resWidthReference * frm.Width));
#if !SFCOMPACT
					if (c is TabControl )
						foreach(TabPage tap in c.Controls)
							foreach (Control t in tap.Controls)
							{
								t.Width = (int)(t.Width * screenWidth * (maxLength * DPIX) / (frm.resWidthReference * frm.Width));
								t.Left = (int)(t.Left * screenWidth * (maxLength * DPIX) / (frm.resWidthReference * frm.Width));
							}
#endif //!SFCOMPACT
				}
				frm.Width = (int)(frm.Width * (maxLength * DPIX)) / frm.Width;
			}

			frm.resWidthReference = frm.Width;

			if ((System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width <= (1.5 * System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height)) &&
				(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height <= (1.5 * System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width)))
			{}
			else
				if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height > System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width)
				screenHeight = (int)(1.33 * screenWidth);

			float DPIY = GetDPIY();

			if (frm.bInitialScale)
			{
				if (Win32.PlatformType.IndexOf("PocketPC") != -1)
					frm.Height = screenHeight;
				else
					frm.Height = frm.Height * screenHeight / frm.resHeightReference;
			}

			if (frm.Height <= (maxLength * DPIY) || frm.bSkipMaxLen)
			{
				foreach(Control c in frm.Controls)
				{
					c.Height = c.Height * frm.Height / frm.resHeightReference;
					c.Top = c.Top * frm.Height / frm.resHeightReference;
#if !SFCOMPACT
					if (c is TabControl)
						foreach(TabPage tap in c.Controls)
							foreach (Control t in tap.Controls)
							{
								t.Height = t.Height * frm.Height / frm.resHeightReference;
								t.Top = t.Top * frm.Height / frm.resHeightReference;
							}
#endif //!SFCOMPACT
				}
			}
			else
			{
				foreach(Control c in frm.Controls)
				{
					c.Height = (int)(c.Height * screenHeight * (maxLength * DPIY) / (frm.resHeightReference * frm.Height));
					c.Top = (int)(c.Top * screenHeight * (maxLength * DPIY) / (frm.resHeightReference * frm.Height));
#if !SFCOMPACT
					if (c is TabControl )
						foreach(TabPage tap in c.Controls)
							foreach (Control t in tap.Controls)
							{
								t.Height = (int)(t.Height * screenHeight * (maxLength * DPIY) / (frm.resHeightReference * frm.Height));
								t.Top = (int)(t.Top * screenHeight * (maxLength * DPIY) / (frm.resHeightReference * frm.Height));
							}
#endif //!SFCOMPACT
				}
				frm.Height = (int)(frm.Height * (maxLength * DPIY)) / frm.Height;
			}

			frm.resHeightReference = frm.Height;

			if (frm.bInitialScale)
				frm.bInitialScale = false;

			if (frm.bSkipMaxLen)
				frm.bSkipMaxLen = false;
		}

		private static float GetDPIX()
		{
			IntPtr hdc = About.GetDC(IntPtr.Zero);
			float DPIX = About.GetDeviceCaps(hdc, 88);
			About.ReleaseDC(IntPtr.Zero, hdc);
			return DPIX;
		}

		private static float GetDPIY()
		{
			IntPtr hdc = About.GetDC(IntPtr.Zero);
			float DPIY = About.GetDeviceCaps(hdc, 90);
			About.ReleaseDC(IntPtr.Zero, hdc);
			return DPIY;
		}
		#endregion Methods

		/// <summary>
		/// Initializes the About control
		/// </summary>
		public About()
		{
			InitializeComponent();
			this.Width = 246;
			this.Height = 295;
			DoScale();
			OKButton.Focus();
		}

		#region Windows Designer Generated Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>    
		private void InitializeComponent()
		{
			this.OKButton = new System.Windows.Forms.Button();
			this.Description = new System.Windows.Forms.Label();
			this.listBox1 = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// OKButton
			// 
			OKButton.Location = new System.Drawing.Point(88, 240);
			OKButton.Name = "OKButton";
			OKButton.Size = new System.Drawing.Size(64, 25);
			OKButton.TabIndex = 2;
			OKButton.Text = "OK";
			OKButton.Click += new System.EventHandler(OKButton_Click);
			OKButton.KeyDown += new System.Windows.Forms.KeyEventHandler(OKButton_KeyDown);
			// 
			// Description
			// 
			Description.Location = new System.Drawing.Point(0, 8);
			Description.Name = "Description";
			Description.Size = new System.Drawing.Size(240, 120);
			// 
			// listBox1
			// 
			listBox1.Items.Add(@"This sample application is supplied to demonstrate");
			listBox1.Items.Add(@"various device features and/or programming practices.");
			listBox1.Items.Add(@"It is not intended for production use and no warranty");
			listBox1.Items.Add(@"of usability for any other purpose is made.");
			listBox1.Items.Add(@"");
			listBox1.Items.Add(@"Copyright © 2011 Pritatro Solutions, Inc.");
			listBox1.Items.Add(@"All rights reserved.");
			listBox1.Location = new System.Drawing.Point(0, 136);
			listBox1.Name = "listBox1";
			listBox1.Size = new System.Drawing.Size(240, 86);
			listBox1.TabIndex = 1;
			// 
			// About
			// 
			this.AutoScaleMode = AutoScaleMode.Inherit;
			this.ClientSize = new System.Drawing.Size(240, 294);
			this.Controls.Add(this.Description);
			this.Controls.Add(this.listBox1);
			this.Controls.Add(this.OKButton);
			this.Name = "About";
			this.Text = "About";
			this.Load += new System.EventHandler(this.Symbol_Load);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Symbol_KeyUp);
			this.Resize += new System.EventHandler(this.About_Resize);
			this.ResumeLayout(false);

		}
		#endregion Windows Designer Generated Code

		#region Methods
		/// <summary>
		/// About dialog object to launch
		/// </summary>
		/// <param name="Title">Caption of the form</param>
		/// <param name="Description">Description of the application</param>
		public static void Run(string Title, string Description)
		{
			About about = new About();

			if(Title != null)
				about.Text = Title;

			if(Description != null)
				about.Description.Text = Description;

			about.ShowDialog();
			about.Dispose();
		}
		#endregion Methods

#region Events
		private void OKButton_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void OKButton_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyValue == (int)Keys.Enter)
				OKButton_Click(this, e);
		}

		private void Symbol_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			OKButton.Focus();
		}

		private void Symbol_Load(object sender, System.EventArgs e)
		{
			listBox1.Font = new Font("Tahoma", 7.75F, FontStyle.Regular);

			if (Win32.PlatformType.IndexOf("PocketPC") != -1)
				this.Menu = new MainMenu();
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			Font font = this.listBox1.Font;
			this.listBox1.Font = null;
			font.Dispose();
			base.OnClosing (e);
		}

#endregion Events

		private void About_Resize(object sender, System.EventArgs e)
		{
			if (bInitialScale)
				return;

			if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width > System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height)
			{
				if (bPortrait)
				{
					bPortrait = false;
					bInitialScale = true;
					Scale(this);
				}
				else
				{
					bSkipMaxLen = true;
					Scale(this);
				}
			}
			else
			{
				if (!bPortrait)
				{
					bPortrait = true;
					bInitialScale = true;
					Scale(this);
				}
				else
				{
					bSkipMaxLen = true;
					Scale(this);
				}
			}
		}
	}
}
