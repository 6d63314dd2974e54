/*
 * Provides a dialog that shows which bar code decoder types a Reader has turned on, lets the user
 * switch each one on or off, and edits the chosen type's parameters. When the form loads it saves
 * a snapshot of the reader settings. The check box, label and combo handlers then write every
 * change to the reader at once. Cancel restores the snapshot, and OK drops it so the changes stay.
 * Clicking a label fills the shared parameters list, and sets MyAPI and MyPropertyAttributes,
 * which the combo handler later reads. The constructor and the Resize handler call Scale, which
 * stretches the form and its controls to the screen size and DPI.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Symbol.Barcode;
using Symbol.Attributes;
using EltaVan;
using System.Runtime.InteropServices;

namespace Symbol.StandardForms
{
	// The EnabledDecoders class is a standard form used to configure all
	// the supported bar code types
	public class EnabledDecoders : Form
	{
		#region WindowsFormsDesigner
	    /// <summary>
	    /// Upper size limit, in inches, for the form. Scale multiplies it by the DPI to get pixels,
	    /// so at 96 DPI the cap is 5.5 * 96 = 528 pixels.
	    /// </summary>
	    const double maxLength = 5.5;
		#endregion

		#region Members
		private Button OKButton;
		private Button CancelButton;
		private Panel ParametersPanel;
		private Panel CodeTypesPanel;
		/// <summary>
		/// Opaque snapshot from Changes.SaveEx, taken in Load. Cancel passes it back to Restore,
		/// and both buttons clear it afterwards.
		/// </summary>
		private object MySaveInfo;
		private Reader MyReader;
		/// <summary>
		/// Parameters list for the type that was clicked. Its rows are rebuilt on every label
		/// click.
		/// </summary>
		private ComboList ParametersList;
		private CheckList CodeTypesCheckList;
		/// <summary>
		/// UPC/EAN settings get their own API object and a placeholder row in the code types list,
		/// apart from the decoder types.
		/// </summary>
		private UPCEANParamsAPI MyUpceanAPI;
		private DecoderAPI MyDecodersAPI;
		private API MyAPI;
		/// <summary>
		/// Property collections are read once in Load. MyPropertyAttributes and MyAPI are replaced
		/// each time a decoder label is clicked.
		/// </summary>
		private PropertyAttribute[] MyUpceanPropertyAttributes;
		private PropertyAttribute[] MyDecoderPropertyAttributes;
		private PropertyAttribute[] MyPropertyAttributes;
		/// <summary>
		/// Row whose parameters are shown now, or -1 when none is. Clicking the same row again
		/// collapses the list and resets this to -1.
		/// </summary>
		private int MyCurrentIndex = (-1);
		/// <summary>
		/// True until the first Scale finishes. While it is true, Scale sizes the form from the
		/// screen instead of only rescaling its controls, and Resize does nothing.
		/// </summary>
		private bool bInitialScale = true;      
		/// <summary>
		/// Form size used as the divisor for scale factors. Scale sets both to the form's new size
		/// after each pass, so the next pass scales relative to the current layout.
		/// </summary>
		private int resWidthReference = 248;
		private int resHeightReference = 297;
		/// <summary>
		/// When set, Scale skips the maxLength cap for one pass and then clears the flag.
		/// </summary>
		private bool bSkipMaxLen = false;
		/// <summary>
		/// Static, so the last known orientation is shared by every instance and kept between
		/// dialogs.
		/// </summary>
		private static bool bPortrait = true; 
		#endregion

		#region Local Methods

		[DllImport("coredll.dll")]
		internal static extern int GetDeviceCaps(IntPtr hdc, int index);

		[DllImport("coredll.dll")]
		private static extern IntPtr GetDC(IntPtr hWnd);

		[DllImport("coredll.dll")]
		private static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

		/// <summary>
		/// Sets the orientation and cap flags before the first Scale. On Windows CE platforms it
		/// also uses the current form size as the reference, so the first scale factor is based on
		/// the size the form really has.
		/// </summary>
		public void DoScale()
		{
			if (Screen.PrimaryScreen.Bounds.Width >
				Screen.PrimaryScreen.Bounds.Height)
			{
				bPortrait = false;
			}
			if (WindowState == FormWindowState.Maximized)
			{
				bSkipMaxLen = true;
			}
            if (Win32.PlatformType.IndexOf("WinCE") != -1 || Win32.PlatformType.IndexOf("WindowsCE") != -1 || Win32.PlatformType.IndexOf("Windows CE") != -1)
			{
				resWidthReference = this.Width; resHeightReference = this.Height;
			}
			Scale(this);
		}
        /// <summary>
        /// Scales width first and height second, with the same steps for each. It picks a target
        /// from the working area, sizes the form, and then scales each control's size and position
        /// by the new size over the reference. Only direct children and the children of TabPages
        /// inside a TabControl are scaled.
        /// </summary>
        private static void Scale(EnabledDecoders frm)
        {
            int width = Screen.PrimaryScreen.WorkingArea.Width,
                height = Screen.PrimaryScreen.WorkingArea.Height;
            // If one side of the screen is more than 1.5 times the other, a wide screen limits the
            // width to 1.33 times the height. For example, bounds of 800x480 fail 800 <= 720, so
            // with a working height of 480 the width becomes 638.
            if (!(
                ((Screen.PrimaryScreen.Bounds.Width) <= (1.5 * Screen.PrimaryScreen.Bounds.Height)) &&
                ((Screen.PrimaryScreen.Bounds.Height) <= (1.5 * Screen.PrimaryScreen.Bounds.Width))
                ))
            {
                if (Screen.PrimaryScreen.Bounds.Width > Screen.PrimaryScreen.Bounds.Height)
                {
                    width = (int)(1.33 * height);
                }
            }
            float dpiX = GetDPIX();
            if (frm.bInitialScale)
            {
                if (Win32.PlatformType.IndexOf("PocketPC") != -1)
                {
                    frm.Width = width;
                }
                else
                {
                    // Off PocketPC, the width scales by working width over reference. For example,
                    // 248 * 480 / 248 gives 480.
                    frm.Width = (int)(frm.Width * width / frm.resWidthReference);
                }
            }
            // Within the cap, or when the cap is skipped, controls scale by frm.Width /
            // resWidthReference.
            if ((frm.Width <= (maxLength * dpiX)) || frm.bSkipMaxLen)
            {
                foreach (Control control in frm.Controls)
                {
                    control.Width = (int)(control.Width * frm.Width / frm.resWidthReference);
                    control.Left = (int)(control.Left * frm.Width / frm.resWidthReference);
                    if (control is TabControl)
                    {
                        foreach (TabPage page in control.Controls)
                        {
                            foreach (Control c in page.Controls)
                            {
                                c.Width = (int)(c.Width * frm.Width / frm.resWidthReference);
                                c.Left = (int)(c.Left * frm.Width / frm.resWidthReference);
                            }
                        }
                    }
                }
            }
            else
            {
                foreach (Control control in frm.Controls)
                {
                    // Over the cap, controls scale by width * (maxLength*dpiX) /
                    // (resWidthReference * frm.Width), using the form width before it is capped.
                    control.Width = (int)(control.Width * width * (maxLength * dpiX) / (frm.resWidthReference * frm.Width));
                    control.Left = (int)(control.Left * width * (maxLength * dpiX) / (frm.resWidthReference * frm.Width));
                    if (control is TabControl)
                    {
                        foreach (TabPage page in control.Controls)
                        {
                            foreach (Control c in page.Controls)
                            {
                                c.Width = (int)(c.Width * width * (maxLength * dpiX) / (frm.resWidthReference * frm.Width));
                                c.Left = (int)(c.Left * width * (maxLength * dpiX) / (frm.resWidthReference * frm.Width));
                            }
                        }
                    }
                }
                // Integer math leaves about maxLength*dpiX here. At 96 DPI that is 528 pixels.
                frm.Width = (int)(frm.Width * (maxLength * dpiX)) / frm.Width;
            }
            // The new width becomes the reference, so a later Resize pass scales from here and not
            // from the designed size.
            frm.resWidthReference = frm.Width;
            if (!(
                ((Screen.PrimaryScreen.Bounds.Width) <= (1.5 * Screen.PrimaryScreen.Bounds.Height)) &&
                ((Screen.PrimaryScreen.Bounds.Height) <= (1.5 * Screen.PrimaryScreen.Bounds.Width))
                ))
            {
                // The same aspect test as for width, but here a tall screen limits the height to
                // 1.33 times the width.
                if (Screen.PrimaryScreen.Bounds.Height > Screen.PrimaryScreen.Bounds.Width)
                {
                    height = (int)(1.33 * width);
                }
            }
            float dpiY = GetDPIY();
            if (frm.bInitialScale)
            {
                if (Win32.PlatformType.IndexOf("PocketPC") != -1)
                {
                    frm.Height = height;
                }
                else
                {
                    frm.Height = (int)(frm.Height * height / frm.resHeightReference);
                }
            }
            // The height pass mirrors the width pass, with dpiY and resHeightReference.
            if ((frm.Height <= (maxLength * dpiY)) || frm.bSkipMaxLen)
            {
                foreach (Control control in frm.Controls)
                {
                    control.Height = (int)(control.Height * frm.Height / frm.resHeightReference);
                    control.Top = (int)(control.Top * frm.Height / frm.resHeightReference);
                    if (control is TabControl)
                    {
                        foreach (TabPage page in control.Controls)
                        {
                            foreach (Control c in page.Controls)
                            {
                                c.Height = (int)(c.Height * frm.Height / frm.resHeightReference);
                                c.Top = (int)(c.Top * frm.Height / frm.resHeightReference);
                            }
                        }
                    }
                }
            }
            else
            {
                foreach (Control control in frm.Controls)
                {
                    control.Height = (int)(control.Height * height * (maxLength * dpiY) / (frm.resHeightReference * frm.Height));
                    control.Top = (int)(control.Top * height * (maxLength * dpiY) / (frm.resHeightReference * frm.Height));
                    if (control is TabControl)
                    {
                        foreach (TabPage page in control.Controls)
                        {
                            foreach (Control c in page.Controls)
                            {
                                c.Height = (int)(c.Height * height * (maxLength * dpiY) / (frm.resHeightReference * frm.Height));
                                c.Top = (int)(c.Top * height * (maxLength * dpiY) / (frm.resHeightReference * frm.Height));
                            }
                        }
                    }
                }
                frm.Height = (int)(frm.Height * (maxLength * dpiY)) / frm.Height;
            }
            frm.resHeightReference = frm.Height;
            // Clearing these flags makes the next Resize-driven pass a relative rescale that
            // respects the cap.
            if (frm.bInitialScale)
            {
                frm.bInitialScale = false;
            }
            if (frm.bSkipMaxLen)
            {
                frm.bSkipMaxLen = false;
            }
        }

        /// <summary>
        /// Reads the horizontal pixels per logical inch of the screen DC (LOGPIXELSX) and releases
        /// the DC after the query.
        /// </summary>
        private static float GetDPIX()
        {
            System.IntPtr hdc = GetDC(IntPtr.Zero);
            const int LOGPIXELSX = 88;
            float dpiX = GetDeviceCaps(hdc, LOGPIXELSX);
            ReleaseDC(IntPtr.Zero, hdc);
            return dpiX;
        }

        /// <summary>
        /// The vertical counterpart, using LOGPIXELSY.
        /// </summary>
        private static float GetDPIY()
        {
            System.IntPtr hdc = GetDC(IntPtr.Zero);
            const int LOGPIXELSY = 90;
            float dpiY = GetDeviceCaps(hdc, LOGPIXELSY);
            ReleaseDC(IntPtr.Zero, hdc);
            return dpiY;
        }

		#endregion

		#region Public Methods

		/// <summary>
		/// Shows the form modally, so this call blocks until OK or Cancel closes it.
		/// </summary>
		public static void Run(Reader TheReader)
		{
			EnabledDecoders MyEnabledDecoders = new EnabledDecoders(TheReader);
			MyEnabledDecoders.ShowDialog();
		}

		#endregion Public Methods

		#region Constructor

		public EnabledDecoders(Reader TheReader)
		{
			// Required for Windows Form Designer support
			InitializeComponent();
			MyReader = TheReader;
			// Runs while bInitialScale is still true, so the Resize events raised when Scale sets
			// Width and Height return early and do not scale a second time.
			DoScale();
			// Setting Menu in Load brings back the last client size set, so that is the scaled one.
			ClientSize = ClientSize;
			// Keyboard focus starts on OK, so Enter accepts the dialog.
			OKButton.Focus();
		}
        
		#endregion Constructor
		#region WindowsFormsDesigner
		private void InitializeComponent()
		{
			this.OKButton = new Button();
			this.CancelButton = new Button();
			this.ParametersPanel = new Panel();
			this.CodeTypesPanel = new Panel();
			//OKButton
			//
			this.OKButton.Location = new System.Drawing.Point(168, 240);
			this.OKButton.Size = new System.Drawing.Size(64,25);
			this.OKButton.Text = "OK";
			this.OKButton.Click += new EventHandler(this.OKButton_Click);
			this.OKButton.KeyDown += new KeyEventHandler(this.OKButton_KeyDown);
			//
			// CancelButton
			//
			this.CancelButton.Location = new System.Drawing.Point(8, 240);
			this.CancelButton.Size = new System.Drawing.Size(64,25);
			this.CancelButton.Text = "Cancel";
			this.CancelButton.Click += new EventHandler(this.CancelButton_Click);
			this.CancelButton.KeyDown += new KeyEventHandler(this.CancelButton_KeyDown);
			//
			// ParametersPanel
			//
			this.ParametersPanel.BackColor = Color.White;
			this.ParametersPanel.Location = new System.Drawing.Point(8, 120);
			this.ParametersPanel.Size = new System.Drawing.Size(224, 114);
			//
			// CodeTypesPanel
			//
			this.CodeTypesPanel.Location = new System.Drawing.Point(8, 0);
			this.CodeTypesPanel.Size = new System.Drawing.Size(224, 114);
			//
			// EnabledDecoders
			//
			this.ClientSize = new System.Drawing.Size(242, 272);
			this.Controls.Add(this.CodeTypesPanel);
			this.Controls.Add(this.ParametersPanel);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.CancelButton);
			this.Resize += new EventHandler(this.EnabledDecoders_Resize);
			this.Load += new EventHandler(this.EnabledDecoders_Load);
			this.KeyUp += new KeyEventHandler(this.EnabledDecoders_KeyUp);

		}
		#endregion
		#region Event Implementations
		/// <summary>
		/// Builds the lists inside a try/finally, so the wait cursor goes back to its earlier state
		/// even if a reader call throws.
		/// </summary>
		private void EnabledDecoders_Load(object sender, EventArgs e)
		{
            bool bCursor; bCursor = Win32.WaitCursor; Win32.WaitCursor = true; try
            {
                // capture the current Settings
                MySaveInfo = MyReader.Changes.SaveEx(true);
                // Get the Decoder API
                MyDecodersAPI = MyReader.Decoders;
                // Get the UPC/EAN API
                MyUpceanAPI = MyReader.UPCEAN;
                // Get the Decoder property attribute collection
                MyDecoderPropertyAttributes = MyDecodersAPI.GetProperties();
                // Get the UPC/EAN property attribute collection
                MyUpceanPropertyAttributes = MyUpceanAPI.GetProperties();
                // initialize the title bar
                Text = MyDecodersAPI.Text;
                // now add a CheckBox/ComboBox CheckList and make its panel visible
                float dpiY = GetDPIY();
                // Row height is 20 pixels scaled by working height over the reference, times DPI
                // over 96. For example, a working height of 320, a reference of 320 and 96 DPI
                // give 20.
                ParametersList =
                    new ComboList(" ", ParametersPanel, (int)(20 * Screen.PrimaryScreen.WorkingArea.Height * dpiY /(resHeightReference * 96)));
                CodeTypesCheckList = new CheckList(
                    MyDecodersAPI.Text,
                    CodeTypesPanel,
                    ParametersPanel,
                    (int)(20.0 * (Screen.PrimaryScreen.WorkingArea.Height * dpiY) / (resHeightReference * 96)));
                // Stays hidden while rows are added, then Show is called once the list is
                // complete.
                CodeTypesCheckList.Hide();
                // add the UPC/EAN placeholder in bar code types list 
                CodeTypesCheckList.Add(MyUpceanAPI.Text, false, false);
                // add all other bar code enabled/disabled types in bar code types list 
                foreach (PropertyAttribute p in MyDecoderPropertyAttributes)
                {
                    // A row is added only for a property that is a class and whose sub-API reports
                    // IsSupported. Its box starts checked when the reader says that decoder type
                    // is on.
                    if (p.IsClass)
                    {
                        API WorkingAPI = p.GetSubClass(MyDecodersAPI);
                        if (WorkingAPI.IsSupported)
                        {
                            CodeTypesCheckList.Add(
                                p.Name.s,
                                MyDecodersAPI.IsEnabled((DecoderTypes)p.SubClass.i));
                        }
                    }
                }
                CodeTypesCheckList.Show();
                // finally add all the events
                CodeTypesCheckList.CheckStateChanged +=
                    new SymListNotify(CheckBox_CheckStateChanged);
                // Check box changes turn a decoder on or off, while label clicks open its
                // parameter list.
                CodeTypesCheckList.LabelStateChanged +=
                    new SymListNotify(CodeTypesCheckList_Changed);
                // windows CE adds OK/Cancel to the title bar, we can remove these.
                if (Win32.PlatformType.IndexOf("PocketPC") != -1)
                    Menu = new MainMenu();
            }
            finally { Win32.WaitCursor = bCursor; }
		}

		/// <summary>
		/// The settings were already applied as the user changed them, so OK only drops the
		/// snapshot.
		/// </summary>
		private void OKButton_Click(object sender, EventArgs e)
		{
			MySaveInfo = null;
			Close();
		}
		private void CancelButton_Click(object sender, EventArgs e)
		{
			// restore the original settings
			MyReader.Changes.Restore(MySaveInfo);
			MySaveInfo = null;
			Close();
		}
		/// <summary>
		/// Key value 13 is Enter, which activates whichever button has focus.
		/// </summary>
		private void OKButton_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyValue == 13)
				OKButton_Click(this, e);
		}
		private void CancelButton_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyValue == 13)
				CancelButton_Click(this, e);
		}
		/// <summary>
		/// Any key release sends focus back to OK.
		/// </summary>
		private void EnabledDecoders_KeyUp(object sender, KeyEventArgs e)
		{
			OKButton.Focus();
		}
		/// <summary>
		/// Handles clicks on a row label. A label with no class attribute still updates the title
		/// and current row but adds no combo rows.
		/// </summary>
		private void CodeTypesCheckList_Changed(object sender, SymListEventArgs e)
		{
			if (e.RowIndex != (-1))
			{
				if (sender.GetType() == typeof(SymLabel))
				{
					SymLabel label = (SymLabel)sender;

					if (MyCurrentIndex == e.RowIndex)
					{
						CodeTypesCheckList.Expand = true;
						MyCurrentIndex = (-1);
						return;
					}
					MyCurrentIndex = e.RowIndex;

					// Make the labels visible
					ParametersList.Text = MyDecodersAPI.Title(label.Text);
                    // The list is hidden and cleared before it is refilled, so rows from the
                    // previous type never mix with the new ones.
                    bool bCursor; bCursor = Win32.WaitCursor; Win32.WaitCursor = true; try
                    {
                        ParametersList.Hide();
                        ParametersList.Clear();
                        // Only the handler of the list shown now may receive its combo changes.
                        ParametersList.Notify -= new SymListNotify(UPCEANParams_Changed);
                        ParametersList.Notify -= new SymListNotify(DecoderParams_Changed);
                        // The UPC/EAN placeholder is found by its display text, since it has no
                        // decoder property attribute.
                        if (label.Text == MyUpceanAPI.Text)
                        {
                            // if the UPC/EAN placeholder is pressed, show UPC/EAN parameters
                            foreach (PropertyAttribute p in MyUpceanPropertyAttributes)
                            {
                                // UPC/EAN parameters are all ValueString based
                                if (p.HasValueStrings)
                                    ParametersList.AddCombo(
                                        p.Name.s,
                                        p.ValueStrings,
                                        p.GetIndex(MyUpceanAPI),
                                        p.IsReadOnly);
                            }
                            ParametersList.Notify +=
                                new SymListNotify(UPCEANParams_Changed);
                            // Setting Expand to false shrinks the code types list to make room for
                            // the parameters, and true lets it fill the space again.
                            CodeTypesCheckList.Expand = false;
                        }
                        else
                        {
                            // find the property attribute for this bar code type
                            PropertyAttribute pai =
                                PropertyAttribute.FindPropertyByString(
                                MyDecoderPropertyAttributes,
                                label.Text);
                            if (pai != null)
                            {
                                if (pai.IsClass)
                                {
                                    // set this API to the bar code types API
                                    MyAPI = pai.GetSubClass(MyDecodersAPI);
                                    // get the bar code type's property attribute collection
                                    MyPropertyAttributes = MyAPI.GetProperties();
                                    // A type with no properties leaves the list expanded and
                                    // attaches no combo handler.
                                    if (
                                        (MyPropertyAttributes == null) ||
                                        (MyPropertyAttributes.Length == 0))
                                    {
                                        CodeTypesCheckList.Expand = true;
                                    }
                                    else
                                    {
                                        foreach (PropertyAttribute p in MyPropertyAttributes)
                                        {
                                            // set all properties to ValueStrings
                                            if (p.HasValueStrings)
                                                ParametersList.AddCombo(
                                                    p.Name.s,
                                                    p.ValueStrings,
                                                    p.GetIndex(MyAPI),
                                                    p.IsReadOnly);
                                        }
                                        ParametersList.Notify +=
                                            new SymListNotify(DecoderParams_Changed);
                                        CodeTypesCheckList.Expand = false;
                                    }
                                }
                            }
                        }
                        // UpdateControl is called while the list is hidden, after which it is
                        // shown.
                        ParametersList.UpdateControl();
                        ParametersList.Show();
                    }
                    finally { Win32.WaitCursor = bCursor; }
				}
			}
		}

		/// <summary>
		/// Finds the decoder again by the label text of the row whose box changed. If no attribute
		/// matches, nothing is changed.
		/// </summary>
		private void CheckBox_CheckStateChanged(object sender, SymListEventArgs e)
		{
			if ((e.RowIndex != (-1)) &&
				(sender.GetType() == typeof(CheckBox)))
			{
				// get the label from CheckList
				SymLabel label = CodeTypesCheckList.GetLabel(e.RowIndex);
				// Get the selected CheckBox
				CheckBox cb = (CheckBox)sender;
				// find the property attribute for this bar code type
				PropertyAttribute PropertyAttribute =
					PropertyAttribute.
					FindPropertyByString(MyDecoderPropertyAttributes, label.Text);
				if (PropertyAttribute != null)
				{
					if (PropertyAttribute.IsClass)
					{
						// enable the bar code
						MyDecodersAPI.SetEnabled(
							(DecoderTypes)PropertyAttribute.SubClass.i,
							cb.CheckState == CheckState.Checked);
					}
				}
			}
		}

		/// <summary>
		/// Writes a combo choice back to the property of the current decoder API.
		/// </summary>
		private void DecoderParams_Changed(object sender, SymListEventArgs e)
		{
			if (sender.GetType() == typeof(ComboBox))
			{
				// get the combo box that changed
				ComboBox cb = (ComboBox)sender;
				// RowIndex counts only the properties with value strings, since only those get a
				// combo row.
				if (e.RowIndex != (-1))
				{
					if (cb.SelectedIndex != (-1))
					{
						// change the  investigated items value
						int k = e.RowIndex;
						foreach (PropertyAttribute p in MyPropertyAttributes)
						{
							// Only properties with value strings count, because HasValueStrings is
							// checked before k is decremented. For properties A (strings), B
							// (none) and C (strings), RowIndex 1 skips A, skips B without a
							// decrement, and stops at C.
							if (p.HasValueStrings && k-- == 0)
							{
								p.SetIndex(MyAPI, cb.SelectedIndex);
								break;
							}
						}
					}
				}
			}

		}
		/// <summary>
		/// Writes a UPC/EAN combo choice straight to the UPC/EAN API, so it takes effect at once.
		/// </summary>
		private void UPCEANParams_Changed(object sender, SymListEventArgs e)
		{
			if (sender.GetType() == typeof(ComboBox))
			{
				// get the combo box that changed
				ComboBox cb = (ComboBox)sender;
				// RowIndex indexes MyUpceanPropertyAttributes directly, one combo row per
				// property.
				if (e.RowIndex != (-1))
				{
					if (cb.SelectedIndex != (-1))
					{
						// change the  investigated items value
                        MyUpceanPropertyAttributes[e.RowIndex].SetIndex(
                            MyUpceanAPI,
                            cb.SelectedIndex);
					}
				}
			}
		}
		private void button1_Click(object sender, EventArgs e)
		{
			CodeTypesCheckList.Show();
		}

		private void button2_Click(object sender, EventArgs e)
		{
			CodeTypesCheckList.Hide();
		}
		/// <summary>
		/// Returns at once during the first scale, because Scale's own size changes raise this
		/// event. When the orientation flips, it redoes the full screen-based scale. Otherwise it
		/// rescales relative to the last size without the cap.
		/// </summary>
		private void EnabledDecoders_Resize(object sender, EventArgs e)
		{
			if (bInitialScale)
				return;
			if (Screen.PrimaryScreen.Bounds.Width > Screen.PrimaryScreen.Bounds.Height)
			{
				if (bPortrait)
				{
					bPortrait = false;
					// Reset so Scale sizes the form from the new working area, and not from the
					// old layout.
					bInitialScale = true;
					Scale(this);
				}
				else
				{
					// Same orientation, so only a proportional rescale with the cap skipped is
					// done.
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
		#endregion
	}
}
