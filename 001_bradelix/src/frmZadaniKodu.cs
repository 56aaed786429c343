/*
 * Asks for a registration code and checks it in btnOK_Click against a value read through
 * Nastaveni.NactiUdaj, saving it through Nastaveni.UlozUdaj only on a match. The dialog closes
 * either when btnOK_Click sets DialogResult or through Storno's preset Cancel. Its window state is
 * restored and stored via Nastaveni on Load and on closing.
 */
#region

using System;
using System.Windows.Forms;

#endregion

namespace bradelix
{
    /// <summary>
    /// Zadání registračního kódu. Jen kód shodný s uloženým "kodreg" se uloží jako "kod" a zavře
    /// okno s OK; jiný kód okno nechá otevřené.
    /// </summary>
    public partial class frmZadaniKodu : Form
    {
        private frmAplikace aplikace;

        public frmZadaniKodu(frmAplikace app)
        {
            InitializeComponent();

            aplikace = app;
            Preklad();
        }

        private void Preklad()
        {
            Text = aplikace.m_prekladac.PrelozSlovo("frmZadaniKodu_nazevOkna", aplikace.m_jazykAplikace);
            lblInfo.Text = aplikace.m_prekladac.PrelozSlovo("frmZadaniKodu_lblInfo", aplikace.m_jazykAplikace);
            lblKod.Text = aplikace.m_prekladac.PrelozSlovo("frmZadaniKodu_lblKod", aplikace.m_jazykAplikace);
            btnOK.Text = aplikace.m_prekladac.PrelozSlovo("frmZadaniKodu_btnOK", aplikace.m_jazykAplikace);
            btnCancel.Text = aplikace.m_prekladac.PrelozSlovo("frmZadaniKodu_btnCancel", aplikace.m_jazykAplikace);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string kodreg = "";
            Nastaveni.NactiUdaj("kodreg", ref kodreg);
            // Surrounding whitespace is dropped before comparing, so " AB12 " is checked as
            // "AB12".
            string kod = txtKod.Text.Trim();

            // Empty input is rejected outright. Otherwise != compares ordinally and
            // case-sensitively, so any difference in letter case fails.
            if ((kod.Length == 0) || (kod != kodreg))
            {
                MessageBox.Show(this, aplikace.m_prekladac.PrelozSlovo("frmZadaniKodu_chybnyKod", aplikace.m_jazykAplikace), aplikace.m_prekladac.PrelozSlovo("obecne_chyba", aplikace.m_jazykAplikace), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                // Returning without setting DialogResult keeps the form open for another try.
                return;
            }

            Nastaveni.UlozUdaj("kod", kod);
            DialogResult = DialogResult.OK;
        }

        private void frmZadaniKodu_Load(object sender, EventArgs e)
        {
            Nastaveni.NactiStavOkna(this, aplikace);
        }

        private void frmZadaniKodu_FormClosing(object sender, FormClosingEventArgs e)
        {
            Nastaveni.UlozStavOkna(this, aplikace);
        }
    }
}
