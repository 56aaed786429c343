/*
 * Shows a borderless white dialog, kept out of the taskbar, with the program logo and a translated
 * close button. That button is both the accept and the cancel button, so Enter, Esc and a click
 * all close the dialog with OK. Its geometry is restored on Load and saved on closing through
 * Nastaveni.
 */
#region

using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

#endregion

namespace bradelix
{
    /// <summary>
    /// Úvodní hlášení nad zakrytými panely hlavního okna: logo programu a tlačítko pro zavření.
    /// Chybějící obrázek nechá náhled prázdný.
    /// </summary>
    public partial class frmKonecHlaseni : Form
    {
        private frmAplikace aplikace;

        public frmKonecHlaseni(frmAplikace app)
        {
            InitializeComponent();

            aplikace = app;
            btnZavrit.Text = aplikace.m_prekladac.PrelozSlovo("frmKonecHlaseni_btnZavrit", aplikace.m_jazykAplikace);

            string cesta = Path.Combine(aplikace.CestaExeSouboru, "Data", "Komponenty", "SDILENE", "logo.png");
            // The file is checked first because Image.FromFile throws on a missing file, which
            // here would fail the constructor.
            if (File.Exists(cesta))
            {
                pbLogo.Image = Image.FromFile(cesta);
            }
        }

        private void frmKonecHlaseni_Load(object sender, EventArgs e)
        {
            Nastaveni.NactiStavOkna(this, aplikace);
        }

        private void frmKonecHlaseni_FormClosing(object sender, FormClosingEventArgs e)
        {
            Nastaveni.UlozStavOkna(this, aplikace);
        }
    }
}
