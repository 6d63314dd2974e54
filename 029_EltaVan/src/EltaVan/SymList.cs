namespace EltaVan
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Scrollable list of rows of controls, placed over a given panel.
	/// </summary>
	public class SymList : Control
	{
		#region Fields
		private SymLabel m_symLabelTitle;
		private Panel m_MainPanel;
		private Panel m_ClipPanel;
		private Panel m_ListPanel;
		private VScrollBar m_VBar;

		private int m_NegateBorder = 0;
		private int m_Gap;
		private int m_TitleHeight;
		private int m_iVisibleRows;
		private int m_RowControlCount;
		private int m_RowHeight;
		private int m_BorderWidth;
		private int m_BorderHeight;
		private int m_iItems;
		private int m_iVPosition;
		private int m_iSelectedRow = -1;
		#endregion  Fields

		#region Constructors
		/// <summary>
		/// Initializes a SymList instance.
		/// </summary>
		/// <param name="sTitle">Title</param>
		/// <param name="MainPanel">Parent Panel</param>
		/// <param name="nRowHeight">Row Height</param>
		/// <param name="nBorderWidth">Border Width</param>
		/// <param name="bRemoveBorder">Whether or not the border should be removed.</param>
		public SymList(string sTitle, Panel MainPanel, int nRowHeight, int nBorderWidth, bool bRemoveBorder)
		{
			InitSymList(sTitle, MainPanel, nRowHeight, nBorderWidth, nBorderWidth, 0, bRemoveBorder);
		}

		/// <summary>
		/// Initializes a SymList instance. (With maintained border around list.)
		/// </summary>
		/// <param name="sTitle">Title</param>
		/// <param name="MainPanel">Parent Panel</param>
		/// <param name="nRowHeight">Row Height</param>
		/// <param name="nBorderWidth">Border Width</param>
		/// <param name="nBorderHeight">Border Height</param>
		/// <param name="nTopOffset">Top Offset</param>
		public SymList(string sTitle, Panel MainPanel, int nRowHeight, int nBorderWidth, int nBorderHeight, int nTopOffset)
		{
			InitSymList(sTitle, MainPanel, nRowHeight, nBorderWidth, nBorderHeight, nTopOffset, true);
		}

		/// <summary>
		/// Initializes SymList instance.
		/// </summary>
		/// <param name="sTitle">Title</param>
		/// <param name="MainPanel">Parent Panel.</param>
		/// <param name="nRowHeight">Row Height</param>
		/// <param name="nBorderWidth">Border Width</param>
		/// <param name="nBorderHeight">Border Height</param>
		/// <param name="nTopOffset">Top Offset</param>
		/// <param name="bRemoveBorder">Whether or not the border should be removed.</param>
		private void InitSymList(string sTitle, Panel MainPanel, int nRowHeight, int nBorderWidth, int nBorderHeight, int nTopOffset, bool bRemoveBorder)
		{
			m_MainPanel = MainPanel;
			m_RowHeight = nRowHeight;
			m_BorderWidth = nBorderWidth;
			m_BorderHeight = nBorderHeight;
			// MainPanel only gives the position and size. It must already have a Parent, because
			// the list is added to that parent.
			m_MainPanel.Hide();
			this.BackColor = Color.Black;
			this.Location = m_MainPanel.Location;
			this.Size = m_MainPanel.Size;

			if (sTitle != null && sTitle != "")
				m_TitleHeight = m_RowHeight;
			else
				m_TitleHeight = 0;


			// With a value of 1, row steps are one pixel shorter than the row height, so rows and
			// the controls in a row overlap by one pixel.
			if (bRemoveBorder)
				m_NegateBorder = 1;

			m_symLabelTitle = new SymLabel(sTitle, new System.Drawing.Point(0,0), new System.Drawing.Size(Width,m_TitleHeight), false);

			m_ClipPanel = new Panel();
			m_ClipPanel.Location = new System.Drawing.Point(m_BorderWidth, m_TitleHeight + m_BorderWidth);
			m_ClipPanel.Size = new System.Drawing.Size(Width - m_BorderWidth * 2, Height - m_BorderWidth * 2 - m_TitleHeight);
			
			m_ListPanel = new Panel();
			m_ListPanel.Size = m_ClipPanel.Size;

			// Leftover pixels when the clip height is not a whole number of row steps.
			// v_ValueChanged uses it at the last scroll position. Example: clip 99, row 20, negate
			// 1 gives (99 + 1) % 19 = 5.
			m_Gap = ((m_ClipPanel.Height + m_NegateBorder) % (m_RowHeight - m_NegateBorder));

			m_VBar = new VScrollBar();
			m_VBar.LargeChange = 1;
			m_VBar.SmallChange = 1;
			m_VBar.Minimum = 0;
			m_VBar.Maximum = 0;
			m_VBar.Visible = false;
			// When the border is negated, the bar reaches one pixel past the top, bottom and right
			// of the clip panel.
			m_VBar.Location = new Point(m_ClipPanel.Width - m_VBar.Width + m_NegateBorder, - m_NegateBorder);
			m_VBar.Height = m_ClipPanel.Height + 2*m_NegateBorder;
			m_VBar.ValueChanged += new EventHandler(v_ValueChanged);
			m_VBar.SendToBack();

			m_MainPanel.Parent.Controls.Add(this);

			this.Controls.Add(m_symLabelTitle);
			this.Controls.Add(m_ClipPanel);
			m_ClipPanel.Controls.Add(m_VBar);
			m_ClipPanel.Controls.Add(m_ListPanel);

			// Integer division, so a partial last row does not count. Its pixels become m_Gap.
			m_iVisibleRows = m_ClipPanel.Height / (m_RowHeight - m_NegateBorder);
			m_iVPosition = 0;

			Paint += new PaintEventHandler(SymList_Paint);
		}
		#endregion Constructors

		#region Methods

		/// <summary>
		///  Adds an item to SymList
		/// </summary>
		public virtual void Add(){Add(null);}

		/// <summary>
		/// Adds an item consisting of any number of controls. Row will be equal
		/// to an amount of control equal to the length of the Control Array parameter.
		/// </summary>
		/// <param name="ctrls">Ctrls[] - an array of controls</param>
		public virtual void Add(Control[] ctrls)
		{
			// Holds the count of the last row added only. A null array still adds an empty row
			// that counts as an item.
			m_RowControlCount = (ctrls != null) ? ctrls.Length : 0;

			if (ctrls != null)
			{
				int ctrlWidthOffset = 0;

				foreach (Control c in ctrls)
				{
					// The incoming Location is an inset inside the cell: width shrinks by X and
					// height is the row height minus Y. Example: width 20, X 3, negate 1 gives
					// width 18 at x 2, and the next control starts at offset 19.
					c.Size = new Size(c.Width + m_NegateBorder - c.Location.X, m_RowHeight - c.Location.Y);
					c.Location = new Point((ctrlWidthOffset - m_NegateBorder) + c.Location.X, m_iVPosition - m_NegateBorder + c.Location.Y);
					m_ListPanel.Controls.Add(c);
					c.BringToFront();

					ctrlWidthOffset = c.Width + c.Location.X - m_NegateBorder;
				}
			}

			m_iItems++;
			m_iVPosition += (m_RowHeight - m_NegateBorder);
			m_ListPanel.Height = m_iItems * (m_RowHeight - m_NegateBorder);

			// While hidden, the scroll bar is set up by the Paint handler instead.
			if (this.Visible)
				ReconfigureVScrollBar();
		}

		/// <summary>
		/// Removes an Item from the SymList.
		/// </summary>
		public virtual void Remove()
		{
			bool bRemoved = false;
			
			for (int i = 0; i < m_ListPanel.Controls.Count; i++ )
			{
				// Rows are found by Y position: the last row's controls sit at its top or, by their inset,
				// below it. The decrement keeps the index valid after RemoveAt shifts later controls down.
				if (m_iVPosition - m_RowHeight <= m_ListPanel.Controls[i].Location.Y)
				{
					m_ListPanel.Controls.RemoveAt(i);
					i--;
					bRemoved = true;
				}
			}

			// A row with no controls has nothing to match, so the counters stay unchanged.
			if (bRemoved)
			{
				m_iVPosition -= (m_RowHeight - m_NegateBorder);
				m_iItems--;
				m_ListPanel.Height = m_iItems * (m_RowHeight - m_NegateBorder);

				// Steps back from the bottom before ReconfigureVScrollBar lowers Maximum for the
				// shorter list.
				if (m_VBar.Value == m_VBar.Maximum && m_VBar.Value != 0)
					m_VBar.Value -= 1;

				if (this.Visible)
					ReconfigureVScrollBar();
			}
		}

		/// <summary>
		/// Clears the SymList.
		/// </summary>
		public virtual void Clear()
		{
			m_ListPanel.Controls.Clear();
			m_ListPanel.Top = 0;
			m_ListPanel.Size = m_ClipPanel.Size;
			m_iVPosition = 0;
			m_iSelectedRow = -1;
			m_iItems = 0;

			if (this.Visible)
				ReconfigureVScrollBar();
		}
		#endregion Methods

		#region Properties
		/// <summary>
		/// Gets the user area width.
		/// </summary>
		public int ClientWidth
		{
			get { return m_ListPanel.Width + m_NegateBorder * 2; }
		}

		/// <summary>
		/// Sets/Gets the user area height.
		/// </summary>
		public int ClientHeight
		{
			get { return m_ListPanel.Height + m_NegateBorder; }
			set { ResetHeight(value); }
		}

		/// <summary>
		/// Gets how many rows are visible in the Panel.
		/// </summary>
		public int VisibleRowCount
		{
			get { return m_iVisibleRows; }
		}

		/// <summary>
		/// Gets/Sets wich row is selected.
		/// </summary>
		public int SelectedRow
		{
			get { return m_iSelectedRow; }
			set
			{
				// Indexes past the last row clear the selection. Negative values are kept as
				// given.
				if (value >= m_iItems)
					m_iSelectedRow = -1;
				else
					m_iSelectedRow = value;
			}
		}

		/// <summary>
		/// Gets the top title height.
		/// </summary>
		public int TitleHeight
		{
			get { return m_TitleHeight; }
		}

		/// <summary>
		/// True if the VScrollBar is enabled and visible.
		/// False if it is disabled and not visible.
		/// </summary>
		public bool IsVScrollBarNeeded
		{
			get
			{
				if (m_iItems > m_iVisibleRows)
					return true;
				return false;
			}
		}

		/// <summary>
		/// Gets the VScrollbar.
		/// </summary>
		public VScrollBar VerticalScrollBar
		{
			get { return m_VBar; }
		}

		/// <summary>
		/// Gets the main list Panel. (Using for placing and removing Controls).
		/// </summary>
		public Panel VisiblePanel
		{
			get { return m_ListPanel; }
		}

		/// <summary>
		/// Sets the Text property.
		/// </summary>
		public override string Text
		{
			get { return m_symLabelTitle.Text; }
			set
			{
				m_symLabelTitle.Text = value;
				m_symLabelTitle.Invalidate();
				// Repaints the title now rather than on the next paint cycle.
				m_symLabelTitle.Update();
			}
		}

		#endregion Properties

		#region Events
		/// <summary>
		/// Handles the VScrollBar.ValueChanged event and proceeds to move the list accordingly.
		/// </summary>
		protected virtual void v_ValueChanged(object sender, EventArgs e)
		{
			// At the last position the list is pulled down by m_Gap so the final row sits flush
			// with the bottom. Example: Value 3, step 19, gap 5 gives Top = -(57 - 5) = -52.
			if (m_VBar.Value == m_VBar.Maximum && m_iItems > m_iVisibleRows)
				m_ListPanel.Top = -(m_VBar.Value*(m_RowHeight - m_NegateBorder) - m_Gap);
			else
				m_ListPanel.Top = -(m_VBar.Value*(m_RowHeight - m_NegateBorder));
		}
		#endregion Events

		#region Helpers
		/// <summary>
		/// Resets the height of the control, and reconfigures it based on this change.
		/// </summary>
		/// <param name="nNewHeight">New bound height</param>
		private void ResetHeight(int nNewHeight)
		{
			// Example: height 100, title 20, row 20, negate 1 gives 80 / 19 = 4 rows and Height
			// 100 + 2 - 5 = 97.
			m_iVisibleRows = (nNewHeight - m_TitleHeight)/(m_RowHeight - m_NegateBorder);
			Height = nNewHeight + m_BorderWidth * 2 -  (m_NegateBorder * (m_iVisibleRows + m_NegateBorder));
			m_ClipPanel.Height = Height - m_BorderWidth * 2 - m_TitleHeight;
			m_Gap = ((m_ClipPanel.Height + m_NegateBorder) % (m_RowHeight - m_NegateBorder));
			m_VBar.Height = m_ClipPanel.Height + 2*m_NegateBorder;

			if (this.Visible)
				ReconfigureVScrollBar();
		}

		/// <summary>
		/// Hide or Show VScrollBar based on SymList parameters.
		/// </summary>
		private void ReconfigureVScrollBar()
		{
			// The Visible checks keep the width change from being applied twice in a row.
			if (m_iItems > m_iVisibleRows && !m_VBar.Visible)
			{
				m_ListPanel.Width = m_ListPanel.Width - m_VBar.Width + 1;
				m_VBar.Show();
			}
			else if (m_iItems <= m_iVisibleRows && m_VBar.Visible)
			{
				m_VBar.Hide();
				m_ListPanel.Width = m_ListPanel.Width + m_VBar.Width - 1;
			}

			// Maximum is raised before Value is set and lowered only afterwards, because a
			// ScrollBar throws if Value leaves the Minimum..Maximum range.
			if (m_iItems - m_iVisibleRows > m_VBar.Maximum)
				m_VBar.Maximum = m_iItems - m_iVisibleRows;

			// This always equals m_iItems.
			int nRowUpperBoundry = m_iVisibleRows + (m_iItems - m_iVisibleRows);
			int nRowLowerBoundry = m_iVisibleRows + m_VBar.Value;

			// A selected row below the window scrolls into view as the last visible row. Example:
			// 4 visible, Value 0, row 5 gives Value 6 - 4 = 2.
			if (m_iSelectedRow < nRowUpperBoundry && m_iSelectedRow >= nRowLowerBoundry)
				m_VBar.Value = (m_iSelectedRow + 1) - m_iVisibleRows;
			else if (m_VBar.Value > Math.Max(0, m_iItems - m_iVisibleRows))
				m_VBar.Value = Math.Max(0, m_iItems - m_iVisibleRows);

			if (m_iItems - m_iVisibleRows < m_VBar.Maximum)
				m_VBar.Maximum = Math.Max(0, m_iItems - m_iVisibleRows);
		}
		#endregion Helpers

		private void SymList_Paint(object sender, PaintEventArgs e)
		{
			ReconfigureVScrollBar();
		}
	}
}
