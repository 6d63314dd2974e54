/*
 * Drives the standard dialogs and list controls the way a user would, on a dedicated UI thread
 * reached through UiThread.Run. Show starts a dialog and waits until it is visible. Find walks the
 * control tree and Rows takes a list's rows in order, while Tap and PerformClick simulate clicks.
 * The dialog tests check that each edit reaches the reader at once, that OK keeps it and that
 * Cancel puts back the values from when the dialog opened. ListControlsServeTheirCallers builds
 * SymList, CheckList and ComboList on plain panels and checks their layout, scrolling and events.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using EltaVan;
using Symbol.Barcode;
using Symbol.StandardForms;
using Xunit;

namespace Tests
{
    public class StandardFormsTests : IDisposable
    {
        private readonly StubDir dir = new StubDir();
        /// <summary>
        /// Set by Open so Dispose can dispose it; it stays null in tests that never call Open.
        /// </summary>
        private Reader reader;

        public void Dispose()
        {
            // A dialog a failed test left open is closed, so its Run returns on the UI thread.
            UiThread.Run(() => { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray()) f.Close(); });
            if (reader != null)
                reader.Dispose();
            dir.Dispose();
        }

        private Reader Open()
        {
            // The reader is constructed on the UI thread, the thread where the dialogs later use
            // it.
            reader = UiThread.Run(() => new Reader("SCN1:"));
            reader.Actions.Enable();
            return reader;
        }

        // Starts a modal dialog on the UI thread as a caller does (Run blocks there until it closes) and returns it once shown.
        private static T Show<T>(Action run) where T : Form
        {
            // Posting queues run, so UiThread.Run returns at once instead of blocking in the
            // dialog's modal loop. The test thread then polls for a visible form of type T.
            UiThread.Run(() => SynchronizationContext.Current.Post(_ => run(), null));
            T f = null;
            // The assignment inside the lambda keeps the form found by the last poll, so f is that
            // form once Until succeeds.
            Assert.True(Wait.Until(() => (f = UiThread.Run(() => Application.OpenForms.OfType<T>().FirstOrDefault(x => x.Visible))) != null));
            return f;
        }

        private static void Tap(Control c)
        {
            // OnClick is protected, so reflection calls it to raise Click on controls without
            // PerformClick, such as labels and check boxes.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });
        }

        // The controls of a list's rows, top to bottom.
        private static T[] Rows<T>(SymList list) where T : Control
        {
            // Rows are the VisiblePanel's children of type T sorted by Top, so index i is the i-th
            // row when each row holds one control of that type.
            return list.VisiblePanel.Controls.OfType<T>().OrderBy(c => c.Top).ToArray();
        }

        /// <summary>
        /// The search is depth-first in child order. A control of type T that fails match is
        /// skipped without searching its children, so a matching T nested inside it is not found.
        /// </summary>
        private static T Find<T>(Control root, Func<T, bool> match = null) where T : Control
        {
            foreach (Control c in root.Controls)
            {
                T t = c as T ?? Find(c, match);
                if (t != null && (match == null || match(t)))
                    return t;
            }
            return null;
        }

        private static void Press(Form f, string button)
        {
            // If no button has that text, Find returns null and the click throws.
            UiThread.Run(() => Find<Button>(f, b => b.Text == button).PerformClick());
        }

        private static void Close(Form f, string button)
        {
            Press(f, button);
            // The dialog hides on the UI thread after the click, so the test waits for that before
            // checking the reader.
            Assert.True(Wait.Until(() => UiThread.Run(() => !f.Visible)));
        }

        [Fact]
        public void EnabledDecodersEditsTheReader()
        {
            Open();
            DecoderAPI d = reader.Decoders;
            EnabledDecoders f = Show<EnabledDecoders>(() => EnabledDecoders.Run(reader));
            UiThread.Run(() =>
            {
                CheckList types = f.Controls.OfType<CheckList>().Single();
                ComboList pars = f.Controls.OfType<ComboList>().Single();
                SymLabel[] labels = Rows<SymLabel>(types);
                CheckBox[] boxes = Rows<CheckBox>(types);
                // Row 0 is the UPC/EAN group, whose check box is hidden; the other rows are found
                // by label text because their indexes are not fixed here.
                Assert.Equal(reader.UPCEAN.Text, labels[0].Text);
                Assert.False(boxes[0].Visible);
                int ean13 = Array.FindIndex(labels, l => l.Text == "EAN-13"), code39 = Array.FindIndex(labels, l => l.Text == "Code 39");
                Assert.True(boxes[ean13].Checked);
                // Tapping the box changes the decoder in the reader at once, before OK.
                Tap(boxes[ean13]);
                Assert.False(d.IsEnabled(DecoderTypes.EAN13));

                // Tapping a type's label loads that type's parameters into the lower list;
                // UPC/EAN's first parameter is Security Level.
                Tap(labels[0]);
                Assert.Equal("Security Level", pars.GetLabel(0).Text);
                Tap(labels[code39]);
                // Choosing Code 39 collapses the type list, and tapping it again at the end
                // expands it.
                Assert.False(types.Expand);
                Assert.Equal("Full ASCII", pars.GetLabel(3).Text);
                Assert.InRange(pars.GetControl(3).Right, 0, pars.Width);  // the value column lies inside the list
                ((ComboBox)pars.GetControl(3)).SelectedIndex = 1;
                Assert.True(d.CODE39.FullAscii);
                ((ComboBox)pars.GetControl(0)).SelectedIndex ^= 1;  // Code 39's row 0, not the UPC/EAN list shown before
                Assert.Equal(UPCEAN.SecurityLevels.None, reader.UPCEAN.SecurityLevel);
                Tap(labels[code39]);
                Assert.True(types.Expand);
            });
            Close(f, "OK");
            Assert.False(d.IsEnabled(DecoderTypes.EAN13));
            Assert.True(d.CODE39.FullAscii);

            f = Show<EnabledDecoders>(() => EnabledDecoders.Run(reader));
            UiThread.Run(() =>
            {
                CheckList types = f.Controls.OfType<CheckList>().Single();
                // The rows are looked up again because this is a new dialog. EAN-13 is turned back
                // on and UPC/EAN's level set to All, both taking effect at once.
                Tap(Rows<CheckBox>(types)[Array.FindIndex(Rows<SymLabel>(types), l => l.Text == "EAN-13")]);
                Tap(Rows<SymLabel>(types)[0]);
                ((ComboBox)f.Controls.OfType<ComboList>().Single().GetControl(0)).SelectedItem = "All";
                Assert.True(d.IsEnabled(DecoderTypes.EAN13));
                Assert.Equal(UPCEAN.SecurityLevels.All, reader.UPCEAN.SecurityLevel);
            });
            // Cancel restores the state from when this dialog opened, with EAN-13 off as the first
            // dialog left it and the security level None.
            Close(f, "Cancel");
            Assert.False(d.IsEnabled(DecoderTypes.EAN13));
            Assert.Equal(UPCEAN.SecurityLevels.None, reader.UPCEAN.SecurityLevel);
        }

        [Fact]
        public void ScanParamsFormEditsTheParametersAndTheirTabs()
        {
            Open();
            ScanParamsForm f = Show<ScanParamsForm>(() => ScanParamsForm.Run(reader));
            UiThread.Run(() =>
            {
                TabControl tabs = Find<TabControl>(f);
                // Only the first seven tab titles are checked.
                Assert.Equal(new[] { "Params", "Success", "Start", "Proceed", "Fail", "Problem", "Progress" }, tabs.TabPages.Cast<TabPage>().Select(t => t.Text).Take(7));
                // The first tab has two list boxes, told apart by position: parameter names left
                // of x 20 and their values to the right.
                ListBox names = Find<ListBox>(tabs.TabPages[0], l => l.Left < 20), values = Find<ListBox>(tabs.TabPages[0], l => l.Left > 20);
                // Choosing a name loads its choices into the values list; picking one sets the
                // reader's parameter at once.
                names.SelectedItem = "Code ID Type";
                values.SelectedItem = "AIM";
                Assert.Equal(CodeIdTypes.AIM, reader.Parameters.CodeIdType);

                TabPage success = tabs.TabPages[1];
                tabs.SelectedTab = success;
                // Choosing .WAV File on the Success tab reveals the text box for the file name,
                // whose text goes straight to Feedback.Success.WaveFile.
                Find<ListBox>(success, l => l.Items.Contains(".WAV File")).SelectedItem = ".WAV File";
                TextBox wave = Find<TextBox>(success);
                Assert.True(wave.Visible);
                wave.Text = "done.wav";
                Assert.Equal("done.wav", reader.Parameters.Feedback.Success.WaveFile);
            });
            Close(f, "Cancel");
            Assert.Equal(CodeIdTypes.None, reader.Parameters.CodeIdType);
            Assert.NotEqual("done.wav", reader.Parameters.Feedback.Success.WaveFile);
        }

        [Fact]
        public void GenericUIDrillsIntoAndEditsAnApi()
        {
            // The registry import puts the magstripe reader in simulation, so AvailableDevices has
            // an entry to open.
            dir.Registry("[HKEY_LOCAL_MACHINE\\SOFTWARE\\Symbol\\MagStripe\\Settings]\n\"Simulation\"=\"Always\"\n");
            using (Symbol.MagStripe.Reader msr = UiThread.Run(() => new Symbol.MagStripe.Reader(Symbol.MagStripe.Device.AvailableDevices[0])))
            {
                msr.Actions.Enable();
                Symbol.MagStripe.MagStripeParams p = msr.Parameters;
                // The terminator and preamble are set or captured before the dialog so the Cancel
                // checks below have values to compare against.
                p.Terminator = Symbol.MagStripe.TerminatorChars.NO_TERM_MODE;
                string preamble = p.Preamble;
                GenericUI f = Show<GenericUI>(() => GenericUI.Run(msr));
                ComboList list = UiThread.Run(() => Find<ComboList>(f));
                // drill finds the row whose label has that text and clicks the button in that
                // row's control column, which opens that level in the same list.
                Action<string> drill = name => UiThread.Run(() => ((Button)list.GetControl(Array.FindIndex(Rows<SymLabel>(list), l => l.Text == name))).PerformClick());
                drill("MagStripe Parameters");
                UiThread.Run(() =>
                {
                    Assert.Equal(msr.Text + " MagStripe Parameters", list.Text);
                    Assert.Equal("Terminator", list.GetLabel(0).Text);
                    ((ComboBox)list.GetControl(0)).SelectedItem = "CR";
                    Button edit = (Button)list.GetControl(1);
                    Assert.NotEqual(edit.ForeColor.ToArgb(), edit.BackColor.ToArgb());  // its text is readable on the black list
                    // The first click turns the row into an inline text box; the second commits
                    // its text as both the button text and the preamble.
                    edit.PerformClick();
                    Find<TextBox>(list).Text = "AB";
                    edit.PerformClick();
                    Assert.Equal("AB", edit.Text);
                });
                // Both edits reached the parameters before any OK.
                Assert.Equal(Symbol.MagStripe.TerminatorChars.CR_MODE, p.Terminator);
                Assert.Equal("AB", p.Preamble);
                Press(f, "Cancel");  // only this level: back at the reader's
                Assert.True(UiThread.Run(() => f.Visible));
                // That Cancel reverted both edits made at the parameters level.
                Assert.Equal(preamble, p.Preamble);
                Assert.Equal(Symbol.MagStripe.TerminatorChars.NO_TERM_MODE, p.Terminator);

                drill("MagStripe Parameters");
                UiThread.Run(() => ((ComboBox)list.GetControl(0)).SelectedItem = "LF");
                // OK at a sub level returns to the reader's level and keeps LF; only the second OK
                // closes the dialog.
                Press(f, "OK");
                Assert.True(UiThread.Run(() => f.Visible));
                Assert.Equal(msr.Text, UiThread.Run(() => list.Text));
                Close(f, "OK");
                Assert.Equal(Symbol.MagStripe.TerminatorChars.LF_MODE, p.Terminator);
            }
        }

        [Fact]
        public void AboutShowsAndCloses()
        {
            // About.Run takes the title and the description text.
            About f = Show<About>(() => About.Run("My App", "Does things."));
            UiThread.Run(() =>
            {
                Assert.Equal("My App", f.Text);
                Assert.NotNull(Find<Label>(f, l => l.Text == "Does things."));
                Assert.Contains("All rights reserved.", Find<ListBox>(f).Items.Cast<string>());
                Assert.True(Find<ListBox>(f).Width > f.ClientSize.Width / 2);  // scaled by the screen's dpi, not collapsed
            });
            Close(f, "OK");
        }

        [Fact]
        public void ListControlsServeTheirCallers()
        {
            UiThread.Run(() =>
            {
                using (Form host = new Form { ClientSize = new Size(240, 440) })
                {
                    // Four 200 by 100 panels stacked 110 apart: panel 0 holds the SymList, panels
                    // 1 and 2 the CheckList and its expand panel, and panel 3 the ComboList.
                    Panel[] panels = Enumerable.Range(0, 4).Select(i => new Panel { Bounds = new System.Drawing.Rectangle(0, i * 110, 200, 100) }).ToArray();
                    host.Controls.AddRange(panels);
                    host.Show();
                    var got = new System.Collections.Generic.List<string>();

                    // SymList: 4 of 6 rows fit; a selected row below them scrolls into view; Remove drops the last row.
                    SymList list = new SymList("Rows", panels[0], 20, 1, true);
                    Assert.Equal(4, list.VisibleRowCount);
                    for (int i = 0; i < 6; i++)
                    {
                        // Row 4 is selected before the sixth row is added. Adding it scrolls one
                        // row: the scroll bar value becomes 1 and the VisiblePanel moves up 19,
                        // the row step.
                        if (i == 5)
                            list.SelectedRow = 4;
                        list.Add(new Control[] { new Label { Text = "r" + i }, new Label() });
                    }
                    Assert.True(list.VerticalScrollBar.Visible);
                    Assert.Equal(1, list.VerticalScrollBar.Value);
                    Assert.Equal(-19, list.VisiblePanel.Top);
                    list.Remove();
                    // Five rows of two labels are left, giving 10 controls.
                    Assert.Equal(10, list.VisiblePanel.Controls.Count);
                    list.SelectedRow = 5;
                    // Row 5 no longer exists, so the selection becomes -1.
                    Assert.Equal(-1, list.SelectedRow);
                    list.Clear();
                    Assert.False(list.VerticalScrollBar.Visible);
                    Assert.Equal(0, list.VisiblePanel.Top);
                    // A row of three, the last 2 down in its cell: each starts where the one before ends; Remove takes the row.
                    list.Add(new Control[] { new Label { Width = 20 }, new Label { Width = 20 }, new Label { Width = 20, Top = 2 } });
                    // With 20-wide labels the lefts step by 19 (-1, 18, 37), so neighbours share
                    // one pixel column.
                    Assert.Equal(new[] { -1, 18, 37 }, Rows<Label>(list).Select(c => c.Left).OrderBy(x => x).ToArray());
                    list.Remove();
                    Assert.Empty(list.VisiblePanel.Controls);

                    // CheckList: a tapped box or label names its row; one label is highlighted at a time; Expand shows the panel below.
                    CheckList checks = new CheckList("Types", panels[1], panels[2], 20);
                    checks.Add("a", true);
                    checks.Add("b", false);
                    checks.CheckStateChanged += (o, e) => got.Add("check " + e.RowIndex + " " + ((CheckBox)o).Checked);
                    checks.LabelStateChanged += (o, e) => got.Add("label " + e.RowIndex + " " + ((SymLabel)o).Text);
                    // Row 1 ("b") starts unchecked, so tapping its box reports "check 1 True".
                    Tap(Rows<CheckBox>(checks)[1]);
                    Tap(checks.GetLabel(0));
                    Tap(checks.GetLabel(1));
                    Assert.False(checks.GetLabel(0).Highlight);
                    Assert.True(checks.GetLabel(1).Highlight);
                    Assert.Equal(1, checks.SelectedIndex);
                    checks.Expand = true;
                    Assert.True(panels[2].Visible);
                    checks.Expand = false;
                    Assert.False(panels[2].Visible);

                    // ComboList: a combo change, a label tap (next choice) and a string button notify with the row; inline string editing.
                    ComboList combos = new ComboList("Settings", panels[3], 20);
                    // The string row shows its text on a button; the combo row starts at index 2,
                    // "C". UpdateControl lays them out before the taps.
                    combos.AddString("Name", "abc", false);
                    combos.AddCombo("Mode", new[] { "A", "B", "C" }, 2, false);
                    combos.UpdateControl();
                    combos.Notify += (o, e) => got.Add(o.GetType().Name + " " + e.RowIndex);
                    // Tapping the label advances the combo from "C", its last choice, back to "A",
                    // and the change notifies as "ComboBox 1".
                    Tap(combos.GetLabel(1));
                    Assert.Equal("A", ((ComboBox)combos.GetControl(1)).SelectedItem);
                    ((Button)combos.GetControl(0)).PerformClick();
                    Assert.True(combos.BeginStringEdit(0));
                    // Only string rows can be edited inline; row 1 is a combo.
                    Assert.False(combos.BeginStringEdit(1));
                    TextBox edit = Find<TextBox>(combos);
                    Assert.Equal("abc", edit.Text);
                    edit.Text = "xyz";
                    Assert.Equal("xyz", combos.EndStringEdit());
                    Assert.Equal("xyz", combos.GetControl(0).Text);
                    // With no edit in progress, EndStringEdit returns null.
                    Assert.Null(combos.EndStringEdit());
                    Assert.Equal(new[] { "check 1 True", "label 0 a", "label 1 b", "ComboBox 1", "Button 0" }, got);

                    // SymLabel: a highlighted label paints dark blue.
                    using (Bitmap b = new Bitmap(40, 20))
                    {
                        checks.GetLabel(1).DrawToBitmap(b, new System.Drawing.Rectangle(0, 0, 40, 20));
                        // Pixel 3,3 lies inside the label, so it shows the highlight colour rather
                        // than the bitmap's default.
                        Assert.Equal(Color.DarkBlue.ToArgb(), b.GetPixel(3, 3).ToArgb());
                    }
                }
            });
        }
    }
}
