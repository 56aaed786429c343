/*
 * Collects a name, a position, a piece count and a placement choice through a modal dialog that
 * serves either a folder or a part. The constructor sets the translated texts, fills in the fields
 * and hides the controls that do not apply. The OK button copies the fields into private members,
 * which the read-only properties then return. Window position is restored on load and saved on
 * close.
 */
#region

using System;
using System.Windows.Forms;
using evriVan;

#endregion

namespace bradelix
{
    public partial class frmSlozkaProjektu : Form
    {
        private frmAplikace aplikace;
        private string m_nazev;
        private string m_pozice;
        private int m_pocetKusu;

        /// <summary>
        /// Stays true unless OK is pressed with the same-level option checked, so Poduroven reads
        /// true after Cancel.
        /// </summary>
        private bool m_bPodrizenaSlozka = true;
        private bool m_bNovy;
        private bool m_bSlozka;

        public frmSlozkaProjektu(frmAplikace app, bool bNovy, bool bSlozka, bool bUmoznitStejnouUrovenSlozky, string nazev,
            int pocetKusu, string pozice)
        {
            // Must run first, because every later step uses the controls it creates.
            InitializeComponent();

            aplikace = app;
            m_bNovy = bNovy;
            m_bSlozka = bSlozka;

            // Preklad reads aplikace, m_bNovy and m_bSlozka, so those three must be assigned
            // before this call.
            Preklad();

            txtPozice.Text = pozice;
            txtNazev.Text = nazev;
            txtPocetKusu.Text = pocetKusu.ToString();

            // In the layout, the position label and the placement label share one spot, and the
            // position box sits on the radio row, so each branch hides one of the two sets. A
            // folder shows only its name and, when it is new, the placement choice; a part never
            // shows placement.
            if (bSlozka)
            {
                lblPozice.Visible = false;
                txtPozice.Visible = false;
                lblPocetKusu.Visible = false;
                txtPocetKusu.Visible = false;
                if (!bNovy)
                {
                    lblUmisteni.Visible = false;
                    rbPoduroven.Visible = false;
                    rbStejnaUroven.Visible = false;
                }
                // rbPoduroven starts checked, so hiding the same-level option leaves sub-level as
                // the only possible result.
                if (!bUmoznitStejnouUrovenSlozky)
                {
                    rbStejnaUroven.Visible = false;
                }
            }
            else
            {
                lblUmisteni.Visible = false;
                rbPoduroven.Visible = false;
                rbStejnaUroven.Visible = false;
            }

            if (bSlozka)
            {
                txtNazev.Select();
            }
            else
            {
                txtPozice.Select();
            }
        }

        private void Preklad()
        {
            // Picks one of three window-title keys: new folder, new part, or editing either kind.
            if (m_bNovy)
            {
                if (m_bSlozka)
                {
                    Text = aplikace.m_prekladac.PrelozSlovo("frmSlozkaProjektu_nazevOknaNova",
                        aplikace.m_jazykAplikace);
                }
                else
                {
                    Text = aplikace.m_prekladac.PrelozSlovo("frmSlozkaProjektu_nazevOknaNovaDil",
                        aplikace.m_jazykAplikace);
                }
            }
            else
            {
                Text = aplikace.m_prekladac.PrelozSlovo("frmSlozkaProjektu_nazevOknaEdit", aplikace.m_jazykAplikace);
            }
            lblNazev.Text = aplikace.m_prekladac.PrelozSlovo("frmSlozkaProjektu_lblNazev", aplikace.m_jazykAplikace);
            lblPocetKusu.Text = aplikace.m_prekladac.PrelozSlovo("frmSlozkaProjektu_lblPocetKusu",
                aplikace.m_jazykAplikace);
            btnCancel.Text = aplikace.m_prekladac.PrelozSlovo("frmSlozkaProjektu_btnCancel", aplikace.m_jazykAplikace);
            btnOK.Text = aplikace.m_prekladac.PrelozSlovo("frmSlozkaProjektu_btnOK", aplikace.m_jazykAplikace);
            lblUmisteni.Text = aplikace.m_prekladac.PrelozSlovo("frmSlozkaProjektu_lblUmisteni",
                aplikace.m_jazykAplikace);
            rbPoduroven.Text = aplikace.m_prekladac.PrelozSlovo("frmSlozkaProjektu_rbPoduroven",
                aplikace.m_jazykAplikace);
            rbStejnaUroven.Text = aplikace.m_prekladac.PrelozSlovo("frmSlozkaProjektu_rbStejnaUroven",
                aplikace.m_jazykAplikace);
            lblPozice.Text = aplikace.m_prekladac.PrelozSlovo("frmSlozkaProjektu_lblPozice", aplikace.m_jazykAplikace);
        }

        private void txtPocetKusu_Leave(object sender, EventArgs e)
        {
            var pocet = Global.ToInt(txtPocetKusu.Text);
            // A parsed count of 0 becomes 1, so typing 0 or clearing the box shows 1 once focus
            // leaves.
            if (pocet == 0) pocet = 1;
            txtPocetKusu.Text = pocet.ToString();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Repeats the Leave check, because OK can be clicked through AcceptButton without the
            // count box ever losing focus.
            m_pocetKusu = Global.ToInt(txtPocetKusu.Text);
            if (m_pocetKusu == 0) m_pocetKusu = 1;
            m_nazev = txtNazev.Text;
            m_pozice = txtPozice.Text;
            m_bPodrizenaSlozka = rbPoduroven.Checked;
            // Setting DialogResult closes the modal dialog; Cancel skips this method, so Nazev and
            // Pozice stay null and PocetKusu stays 0.
            DialogResult = DialogResult.OK;
        }

        public string Nazev
        {
            get { return m_nazev; }
        }

        public string Pozice
        {
            get { return m_pozice; }
        }

        public int PocetKusu
        {
            get { return m_pocetKusu; }
        }

        public bool Poduroven
        {
            get { return m_bPodrizenaSlozka; }
        }

        private void frmSlozkaProjektu_Load(object sender, EventArgs e)
        {
            /// call this function to load old window location
            Nastaveni.NactiStavOkna(this, aplikace);
        }

        private void frmSlozkaProjektu_FormClosing(object sender, FormClosingEventArgs e)
        {
            /// call this function to save window location
            Nastaveni.UlozStavOkna(this, aplikace);
        }
    }
}
