/*
 * A centre pane that shows one of three views stacked at the same spot: a logo picture, a grid of
 * tiles for the children of a chapter node under a heading, or the uiVCK selector. Each Nastav
 * method sets the visibility of panelLogo, the tile grid, the heading and uiVCK to pick a view.
 * NastavHlavniObjekty has to run first, because loading the logo, building tiles and handling tile
 * clicks all read aplikace. A tile click passes the clicked tree node to the application's
 * production range panel. The remaining public methods only forward to uiVCK.
 */
using System;
using System.Windows.Forms;

namespace bradelix
{
    public class uiStred : UserControl
    {
        //- tento panel je pro zobrazeni loga nebo kapitol 
        //- kapitoly nebo Vyrobni_cislo jsou pothu
        frmAplikace aplikace;

        private System.ComponentModel.IContainer components = null;
        private evriVan.uiUzivVstupPanelNahledChyby uiLogo;
        private FlowLayoutPanel flKapitola;
        private Label lblNadpisKapitol;
        private uiVck uiVCK;
        private Panel panelLogo;
        private Panel panelNadpis;

        public uiStred()
        {
            InitializeComponent();
        }
        public void NastavHlavniObjekty(frmAplikace app)
        {
            aplikace = app;
            // The same application object is passed down, so the selector can reach it too.
            uiVCK.NastavHlavniObjekty(aplikace);
        }
        public void NastavLogo()
        {
            panelLogo.Visible = true;
            flKapitola.Visible = false;
            lblNadpisKapitol.Visible = false;

            // The logo always comes from Data/Komponenty/SDILENE/logo.png in the exe folder.
            string cesta = System.IO.Path.Combine(aplikace.CestaExeSouboru, "Data", "Komponenty", "SDILENE", "logo.png");
            uiLogo.NastavitNahledBezListy(cesta);

            uiVCK.Visible = false;

        }
        public void NastavPanelKapitol(TreeNode nodeKapitola)
        {
            panelLogo.Visible = true;
            lblNadpisKapitol.Visible = true;
            flKapitola.Visible = true;

            uiVCK.Visible = false;

            lblNadpisKapitol.Text = nodeKapitola.Text;
            // The old tiles are copied out before Clear, so each one can still be disposed after
            // removal. Clear only detaches them.
            Control[] stareDlazdice = new Control[flKapitola.Controls.Count];
            flKapitola.Controls.CopyTo(stareDlazdice, 0);
            flKapitola.Controls.Clear();
            foreach (Control stara in stareDlazdice) stara.Dispose();

            //-- v prvnim NADNODU jsou produkty nebo KOMPONENTY

            if (nodeKapitola.Nodes.Count == 0)
            {
                // A chapter with no children keeps the heading and shows an empty grid.
                return;
            }

            bool jsouToProdukty = false;
            // Only the first child decides the branch. In the product branch, a later child that
            // is not a NodeProdukt throws an InvalidCastException at the cast below.
            if (nodeKapitola.Nodes[0] is NodeProdukt) jsouToProdukty = true;


            if (jsouToProdukty)
            {
                NodeProdukt nodeProdukt;
                for (int i = 0; i < nodeKapitola.Nodes.Count; i++)
                {
                    nodeProdukt = (NodeProdukt)nodeKapitola.Nodes[i];                    

                    uiDlazdiceKapitoly dlazdice = new uiDlazdiceKapitoly();
                    // This path is plain string concatenation with no separator. For example,
                    // "C:\app" plus "\Foto\p.png" gives "C:\app\Foto\p.png", so CestaFoto must
                    // start with its own separator.
                    dlazdice.NastavVzhled(aplikace.CestaExeSouboru + nodeProdukt.CestaFoto, nodeProdukt.Text, nodeProdukt, null);
                    dlazdice.OdpovedKliknuti+= new OdpovedKliknutiEventHandler(uiStred_OdpovedKliknuti);
                    flKapitola.Controls.Add(dlazdice);
                }
            }
            else
            {
                TreeNode nodeDil;
                for (int i = 0; i < nodeKapitola.Nodes.Count; i++)
                {
                    nodeDil = nodeKapitola.Nodes[i];

                    uiDlazdiceKapitoly dlazdice = new uiDlazdiceKapitoly();
                    // For example, Tag "A12" gives Data/Strom/A12.png in the exe folder. A null
                    // Tag throws here.
                    string cestaFoto = System.IO.Path.Combine(aplikace.CestaExeSouboru, "Data", "Strom", nodeDil.Tag.ToString() + ".png");
                    dlazdice.NastavVzhled(cestaFoto, nodeDil.Text, null, nodeDil);
                    dlazdice.OdpovedKliknuti += new OdpovedKliknutiEventHandler(uiStred_OdpovedKliknuti);
                    flKapitola.Controls.Add(dlazdice);
                }
            }



        }



        public void NastavSelector(NodeProdukt nodeP, bool bNovyProdukt, NodeDil nodeD)
        {
            // uiVCK was added before panelLogo, so it sits in front of it. The logo panel can stay
            // visible under the selector.
            panelLogo.Visible = true;

            flKapitola.Visible = false;
            lblNadpisKapitol.Visible = false;


            uiVCK.NastavVck(nodeP, nodeD, bNovyProdukt);
            uiVCK.Visible = true;
            // Only a visible view has its size: its split follows the rows of the configuration just loaded.
            uiVCK.ZakladniVzhledOkna(Height, Width, true);
        }
        public void NastavTlacitkoProAktualizaci(NodeProdukt nodeP, NodeDil nodeD, bool bNovyProdukt)
        {
            uiVCK.NastavTlacitkoProAktualizaci(nodeP, nodeD, bNovyProdukt);
        }
        void uiStred_OdpovedKliknuti(object sender, EventArgs e)
        {
            // The handler casts the event sender to TreeNode, so a tile has to raise
            // OdpovedKliknuti with its node as the sender.
            aplikace.PanelVyrobnihoRozsahu.VyberNodeStromu((TreeNode)sender);
        }


        public void NastavNadpisSelektoru()
        {
            uiVCK.NastavNadpis();
            uiVCK.NastavObrazek();
        }
        public void ZakladniVzhledOkna(int vyskaOkna, int sireOknaStred, bool bNastavitObsahVck)
        {
            uiVCK.ZakladniVzhledOkna(vyskaOkna, sireOknaStred, bNastavitObsahVck);
        }
        public void VypniTlacitkoProAktualizaci()
        {
            uiVCK.VypniTlacitkoProAktualizaci();
        }
        public void ResetNoduProZobrazeni()
        {
            uiVCK.ResetNoduProZobrazeni();
        }
        public bool JeVykreslenDil()
        {
            return uiVCK.JeVykreslenDil();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// All four children start at 705×369 or narrower at the top left and are anchored to
        /// stretch. The order of Controls.Add sets their stacking: the heading is frontmost and
        /// panelLogo is at the back.
        /// </summary>
        private void InitializeComponent()
        {
            this.uiLogo = new evriVan.uiUzivVstupPanelNahledChyby();
            this.flKapitola = new System.Windows.Forms.FlowLayoutPanel();
            this.lblNadpisKapitol = new System.Windows.Forms.Label();
            this.panelLogo = new System.Windows.Forms.Panel();
            this.panelNadpis = new System.Windows.Forms.Panel();
            this.uiVCK = new uiVck();
            this.panelLogo.SuspendLayout();
            this.SuspendLayout();
            // 
            // uiLogo
            // 
            this.uiLogo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uiLogo.AutoScroll = true;
            this.uiLogo.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.uiLogo.Location = new System.Drawing.Point(0, 27);
            this.uiLogo.Name = "uiLogo";
            this.uiLogo.Size = new System.Drawing.Size(705, 341);
            this.uiLogo.TabIndex = 0;
            // 
            // flKapitola
            // 
            this.flKapitola.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flKapitola.AutoScroll = true;
            this.flKapitola.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.flKapitola.Location = new System.Drawing.Point(0, 28);
            this.flKapitola.Name = "flKapitola";
            this.flKapitola.Size = new System.Drawing.Size(705, 341);
            this.flKapitola.TabIndex = 2;
            // 
            // lblNadpisKapitol
            // 
            this.lblNadpisKapitol.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblNadpisKapitol.BackColor = System.Drawing.Color.YellowGreen;
            this.lblNadpisKapitol.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblNadpisKapitol.Location = new System.Drawing.Point(0, 0);
            this.lblNadpisKapitol.Name = "lblNadpisKapitol";
            this.lblNadpisKapitol.Size = new System.Drawing.Size(705, 28);
            this.lblNadpisKapitol.TabIndex = 3;
            this.lblNadpisKapitol.Text = "Nadpis kapitol";
            this.lblNadpisKapitol.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelLogo
            // 
            this.panelLogo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelLogo.Controls.Add(this.uiLogo);
            this.panelLogo.Controls.Add(this.panelNadpis);
            this.panelLogo.Location = new System.Drawing.Point(0, 0);
            this.panelLogo.Name = "panelLogo";
            this.panelLogo.Size = new System.Drawing.Size(705, 369);
            this.panelLogo.TabIndex = 0;
            // 
            // panelNadpis
            // 
            this.panelNadpis.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelNadpis.BackColor = System.Drawing.Color.YellowGreen;
            this.panelNadpis.Location = new System.Drawing.Point(0, 0);
            this.panelNadpis.Name = "panelNadpis";
            this.panelNadpis.Size = new System.Drawing.Size(705, 28);
            this.panelNadpis.TabIndex = 0;
            // 
            // uiVCK
            // 
            this.uiVCK.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uiVCK.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.uiVCK.Location = new System.Drawing.Point(0, 0);
            this.uiVCK.Name = "uiVCK";
            this.uiVCK.Size = new System.Drawing.Size(705, 369);
            this.uiVCK.TabIndex = 4;
            // 
            // uiStred
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblNadpisKapitol);
            this.Controls.Add(this.uiVCK);
            this.Controls.Add(this.flKapitola);
            this.Controls.Add(this.panelLogo);
            this.Name = "uiStred";
            this.Size = new System.Drawing.Size(705, 369);
            this.panelLogo.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
