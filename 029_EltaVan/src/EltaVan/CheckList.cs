using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace EltaVan
{
	/// <summary>
	/// Defines a SymList object with CheckBoxes as its first Control.
	/// Allows an option to "Expand" with an additional Panel if "Expand" perameter is checked.
	/// </summary>
	public class CheckList : SymList
	{
		#region Fields
		/// <summary>
		/// Reused for every row. SymList.Add only reads the array during the call.
		/// </summary>
		private Control[] m_Ctrls = new Control[2];
		/// <summary>
		/// Static and shared: the four-argument constructor overwrites it for every CheckList,
		/// including later ones built with the three-argument constructor.
		/// </summary>
		private static int RowHeight = 20;
		private int m_SelectedIndex = -1;
		private ArrayList m_SymLabelList;
		private ArrayList m_CheckBoxList;
		private int m_nOriginalHeight;
		private int m_nExpandedHeight;
		private bool m_bExpand = false;
		private SymLabel m_SelectedLabel;
		private Panel m_ExpandPanel;

		private event SymListNotify m_LabelStateChanged;
		private event SymListNotify m_CheckStateChanged;
		#endregion Fields

		#region Constructors
		/// <summary>
		/// Initializes a CheckList instance.
		/// </summary>
		/// <param name="sTitle">Title</param>
		/// <param name="MainPanel">Parent Panel</param>
		/// <param name="ExpandPanel">Panel that is revealed when expanded.</param>
		public CheckList(string sTitle, Panel MainPanel, Panel ExpandPanel) : base(sTitle, MainPanel, RowHeight, 1, true)
		{
			m_ExpandPanel = ExpandPanel;
			m_CheckBoxList = new ArrayList();
			m_SymLabelList = new ArrayList();
			// Spans from the list's top to the bottom of ExpandPanel, rounded down to whole rows.
			// Example: main at Y 40 height 90 and expand at Y 130 height 60 give 180; the original
			// height becomes 80.
			int nExpandedHeight = ExpandPanel.Height + ExpandPanel.Location.Y - MainPanel.Location.Y;
			m_nOriginalHeight = MainPanel.Height - MainPanel.Height % RowHeight;
			m_nExpandedHeight = nExpandedHeight - nExpandedHeight % RowHeight;
			this.BringToFront();
		}

		/// <summary>
		/// Initializes a CheckList instance.
		/// </summary>
		/// <param name="sTitle">Title</param>
		/// <param name="MainPanel">Parent Panel</param>
		/// <param name="ExpandPanel">Panel that is revealed when expanded.</param>
		/// <param name="nRowHeight">Row Height</param>
		public CheckList(string sTitle, Panel MainPanel, Panel ExpandPanel, int nRowHeight) : base(sTitle, MainPanel, nRowHeight, 1, true)
		{
			RowHeight = nRowHeight;
			m_ExpandPanel = ExpandPanel;
			m_CheckBoxList = new ArrayList();
			m_SymLabelList = new ArrayList();
			int nExpandedHeight = ExpandPanel.Height + ExpandPanel.Location.Y - MainPanel.Location.Y;
			m_nOriginalHeight = MainPanel.Height - MainPanel.Height % RowHeight;
			m_nExpandedHeight = nExpandedHeight - nExpandedHeight % RowHeight;
			this.BringToFront();
		}
		#endregion Constructors

		#region Methods
		/// <summary>
		/// Adds an item to CheckList.
		/// </summary>
		/// <param name="sSymLabelText">Text</param>
		/// <param name="bChecked">Checked</param>
		public void Add(string sSymLabelText, bool bChecked)
		{
			Add(sSymLabelText, bChecked, true);
		}

		/// <summary>
		/// Adds an item to CheckList.
		/// </summary>
		/// <param name="sSymLabelText">Text</param>
		/// <param name="bChecked">Checked</param>
		/// <param name="bShowCheck">Show CheckMark.</param>
		public void Add(string sSymLabelText, bool bChecked, bool bShowCheck)
		{
			CheckBox pCheckBox = new CheckBox();
			// The X of 3 is an inset, so SymList.Add trims the width. Example: 20 + 1 - 3 gives
			// 18.
			pCheckBox.Location = new Point(3, 0);
			pCheckBox.Width = RowHeight;

			if (bChecked)
				pCheckBox.CheckState = CheckState.Checked;
			else
				pCheckBox.CheckState = CheckState.Unchecked;

			pCheckBox.CheckStateChanged += new EventHandler(CheckBox_CheckStateChanged);
			pCheckBox.Visible = bShowCheck;

			m_CheckBoxList.Add(pCheckBox);

			SymLabel pSymLabel = new SymLabel(false);
			pSymLabel.Text = sSymLabelText;
			// ClientWidth includes the two negated border pixels.
			pSymLabel.Width = ClientWidth - pCheckBox.Width;
			pSymLabel.Click += new EventHandler(SymLabel_Click);
			
			m_SymLabelList.Add(pSymLabel);

			m_Ctrls[0] = pCheckBox;
			m_Ctrls[1] = pSymLabel;
			base.Add(m_Ctrls);
		}

		/// <summary>
		/// Removes the last item from CheckList.
		/// </summary>
		public override void Remove()
		{
			// The base removes the last row's controls first. The lists are then trimmed so their
			// indexes keep matching the rows.
			base.Remove();

			// If you dont do this, the objects wont be garbage collected.
			if ((m_CheckBoxList.Count >= 1) && (m_SymLabelList.Count >= 1))
			{
				m_CheckBoxList.RemoveAt(m_CheckBoxList.Count - 1);
				m_SymLabelList.RemoveAt(m_SymLabelList.Count - 1);
			}
		}

		/// <summary>
		/// Clears CheckList.
		/// </summary>
		public override void Clear()
		{
			base.Clear();
			m_CheckBoxList.Clear();
			m_SymLabelList.Clear();
		}

		/// <summary>
		/// Gets the SymLabel associated with the index value.
		/// </summary>
		/// <param name="nIndex">The index of the SymLabel associated with the CheckBox you clicked to fire event.</param>
		public SymLabel GetLabel(int nIndex)
		{
			// ArrayList throws for an index outside 0..Count-1.
			return (SymLabel)m_SymLabelList[nIndex];
		}
		#endregion Methods

		#region Properties
		/// <summary>
		/// Gets the index of selected SymLabel.
		/// </summary>
		public int SelectedIndex { get { return m_SelectedIndex; } }

		/// <summary>
		/// Gets the currently pushed SymLabel.
		/// </summary>
		public SymLabel SelectedLabel
		{
			get
			{
				if (m_SelectedLabel == null)
					return null;
				return m_SelectedLabel;
			}
		}
		
		/// <summary>
		/// Gets/Sets whether or not the panel is expanded.
		/// </summary>
		public bool Expand
		{
			get { return m_bExpand; }
			set { SetExpand(value); }
		}
		#endregion Properties

		#region Event Handlers
		/// <summary>
		/// Fires when you click an item on the list.
		/// </summary>
		public event SymListNotify LabelStateChanged
		{
			add { m_LabelStateChanged += value; }
			remove { m_LabelStateChanged -= value; }
		}

		/// <summary>
		/// Fires when you check one of the checkboxes in the list.
		/// </summary>
		public event SymListNotify CheckStateChanged
		{
			add { m_CheckStateChanged += value; }
			remove { m_CheckStateChanged -= value; }
		}
		#endregion Event Handlers

		#region Helpers
		/// <summary>
		/// Sets visibility of Expanded Panel as well as top panel height.
		/// </summary>
		private void SetExpand(bool bExpand)
		{
			if (bExpand)
			{
				m_ExpandPanel.Show();
				// The ClientHeight setter runs ResetHeight, which recounts visible rows and
				// resizes the scroll bar.
				ClientHeight = m_nExpandedHeight;
			}
			else
			{
				ClientHeight = m_nOriginalHeight;
				m_ExpandPanel.Hide();
			}
		
			m_bExpand = bExpand;
		}
		
		private void SymLabel_Click(object sender, EventArgs e)
		{
			// Only one label is highlighted at a time.
			if (m_SelectedLabel != null)
				m_SelectedLabel.Highlight = false;

			m_SelectedLabel = (SymLabel)sender;

			m_SelectedLabel.Highlight = true;
			
			m_SelectedIndex = m_SymLabelList.IndexOf(sender);

			// Setting SelectedRow lets the next scroll bar update bring this row into view.
			SelectedRow = m_SelectedIndex;

			if (m_LabelStateChanged != null)
				m_LabelStateChanged(m_SelectedLabel, new SymListEventArgs(m_SelectedIndex));
		}

		private void CheckBox_CheckStateChanged(object sender, EventArgs e)
		{
			// Gives -1 for a check box no longer in the list.
			int nIndex = m_CheckBoxList.IndexOf(sender);

			if (m_CheckStateChanged != null)
				m_CheckStateChanged(sender, new SymListEventArgs(nIndex));
		}
		#endregion Helpers

	}
}
