/*
 * Shows the translated history text in a read-only box, takes every caption from
 * aplikace.m_prekladac in the application language, and restores and saves its geometry through
 * Nastaveni.
 */
#region

using System;
using System.Windows.Forms;

#endregion

namespace bradelix
{
    /// <summary>
    /// Historie aktuální verze, zobrazí se jednou po instalaci nové verze. Text je ve slovníku.
    /// </summary>
    public partial class frmHistorie : Form
    {
        private frmAplikace aplikace;

        public frmHistorie(frmAplikace app)
        {
            InitializeComponent();

            // aplikace must be set before the translations, and Load later passes it on to
            // Nastaveni.
            aplikace = app;
            Text = aplikace.m_prekladac.PrelozSlovo("frmHistorie_nazevOkna", aplikace.m_jazykAplikace);
            txtHistorie.Text = aplikace.m_prekladac.PrelozSlovo("frmHistorie_txtHistorie", aplikace.m_jazykAplikace);
            btnOK.Text = aplikace.m_prekladac.PrelozSlovo("frmHistorie_btnOK", aplikace.m_jazykAplikace);
        }

        private void frmHistorie_Load(object sender, EventArgs e)
        {
            Nastaveni.NactiStavOkna(this, aplikace);
        }

        private void frmHistorie_FormClosing(object sender, FormClosingEventArgs e)
        {
            Nastaveni.UlozStavOkna(this, aplikace);
        }
    }
}
