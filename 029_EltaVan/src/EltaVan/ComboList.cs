/*
 * Builds a two-column list on top of SymList, each row a label beside a value control. AddString
 * and AddCombo only append to two parallel lists, and UpdateControl clears the base list and
 * re-adds every row with computed widths. A string row's button can become an inline text editor
 * through BeginStringEdit and EndStringEdit. Combo changes and button clicks raise Notify with the
 * row index.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

namespace EltaVan
{
	public class SymListEventArgs : EventArgs
	{
		private int m_RowIndex;

		public SymListEventArgs(int RowIndex)
		{
			m_RowIndex = RowIndex;
		}
		public int RowIndex
		{
			get { return m_RowIndex; }
		}
	}

	public class ComboList : SymList
	{
		/// <summary>
		/// Row i is m_SymLabelList[i] beside m_ControlList[i]. Adding and removing always touch
		/// both lists, so the indexes stay paired.
		/// </summary>
		ArrayList m_SymLabelList;
		ArrayList m_ControlList;
		/// <summary>
		/// Non-null only between BeginStringEdit and EndStringEdit. m_EditIndex and the saved
		/// button geometry belong to that edit.
		/// </summary>
		TextBox   m_EditBox;
		int	      m_EditIndex;
		int		  m_ButtonLeft;
		int		  m_ButtonWidth;
		int		  m_OriginalVisibleRowCount;
		/// <summary>
		/// Static, so the second constructor changes the row height seen by every ComboList.
		/// </summary>
		static int RowHeight = 20;

		public ComboList(string sTitle, Panel MainPanel):base(sTitle, MainPanel, RowHeight, 1, true)
		{
			m_SymLabelList = new ArrayList();
			m_ControlList  = new ArrayList();

			m_OriginalVisibleRowCount = VisibleRowCount;
		}
		public ComboList(string sTitle, Panel MainPanel, int nRowHeight):base(sTitle, MainPanel, nRowHeight, 1, true)
		{
			RowHeight = nRowHeight;
			m_SymLabelList = new ArrayList();
			m_ControlList  = new ArrayList();

			m_OriginalVisibleRowCount = VisibleRowCount;
		}
		public void AddString(string sLabelText, string s, bool bReadOnly)
		{
			SymLabel L = new SymLabel(true);
			L.Text = sLabelText;
			L.Click += new EventHandler(SymLabel_Click);
			m_SymLabelList.Add(L);
			if( bReadOnly )
			{
				SymLabel C = new SymLabel(true);
				C.Text = s;
				m_ControlList.Add(C);
			}
			else
			{
				Button btn = new Button();
				btn.Text = s;
				btn.BackColor = SystemColors.Control;
				btn.Click += new EventHandler(Button_Click);
				m_ControlList.Add(btn);
			}
		}
		public void AddCombo(string sLabelText, string[] ss, int nIndex, bool bReadOnly)
		{
			SymLabel L = new SymLabel(true);
			L.Text = sLabelText;
			L.Click += new EventHandler(SymLabel_Click);
			m_SymLabelList.Add(L);
			if( bReadOnly )
			{
				SymLabel C = new SymLabel(true);
				// Read-only combos only show the chosen entry as text, so ss and nIndex must be
				// valid here.
				C.Text = ss[nIndex];
				m_ControlList.Add(C);
			}
			else
			{
				ComboBox comboBox = new ComboBox();
				if( ss != null )
				{
					foreach(string s in ss)
						comboBox.Items.Add(s);
				}
				// Selected before the handler is attached, so the initial choice raises no Notify.
				comboBox.SelectedIndex = nIndex;
				comboBox.SelectedIndexChanged += new EventHandler(ComboBox_Changed);
				m_ControlList.Add(comboBox);
			}
		}
		public override void Remove()
		{
			base.Remove();
			if( m_SymLabelList.Count >= 1 &&  m_ControlList.Count >= 1)
			{	m_SymLabelList.RemoveAt(m_SymLabelList.Count-1);
				m_ControlList.RemoveAt(m_ControlList.Count-1);
			}
		}
		public override void Clear()
		{
			base.Clear();
			m_SymLabelList.Clear();
			m_ControlList.Clear();
		}
		public void UpdateControl()
		{
		int			nLabelWidth			= 0;
		int			nContentWidth		= 0;
		Control[]	OneRow				= new Control[2];

			// Only the base rows are cleared; the stored labels and controls are reused when the
			// rows are re-added.
			base.Clear();
			if( m_OriginalVisibleRowCount < m_SymLabelList.Count )
			{
				// With more rows than fit, room is left for the scroll bar. For example, with
				// ClientWidth 200 and a 16-pixel bar, labels get 92 and content gets 93. Height is
				// capped to the original row count.
				nLabelWidth   = (this.ClientWidth - this.VerticalScrollBar.Width)/2;
				nContentWidth = this.ClientWidth - this.VerticalScrollBar.Width - nLabelWidth + 1;
				this.ClientHeight = m_OriginalVisibleRowCount * RowHeight + TitleHeight;
			}
			else
			{
				nLabelWidth   = this.ClientWidth/2;
				nContentWidth = this.ClientWidth - nLabelWidth;
		 	}
			// First decide control widths
		int		i;
		SymLabel L;
		Graphics G;
		int		nWidth;

			for(i=0;i<m_SymLabelList.Count;i++)
			{
				L = (SymLabel)m_SymLabelList[i];
				G = L.CreateGraphics();
				nWidth = (int)G.MeasureString(L.Text, L.Font).Width + L.Overhead;
				G.Dispose();
				if ( nWidth > nLabelWidth )
				{
					// Grows the label column to the widest text and takes the difference from the
					// content column; a 130-pixel label against 92 shrinks content by 38.
					nContentWidth -= nWidth - nLabelWidth;
					nLabelWidth = nWidth;
				}
			}

		int		j;
		
			for(j=0;j<m_SymLabelList.Count;j++)
			{
				OneRow[0] = (SymLabel)m_SymLabelList[j];
				OneRow[1] = (Control)m_ControlList[j];
				OneRow[0].Location = new Point(0,0);
				OneRow[1].Location = new Point(0,0);
				OneRow[0].Width = nLabelWidth;
				OneRow[1].Width = nContentWidth;
				base.Add(OneRow);
			}
		}

		/// <summary>
		/// Hides the base event; the handlers below raise only this one.
		/// </summary>
		new public event SymListNotify Notify;
		public SymLabel	GetLabel(int nIndex)
		{
			return (SymLabel)m_SymLabelList[nIndex];
		}
		public Control	GetControl(int nIndex)
		{
			return (Control)m_ControlList[nIndex];
		}
		/// <summary>
		/// Allows only one edit at a time. The row must be an editable AddString row, since its
		/// control is cast to Button.
		/// </summary>
		public bool	BeginStringEdit(int nIndex)
		{
			if(m_EditBox!=null)
				return false;
			TextBox	editBox = new TextBox();
			SymLabel	L = GetLabel(nIndex);
			Button	btn = (Button)GetControl(nIndex);
		int		nButtonWidth = 30;

			editBox.Text = btn.Text;
			editBox.Location = L.Location;
			// The box covers the label and all but the right 30 pixels of the button, which
			// becomes a small OK button there.
			editBox.Width = L.Width + btn.Width - nButtonWidth;
			editBox.Height = btn.Height;

			m_ButtonLeft = btn.Left;
			m_ButtonWidth = btn.Width;
			btn.Left = btn.Right-nButtonWidth;
			btn.Width = nButtonWidth;
			btn.Text = "OK";

			VisiblePanel.Controls.Add(editBox);
			m_EditBox = editBox;
			m_EditIndex = nIndex;
			editBox.BringToFront();
			return true;
		}
		public string	EndStringEdit()
		{
			// Returns null when no edit is open. Otherwise it restores the saved button geometry,
			// gives the button the edited text and returns it, without raising Notify.
			if(m_EditBox==null)
				return null;
		Button btn = (Button)GetControl(m_EditIndex);
			btn.Left = m_ButtonLeft;
			btn.Width = m_ButtonWidth;
			btn.Text = m_EditBox.Text;
			VisiblePanel.Controls.Remove(m_EditBox);
			m_EditBox = null;
			return btn.Text;
		}
        void SymLabel_Click(Object sender, EventArgs e)
		{
		// Clicking a label on a combo row steps to the next item and wraps to the first; with no
		// selection (-1) it picks item 0. The change then fires ComboBox_Changed.
		int	nIndex= m_SymLabelList.IndexOf(sender);
			if( m_ControlList[nIndex].GetType()==typeof(ComboBox) )
			{
			ComboBox comboBox = (ComboBox)m_ControlList[nIndex];
			int n = comboBox.SelectedIndex + 1;
				if( comboBox.Items.Count==0 )
					return;
				if( comboBox.Items.Count<=n )
					comboBox.SelectedIndex=0;
				else
					comboBox.SelectedIndex=n;
				comboBox.Focus();
			}
		}
        void ComboBox_Changed(Object sender, EventArgs e)
		{
		int nIndex = m_ControlList.IndexOf(sender);
			if(Notify!=null)
				Notify(sender, new SymListEventArgs(nIndex));
		}

        void Button_Click(Object sender, EventArgs e)
		{
		int nIndex = m_ControlList.IndexOf(sender);
			if(Notify!=null)
				Notify(sender, new SymListEventArgs(nIndex));
		}
	}

}
