/*
 * Edits five project text fields held in static Nastaveni fields. The constructor copies them into
 * text boxes, and only btnOK_Click copies the boxes back. Storno, whose button carries
 * DialogResult.Cancel, or closing the window leaves Nastaveni untouched. Window state is restored
 * and saved through Nastaveni on Load and on closing.
 */
#region

using System;
using System.Windows.Forms;

#endregion

namespace bradelix
{
    /// <summary>
    /// Vlastnosti projektu (Nastaveni.m_nazev, m_projektant, m_vedProjektu, m_zakaznik,
    /// m_poznamka). Hodnoty se přepíší jen po OK.
    /// </summary>
    public partial class frmVlastnosti : Form
    {
        private frmAplikace aplikace;

        public frmVlastnosti(frmAplikace app)
        {
            InitializeComponent();

            aplikace = app;
            // Must follow the assignment of aplikace, since Preklad reads the translator through
            // it.
            Preklad();

            txtNazev.Text = Nastaveni.m_nazev;
            txtProjektant.Text = Nastaveni.m_projektant;
            txtVedProjektu.Text = Nastaveni.m_vedProjektu;
            txtZakaznik.Text = Nastaveni.m_zakaznik;
            txtPoznamka.Text = Nastaveni.m_poznamka;
        }

        private void Preklad()
        {
            Text = aplikace.m_prekladac.PrelozSlovo("frmVlastnosti_nazevOkna", aplikace.m_jazykAplikace);
            lblNazev.Text = aplikace.m_prekladac.PrelozSlovo("frmVlastnosti_lblNazev", aplikace.m_jazykAplikace);
            lblProjektant.Text = aplikace.m_prekladac.PrelozSlovo("frmVlastnosti_lblProjektant", aplikace.m_jazykAplikace);
            lblVedProjektu.Text = aplikace.m_prekladac.PrelozSlovo("frmVlastnosti_lblVedProjektu", aplikace.m_jazykAplikace);
            lblZakaznik.Text = aplikace.m_prekladac.PrelozSlovo("frmVlastnosti_lblZakaznik", aplikace.m_jazykAplikace);
            lblPoznamka.Text = aplikace.m_prekladac.PrelozSlovo("frmVlastnosti_lblPoznamka", aplikace.m_jazykAplikace);
            btnOK.Text = aplikace.m_prekladac.PrelozSlovo("frmVlastnosti_btnOK", aplikace.m_jazykAplikace);
            btnCancel.Text = aplikace.m_prekladac.PrelozSlovo("frmVlastnosti_btnCancel", aplikace.m_jazykAplikace);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Text is stored exactly as typed, with no trimming or check, so empty fields are
            // accepted.
            Nastaveni.m_nazev = txtNazev.Text;
            Nastaveni.m_projektant = txtProjektant.Text;
            Nastaveni.m_vedProjektu = txtVedProjektu.Text;
            Nastaveni.m_zakaznik = txtZakaznik.Text;
            Nastaveni.m_poznamka = txtPoznamka.Text;
            // The OK button has no DialogResult of its own, so this line is what closes the modal
            // dialog with OK after the copy.
            DialogResult = DialogResult.OK;
        }

        private void frmVlastnosti_Load(object sender, EventArgs e)
        {
            Nastaveni.NactiStavOkna(this, aplikace);
        }

        private void frmVlastnosti_FormClosing(object sender, FormClosingEventArgs e)
        {
            Nastaveni.UlozStavOkna(this, aplikace);
        }
    }
}
