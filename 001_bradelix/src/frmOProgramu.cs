/*
 * About dialog that shows the main window's title as the program name and translates its own
 * caption and OK button; it restores its saved window state on load and saves it on closing.
 */
#region

using System;
using System.Windows.Forms;

#endregion

namespace bradelix
{
    /// <summary>
    /// O programu: název a verze programu, tak jak je nese titulek hlavního okna (frmApl_Nazev s verzí).
    /// </summary>
    public partial class frmOProgramu : Form
    {
        private frmAplikace aplikace;

        public frmOProgramu(frmAplikace app)
        {
            InitializeComponent();

            aplikace = app;
            Text = aplikace.m_prekladac.PrelozSlovo("frmOProgramu_nazevOkna", aplikace.m_jazykAplikace);
            // Copies the main window's title as it is when the dialog is built, instead of
            // translating a key.
            lblNazev.Text = aplikace.Text;
            btnOK.Text = aplikace.m_prekladac.PrelozSlovo("frmOProgramu_btnOK", aplikace.m_jazykAplikace);
        }

        private void frmOProgramu_Load(object sender, EventArgs e)
        {
            Nastaveni.NactiStavOkna(this, aplikace);
        }

        private void frmOProgramu_FormClosing(object sender, FormClosingEventArgs e)
        {
            Nastaveni.UlozStavOkna(this, aplikace);
        }
    }
}
