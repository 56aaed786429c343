/*
 * Shows one entry as a tile with a picture and a caption, and reports clicks on either as the
 * OdpovedKliknuti event. NastavVzhled fills the caption, the picture and the two node fields, so
 * it should run before the user can click. A click passes the product node when one is set, and
 * otherwise the subchapter tree node.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace bradelix
{
    public partial class uiDlazdiceKapitoly : UserControl
    {
        public NodeProdukt m_nodeProduct;
        public TreeNode m_nodePodkapitoly;

        public uiDlazdiceKapitoly()
        {
            this.InitializeComponent();
        }

        public void NastavVzhled(string cestaObrazku, string popis,NodeProdukt nodeProduct,TreeNode nodePodkapitoly)
        {
            // Captions of 27 or more characters take the smaller font of the hidden labelFontM,
            // for example dropping a 30-character caption from 9 to 6.75 points.
            if (popis.Length >= 27)
            {
                this.lblPopis.Font = this.labelFontM.Font;
            }

            this.lblPopis.Text = popis;

            if (File.Exists(cestaObrazku))
                this.NastavitNahled(cestaObrazku);

            this.m_nodeProduct = nodeProduct;
            this.m_nodePodkapitoly = nodePodkapitoly;


        }

        public void NastavitNahled(string cestaNahled )
        {
            Image nahled = null;
            try
            {
                // A missing or unreadable file leaves nahled null, so the early return keeps
                // whatever picture the tile already shows.
                if (File.Exists(cestaNahled))
                    nahled = Image.FromFile(cestaNahled);
            }
            catch { }
            if (nahled == null) return;
            this.pbObrazek.Image = nahled;

        }

        public event OdpovedKliknutiEventHandler OdpovedKliknuti;

        private void lblPopis_Click(object sender, EventArgs e)
        {
            // The product node wins when both are set; pbObrazek_Click repeats this choice so the
            // picture and the caption behave alike.
            if (this.m_nodeProduct != null)
            {
                this.OdpovedKliknuti(this.m_nodeProduct, e);
            }
            else
            {
                this.OdpovedKliknuti(this.m_nodePodkapitoly, e);
            }
        }

        private void pbObrazek_Click(object sender, EventArgs e)
        {
            if (this.m_nodeProduct != null)
            {
                this.OdpovedKliknuti(this.m_nodeProduct, e);
            }
            else
            {
                this.OdpovedKliknuti(this.m_nodePodkapitoly, e);
            }
        }
    }
}
