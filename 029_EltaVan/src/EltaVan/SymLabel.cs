using Symbol.Attributes;
using System.Drawing;
using System.Windows.Forms;

namespace EltaVan
{
    /// <summary>
    /// Summary description for SymLabel.
    /// </summary>
    public class SymLabel : System.Windows.Forms.Control
    {
        // Brushes and pens for creating Graphics
        static Pen       BlackPen       = new Pen       (Color.Black);
        /// <summary>
        /// These brushes are shared by every SymLabel and used only for painting.
        /// </summary>
        static SolidBrush BlackBrush     = new SolidBrush(Color.Black);
        static SolidBrush WhiteBrush     = new SolidBrush(Color.White);
        static SolidBrush DarkBlueBrush  = new SolidBrush(Color.DarkBlue);
        
        //*******************************************************************************
        // Constants  : Follow this alphabetical  listing - you can do it !!!
        //*******************************************************************************
        const int m_iInsetX = 5;
        /// <summary>
        /// The text is drawn 5 pixels in from the left edge and 1 pixel down from the top.
        /// </summary>
        const int m_iInsetY = 1;

        Color   m_BackColor;    //the background color of our control - painted here
        Color   m_ForeColor;    //the forground color (Itext) - painted here
        Font    m_Font;         //the font of the text - painted here
        
        bool    m_bBorder;      // 0- no border   1- black border
        bool    m_bHighlight;   // 0- normal      1- Highlighted

        /// <summary>
        /// SymLabel constructor
        /// </summary>
        public SymLabel(bool bBorder)
        {
            // Placeholder text and size until the caller sets its own.
            InitSymLabel ("Hello", new Point(0,0), new Size(40,20), bBorder);
        }

        public SymLabel(string text, Point loc, Size size, bool bBorder)
        {
            InitSymLabel (text, loc, size, bBorder);
        }

        private void InitSymLabel (string text, Point loc, Size size, bool bBorder)
        {
            this.Text = text;
            this.Location = loc;
            this.Size = size;
            m_bBorder = bBorder;
            
            m_BackColor = Color.White;  //initialized here
            m_ForeColor = Color.Black;
            // Each instance creates its own 10 point sans-serif font for drawing its text.
            m_Font = new Font (FontFamily.GenericSansSerif, 10, FontStyle.Regular);
        }

        /// <summary>
        /// This is called when a refresh is needed - You may want to consider
        /// double buffering - not done with this page.
        /// </summary>
        protected override void OnPaintBackground( PaintEventArgs e)
        {
            SolidBrush   bgBrush;
            SolidBrush   textBrush;

            // All drawing, the text included, happens here. Highlighted labels paint white text on
            // dark blue, and normal ones black on white.
            if (Highlight)       //called via property
            {
                bgBrush   = DarkBlueBrush;
                textBrush = WhiteBrush;
            }
            else
            {
                bgBrush   = WhiteBrush;
                textBrush = BlackBrush;
            }

            e.Graphics.FillRectangle( bgBrush, new Rectangle (0 , 0, ClientSize.Width, ClientSize.Height));
            // draw border if the m_bBorder is true
            if (m_bBorder)
            {
                // Width-1 and Height-1 keep the right and bottom edges of the border inside the
                // control.
                e.Graphics.DrawRectangle( BlackPen, 0 , 0, Width-1, Height-1);
            }
            e.Graphics.DrawString( this.Text, m_Font, textBrush, m_iInsetX, m_iInsetY);
            return;
        }
        //**************************************************************
        //          Properties
        //**************************************************************
        public bool Highlight
        {
            get 
            { 
                return m_bHighlight;
            }
            set
            {
                m_bHighlight = value;
                // Invalidate followed by Update repaints immediately instead of waiting for the
                // next paint message.
                Invalidate();    //make sure we are refreshed
                Update();        //DO the refresh now
            }
        }

        public int Overhead
        {
            get{return 12;}
        }
    }
}
