/*
 * Shows a modal dialog for viewing and changing a barcode reader's parameters, and scales its
 * controls to the current screen. On load it takes a snapshot of the reader's changes. It lists
 * the value properties of the reader's parameter API on the Params tab. For each nested class
 * found one level down, it builds an extra tab by copying the template controls from the
 * placeholder page. Each value picked or text typed is written to the reader at once; OK drops the
 * snapshot, while Cancel restores it. Scale runs from the constructor and again on Resize, sharing
 * the reference-size and flag fields.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Symbol.Attributes;
using Symbol.Barcode;

namespace Symbol.StandardForms
{
    public class ScanParamsForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.TabControl ScanParamsTab;
        private System.Windows.Forms.TabPage General;
        private System.Windows.Forms.Label ScanParamsLabel;
        private System.Windows.Forms.TabPage FeedbackPlaceholder;
        private System.Windows.Forms.Label ScanParamsValuesLabel;
        private System.Windows.Forms.Label FeedbackValuesLabel;
        private System.Windows.Forms.ListBox FeedbackValuesListBox;
        private System.Windows.Forms.Label FeedbackParamsLabel;
        private System.Windows.Forms.ListBox FeedbackParamsListBox;
        private System.Windows.Forms.ListBox ScanParamsListBox;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.Button CancelButton;
        private System.Windows.Forms.Label FeedbackValueLabel;
        private System.Windows.Forms.TextBox FeedbackValueTextBox;
        private System.Windows.Forms.TextBox HelpTextBox;
        private System.Windows.Forms.ListBox ScanParamValuesListBox;

        /// <summary>
        /// Reader passed to Run; its Changes snapshot is taken on load and restored on Cancel.
        /// </summary>
        private Reader MyReader;
        /// <summary>
        /// Property whose values fill ScanParamValuesListBox; the values handler writes to this
        /// property.
        /// </summary>
        private PropertyAttribute m_CurrentProperty;

        private API MyBarcodeAPI;
        /// <summary>
        /// Top-level properties read on load; null until then, which the list handler checks.
        /// </summary>
        private PropertyAttribute[] MyPropertyAttribute;
        /// <summary>
        /// Snapshot from SaveEx; OK sets it to null, and Cancel passes it to Restore.
        /// </summary>
        private object MySaveInfo;
        /// <summary>
        /// True until the first Scale call finishes; while true, Resize does nothing and Scale
        /// sizes the form from the screen rather than from its current size.
        /// </summary>
        private bool bInitialScale = true;
        /// <summary>
        /// Width and height that control sizes are divided by; Scale replaces them with the form's
        /// new size after each pass, so later passes scale relative to the last result.
        /// </summary>
        private int resWidthReference = 248;
        private int resHeightReference = 297;
        /// <summary>
        /// Static, so the last seen orientation is shared by every instance of the form.
        /// </summary>
        private static bool bPortrait = true;
        /// <summary>
        /// Cap on form width and height; Scale multiplies it by the screen resolution value to get
        /// pixels.
        /// </summary>
        private const double maxLength = 5.5; // 5.5 inch
        /// <summary>
        /// Set when the form is maximized or resized without an orientation change, so that one
        /// Scale pass ignores the 5.5 inch cap; Scale clears it at the end.
        /// </summary>
        private bool bSkipMaxLen = false;

        [DllImport("coredll.dll")]
        internal static extern int GetDeviceCaps(IntPtr hdc, int index);

        [DllImport("coredll.dll")]
        private static extern IntPtr GetDC(IntPtr hWnd);

        [DllImport("coredll.dll")]
        private static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        /// <summary>
        /// Sets the orientation flag and the reference size, then runs the first Scale. It must run
        /// after InitializeComponent, because on CE platforms the designer size becomes the
        /// reference. With that reference, the first pass scales the form from its designed size to
        /// the screen's working area.
        /// </summary>
        public void DoScale()
        {
            // Set portrait orientation
            if (Screen.PrimaryScreen.Bounds.Width > Screen.PrimaryScreen.Bounds.Height)
            {
                bPortrait = false;
            }

            // Skip max length check if the form has ever been maximized
            if (this.WindowState == FormWindowState.Maximized)
            {
                bSkipMaxLen = true;
            }

            if (Win32.PlatformType.IndexOf("WinCE") != -1 ||
                Win32.PlatformType.IndexOf("WindowsCE") != -1 ||
                Win32.PlatformType.IndexOf("Windows CE") != -1)
            {
                // Use current size as reference for CF2 designer on client
                resWidthReference = this.Width;
                resHeightReference = this.Height;
            }

            Scale(this);
        }

        /// <summary>
        /// Scales width, then height, the same way. On the first pass the form takes the screen
        /// size (CF1) or is scaled by screen/reference. If the result is within 5.5 inches, or the
        /// cap is skipped, every top-level control and every control on each tab page is scaled by
        /// newSize/reference. Otherwise they are scaled toward the cap. For example, with reference
        /// 248, a 248 wide form and a 480 working width, the form becomes 480, and a 96 wide list
        /// becomes 96*480/248 = 185 after integer division.
        /// </summary>
        static private void Scale(ScanParamsForm frm)
        {
            // get the form's dpix value
            int width, height;
            width = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width;
            height = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height;

            // This code will swap orientation if the resolution doesn't equal the aspect ratio.
            if (Screen.PrimaryScreen.Bounds.Width > (1.5 * Screen.PrimaryScreen.Bounds.Height) || Screen.PrimaryScreen.Bounds.Height > (1.5 * Screen.PrimaryScreen.Bounds.Width))
            {
                if (Screen.PrimaryScreen.Bounds.Width > Screen.PrimaryScreen.Bounds.Height)
                {
                    width = (int)(height * 1.33);
                }
            }
            
            // Resolution value used as pixels per inch, since it multiplies the inch cap.
            float sizeX = GetDPIX();
            
            if (frm.bInitialScale)
            {
                if (Win32.PlatformType.IndexOf("PocketPC") != -1)  // CF1
                {
                    frm.Width = width;
                }
                else
                {
                    // On a later pass bInitialScale is false, so the form keeps its width and only
                    // the controls are rescaled against the stored reference.
                    frm.Width = (frm.Width * width) / frm.resWidthReference;
                }
            }               

            // Setting frm.Width above raises Resize; while bInitialScale is still true, that
            // handler returns at once, so it does not nest into another Scale.
            if ((frm.Width <= maxLength * sizeX) || (frm.bSkipMaxLen == true))
            {
                foreach (Control c in frm.Controls)
                {
                    c.Width = (c.Width * frm.Width) / frm.resWidthReference;
                    c.Left = (c.Left * frm.Width) / frm.resWidthReference;

                    if (c is TabControl)
                    {
                        foreach (TabPage t in c.Controls)
                        {
                            foreach (Control c2 in t.Controls)
                            {
                                c2.Width = (c2.Width * frm.Width) / frm.resWidthReference;
                                c2.Left = (c2.Left * frm.Width) / frm.resWidthReference;
                            }
                        }
                    }
                }
            }
            else
            {
                foreach (Control c in frm.Controls)
                {
                    // Factor is width/reference times cap/formWidth, which squeezes the layout
                    // into the capped size instead of the full screen.
                    c.Width = (int)(c.Width * width * (maxLength * sizeX) / (frm.resWidthReference * frm.Width));
                    c.Left = (int)(c.Left * width * (maxLength * sizeX) / (frm.resWidthReference * frm.Width));

                    if (c is TabControl)
                    {
                        foreach (TabPage t in c.Controls)
                        {
                            foreach (Control c2 in t.Controls)
                            {
                                c2.Width = (int)(c2.Width * width * (maxLength * sizeX) / (frm.resWidthReference * frm.Width));
                                c2.Left = (int)(c2.Left * width * (maxLength * sizeX) / (frm.resWidthReference * frm.Width));
                            }
                        }
                    }
                }
                // Multiplying and then dividing by frm.Width leaves roughly the cap in pixels; at
                // 96 per inch that is 528.
                frm.Width = (int)(frm.Width * (maxLength * sizeX)) / frm.Width;
            }
            // The new width becomes the reference, so a second pass at the same size scales
            // controls by exactly 1.
            frm.resWidthReference = frm.Width;

            // get the form's dpiy value
            if (Screen.PrimaryScreen.Bounds.Width > (1.5 * Screen.PrimaryScreen.Bounds.Height) || Screen.PrimaryScreen.Bounds.Height > (1.5 * Screen.PrimaryScreen.Bounds.Width))
            {
                if (Screen.PrimaryScreen.Bounds.Height > Screen.PrimaryScreen.Bounds.Width)
                {
                    height = (int)(width * 1.33);
                }
            }
            
            float sizeY = GetDPIY();

            if (frm.bInitialScale)
            {
                if (Win32.PlatformType.IndexOf("PocketPC") != -1)  // CF1
                {
                    frm.Height = height;
                }
                else
                {
                    frm.Height = (frm.Height * height) / frm.resHeightReference;
                }
            }
            
            if ((frm.Height <= maxLength * sizeY) || (frm.bSkipMaxLen == true))
            {    
                foreach (Control c in frm.Controls)
                {
                    c.Height = (c.Height * frm.Height) / frm.resHeightReference;
                    c.Top = (c.Top * frm.Height) / frm.resHeightReference;

                    if (c is TabControl)
                    {
                        foreach (TabPage t in c.Controls)
                        {
                            foreach (Control c2 in t.Controls)
                            {
                                c2.Height = (c2.Height * frm.Height) / frm.resHeightReference;
                                c2.Top = (c2.Top * frm.Height) / frm.resHeightReference;
                            }
                        }
                    }
                }
            }
            else
            {
                foreach (Control c in frm.Controls)
                {
                    c.Height = (int)(c.Height * height * (maxLength * sizeY) / (frm.resHeightReference * frm.Height));
                    c.Top = (int)(c.Top * height * (maxLength * sizeY) / (frm.resHeightReference * frm.Height));

                    if (c is TabControl)
                    {
                        foreach (TabPage t in c.Controls)
                        {
                            foreach (Control c2 in t.Controls)
                            {
                                c2.Height = (int)(c2.Height * height * (maxLength * sizeY) / (frm.resHeightReference * frm.Height));
                                c2.Top = (int)(c2.Top * height * (maxLength * sizeY) / (frm.resHeightReference * frm.Height));
                            }
                        }
                    }
                }
                frm.Height = (int)(frm.Height * (maxLength * sizeY)) / frm.Height;
            }
            frm.resHeightReference = frm.Height;

            // Clearing these flags here means later Resize events scale normally, and the cap
            // applies again unless Resize sets bSkipMaxLen for one pass.
            if (frm.bInitialScale)
            {
                frm.bInitialScale = false;
            }

            if (frm.bSkipMaxLen == true)
            {
                frm.bSkipMaxLen = false;
            }
        }

        /// <summary>
        /// Gets the screen device context, reads the horizontal resolution value and releases the
        /// context before returning.
        /// </summary>
        static private float GetDPIX()
        {
            IntPtr hDC = GetDC(IntPtr.Zero);
            float sizeX = (float)GetDeviceCaps(hDC, 88);  
            ReleaseDC(IntPtr.Zero, hDC);

            return sizeX;
        }


        /// <summary>
        /// Same as GetDPIX, but for the vertical resolution value.
        /// </summary>
        static private float GetDPIY()
        {
            IntPtr hDC = GetDC(IntPtr.Zero);
            float sizeY = (float)GetDeviceCaps(hDC, 90);
            ReleaseDC(IntPtr.Zero, hDC);

            return sizeY;
        }

        /// <summary>
        /// Shows the form modally; the call returns only after OK or Cancel closes it.
        /// </summary>
        public static void Run(Reader TheReader)
        {
            ScanParamsForm f = new ScanParamsForm(TheReader);
            f.ShowDialog();
        }

        /// <summary>
        /// Controls must exist before DoScale walks them; the reader is stored here but read only
        /// in the Load handler.
        /// </summary>
        public ScanParamsForm(Reader TheReader)
        {
            InitializeComponent();
            MyReader = TheReader;
            DoScale();
            OKButton.Focus();
        }

        private void InitializeComponent()
        {
            this.OKButton = new System.Windows.Forms.Button();
            this.CancelButton = new System.Windows.Forms.Button();
            this.ScanParamsTab = new System.Windows.Forms.TabControl();
            this.General = new System.Windows.Forms.TabPage();
            this.ScanParamsLabel = new System.Windows.Forms.Label();
            this.ScanParamsListBox = new System.Windows.Forms.ListBox();
            this.ScanParamsValuesLabel = new System.Windows.Forms.Label();
            this.ScanParamValuesListBox = new System.Windows.Forms.ListBox();
            this.HelpTextBox = new System.Windows.Forms.TextBox();
            this.FeedbackPlaceholder = new System.Windows.Forms.TabPage();
            this.FeedbackValueLabel = new System.Windows.Forms.Label();
            this.FeedbackValueTextBox = new System.Windows.Forms.TextBox();
            this.FeedbackValuesLabel = new System.Windows.Forms.Label();
            this.FeedbackValuesListBox = new System.Windows.Forms.ListBox();
            this.FeedbackParamsLabel = new System.Windows.Forms.Label();
            this.FeedbackParamsListBox = new System.Windows.Forms.ListBox();
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(168, 240);
            this.OKButton.Size = new System.Drawing.Size(64, 25);
            this.OKButton.Text = "OK";
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            this.OKButton.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OKButton_KeyDown);
            // 
            // CancelButton
            // 
            this.CancelButton.Location = new System.Drawing.Point(8, 240);
            this.CancelButton.Size = new System.Drawing.Size(64, 25);
            this.CancelButton.Text = "Cancel";
            this.CancelButton.Click += new System.EventHandler(this.Cancel_Click);
            this.CancelButton.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Cancel_KeyDown);
            // 
            // ScanParamsTab
            // 
            this.ScanParamsTab.Controls.Add(this.General);
            this.ScanParamsTab.Controls.Add(this.FeedbackPlaceholder);
            this.ScanParamsTab.SelectedIndex = 0;
            this.ScanParamsTab.Size = new System.Drawing.Size(242, 232);
            // 
            // General
            // 
            this.General.Controls.Add(this.ScanParamsLabel);
            this.General.Controls.Add(this.ScanParamsListBox);
            this.General.Controls.Add(this.ScanParamsValuesLabel);
            this.General.Controls.Add(this.ScanParamValuesListBox);
            this.General.Controls.Add(this.HelpTextBox);
            this.General.Location = new System.Drawing.Point(4, 4);
            this.General.Size = new System.Drawing.Size(234, 206);
            this.General.Text = "Params";
            // 
            // ScanParamsLabel
            // 
            this.ScanParamsLabel.Location = new System.Drawing.Point(8, 8);
            this.ScanParamsLabel.Size = new System.Drawing.Size(96, 16);
            this.ScanParamsLabel.Text = "Scan Parameters";
            // 
            // ScanParamsListBox
            // 
            this.ScanParamsListBox.Location = new System.Drawing.Point(8, 24);
            this.ScanParamsListBox.Size = new System.Drawing.Size(96, 114);
            this.ScanParamsListBox.SelectedIndexChanged += new System.EventHandler(this.ScanParamsListBox_SelectedIndexChanged);
            // 
            // ScanParamsValuesLabel
            // 
            this.ScanParamsValuesLabel.Location = new System.Drawing.Point(112, 8);
            this.ScanParamsValuesLabel.Size = new System.Drawing.Size(120, 16);
            this.ScanParamsValuesLabel.Text = "Parameter Values";
            // 
            // ScanParamValuesListBox
            // 
            this.ScanParamValuesListBox.Location = new System.Drawing.Point(112, 24);
            this.ScanParamValuesListBox.Size = new System.Drawing.Size(120, 114);
            this.ScanParamValuesListBox.SelectedIndexChanged += new System.EventHandler(this.ScanParamValuesListBox_SelectedIndexChanged);
            // 
            // HelpTextBox
            // 
            this.HelpTextBox.Location = new System.Drawing.Point(8, 149);
            this.HelpTextBox.Multiline = true;
            this.HelpTextBox.Size = new System.Drawing.Size(226, 53);
            this.HelpTextBox.Text = "";
            // 
            // FeedbackPlaceholder
            // 
            this.FeedbackPlaceholder.Controls.Add(this.FeedbackValueLabel);
            this.FeedbackPlaceholder.Controls.Add(this.FeedbackValueTextBox);
            this.FeedbackPlaceholder.Controls.Add(this.FeedbackValuesLabel);
            this.FeedbackPlaceholder.Controls.Add(this.FeedbackValuesListBox);
            this.FeedbackPlaceholder.Controls.Add(this.FeedbackParamsLabel);
            this.FeedbackPlaceholder.Controls.Add(this.FeedbackParamsListBox);
            this.FeedbackPlaceholder.Location = new System.Drawing.Point(4, 4);
            this.FeedbackPlaceholder.Size = new System.Drawing.Size(234, 206);
            // 
            // FeedbackValueLabel
            // 
            this.FeedbackValueLabel.Location = new System.Drawing.Point(12, 136);
            this.FeedbackValueLabel.Size = new System.Drawing.Size(120, 16);
            this.FeedbackValueLabel.Text = "Parameter Value:";
            // 
            // FeedbackValueTextBox
            // 
            this.FeedbackValueTextBox.Location = new System.Drawing.Point(12, 152);
            this.FeedbackValueTextBox.Size = new System.Drawing.Size(224, 22);
            this.FeedbackValueTextBox.Text = "";
            // 
            // FeedbackValuesLabel
            // 
            this.FeedbackValuesLabel.Location = new System.Drawing.Point(136, 10);
            this.FeedbackValuesLabel.Size = new System.Drawing.Size(100, 16);
            this.FeedbackValuesLabel.Text = "Parameter Values";
            // 
            // FeedbackValuesListBox
            // 
            this.FeedbackValuesListBox.Location = new System.Drawing.Point(136, 26);
            this.FeedbackValuesListBox.Size = new System.Drawing.Size(100, 106);
            // 
            // FeedbackParamsLabel
            // 
            this.FeedbackParamsLabel.Location = new System.Drawing.Point(12, 10);
            this.FeedbackParamsLabel.Size = new System.Drawing.Size(116, 16);
            this.FeedbackParamsLabel.Text = "Feedback Parameters";
            // 
            // FeedbackParamsListBox
            // 
            this.FeedbackParamsListBox.Location = new System.Drawing.Point(12, 26);
            this.FeedbackParamsListBox.Size = new System.Drawing.Size(116, 106);
            // 
            // ScanParamsForm
            // 
            this.ClientSize = new System.Drawing.Size(242, 272);
            this.Controls.Add(this.ScanParamsTab);
            this.Controls.Add(this.CancelButton);
            this.Controls.Add(this.OKButton);
            this.Resize += new System.EventHandler(this.ScanParamsForm_Resize);
            this.Load += new System.EventHandler(this.ScanParamsForm_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ScanParamsForm_KeyUp);

        }

        /// <summary>
        /// Copies only colors, size, location and text from a template control, then adds the copy
        /// to the tab page. Event handlers and item lists are not copied, so the caller wires those
        /// up itself.
        /// </summary>
        private void AddClone(TabPage t, Control dest, Control src)
        {
            dest.BackColor = src.BackColor;
            dest.ForeColor = src.ForeColor;
            dest.Size = src.Size;
            dest.Location = src.Location;
            dest.Text = src.Text;
            t.Controls.Add(dest);
        }

        private void ScanParamsForm_Load(object sender, System.EventArgs e)
        {
            // Saves the current cursor state so the finally block can put it back even if loading
            // throws.
            bool tmp = Win32.WaitCursor;

            #region // hour glass pointer
            Win32.WaitCursor = true; // show an hour glass pointer
            #endregion

            try
            {
                // Snapshot taken before any control can change a parameter, so Cancel can undo
                // everything done in this dialog.
                MySaveInfo = ((API)MyReader).Changes.SaveEx(true);
                MyBarcodeAPI = MyReader.Parameters;
                MyPropertyAttribute = MyBarcodeAPI.GetProperties();
                // Tab control stays hidden while pages are built, then is shown once filling is
                // done.
                ScanParamsTab.Hide();
                this.Text = MyBarcodeAPI.Text;
                // The placeholder page is removed from view, but its controls stay as templates
                // for AddClone and supply the location and size of each new tab.
                ScanParamsTab.Controls.Remove(FeedbackPlaceholder);
                ScanParamsListBox.Items.Clear();
                foreach (PropertyAttribute pa in MyPropertyAttribute)
                {
                    // Value properties go on the Params tab; class properties are searched one
                    // level down for further classes, and each of those gets its own tab.
                    if (pa.IsValue == true)
                    {
                        ScanParamsListBox.Items.Add(pa.Name.s);
                    }
                    else if (pa.IsClass == true)
                    {
                        API SubAPI = pa.GetSubClass(MyBarcodeAPI);
                        PropertyAttribute[] ChildPropertyAttribute = SubAPI.GetProperties();
                        foreach (PropertyAttribute pa2 in ChildPropertyAttribute)
                        {
                            if (pa2.IsClass == true)
                            {
                                // Add MyTabPage class to hold the "Last Property" variable seperate for each object.
                                MyTabPage t = new MyTabPage(pa2.Name.s, FeedbackPlaceholder.Location, FeedbackPlaceholder.Size);
                                API FeedbackSubAPI = pa2.GetSubClass(SubAPI);
                                PropertyAttribute[] FeedbackPropertyAttribute = FeedbackSubAPI.GetProperties();
                                // This list carries its own sub-API and property array, so the
                                // shared handlers can tell which tab raised an event.
                                MyListBox FeedbackParams = new MyListBox();
                                FeedbackParams.MyFeedbackSubAPI = FeedbackSubAPI;
                                FeedbackParams.MyFeedbackPropertyAttribute = FeedbackPropertyAttribute;
                                foreach (PropertyAttribute pa3 in FeedbackPropertyAttribute)
                                {
                                    if (pa3.IsValue == true)
                                    {
                                        FeedbackParams.Items.Add(pa3.Name.s);
                                    }
                                }
                                MyTextBox FeedbackValue = new MyTextBox();
                                MyListBox FeedbackValues = new MyListBox();
                                Label FeedbackLabelParams = new Label();
                                Label FeedbackLabelValues = new Label();
                                Label FeedbackLabelValue = new Label();
                                AddClone(t, FeedbackParams, FeedbackParamsListBox);
                                AddClone(t, FeedbackLabelParams, FeedbackParamsLabel);
                                AddClone(t, FeedbackValues, FeedbackValuesListBox);
                                AddClone(t, FeedbackLabelValues, FeedbackValuesLabel);
                                AddClone(t, FeedbackValue, FeedbackValueTextBox);
                                AddClone(t, FeedbackLabelValue, FeedbackValueLabel);
                                // Links between the cloned controls, so each handler can reach its
                                // sibling controls from the sender alone.
                                FeedbackParams.MyChildListBox = FeedbackValues;
                                FeedbackParams.MyChildListBoxLabel = FeedbackLabelValues;
                                FeedbackValues.MyParentListBox = FeedbackParams;
                                FeedbackParams.MyChildTextBoxLabel = FeedbackLabelValue;
                                FeedbackParams.MyChildTextBox = FeedbackValue;
                                FeedbackValue.MyParentListBox = FeedbackParams;
                                ScanParamsTab.Controls.Add(t);
                                FeedbackParams.SelectedIndexChanged += new EventHandler(FeedbackParamsListBox_SelectedIndexChanged);
                                FeedbackValues.SelectedIndexChanged += new EventHandler(FeedbackValuesListBox_SelectedIndexChanged);
                                FeedbackValue.TextChanged += new EventHandler(FeedbackValueTextBox_TextChanged);
                                // Set after the handlers are attached, so the params handler runs
                                // and fills the values for the first item.
                                FeedbackParams.SelectedIndex = 0;
                            }
                        }
                    }
                }
                // Raises the Params list handler, which fills the values list and help text for
                // the first parameter.
                ScanParamsListBox.SelectedIndex = 0;
                ScanParamsTab.Show();

                if (Win32.PlatformType.IndexOf("PocketPC") != -1)  // CF1
                {
                    // On CF1 a MainMenu is given to the form.
                    this.Menu = new System.Windows.Forms.MainMenu();
                }
            }
            finally
            {
                #region // restore cursor
                Win32.WaitCursor = tmp; // restore cursor
                #endregion
            }
        }

        private void OKButton_Click(object sender, System.EventArgs e)
        {
            // With the snapshot gone, the changes already written to the reader stay in place.
            MySaveInfo = null; // so cannot restore
            Close();
        }

        /// <summary>
        /// Returns the reader to the snapshot taken on load, which undoes each value written live
        /// while the dialog was open.
        /// </summary>
        private void Cancel_Click(object sender, System.EventArgs e)
        {
            ((API)MyReader).Changes.Restore(MySaveInfo);
            Close();
        }

        private void OKButton_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyValue == 13) // user pressed enter key
            {
                OKButton_Click(this, e);
            }
        }

        private void Cancel_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyValue == 13) // user pressed enter key
            {
                Cancel_Click(this, e);
            }
        }

        /// <summary>
        /// Any key release moves focus back to OK, so a following Enter acts through
        /// OKButton_KeyDown.
        /// </summary>
        private void ScanParamsForm_KeyUp(object sender, KeyEventArgs e)
        {
            OKButton.Focus();
        }

        /// <summary>
        /// Looks up the selected name among the top-level properties, shows its help, and lists its
        /// allowed values. The current index is clamped: with 3 values and a stored index of 5, it
        /// selects 2.
        /// </summary>
        private void ScanParamsListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ScanParamValuesListBox.Items.Clear();

            if (MyPropertyAttribute != null)
            {
                PropertyAttribute pa = PropertyAttribute.FindPropertyByString(MyPropertyAttribute,
                    (string)ScanParamsListBox.SelectedItem);

                // Show help
                if (pa.HasHelp == true)
                    HelpTextBox.Text = pa.Help.s;
                else
                    HelpTextBox.Text = "Tap parameter name for help...";

                if ((pa != null) && (pa.HasValueList == true))
                {
                    foreach (PropertyValueAttribute pva in pa.ValueList)
                    {
                        ScanParamValuesListBox.Items.Add(pva.s);
                    }
                    // Must be set before SelectedIndex below. That assignment raises the values
                    // handler, which writes to m_CurrentProperty; set later, the write would go to
                    // the previous property.
                    m_CurrentProperty = pa;
                    int i = pa.GetIndex(MyBarcodeAPI);
                    int j = ScanParamValuesListBox.Items.Count;
                    if (i >= j)
                    {
                        i = j - 1;
                    }
                    // Selecting here writes the current value back to the reader through the
                    // values handler, so just opening a parameter also sets it.
                    ScanParamValuesListBox.SelectedIndex = i;
                }
            }
        }

        /// <summary>
        /// Maps the chosen text back to an index in the current property's value list; -1 means no
        /// match, and nothing is written.
        /// </summary>
        private void ScanParamValuesListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_CurrentProperty != null)
            {
                ListBox lb = (ListBox)sender;
                int i = m_CurrentProperty.FindValueIndexByString((string)lb.SelectedItem);
                if (i != -1)
                {
                    m_CurrentProperty.SetIndex(MyBarcodeAPI, i);
                }
            }
        }

        /// <summary>
        /// ListBox carrying the links one feedback tab needs. A params list holds its sub-API, its
        /// properties, the last shown property and its child controls. A values list uses only
        /// MyParentListBox.
        /// </summary>
        internal class MyListBox : System.Windows.Forms.ListBox
        {
            public API MyFeedbackSubAPI;
            public PropertyAttribute[] MyFeedbackPropertyAttribute;
            public PropertyAttribute MyLastPropertyAttribute;
            public MyListBox MyParentListBox;

            public Label MyChildListBoxLabel;
            public MyListBox MyChildListBox;
            public Label MyChildTextBoxLabel;
            public MyTextBox MyChildTextBox;
        }

        /// <summary>
        /// TextBox that points back to the params list it edits.
        /// </summary>
        internal class MyTextBox : System.Windows.Forms.TextBox
        {
            public MyListBox MyParentListBox;
        }

        /// <summary>
        /// Tab page that takes its caption, location and size when it is built.
        /// </summary>
        private class MyTabPage : System.Windows.Forms.TabPage
        {
            public MyTabPage(string s, Point loc, Size size)
            {
                this.Text = s;
                this.Location = loc;
                this.Size = size;
            }
        }

        /// <summary>
        /// Hides the value controls, then rebuilds them only if the selected property differs from
        /// the last one shown. Int and uint properties with a value list show the values list.
        /// String properties show the text box with its current text selected.
        /// </summary>
        private void FeedbackParamsListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            MyListBox FeedbackParams = (MyListBox)sender;
            Label FeedbackLabel = FeedbackParams.MyChildListBoxLabel;
            MyListBox FeedbackValues = FeedbackParams.MyChildListBox;
            Label FeedbackLabelValue = FeedbackParams.MyChildTextBoxLabel;
            MyTextBox FeedbackValue = FeedbackParams.MyChildTextBox;

            FeedbackValues.Visible = false;
            FeedbackLabel.Visible = false;
            FeedbackValue.Visible = false;
            FeedbackLabelValue.Visible = false;
            API SubAPI = FeedbackParams.MyFeedbackSubAPI;
            PropertyAttribute prop = PropertyAttribute.FindPropertyByString(FeedbackParams.MyFeedbackPropertyAttribute,
                (string)FeedbackParams.SelectedItem);
            // Stored per params list, so each feedback tab tracks its own last property.
            if (FeedbackParams.MyLastPropertyAttribute != prop)
            {
                FeedbackParams.MyLastPropertyAttribute = prop;
                if ((prop.IsUint == true) || (prop.IsInt == true))
                {
                    FeedbackValues.Items.Clear();
                    if (prop.HasValueList == true)
                    {
                        foreach (PropertyValueAttribute pva in prop.ValueList)
                        {
                            FeedbackValues.Items.Add(pva.s);
                        }
                        int i = prop.GetIndex(SubAPI);
                        int j = FeedbackValues.Items.Count;
                        if (i >= j)
                        {
                            i = j - 1;
                        }
                        FeedbackValues.SelectedIndex = i;
                        FeedbackValues.Visible = true;
                        FeedbackLabel.Visible = true;
                    }
                }
                else if (prop.IsString == true)
                {
                    // Setting Text raises TextChanged, which writes the same string back to the
                    // reader.
                    FeedbackValue.Text = prop.GetString(SubAPI);
                    FeedbackValue.Visible = true;
                    FeedbackLabelValue.Visible = true;
                    FeedbackValue.SelectAll();
                    FeedbackValue.Focus();
                }
            }
        }

        /// <summary>
        /// Finds the property named by the parent list's selection and writes the chosen index into
        /// that tab's sub-API.
        /// </summary>
        private void FeedbackValuesListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            MyListBox FeedbackValues = (MyListBox)sender;
            MyListBox FeedbackParams = FeedbackValues.MyParentListBox;
            PropertyAttribute.FindPropertyByString(FeedbackParams.MyFeedbackPropertyAttribute,
                (string)FeedbackParams.SelectedItem).SetIndex(
                FeedbackParams.MyFeedbackSubAPI, FeedbackValues.SelectedIndex);
        }

        /// <summary>
        /// Writes the whole text on every change, so each keystroke is applied to the reader at
        /// once.
        /// </summary>
        private void FeedbackValueTextBox_TextChanged(object sender, EventArgs e)
        {
            MyTextBox FeedbackValue = (MyTextBox)sender;
            MyListBox FeedbackParams = FeedbackValue.MyParentListBox;
            PropertyAttribute.FindPropertyByString(FeedbackParams.MyFeedbackPropertyAttribute,
                (string)FeedbackParams.SelectedItem).SetValue(
                FeedbackParams.MyFeedbackSubAPI, FeedbackValue.Text);
        }

        /// <summary>
        /// Skips events raised before or during the first scale. An orientation change sets
        /// bInitialScale so the form refits the screen. A resize without a change sets bSkipMaxLen
        /// so the 5.5 inch cap is ignored for that pass.
        /// </summary>
        private void ScanParamsForm_Resize(object sender, System.EventArgs e)
        {
            if (bInitialScale == true)
            {
                return;
            }

            // Check the actual screen aspect ratio, NOT where the app is loaded
            
            // The device is in landscape
            if (Screen.PrimaryScreen.Bounds.Width > Screen.PrimaryScreen.Bounds.Height)
            {
                // Orientation change
                if (bPortrait == true)
                {
                    bPortrait = false;
                    bInitialScale = true;
                    Scale(this);

                }
                else // No orientation change
                {
                    bSkipMaxLen = true;
                    Scale(this);
                }
            }
            // The device is portrait
            else
            {

                // Orientation change
                if (bPortrait == false)
                {
                    bPortrait = true;
                    bInitialScale = true;
                    Scale(this);
                }
                else // No orientation change
                {
                    bSkipMaxLen = true;
                    Scale(this);
                }
            }
        }
    }
}
