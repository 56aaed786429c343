/*
 * Edits five unit codes kept in static Nastaveni fields, each through a combo box filled from the
 * matching frmAplikace map. The constructor fills every box with NaplnVyber and preselects the
 * current code. btnOK_Click turns each selected position back into a key with VratKod, assigns the
 * five codes and persists the pairs from Nastaveni.VratJednotky. Both directions go by position in
 * the map's enumeration order, so a map must stay unchanged while the form is open.
 */
#region

using System;
using System.Collections.Generic;
using System.Windows.Forms;

#endregion

namespace bradelix
{
    /// <summary>
    /// Nastavení jednotek. Každý výběr nabízí klíče mapy frmAplikace.m_mapaJedn* podle jejich
    /// zobrazovaných textů; OK uloží zvolené kódy do Nastaveni.m_jedn* i do registrů.
    /// </summary>
    public partial class frmNastaveni : Form
    {
        private frmAplikace aplikace;

        public frmNastaveni(frmAplikace app)
        {
            InitializeComponent();

            aplikace = app;
            // Runs only after aplikace is set, because Preklad reads the translator and the
            // language through it.
            Preklad();

            NaplnVyber(cmbTlak, aplikace.m_mapaJednTlaku, Nastaveni.m_jednTlak);
            NaplnVyber(cmbPrutok, aplikace.m_mapaJednPrutoku, Nastaveni.m_jednPrutok);
            NaplnVyber(cmbRychlost, aplikace.m_mapaJednRychlosti, Nastaveni.m_jednRychlost);
            NaplnVyber(cmbPlocha, aplikace.m_mapaJednPlochy, Nastaveni.m_jednPlocha);
            NaplnVyber(cmbHmotnost, aplikace.m_mapaJednHmotnosti, Nastaveni.m_jednHmotnost);
        }

        private void Preklad()
        {
            Text = aplikace.m_prekladac.PrelozSlovo("frmNastaveni_nazevOkna", aplikace.m_jazykAplikace);
            lblTlak.Text = aplikace.m_prekladac.PrelozSlovo("frmNastaveni_lblTlak", aplikace.m_jazykAplikace);
            lblPrutok.Text = aplikace.m_prekladac.PrelozSlovo("frmNastaveni_lblPrutok", aplikace.m_jazykAplikace);
            lblRychlost.Text = aplikace.m_prekladac.PrelozSlovo("frmNastaveni_lblRychlost", aplikace.m_jazykAplikace);
            lblPlocha.Text = aplikace.m_prekladac.PrelozSlovo("frmNastaveni_lblPlocha", aplikace.m_jazykAplikace);
            lblHmotnost.Text = aplikace.m_prekladac.PrelozSlovo("frmNastaveni_lblHmotnost", aplikace.m_jazykAplikace);
            btnOK.Text = aplikace.m_prekladac.PrelozSlovo("frmNastaveni_btnOK", aplikace.m_jazykAplikace);
            btnCancel.Text = aplikace.m_prekladac.PrelozSlovo("frmNastaveni_btnCancel", aplikace.m_jazykAplikace);
        }

        /// <summary>
        /// Položky jdou v pořadí klíčů mapy, index výběru je tedy indexem klíče.
        /// </summary>
        private void NaplnVyber(ComboBox vyber, Dictionary<string, string> mapa, string kod)
        {
            foreach (KeyValuePair<string, string> jednotka in mapa)
            {
                // Add returns the item's position, which matches the key's position as long as the
                // box started empty. With keys k1, k2, k3 and kod k2, the text for k2 gets index 1
                // and is selected. If no key matches, the selection is left untouched.
                int i = vyber.Items.Add(jednotka.Value);
                if (jednotka.Key == kod)
                {
                    vyber.SelectedIndex = i;
                }
            }
        }

        private string VratKod(ComboBox vyber, Dictionary<string, string> mapa, string kod)
        {
            // -1 means no item is selected, for example because the stored code matched no key, so
            // the old code is kept instead of indexing the list.
            if (vyber.SelectedIndex < 0)
            {
                return kod;
            }
            // Keys are copied in the same order used for filling; in the example above, index 2
            // returns k3.
            return new List<string>(mapa.Keys)[vyber.SelectedIndex];
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // All five fields are assigned before saving, so VratJednotky is read after the
            // update.
            Nastaveni.m_jednTlak = VratKod(cmbTlak, aplikace.m_mapaJednTlaku, Nastaveni.m_jednTlak);
            Nastaveni.m_jednPrutok = VratKod(cmbPrutok, aplikace.m_mapaJednPrutoku, Nastaveni.m_jednPrutok);
            Nastaveni.m_jednRychlost = VratKod(cmbRychlost, aplikace.m_mapaJednRychlosti, Nastaveni.m_jednRychlost);
            Nastaveni.m_jednPlocha = VratKod(cmbPlocha, aplikace.m_mapaJednPlochy, Nastaveni.m_jednPlocha);
            Nastaveni.m_jednHmotnost = VratKod(cmbHmotnost, aplikace.m_mapaJednHmotnosti, Nastaveni.m_jednHmotnost);

            foreach (KeyValuePair<string, string> jednotka in Nastaveni.VratJednotky())
                Nastaveni.UlozUdaj(jednotka.Key, jednotka.Value);
            DialogResult = DialogResult.OK;
        }

        private void frmNastaveni_Load(object sender, EventArgs e)
        {
            Nastaveni.NactiStavOkna(this, aplikace);
        }

        private void frmNastaveni_FormClosing(object sender, FormClosingEventArgs e)
        {
            Nastaveni.UlozStavOkna(this, aplikace);
        }
    }
}
