/*
 * Shows a list of versions taken from a DataTable, one row per version with its number and
 * description, under translated captions. The OK and Storno buttons close the dialog with OK or
 * Cancel through the DialogResult preset on each. Window state is restored and saved through
 * Nastaveni on Load and on closing.
 */
#region

using System;
using System.Data;
using System.Windows.Forms;

#endregion

namespace bradelix
{
    /// <summary>
    /// Seznam novějších verzí na webu (sloupce verz_cislo, verz_popis). OK znamená, že si uživatel
    /// novou verzi stáhne a volající aplikaci ukončí.
    /// </summary>
    public partial class frmNovaVerseNaWebu : Form
    {
        private frmAplikace aplikace;

        public frmNovaVerseNaWebu(frmAplikace app, DataTable tabVersi)
        {
            InitializeComponent();

            aplikace = app;
            Preklad();

            foreach (DataRow radek in tabVersi.Rows)
            {
                // Each DataRow needs the columns verz_cislo and verz_popis, otherwise the indexer
                // throws. DBNull values show as empty text, and rows keep the table's order.
                lvVerze.Items.Add(new ListViewItem(new string[] { radek["verz_cislo"].ToString(), radek["verz_popis"].ToString() }));
            }
        }

        private void Preklad()
        {
            Text = aplikace.m_prekladac.PrelozSlovo("frmNovaVerseNaWebu_nazevOkna", aplikace.m_jazykAplikace);
            lblInfo.Text = aplikace.m_prekladac.PrelozSlovo("frmNovaVerseNaWebu_lblInfo", aplikace.m_jazykAplikace);
            chVerze.Text = aplikace.m_prekladac.PrelozSlovo("frmNovaVerseNaWebu_chVerze", aplikace.m_jazykAplikace);
            chPopis.Text = aplikace.m_prekladac.PrelozSlovo("frmNovaVerseNaWebu_chPopis", aplikace.m_jazykAplikace);
            btnOK.Text = aplikace.m_prekladac.PrelozSlovo("frmNovaVerseNaWebu_btnOK", aplikace.m_jazykAplikace);
            btnCancel.Text = aplikace.m_prekladac.PrelozSlovo("frmNovaVerseNaWebu_btnCancel", aplikace.m_jazykAplikace);
        }

        private void frmNovaVerseNaWebu_Load(object sender, EventArgs e)
        {
            Nastaveni.NactiStavOkna(this, aplikace);
        }

        private void frmNovaVerseNaWebu_FormClosing(object sender, FormClosingEventArgs e)
        {
            Nastaveni.UlozStavOkna(this, aplikace);
        }
    }
}
