/*
 * Shows a modal dialog that lists and edits the properties of an API object, and scales its layout
 * to the screen size and DPI. Run or the constructor builds the controls and calls DoScale; Load
 * then creates the ComboList row view and fills it through PopulatePropertyInfo. Choosing a class
 * row pushes the current API, change snapshot and title onto three parallel stacks and shows the
 * subclass. OK or Cancel pops one level and either shows the parent again or closes the form.
 * Scale, DoScale and the Resize handler share bInitialScale, bSkipMaxLen, the per-form reference
 * size and the static bPortrait flag.
 */
using Symbol;
using Symbol.Attributes;
using EltaVan;
using System;
using System.Collections;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Symbol.StandardForms
{
    /// <summary>
    /// StandardForms namespace provides standard forms for use
    /// </summary>
    public class GenericUI : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.Button CancelButton;
        private System.Windows.Forms.Panel PropertiesPanel;

        /// <summary>
        /// Holds only the attributes that have a row in the list, in row order, so a row index from
        /// the list can index this array directly.
        /// </summary>
        private PropertyAttribute[] MyPropertyAttribute;
        private ComboList MyComboList;
        private API MyEditAPI;
        private API MyAPI;
        private String MyTitle;
        /// <summary>
        /// Change snapshot for the level being shown; Cancel passes it to Changes.Restore.
        /// </summary>
        private Object MySaveInfo;
        private bool IsEditing;
        /// <summary>
        /// StackOfAPI, StackOfSaveInfo and StackOfTitle are pushed and popped together, so the same
        /// index in each refers to one parent level.
        /// </summary>
        private ArrayList StackOfAPI;
        private ArrayList StackOfSaveInfo;
        private ArrayList StackOfTitle;
        /// <summary>
        /// One-shot flag: when set, the next Scale skips the 5.5 inch cap and scales controls only
        /// in proportion to the form size; Scale clears it at the end.
        /// </summary>
        private bool bSkipMaxLen = false;
        
        // In order to determine DPI
        [DllImport("coredll.dll")]
        internal static extern int GetDeviceCaps(IntPtr hdc, int index);

        [DllImport("coredll.dll")]
        internal static extern int GetCapture();

        [DllImport("coredll.dll")]
        private static extern IntPtr GetDC(IntPtr hWnd);

        [DllImport("coredll.dll")]
        private static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        //***********************************************************************
        //---------------------DPI Scaling Functions---------------------
        //***********************************************************************
        private static bool bPortrait = true; //by default 

        //-----------------------------------------------------------------
        //can be called to scale the form manually
        public void DoScale()
        {
            // bPortrait is static, so every GenericUI instance shares the orientation last seen;
            // DoScale only ever clears it.
            if (Screen.PrimaryScreen.Bounds.Width > Screen.PrimaryScreen.Bounds.Height)
            {
                bPortrait = false;
            }

            // A maximized form fills the screen, so the size cap is skipped for this first scale.
            if (this.WindowState == System.Windows.Forms.FormWindowState.Maximized)
            {
                bSkipMaxLen = true;
            }

            // On CE platforms the current form size becomes the reference, so the first Scale maps
            // from that size instead of the 246 x 295 design size.
            if (Win32.PlatformType.IndexOf("WinCE") != -1 || Win32.PlatformType.IndexOf("WindowsCE") != -1
                    || Win32.PlatformType.IndexOf("Windows CE") != -1)
            {
                resWidthReference = this.Width;
                resHeightReference = this.Height;
            }

	    Scale(this);
        }

        //------------------------------
        static void Scale(GenericUI frm)
        {
            // w and h start as the working area, which excludes the taskbar and menu areas.
            int w;
            int h;

            w = Screen.PrimaryScreen.WorkingArea.Width; //for WM
            h = Screen.PrimaryScreen.WorkingArea.Height;//for WM

            //this will make sure that default form window size is cool for WP and CE both
            if((Screen.PrimaryScreen.Bounds.Width > 1.5* Screen.PrimaryScreen.Bounds.Height) || (Screen.PrimaryScreen.Bounds.Height > 1.5*Screen.PrimaryScreen.Bounds.Width))
            {
                // On a screen more than 1.5 times wider than tall, the target width is held to
                // 1.33 times the height; a working height of 450 gives w = 598.
                if(Screen.PrimaryScreen.Bounds.Width > Screen.PrimaryScreen.Bounds.Height)
                {
                    w = (int)(1.33 * h);
                }
            }
            //---------------------------------------
            //-----------------------------------------------------------------
            //In order to determine dpi
            float dpiX = GetDPIX();

            //Scale the width
            if(frm.bInitialScale == true)
            {
                // On PocketPC the form takes the whole target width; elsewhere it grows by w over
                // the reference width, so a 246 wide form with w = 480 becomes 246*480/246 = 480.
                if(Win32.PlatformType.IndexOf("PocketPC") != -1)
                {
                    frm.Width = w;
                }
                else
                {
                    frm.Width = (frm.Width * w) / frm.resWidthReference;
                }
            }

            // Cap in inches; multiplied by the DPI it gives a pixel limit, 5.5*192 = 1056 pixels
            // at 192 DPI.
            const double maxLength = 5.5;

            //maximum 5.5 inch width
            if((float)frm.Width <= maxLength * dpiX || frm.bSkipMaxLen == true)
            {
                // Within the cap each control's width and left edge scale by the new form width
                // over the reference width, in integer math; at 480 over 246 a 64 wide button
                // becomes 124 and a left of 168 becomes 327.
                foreach (Control c in frm.Controls)
                {
                    c.Width = (c.Width * frm.Width)/frm.resWidthReference;
                    c.Left = (c.Left * frm.Width)/frm.resWidthReference;

                    // Only TabControl pages are walked into; children of other containers, such as
                    // PropertiesPanel, are not resized here.
                    if(c is System.Windows.Forms.TabControl)
                    {
                        foreach(TabPage tabPage in c.Controls)
                        {
                            foreach(Control x in tabPage.Controls)
                            {
                                x.Width = (x.Width * frm.Width)/frm.resWidthReference;
                                x.Left = (x.Left * frm.Width)/frm.resWidthReference;
                            }
                        }
                    }
                }	
            }
            else
            {
                foreach (Control c in frm.Controls)
                {
                    // Past the cap, controls scale by w over the reference times the cap over the
                    // form width; with w and Width 1200, reference 246 and a 1056 cap, a width of
                    // 64 becomes 274.
                    c.Width = (int)(c.Width * w * (maxLength * dpiX) / (frm.resWidthReference * frm.Width));
                    c.Left = (int)(c.Left * w * (maxLength * dpiX) / (frm.resWidthReference * frm.Width));

                    if(c is System.Windows.Forms.TabControl)
                    {
                        foreach(TabPage tabPage in c.Controls)
                        {
                            foreach(Control x in tabPage.Controls)
                            {
                                x.Width = (int)(x.Width * w * (maxLength * dpiX) / (frm.resWidthReference * frm.Width));
                                x.Left = (int)(x.Left * w * (maxLength * dpiX) / (frm.resWidthReference * frm.Width));
                            }
                        }
                    }
                }	
                // Integer division of the truncated product by the same width leaves the form at
                // about the cap, about 1056 pixels at 192 DPI.
                frm.Width = (int)(frm.Width * (maxLength * dpiX)) / frm.Width;
            } 
            // The new width becomes the reference, so the next Scale call measures its change from
            // the current layout.
            frm.resWidthReference = frm.Width;
            //-------------------------------------------------------
            //Scale the height
            if((Screen.PrimaryScreen.Bounds.Width > 1.5* Screen.PrimaryScreen.Bounds.Height) || (Screen.PrimaryScreen.Bounds.Height > 1.5*Screen.PrimaryScreen.Bounds.Width))
            {
                // Same 1.33 aspect limit as for the width, applied to the height on a screen much
                // taller than wide.
                if (Screen.PrimaryScreen.Bounds.Height > Screen.PrimaryScreen.Bounds.Width)
                {
                    h = (int)(1.33 * w);
                }
            }
            //----------------------------------------

            float dpiY = GetDPIY();

            //Scale the height
            if(frm.bInitialScale == true)
            {
                if(Win32.PlatformType.IndexOf("PocketPC") != -1)
                {
                    frm.Height = h;
                }
                else
                {
                    frm.Height = (frm.Height * h) / frm.resHeightReference;
                }
            }
            //maximum 5.5 inch height
            if((float)frm.Height <= maxLength * dpiY || frm.bSkipMaxLen == true)
            {
                foreach (Control c in frm.Controls)
                {
                    c.Height = (c.Height * frm.Height)/frm.resHeightReference;
                    c.Top = (c.Top * frm.Height)/frm.resHeightReference;

                    if(c is System.Windows.Forms.TabControl)
                    {
                        foreach(TabPage tabPage in c.Controls)
                        {
                            foreach(Control x in tabPage.Controls)
                            {
                                x.Height = (x.Height * frm.Height)/frm.resHeightReference;
                                x.Top = (x.Top * frm.Height)/frm.resHeightReference;
                            }
                        }
                    }
                }	
            }
            else
            {
                foreach (Control c in frm.Controls)
                {
                    c.Height = (int)(c.Height * h * (maxLength * dpiY) / (frm.resHeightReference * frm.Height));
                    c.Top = (int)(c.Top * h * (maxLength * dpiY) / (frm.resHeightReference * frm.Height));

                    if(c is System.Windows.Forms.TabControl)
                    {
                        foreach(TabPage tabPage in c.Controls)
                        {
                            foreach(Control x in tabPage.Controls)
                            {
                                x.Height = (int)(x.Height * h * (maxLength * dpiY) / (frm.resHeightReference * frm.Height));
                                x.Top = (int)(x.Top * h * (maxLength * dpiY) / (frm.resHeightReference * frm.Height));
                            }
                        }
                    }
                }	
                frm.Height = (int)(frm.Height * (maxLength * dpiY)) / frm.Height;
            }
            // resHeightReference now equals the form height, which Load uses when sizing list
            // rows.
            frm.resHeightReference = frm.Height;

            // Once cleared, bInitialScale makes later calls keep the form size and rescale only
            // the controls, and lets Resize events through.
            if(frm.bInitialScale == true)
            {
                frm.bInitialScale = false;
            }

            if(frm.bSkipMaxLen == true)
            {
                frm.bSkipMaxLen = false;
            }	
        }

        //-----------------------------------------------------------------
        //Reference size the form layout was designed for
        private bool bInitialScale = true;
        /// <summary>
        /// Design-time size that the InitializeComponent coordinates are laid out against, such as
        /// the buttons at y = 240.
        /// </summary>
        private int resWidthReference = 246;
        private int resHeightReference = 295;

        //***********************************************************************
        //-----------------------Scaling Functions END-----------------------
        //***********************************************************************

        //----------------------------------------------------------------------------
        //This function gets X dpi

        private static float GetDPIX()
        {
            // GetDC with a zero handle gives the screen DC, which must be released after the
            // capability is read.
            IntPtr hdc = GetDC(IntPtr.Zero);
            float dpiX = GetDeviceCaps(hdc, 88 /* LOGPIXELSX */);
            ReleaseDC(IntPtr.Zero, hdc);
            return dpiX;
        }

        //-----------------------------------------------------------------
        //This function gets Y dpi
        private static float GetDPIY()
        {
            IntPtr hdc = GetDC(IntPtr.Zero);
            float dpiY = GetDeviceCaps(hdc, 90 /* LOGPIXELSY */);
            ReleaseDC(IntPtr.Zero, hdc);
            return dpiY;
        }

        //----------------------------------------------------------------------------

        public static void Run(API APItoEdit)
        {
            // ShowDialog blocks until the form closes, so Run returns only after editing ends.
            new GenericUI(APItoEdit).ShowDialog();
            
        }

        public GenericUI(API APItoEdit)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Stored for Load, which fills the list when the form is first shown.
            this.MyEditAPI = APItoEdit;

            // Runs after InitializeComponent because Scale walks the Controls collection built
            // there.
            DoScale();

            OKButton.Focus();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.PropertiesPanel = new System.Windows.Forms.Panel();
            this.OKButton = new System.Windows.Forms.Button();
            this.CancelButton = new System.Windows.Forms.Button();
            
            //
            // PropertiesPanel
            //
            this.PropertiesPanel.Location = new System.Drawing.Point(8, 0);
            this.PropertiesPanel.Size = new System.Drawing.Size(224, 225);
            //
            // OKButton
            //
            this.OKButton.Location = new System.Drawing.Point(168, 240);
            this.OKButton.Size = new System.Drawing.Size(64, 25);
            this.OKButton.Text = "OK";
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            this.OKButton.KeyDown += new KeyEventHandler(OKButton_KeyDown);
            //
            // CancelButton
            //
            this.CancelButton.Location = new System.Drawing.Point(8, 240);
            this.CancelButton.Size = new System.Drawing.Size(64, 25);
            this.CancelButton.Text = "Cancel";
            this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            this.CancelButton.KeyDown += new KeyEventHandler(CancelButton_KeyDown);
            //
            // Parent
            //
            this.Controls.Add(this.PropertiesPanel);
            this.Controls.Add(this.CancelButton);
            this.Controls.Add(this.OKButton);

            this.MinimizeBox = false;
            this.Text = "Generic UI";
            this.Resize += new System.EventHandler(this.GenericUI_Resize);
            this.Load += new EventHandler(GenericUI_Load);

            this.KeyUp += new KeyEventHandler(GenericUI_KeyUp);

        }
        #endregion  Windows Form Designer generated code

        /// <summary>
        /// Runs on first show, after the constructor's DoScale has set the reference size to the
        /// scaled form size.
        /// </summary>
        private void GenericUI_Load(object sender, EventArgs e)
        {
            //------------------------------------------dpi stuff
            //In order to find the DPI
            float dpiY = GetDPIY();

            // Row height is 20 pixels scaled by working height over the reference height and by
            // DPI over 96; a 295 high working area at 96 DPI with a 295 reference gives 20.
            MyComboList = new ComboList(" ",PropertiesPanel, (int)((float)(20 * Screen.PrimaryScreen.WorkingArea.Height * dpiY)/ (float)(resHeightReference*96)));
            MyComboList.Notify += new SymListNotify(this.ComboListChanged);
            PopulatePropertyInfo(MyEditAPI, null);
            //----------------------------------------------------
            if (Win32.PlatformType.IndexOf("PocketPC") != -1)
            {
                Menu = new MainMenu();
            }
        }

        private void PopulatePropertyInfo(API TheAPI, string s)
        {
            // The wait cursor is saved and set back in finally, so an exception from the API calls
            // still restores it.
            bool saveWaitCursor = Win32.WaitCursor;
            Win32.WaitCursor = true;
            try
            {
                // The first call takes the API's own text as the title; each later call with a
                // name appends it, so titles read as a path of nested names.
                if (this.MyTitle == null)
                    this.MyTitle = TheAPI.Text;
                else if (s != null)
                    this.MyTitle = this.MyTitle + " " + s;
                // The list is hidden while rows are rebuilt and shown again only after
                // UpdateControl.
                MyComboList.Hide();
                MyComboList.Text = this.MyTitle;
                MyComboList.Clear();
                MyAPI = TheAPI;
                // A snapshot is taken only when none is held; Push clears it, so each nested level
                // gets its own snapshot while a re-shown parent keeps the one it had.
                if (MySaveInfo == null)
                    MySaveInfo = TheAPI.Changes.SaveEx(true);
                MyPropertyAttribute = TheAPI.GetProperties(true);
                // With no properties the list stays hidden and empty.
                if (MyPropertyAttribute == null)
                {
                    Win32.WaitCursor = saveWaitCursor;
                    return;
                }

                ArrayList shownAttributes = new ArrayList();
                foreach (PropertyAttribute attr in MyPropertyAttribute)
                {
                    if (attr.IsClass)
                        MyComboList.AddString(attr.Name.s, "Properties", false);
                    else if (attr.IsString)
                        MyComboList.AddString(attr.Name.s, attr.GetString(TheAPI), attr.IsReadOnly);
                    else if (attr.HasValueStrings)
                        MyComboList.AddCombo(attr.Name.s, attr.ValueStrings, attr.GetIndex(TheAPI), attr.IsReadOnly);
                    // Attributes of other kinds get no row and are dropped, keeping array
                    // positions equal to row positions.
                    if (attr.IsClass || attr.IsString || attr.HasValueStrings)
                        shownAttributes.Add(attr);
                }
                MyPropertyAttribute = (PropertyAttribute[])shownAttributes.ToArray(typeof(PropertyAttribute));
                MyComboList.UpdateControl();
                MyComboList.Show();
            }
            finally
            {
                Win32.WaitCursor = saveWaitCursor;
            }
        }
        /// <summary>
        /// Saves the current level before a nested class is shown; MySaveInfo is cleared so
        /// PopulatePropertyInfo takes a fresh snapshot for the nested level.
        /// </summary>
        private void Push()
        {
            if(this.StackOfAPI == null)
                this.StackOfAPI = new ArrayList();
            StackOfAPI.Add(MyAPI);
            if(this.StackOfSaveInfo == null)
                this.StackOfSaveInfo = new ArrayList();
            StackOfSaveInfo.Add(MySaveInfo);
            MySaveInfo = null;
            if(this.StackOfTitle == null)
                this.StackOfTitle = new ArrayList();
            StackOfTitle.Add(MyTitle);
        }
        private void Pop()
        {
            // Fields are cleared first, so with empty stacks MyAPI stays null, which Exit takes as
            // the signal to close.
            MyAPI = null;
            MySaveInfo = null;
            MyTitle = null;
            if(this.StackOfAPI != null && StackOfAPI.Count > 0)
            {
                MyAPI = (API)StackOfAPI[StackOfAPI.Count-1];
                StackOfAPI.RemoveAt(StackOfAPI.Count-1);
            }
            else
            {
                StackOfAPI = null;
            }
            if(this.StackOfSaveInfo != null && StackOfSaveInfo.Count > 0)
            {
                MySaveInfo = StackOfSaveInfo[StackOfSaveInfo.Count-1];
                StackOfSaveInfo.RemoveAt(StackOfSaveInfo.Count-1);
            }
            else
            {
                StackOfSaveInfo = null;
            }
            if(this.StackOfTitle != null && StackOfTitle.Count > 0)
            {
                MyTitle = (string)StackOfTitle[StackOfTitle.Count-1];
                StackOfTitle.RemoveAt(StackOfTitle.Count-1);
            }
            else
            {
                StackOfTitle = null;
            }
        }

        /// <summary>
        /// Leaves one nested level: reshows the parent with its saved title, or closes at the top
        /// level.
        /// </summary>
        private void Exit()
        {
            Pop();
            if(MyAPI == null)
                Close();
            else
                PopulatePropertyInfo(MyAPI, null);
        }

        private void ComboListChanged(object sender, SymListEventArgs e)
        {
            // The bounds check drops row indexes from outside the rows that were built.
            if(e.RowIndex >= 0 && e.RowIndex < MyPropertyAttribute.Length)
            {
                if(MyPropertyAttribute[e.RowIndex] != null)
                {
                    PropertyAttribute attr = MyPropertyAttribute[e.RowIndex];
                    // A click on a row's SymLabel shows the attribute's help text, if it has any,
                    // and changes nothing.
                    if (sender.GetType().Equals(typeof(SymLabel)))
                    {
                        if (attr.HasHelp)
                            MessageBox.Show(attr.Help.s, attr.Name.s);
                    }
                    else if(attr.IsClass)
                    {
                        Push();
                        PopulatePropertyInfo(attr.GetSubClass(MyAPI), attr.Name.s);
                    }
                    else if(attr.IsString)
                    {
                        // String rows toggle: the first event opens an editor on the row, the next
                        // one ends it and writes the text back unless EndStringEdit returns null.
                        if(IsEditing)
                        {
                            IsEditing = false;
                            string NewString = MyComboList.EndStringEdit();
                            if(NewString != null)
                                attr.SetValue(MyAPI, NewString);
                        }
                        else
                        {
                            IsEditing = true;
                            MyComboList.BeginStringEdit(e.RowIndex);
                        }
                    }
                    else if(attr.HasValueStrings && sender.GetType().Equals(typeof(ComboBox)))
                    {
                        ComboBox c = (ComboBox)sender;
                        attr.SetIndex(MyAPI, c.SelectedIndex);
                    }
                }
            }
        }

        private void OKButton_Click(object sender, System.EventArgs e)
        {
            // Drops this level's snapshot so its changes are kept; Pop then brings back the
            // parent's snapshot.
            MySaveInfo = null;
            Exit();
        }

        private void CancelButton_Click(object sender, System.EventArgs e)
        {
            if(MyAPI != null)
            {
                // The level's snapshot is passed to Changes.Restore before the level is left.
                MyAPI.Changes.Restore(MySaveInfo);
            }
            Exit();
        }

        private void OKButton_KeyDown(object sender, KeyEventArgs e)
        {
            // Key value 13 is Enter, so Enter on a focused button acts like a click.
            if(e.KeyValue == 13)
            {
                OKButton_Click(this, e);
            }
        }
        
        private void CancelButton_KeyDown(object sender, KeyEventArgs e)
        {

            if(e.KeyValue == 13)
            {
                CancelButton_Click(this, e);
            }
        }

        private void GenericUI_KeyUp(object sender, KeyEventArgs e)
        {
            // Any key release sends focus back to the OK button.
            OKButton.Focus();
        }


        private void GenericUI_Resize(object sender, System.EventArgs e)
        {
            // Ignored until the first Scale has finished; this also skips Resize events raised by
            // Scale's own size changes while bInitialScale is still set.
            if(bInitialScale == true)
            {
                return;
            }

            // An orientation change reruns a full initial scale to the new working area; a resize
            // in the same orientation only rescales controls, skipping the cap.
            if(Screen.PrimaryScreen.Bounds.Width > Screen.PrimaryScreen.Bounds.Height)
            {
                if(bPortrait == true)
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
                if(bPortrait == false)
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
