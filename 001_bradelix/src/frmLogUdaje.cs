#region

using System;
using System.Windows.Forms;

#endregion

namespace bradelix
{
    /// <summary>
    /// Registrační údaje uživatele. Teprve úspěšná registrace (nebo nalezený účet) uloží "kodreg"
    /// = čas registrace v ticks a zavře okno s OK; frmZadaniKodu pak "kod" porovná s touto hodnotou.
    /// </summary>
    public partial class frmLogUdaje : Form
    {
        private frmAplikace aplikace;

        public frmLogUdaje(frmAplikace app)
        {
            InitializeComponent();

            aplikace = app;
            Preklad();
        }

        private void Preklad()
        {
            Text = aplikace.m_prekladac.PrelozSlovo("frmLogUdaje_nazevOkna", aplikace.m_jazykAplikace);
            lblEmail.Text = aplikace.m_prekladac.PrelozSlovo("frmLogUdaje_lblEmail", aplikace.m_jazykAplikace);
            lblJmeno.Text = aplikace.m_prekladac.PrelozSlovo("frmLogUdaje_lblJmeno", aplikace.m_jazykAplikace);
            lblFirma.Text = aplikace.m_prekladac.PrelozSlovo("frmLogUdaje_lblFirma", aplikace.m_jazykAplikace);
            chkStudent.Text = aplikace.m_prekladac.PrelozSlovo("frmLogUdaje_chkStudent", aplikace.m_jazykAplikace);
            btnOK.Text = aplikace.m_prekladac.PrelozSlovo("frmLogUdaje_btnOK", aplikace.m_jazykAplikace);
            btnCancel.Text = aplikace.m_prekladac.PrelozSlovo("frmLogUdaje_btnCancel", aplikace.m_jazykAplikace);
        }

        /// <summary>
        /// Existující účet vrací svůj registrační kód, jinak se provede nová registrace s kódem
        /// DateTime.Now.Ticks. Odmítnutý nebo nezdařený požadavek nechá okno otevřené.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            webKomunikace komunikace = new webKomunikace(aplikace);
            string idregistrace;
            string kodregistrace;

            // chybu požadavku již zobrazil webKomunikace
            if (!komunikace.OveritExistenciUctuDleEmailu(txtEmail.Text, out idregistrace, out kodregistrace))
            {
                return;
            }

            string kodreg;
            if ((idregistrace.Length > 0) && (idregistrace != "0"))
            {
                kodreg = kodregistrace;
            }
            else
            {
                kodreg = DateTime.Now.Ticks.ToString();
                string popisChyby;
                if (!komunikace.ProvedRegistraci(idregistrace, kodreg, txtJmeno.Text, txtFirma.Text, txtEmail.Text, chkStudent.Checked, out popisChyby))
                {
                    MessageBox.Show(this, popisChyby, aplikace.m_prekladac.PrelozSlovo("obecne_chyba", aplikace.m_jazykAplikace), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
            }

            Nastaveni.UlozUdaj("kodreg", kodreg);
            DialogResult = DialogResult.OK;
        }

        private void frmLogUdaje_Load(object sender, EventArgs e)
        {
            Nastaveni.NactiStavOkna(this, aplikace);
        }

        private void frmLogUdaje_FormClosing(object sender, FormClosingEventArgs e)
        {
            Nastaveni.UlozStavOkna(this, aplikace);
        }
    }
}
