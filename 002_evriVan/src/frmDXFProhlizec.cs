/*
 * Shows a DXF drawing in a window filled by one uiDxfObrazek control. The drawing is either
 * produced for a tree node through the view's KreslitObrazek, or supplied as ready DXF data to the
 * constructor. Window state is restored on load and stored on close through Nastaveni.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace evriVan
{
	/// <summary>
	/// FrmDxfProhlizec
	/// </summary>
	public class frmDXFProhlizec : Form
	{
        #region Data

        /// <summary>
        /// The node to draw. It stays null when the form is built from ready DXF data, and
        /// KresliObrazek then only repaints.
        /// </summary>
        private Uzel m_uzel;

		private IContainer components;
		private uiDxfObrazek uiDxfObrazek;

        #endregion

        public frmDXFProhlizec()
        {
            InitializeComponent();

            // Overrides designer values: the preview button is hidden and coordinates are shown in
            // tooltips.
            uiDxfObrazek.bTlacitkoNahled = false;
            uiDxfObrazek.bTooltipSouradnice = true;
        }

        public frmDXFProhlizec(Uzel uzel) : this()
        {
            m_uzel = uzel;

            // The title is translated only when both a dictionary and a chosen language exist;
            // otherwise the designer's text stays.
            if (m_uzel.Strom.CadView.Slovnik != null && !string.IsNullOrEmpty(m_uzel.Strom.CadView.SlovnikVybranyJazyk))
                Text = m_uzel.Strom.CadView.Slovnik.PrelozSlovo("DXFProhlizec_titulek", m_uzel.Strom.CadView.SlovnikVybranyJazyk);
        }

        /// <summary>
        /// Ovládání prohlížeče protokolu
        /// </summary>
        public frmDXFProhlizec(evriVanView cadView, jsDxfObrazek dxfData, int cisloStrany, FormatVykresu format,
                    ArrayList poleHladin, int pocetStran, string cestaPozadi, string cestaVzor, int xOdsazeni, int yOdsazeni, float meritkoObsahu)
            : this()
        {

            // The control is first set up for page, format and layers. The DXF data and its filled
            // flag are then assigned directly.
            uiDxfObrazek.InicializujObrazek(cadView, cisloStrany, format,
                poleHladin, pocetStran, cestaPozadi, cestaVzor, xOdsazeni, yOdsazeni, meritkoObsahu, true);

            uiDxfObrazek.m_DxfData = dxfData;
            uiDxfObrazek.m_bDataJsouNaplnena = true;



            if (cadView.Slovnik != null && !string.IsNullOrEmpty(cadView.SlovnikVybranyJazyk))
                Text = cadView.Slovnik.PrelozSlovo("DXFProhlizec_titulek", 
                    cadView.SlovnikVybranyJazyk);
        }


        /// <summary>
        /// Without a node, the method only repaints what the control already holds. With a node,
        /// the view redraws it at the node's stored DXF scale, with the origin truncated to int.
        /// </summary>
        public void KresliObrazek()
        {
            if (m_uzel == null)
            {
                uiDxfObrazek.Invalidate();
                return;
            }

            Chyby chyby = new Chyby();
            m_uzel.Strom.CadView.KreslitObrazek(uiDxfObrazek, m_uzel, m_uzel.DXFMeritkoKresleni, (int)m_uzel.DXFPozicePocatkuKresleniX,
                (int)m_uzel.DXFPozicePocatkuKresleniY, chyby);
        }


		#region Events

        private void frmDxfProhlizec_Load(object sender, EventArgs e)
        {
            // Restores the saved window state, then draws.
            Nastaveni.NactiStavOkna(this);
            KresliObrazek();

        }

        private void frmDxfProhlizec_FormClosing(object sender, FormClosingEventArgs e)
        {
            Nastaveni.UlozStavOkna(this);
        }

		#endregion



		#region Designer
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Návrhář potřebuje tuto metodu, nelze ji upravovat v editoru kódu.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.uiDxfObrazek = new uiDxfObrazek();
			this.SuspendLayout();
			// 
			// uiDxfObrazek
			// 
			this.uiDxfObrazek.AutoScroll = true;
			this.uiDxfObrazek.AutoScrollMinSize = new System.Drawing.Size(200, 120);
			this.uiDxfObrazek.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.uiDxfObrazek.bPrikazExport11 = true;
			this.uiDxfObrazek.bPrikazSave = true;
			this.uiDxfObrazek.bTlacitkoNahled = true;
			this.uiDxfObrazek.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uiDxfObrazek.Location = new System.Drawing.Point(0, 0);
			this.uiDxfObrazek.Name = "uiDxfObrazek";
			this.uiDxfObrazek.Size = new System.Drawing.Size(800, 450);
			this.uiDxfObrazek.TabIndex = 0;
			// 
			// frmDxfProhlizec
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.ClientSize = new System.Drawing.Size(800, 450);
			this.Controls.Add(this.uiDxfObrazek);
			this.Name = "frmDXFProhlizec";
			this.ShowIcon = false;
			this.Text = "DXF prohlížeč";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmDxfProhlizec_FormClosing);
			this.Load += new System.EventHandler(this.frmDxfProhlizec_Load);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
