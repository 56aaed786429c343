/*
 * Shows the attachments passed to the constructor in a grid, lets the user narrow them by
 * attachment type and file extension, and exports the checked, visible rows into a target folder.
 * The constructor stores the data and calls Naplnit, which builds the grid rows, the type combo
 * and one extension check box per extension; changes to the combo or to the check boxes go through
 * AktualizovatObsahTabulky, which sets the visibility of each row. StahnoutSoubory either copies
 * files from the library folder at once or queues rows for web download, where
 * DownloadSouborFronta starts one WebClient download and WebClient_DownloadFileCompleted calls it
 * again for the next row. Failures land in lvChyby with their grid row in the Tag, so
 * tsbJitNaZdroj and a double-click can jump back to that row. RezimStahovani locks the controls
 * and blocks closing while an export runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Web;
using System.Windows.Forms;

namespace evriVan
{
    public class frmExportPriloh : Form
    {
        /// <summary>
        /// Gives access to the dictionary, the selected language, the web switch and both library
        /// paths used by this form.
        /// </summary>
        private evriVanView m_cadView;
        private ArrayList m_poleUzlu = new ArrayList();
        private ArrayList m_poleFiltru = new ArrayList();
        /// <summary>
        /// Priloha objects shown in the grid, one row per item; each row keeps its Priloha in Tag.
        /// </summary>
        private ArrayList m_polePriloh = new ArrayList();

        /// <summary>
        /// Display text for each attachment type; Naplnit looks every type up here, so each type
        /// found in the attachments must be one of the four keys added in the constructor.
        /// </summary>
        private Dictionary<TypPrilohy, string> m_typyPrilohPopisy = new Dictionary<TypPrilohy, string>();

        /// <summary>
        /// True while an export runs; dgvSoubory_CellClick ignores clicks on the selection column
        /// while it is set.
        /// </summary>
        private bool m_bStart;

        /// <summary>
        /// Overall web download result: set to true at the start of each web export, set to false
        /// by any failed file, and read when the queue is empty.
        /// </summary>
        private bool m_bStahovaniVysledek = true;
        /// <summary>
        /// Rows still waiting for web download; DownloadSouborFronta takes them one at a time.
        /// </summary>
        private Queue<DataGridViewRow> m_stahovaniSeznam = new Queue<DataGridViewRow>();
        /// <summary>
        /// Row whose download is in progress; the WebClient handlers and dgvSoubory_CellPainting
        /// all work on this row.
        /// </summary>
        private DataGridViewRow m_dgvrAktualniZaznam = null;

        private IContainer components;
        private Label lblTypDokumentu;
        private ComboBox cmbTypDokumentu;
        private Label lblSoubory;
        private DataGridView dgvSoubory;
        private Button btnStahnout;
        private Button btnZavrit;
        private FlowLayoutPanel flpPripony;
        private FolderBrowserDialog fbd;
        private CheckBox cbZipovat;
        private Button btnPriponyVybratVse;
        private Button btnPriponyOdebratVse;
        private Button btnAdresarCil;
        private Label lblVysledneUmisteni;
        private TextBox txbAdresarCil;
        private TextBox txbNazevZIP;
        private Label lblNazevSouboru;
        private SplitContainer spcHlavni;
        private ListView lvChyby;
        private ColumnHeader columnHeader1;
        private ColumnHeader clPrvek;
        private ToolStrip ts;
        private ToolStripLabel tslChyby;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripLabel tslVarovani;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton tsbJitNaZdroj;
        private ImageList ilIkony;
        private Label lblFiltrPripony;
        private DataGridViewCheckBoxColumn clVyber;
        private DataGridViewTextBoxColumn clPopis;
        private DataGridViewTextBoxColumn clSoubor;
        private DataGridViewTextBoxColumn clStavStazeni;
        private DataGridViewTextBoxColumn clStavProcenta;

        public frmExportPriloh(ArrayList poleUzlu, ArrayList polePriloh, evriVanView cadView)
        {
            InitializeComponent();
            
            // Column headers get the bold form of their own font.
            dgvSoubory.ColumnHeadersDefaultCellStyle.Font = new Font(dgvSoubory.ColumnHeadersDefaultCellStyle.Font, FontStyle.Bold);

            m_cadView = cadView;
            m_poleUzlu = poleUzlu;
            m_polePriloh = polePriloh;

            // With a dictionary and a language, every caption is translated; otherwise the
            // designer texts stay and only the four type descriptions get fixed Czech texts.
            if (cadView.Slovnik != null && !string.IsNullOrEmpty(cadView.SlovnikVybranyJazyk))
            {
                Text = cadView.Slovnik.PrelozSlovo("prilohy_nadpis", cadView.SlovnikVybranyJazyk);
                lblTypDokumentu.Text = cadView.Slovnik.PrelozSlovo("prilohy_typdokumentu", cadView.SlovnikVybranyJazyk);
                lblFiltrPripony.Text = cadView.Slovnik.PrelozSlovo("prilohy_filtrpripon", cadView.SlovnikVybranyJazyk);
                lblSoubory.Text = cadView.Slovnik.PrelozSlovo("prilohy_soubory", cadView.SlovnikVybranyJazyk);
                lblVysledneUmisteni.Text = cadView.Slovnik.PrelozSlovo("prilohy_umisteni", cadView.SlovnikVybranyJazyk);
                cbZipovat.Text = cadView.Slovnik.PrelozSlovo("prilohy_zipovat", cadView.SlovnikVybranyJazyk);

                clPopis.HeaderText = cadView.Slovnik.PrelozSlovo("prilohy_popis", cadView.SlovnikVybranyJazyk);
                clSoubor.HeaderText = cadView.Slovnik.PrelozSlovo("prilohy_soubor", cadView.SlovnikVybranyJazyk);
                clStavStazeni.HeaderText = cadView.Slovnik.PrelozSlovo("prilohy_souborystazeni", cadView.SlovnikVybranyJazyk);
                lvChyby.Columns[0].Text = cadView.Slovnik.PrelozSlovo("prilohy_popis", cadView.SlovnikVybranyJazyk);
                lvChyby.Columns[1].Text = cadView.Slovnik.PrelozSlovo("prilohy_soubor", cadView.SlovnikVybranyJazyk);
                tslChyby.Text = cadView.Slovnik.PrelozSlovo("prilohy_chyby", cadView.SlovnikVybranyJazyk);
                tslVarovani.Text = cadView.Slovnik.PrelozSlovo("prilohy_varovani", cadView.SlovnikVybranyJazyk);

                tsbJitNaZdroj.Text = cadView.Slovnik.PrelozSlovo("prilohy_prejitna", cadView.SlovnikVybranyJazyk);
                lblNazevSouboru.Text = cadView.Slovnik.PrelozSlovo("prilohy_nazevsouboru", cadView.SlovnikVybranyJazyk);
                btnStahnout.Text = cadView.Slovnik.PrelozSlovo("prilohy_stahnout", cadView.SlovnikVybranyJazyk);
                btnZavrit.Text = cadView.Slovnik.PrelozSlovo("prilohy_zavrit", cadView.SlovnikVybranyJazyk);

                // These entries must be filled before Naplnit runs, because it reads them by key.
                m_typyPrilohPopisy.Add(TypPrilohy.e2DVykres, cadView.Slovnik.PrelozSlovo("prilohy_2Dvykres", cadView.SlovnikVybranyJazyk));
                m_typyPrilohPopisy.Add(TypPrilohy.e3DModel, cadView.Slovnik.PrelozSlovo("prilohy_3Dmodel", cadView.SlovnikVybranyJazyk));
                m_typyPrilohPopisy.Add(TypPrilohy.eDokument, cadView.Slovnik.PrelozSlovo("prilohy_dokumenty", cadView.SlovnikVybranyJazyk));
                m_typyPrilohPopisy.Add(TypPrilohy.eNeznamy, cadView.Slovnik.PrelozSlovo("prilohy_vsechnytypy", cadView.SlovnikVybranyJazyk));
                btnPriponyVybratVse.Text = cadView.Slovnik.PrelozSlovo("prilohy_vybratvse", cadView.SlovnikVybranyJazyk);
                btnPriponyOdebratVse.Text = cadView.Slovnik.PrelozSlovo("prilohy_odebratvse", cadView.SlovnikVybranyJazyk);
            }
            else
            {
                m_typyPrilohPopisy.Add(TypPrilohy.e2DVykres, "2D výkresy");
                m_typyPrilohPopisy.Add(TypPrilohy.e3DModel, "3D modely");
                m_typyPrilohPopisy.Add(TypPrilohy.eDokument, "Dokumenty");
                m_typyPrilohPopisy.Add(TypPrilohy.eNeznamy, "Všechny typy dokumentu");
            }


            // Runs after the type descriptions exist, since it uses them to build the combo items.
            Naplnit();
        }

        /// <summary>
        /// Builds the grid, the type combo and the extension filter in one pass over m_polePriloh,
        /// collecting each distinct type and each distinct lower-case extension once.
        /// </summary>
        private void Naplnit()
        {
            cmbTypDokumentu.Items.Clear();
            // The combo sorts items while they are added; turning Sorted off afterwards lets the
            // all-types entry be inserted at index 0 instead of at its sorted place.
            cmbTypDokumentu.Sorted = true;
            List<TypPrilohy> lstTypyPriloh = new List<TypPrilohy>();
            List<string> lstTypyPriponSouboru = new List<string>();

            foreach (Priloha priloha in m_polePriloh)
            {
                if (!lstTypyPriloh.Contains(priloha.TypPrilohy))
                {
                    lstTypyPriloh.Add(priloha.TypPrilohy);
                }

                // The selection cell starts as true; StahnoutSoubory casts this value to bool, so
                // it must stay a bool.
                int index = dgvSoubory.Rows.Add(new object[] { true, priloha.ParamKomentar.VratitVysledekJakoRetezec(), priloha.VyslednaCesta(), "" });
                dgvSoubory.Rows[index].Tag = priloha;

                string cesta = priloha.VyslednaCesta();
                // Extensions are compared in lower case, so "Sheet.PDF" and "sheet.pdf" share the
                // ".pdf" check box; a file without an extension gives an empty string and gets a
                // check box with no text.
                string cestaKoncovka = System.IO.Path.GetExtension(cesta).ToLower();

                if (!lstTypyPriponSouboru.Contains(cestaKoncovka))
                {
                    lstTypyPriponSouboru.Add(cestaKoncovka);
                }
            }

            foreach (TypPrilohy typPrilohy in lstTypyPriloh)
            {
                cmbTypDokumentu.Items.Add(new CmbItemTypPrilohy(typPrilohy, m_typyPrilohPopisy[typPrilohy]));
            }

            cmbTypDokumentu.Sorted = false;

            // The all-types entry is offered only when there are at least two types; with a single
            // type that type is the only item.
            if (cmbTypDokumentu.Items.Count > 1) // více typů příloh - přidá se volba všech typů
            {
                cmbTypDokumentu.Items.Insert(0, new CmbItemTypPrilohy(TypPrilohy.eNeznamy, m_typyPrilohPopisy[TypPrilohy.eNeznamy]));
            }
            // Setting the index raises cmbTypDokumentu_SelectedIndexChanged, which filters rows
            // before the extension check boxes below exist; frmExportPriloh_Load runs the filter
            // again. With no attachments the combo is empty and index 0 does not exist.
            cmbTypDokumentu.SelectedIndex = 0;

            flpPripony.Controls.Clear();

            foreach (string typPripony in lstTypyPriponSouboru)
            {

                // Each box starts checked, so every extension is exported until the user clears
                // it.
                CheckBox cb = new CheckBox();
                cb.Checked = true;

                cb.Text = typPripony;
                cb.CheckedChanged += new EventHandler(cbPripony_CheckedChanged);
                flpPripony.Controls.Add(cb);
            }
        }

        /// <summary>
        /// Opens the folder browser at the current target, which is read-only in the text box, so
        /// this button is the only way to change it.
        /// </summary>
        private void btnAdresarCil_Click(object sender, EventArgs e)
        {
            fbd.SelectedPath = txbAdresarCil.Text;
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                txbAdresarCil.Text = fbd.SelectedPath;
            }
        }

        /// <summary>
        /// Restores the window layout, the grid columns and the last target folder, then makes the
        /// ZIP name fields match the check box and applies the filters to the rows.
        /// </summary>
        private void frmExportPriloh_Load(object sender, EventArgs e)
        {
            // nastavení stavu okna
            Nastaveni.NactiStavOkna(this);
            // nastavení sloupců tabulky
            Nastaveni.NactiDataGridView(this.Name, dgvSoubory);

            string adresarCil = "";
            Nastaveni.NactiUdaj(ref adresarCil, "ExportPrilohAdresar");
            txbAdresarCil.Text = adresarCil;

            cbZipovat_CheckedChanged(sender, e);

            AktualizovatObsahTabulky();
        }

        /// <summary>
        /// Settings are saved first, even when the close is then cancelled.
        /// </summary>
        private void frmExportPriloh_FormClosing(object sender, FormClosingEventArgs e)
        {
            Nastaveni.UlozStavOkna(this);
            Nastaveni.UlozDataGridView(this.Name, dgvSoubory);

            Nastaveni.UlozUdaj(txbAdresarCil.Text, "ExportPrilohAdresar");

            // btnZavrit is disabled only by RezimStahovani(true), so the form cannot be closed
            // while an export is running.
            if (!btnZavrit.Enabled)
            {
                e.Cancel = true;
            }

        }


        /// <summary>
        /// Each box whose state changes raises cbPripony_CheckedChanged, so the rows are filtered
        /// again once per changed box.
        /// </summary>
        private void btnPriponyVybratVse_Click(object sender, EventArgs e)
        {
            foreach (CheckBox cb in flpPripony.Controls)
            {
                cb.Checked = true;
            }
        }

        private void btnPriponyOdebratVse_Click(object sender, EventArgs e)
        {
            foreach (CheckBox cb in flpPripony.Controls)
            {
                cb.Checked = false;
            }
        }

        private void cbPripony_CheckedChanged(object sender, EventArgs e)
        {
            AktualizovatObsahTabulky();
        }

        /// <summary>
        /// A row is visible only when its extension belongs to a check box that is both checked and
        /// visible, and its type matches the combo selection or all types is selected. Example:
        /// with ".pdf" checked, ".dwg" cleared and 2D drawings selected, a 2D drawing "a.pdf" is
        /// shown while a 2D drawing "b.dwg" and a document "c.pdf" are hidden.
        /// </summary>
        private void AktualizovatObsahTabulky()
        {
            List<string> lstPripony = new List<string>();

            foreach (CheckBox cb in flpPripony.Controls)
            {
                if (cb.Checked && cb.Visible)
                {
                    lstPripony.Add(cb.Text);
                }
            }

            TypPrilohy typPrilohy = ((CmbItemTypPrilohy)cmbTypDokumentu.SelectedItem).TypPrilohy;

            foreach (DataGridViewRow dgvr in dgvSoubory.Rows)
            {
                Priloha priloha = (Priloha)dgvr.Tag;

                if (!lstPripony.Contains(System.IO.Path.GetExtension(priloha.VyslednaCesta()).ToLower()) || (priloha.TypPrilohy != typPrilohy && typPrilohy != TypPrilohy.eNeznamy))
                {
                    dgvr.Visible = false;
                }
                else
                {
                    dgvr.Visible = true;
                }
            }
        }



        /// <summary>
        /// Hides the extension check boxes with no attachment of the selected type, then filters
        /// again; a hidden box is skipped by AktualizovatObsahTabulky even when it is checked, and
        /// its checked state is kept for later.
        /// </summary>
        private void cmbTypDokumentu_SelectedIndexChanged(object sender, EventArgs e)
        {

            TypPrilohy typPrilohy = ((CmbItemTypPrilohy)cmbTypDokumentu.SelectedItem).TypPrilohy;
            List<string> lstPripony = new List<string>(); // pomocná proměnná pro aktualizování viditelnosti, na začátku ale vše potřebuji mít viditelné 

            // na základě typu přílohy se posbírá seznam přípon
            foreach (Priloha priloha in m_polePriloh)
            {
                if (priloha.TypPrilohy == typPrilohy || typPrilohy == TypPrilohy.eNeznamy)
                {
                    string sPripona = System.IO.Path.GetExtension(priloha.VyslednaCesta()).ToLower();

                    if (!lstPripony.Contains(sPripona))
                    {
                        lstPripony.Add(sPripona);
                    }
                }
            }

            // a pak se filtr přípon zviditelní, aby se podle toho aktualizovala
            foreach (CheckBox cb in flpPripony.Controls)
            {
                cb.Visible = lstPripony.Contains(cb.Text);
            }

            AktualizovatObsahTabulky();
        }

        /// <summary>
        /// The ZIP file name label and box are visible only while the ZIP check box is checked.
        /// </summary>
        private void cbZipovat_CheckedChanged(object sender, EventArgs e)
        {
            lblNazevSouboru.Visible = txbNazevZIP.Visible = cbZipovat.Checked;
        }



        /// <summary>
        /// Clears earlier messages and resets the counters in the toolbar before a new export.
        /// </summary>
        private void btnStahnout_Click(object sender, EventArgs e)
        {
            lvChyby.Items.Clear();
            AktualizovatPoctyChyb();

            StahnoutSoubory();
        }

        /// <summary>
        /// Checks the target first and then exports the visible rows whose selection cell is true,
        /// from the web or by copying from the library folder.
        /// </summary>
        private void StahnoutSoubory()
        {
            // Every row's status is cleared, including hidden and unchecked rows, so no result
            // from an earlier run is left.
            foreach (DataGridViewRow dgvr in dgvSoubory.Rows)
            {
                dgvr.Cells[clStavStazeni.Index].Value = "";
                dgvr.Cells[clStavStazeni.Index].Style.BackColor = SystemColors.ControlLightLight;
            }

            if (!Directory.Exists(txbAdresarCil.Text))
            {
                MessageBox.Show(this, Preloz("priloha_chybyvystupadr", "priloha_chybyvystupadr"), Preloz("prilohy_chyba", "Chyba"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // ZIP output needs both the check box and web mode; in copy mode the check box has no
            // effect.
            bool bVytvoritZip = cbZipovat.Checked && m_cadView.bPrilohyGenerovatZWebu;

            if (!bVytvoritZip)
            {
                DirectoryInfo dir = new DirectoryInfo(txbAdresarCil.Text);

                // Without ZIP the target may hold no files directly inside it; GetFiles looks at
                // the top level only, so subfolders do not block the export.
                if (dir.GetFiles().Length > 0)
                {
                    MessageBox.Show(this, Preloz("priloha_chybyvystupadr2", "priloha_chybyvystupadr2"), Preloz("prilohy_chyba", "Chyba"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }

            // From here on the controls are locked; each branch that completes calls
            // RezimStahovani(false) again.
            RezimStahovani(true);

            if (m_cadView.bPrilohyGenerovatZWebu)
            {
                string sUrlPriloh = m_cadView.CestaKnihovnaPrilohWeb;


                // ZIP
                if (bVytvoritZip)
                {
                    if (txbNazevZIP.Text.Trim() == "" || File.Exists(Path.Combine(txbAdresarCil.Text, txbNazevZIP.Text.Trim())))
                    {
                        MessageBox.Show(this, Preloz("priloha_chybyzip", "priloha_chybyzip"), Preloz("prilohy_chyba", "Chyba"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    string sZipCesta = Path.Combine(txbAdresarCil.Text, txbNazevZIP.Text.Trim());
                }
                // NE zip 
                else
                {
                    string sUrlPrilohy = m_cadView.CestaKnihovnaPrilohWeb;

                    // The protocol set goes on ServicePointManager, so it applies to every later
                    // WebClient in the process, not just these downloads.
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12; ; // TLS 1.2 

                    // asynchronní stahování 
                    m_bStahovaniVysledek = true;

                    // Only rows that are visible and checked are queued; the queue is worked off
                    // one file at a time by DownloadSouborFronta.
                    foreach (DataGridViewRow dgvr in dgvSoubory.Rows)
                    {
                        if (dgvr.Visible && (bool)dgvr.Cells[clVyber.Index].Value)
                        {
                            m_stahovaniSeznam.Enqueue(dgvr);
                        }
                    }

                    DownloadSouborFronta();
                }
            }
            else
            {
                // kopie ze zdroje
                bool bVysledek = true;
                // Copy mode works synchronously; a failure on one file is recorded and the loop
                // goes on with the next.
                string cestaZdrojKnihovna = m_cadView.CestaKnihovnaPriloh;

                foreach (DataGridViewRow dgvr in dgvSoubory.Rows)
                {
                    if (dgvr.Visible && (bool)dgvr.Cells[clVyber.Index].Value)
                    {
                        Priloha priloha = (Priloha)dgvr.Tag;

                        try
                        {
                            // Target path is the target folder plus the attachment's result path,
                            // which may contain subfolders; these are created when missing.
                            string cestaFinalni = Path.Combine(txbAdresarCil.Text, priloha.VyslednaCesta());

                            if (!Directory.Exists(Path.GetDirectoryName(cestaFinalni)))
                            {
                                Directory.CreateDirectory(Path.GetDirectoryName(cestaFinalni));
                            }

                            // File.Copy is called without overwrite, so an existing target file
                            // throws and the row is marked as an error.
                            File.Copy(Path.Combine(cestaZdrojKnihovna, priloha.CestaVKnihovne()), cestaFinalni);
                            dgvr.Cells[clStavStazeni.Index].Value = "OK";
                            dgvr.Cells[clStavStazeni.Index].Style.BackColor = SystemColors.ControlLightLight;
                        }
                        catch (Exception ex)
                        {
                            PridatChybu(Preloz("prilohy_chyba", "Chyba") + ": " + ex.Message, TypChyby.eChyba, priloha.VyslednaCesta(), dgvr);
                            bVysledek = false;

                            dgvr.Cells[clStavStazeni.Index].Value = Preloz("prilohy_chyba", "Chyba");
                            dgvr.Cells[clStavStazeni.Index].Style.BackColor = Color.Red;
                        }
                    }
                }

                RezimStahovani(false);

                if (bVysledek)
                {
                    MessageBox.Show(this, Preloz("priloha_exportok", "priloha_exportok"), Preloz("prilohy_zprava", "Zpráva"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show(this, Preloz("priloha_exportchyba", "priloha_exportchyba"), Preloz("prilohy_varovani", "Varování"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Every input control and the close button follow the same switch; m_bStart blocks
        /// toggling the selection cells, and the jump button stays off until the export ends.
        /// </summary>
        private void RezimStahovani(bool bAktivni)
        {
            flpPripony.Enabled = cmbTypDokumentu.Enabled = !bAktivni;
            btnStahnout.Enabled = btnZavrit.Enabled = !bAktivni;
            btnPriponyOdebratVse.Enabled = txbNazevZIP.Enabled = txbAdresarCil.Enabled = btnAdresarCil.Enabled = btnPriponyVybratVse.Enabled = cbZipovat.Enabled = !bAktivni;
            m_bStart = bAktivni;
            tsbJitNaZdroj.Enabled = !bAktivni;
        }

        /// <summary>
        /// Adds one message at the top of lvChyby, with an icon chosen by the message type and the
        /// grid row kept in Tag for the jump actions; a type outside the four adds nothing.
        /// </summary>
        private void PridatChybu(string chyba, TypChyby typChyby, string soubor, DataGridViewRow dgvr)
        {
            ListViewItem lvi = new ListViewItem();

            if (typChyby == TypChyby.eChyba)
            {
                // Icon indexes follow the order of the images in ilIkony: 0 error, 1 warning, 2
                // info, 3 critical error.
                lvi.ImageIndex = 0;
            }
            else if (typChyby == TypChyby.eVarovani)
            {
                lvi.ImageIndex = 1;
            }
            else if (typChyby == TypChyby.eInfo)
            {
                lvi.ImageIndex = 2;
            }
            else if (typChyby == TypChyby.eKritickaChyba)
            {
                lvi.ImageIndex = 3;
            }
            else
            {
                return;
            }

            lvi.Font = new Font(lvChyby.Font, FontStyle.Regular);
            lvi.Tag = dgvr;

            lvi.Text = chyba;
            lvi.SubItems.Add(soubor);

            lvChyby.Items.Insert(0, lvi);

            if (lvChyby.Items.Count > 0)
            {
                foreach (ColumnHeader ch in lvChyby.Columns)
                {
                    // A width of -2 sizes each column to fit its header and its contents.
                    ch.Width = -2;
                }
            }

            AktualizovatPoctyChyb();
        }

        /// <summary>
        /// Counts the messages by icon: index 1 counts as a warning, index 2 as info, and every
        /// other index, including critical errors at 3, counts as an error. Info messages are
        /// counted but not shown.
        /// </summary>
        private void AktualizovatPoctyChyb()
        {
            int iPocetChyb = 0;
            int iPocetVarovani = 0;
            int iPocetInfo = 0;

            foreach (ListViewItem lvi in lvChyby.Items)
            {
                if (lvi.ImageIndex == 1)
                {
                    iPocetVarovani++;
                }
                else if (lvi.ImageIndex == 2)
                {
                    iPocetInfo++;
                }
                else
                {
                    iPocetChyb++;
                }
            }
            tslChyby.Text = Preloz("prilohy_chyby", "Chyby") + " (" + iPocetChyb.ToString() + ")";
            tslVarovani.Text = Preloz("prilohy_varovani", "Varování") + " (" + iPocetVarovani.ToString() + ")";
        }

        /// <summary>
        /// Falls back to the given default when there is no dictionary or no language; several
        /// callers pass the key itself as the default.
        /// </summary>
        private string Preloz(string klic, string vychozi)
        {
            return (m_cadView.Slovnik != null && !string.IsNullOrEmpty(m_cadView.SlovnikVybranyJazyk)) ? m_cadView.Slovnik.PrelozSlovo(klic, m_cadView.SlovnikVybranyJazyk) : vychozi;
        }

        /// <summary>
        /// Selects the grid row of the chosen message; a hidden row cannot become the current cell,
        /// so rows filtered out are skipped.
        /// </summary>
        private void tsbJitNaZdroj_Click(object sender, EventArgs e)
        {
            if (lvChyby.SelectedItems.Count == 0)
            {
                return;
            }

            DataGridViewRow dgvr = (DataGridViewRow)lvChyby.SelectedItems[0].Tag;

            if (dgvr != null && dgvr.Visible)
            {
                dgvr.Selected = true;
                dgvSoubory.CurrentCell = dgvr.Cells[0];
            }
        }

        /// <summary>
        /// Same as the jump button, for the item under the mouse; a double-click on empty space
        /// does nothing.
        /// </summary>
        private void lvChyby_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ListViewHitTestInfo info = lvChyby.HitTest(e.Location);

            if (info.Item == null)
            {
                return;
            }

            DataGridViewRow dgvr = (DataGridViewRow)info.Item.Tag;

            if (dgvr != null && dgvr.Visible)
            {
                dgvr.Selected = true;
                dgvSoubory.CurrentCell = dgvr.Cells[0];
            }
        }

        /// <summary>
        /// The selection column is read-only, so its check box is toggled here in code; header
        /// clicks (row -1) and clicks during an export are ignored.
        /// </summary>
        private void dgvSoubory_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex == -1 || m_bStart)
                return;

            // zaškrtnutí celého řádku jako výběr 
            if (e.ColumnIndex == clVyber.Index)
            {
                dgvSoubory.Rows[e.RowIndex].Cells[clVyber.Index].Value = !(bool)dgvSoubory.Rows[e.RowIndex].Cells[clVyber.Index].Value;
            }

        }

        /// <summary>
        /// Paints a progress bar only in the status cell of the row being downloaded, using the
        /// number in the hidden clStavProcenta column.
        /// </summary>
        private void dgvSoubory_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // vlastní vykreslování stavu stažení (barevné pozadí a procenta)
            if (e.ColumnIndex == clStavStazeni.Index && m_dgvrAktualniZaznam != null && m_dgvrAktualniZaznam.Index == e.RowIndex)
            {
                double dProcenta = Global.ToDouble(dgvSoubory.Rows[e.RowIndex].Cells[clStavProcenta.Index].Value);
                // At 100 the default painting takes over and shows the "OK" or error text set by
                // the download handlers.
                if (dProcenta == 100) { return; }

                e.PaintBackground(e.ClipBounds, false);
                // The bar width is the cell width times the share done, e.g. a 100 px cell at 42.6
                // % gives a 42 px bar, and the text shows "43%".
                e.Graphics.FillRectangle(new SolidBrush(Color.YellowGreen), e.CellBounds.X, e.CellBounds.Y, (int)(e.CellBounds.Width * dProcenta / 100), e.CellBounds.Height - 1);
                e.Graphics.DrawString(Math.Round(dProcenta) + "%", dgvSoubory.DefaultCellStyle.Font, new SolidBrush(Color.Black), e.CellBounds.X + e.ClipBounds.Width / 2 - 15, e.CellBounds.Y + 3);

                e.Handled = true;
            }
        }


        // stahování souborů jednotlivě z fronty
        private void DownloadSouborFronta()
        {
            if (m_stahovaniSeznam.Any())
            {
                DataGridViewRow dgvr = m_stahovaniSeznam.Dequeue();

                Priloha priloha = (Priloha)dgvr.Tag;

                string cestaFinalni = Path.Combine(txbAdresarCil.Text, priloha.VyslednaCesta());

                try
                {

                    if (!Directory.Exists(Path.GetDirectoryName(cestaFinalni)))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(cestaFinalni));
                    }

                    // The URL is the web library path plus the file's library path: a "/" is added
                    // if missing, backslashes become slashes, everything is lower-cased and
                    // path-encoded, e.g. "lib" and "Dir\Sheet A.PDF" give "lib/dir/sheet%20a.pdf".
                    string sUrlPrilohy = m_cadView.CestaKnihovnaPrilohWeb;
                    if (!sUrlPrilohy.EndsWith("/"))
                    {
                        sUrlPrilohy += "/";
                    }

                    sUrlPrilohy += priloha.CestaVKnihovne();
                    sUrlPrilohy = sUrlPrilohy.Replace("\\", "/");
                    sUrlPrilohy = HttpUtility.UrlPathEncode(sUrlPrilohy.ToLower());

                    // The row is stored before the download starts, because both WebClient
                    // handlers read it to update the status.
                    m_dgvrAktualniZaznam = dgvr;
                    dgvSoubory.CurrentCell = dgvr.Cells[0];

                    // A new WebClient is created for each file, with both handlers attached before
                    // the download begins.
                    WebClient wc = new WebClient();
                    wc.DownloadFileCompleted += new AsyncCompletedEventHandler(WebClient_DownloadFileCompleted);
                    wc.DownloadProgressChanged += new DownloadProgressChangedEventHandler(WebClient_DownloadProgressChanged);

                    wc.DownloadFileAsync(new Uri(sUrlPrilohy), cestaFinalni);
                }
                catch (Exception ex)
                {
                    PridatChybu(Preloz("prilohy_chyba", "Chyba") + ": " + ex.Message, TypChyby.eChyba, priloha.VyslednaCesta(), dgvr);
                    m_bStahovaniVysledek = false;

                    dgvr.Cells[clStavStazeni.Index].Value = Preloz("prilohy_chyba", "Chyba");
                    dgvr.Cells[clStavStazeni.Index].Style.BackColor = Color.Red;
                    // Setting 100 stops the progress painting, so the error text shows; the next
                    // file is then tried at once.
                    dgvr.Cells[clStavProcenta.Index].Value = 100;

                    DownloadSouborFronta();
                }
            }
            else
            {
                RezimStahovani(false);

                if (m_bStahovaniVysledek)
                {
                    MessageBox.Show(this, Preloz("priloha_exportok", "priloha_exportok"), Preloz("prilohy_zprava", "Zpráva"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show(this, Preloz("priloha_exportchyba", "priloha_exportchyba"), Preloz("prilohy_varovani", "Varování"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        // ok handler 
        private void WebClient_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                Priloha priloha = (Priloha)m_dgvrAktualniZaznam.Tag;
                PridatChybu(Preloz("prilohy_chyba", "Chyba") + ": " + e.Error.Message, TypChyby.eChyba, priloha.VyslednaCesta(), m_dgvrAktualniZaznam);
                m_bStahovaniVysledek = false;

                m_dgvrAktualniZaznam.Cells[clStavStazeni.Index].Value = Preloz("prilohy_chyba", "Chyba");
                m_dgvrAktualniZaznam.Cells[clStavStazeni.Index].Style.BackColor = Color.Red;
                m_dgvrAktualniZaznam.Cells[clStavProcenta.Index].Value = 100;
            }
            else
            {
                m_dgvrAktualniZaznam.Cells[clStavStazeni.Index].Value = "OK";
                m_dgvrAktualniZaznam.Cells[clStavStazeni.Index].Style.BackColor = SystemColors.ControlLightLight;
                m_dgvrAktualniZaznam.Cells[clStavProcenta.Index].Value = 100;
            }

            DownloadSouborFronta();
        }

        // progrss handler 
        private void WebClient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // Displays the transfer progress.
            double dBytesIn = double.Parse(e.BytesReceived.ToString());
            double dTotalBytes = double.Parse(e.TotalBytesToReceive.ToString());
            double dPercent = dBytesIn / dTotalBytes * 100;

            if (Math.Round(Global.ToDouble(m_dgvrAktualniZaznam.Cells[clStavProcenta.Index].Value)) != Math.Round(dPercent))
            {
                m_dgvrAktualniZaznam.Cells[clStavProcenta.Index].Value = dPercent;
                dgvSoubory.UpdateCellValue(clStavStazeni.Index, m_dgvrAktualniZaznam.Index);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout: clStavProcenta is a hidden column holding the progress number for
        /// painting, and cbZipovat with the ZIP name fields start hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmExportPriloh));
            this.lblTypDokumentu = new System.Windows.Forms.Label();
            this.cmbTypDokumentu = new System.Windows.Forms.ComboBox();
            this.lblSoubory = new System.Windows.Forms.Label();
            this.dgvSoubory = new System.Windows.Forms.DataGridView();
            this.clVyber = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.clPopis = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clSoubor = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clStavStazeni = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clStavProcenta = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnStahnout = new System.Windows.Forms.Button();
            this.btnZavrit = new System.Windows.Forms.Button();
            this.flpPripony = new System.Windows.Forms.FlowLayoutPanel();
            this.fbd = new System.Windows.Forms.FolderBrowserDialog();
            this.cbZipovat = new System.Windows.Forms.CheckBox();
            this.btnPriponyVybratVse = new System.Windows.Forms.Button();
            this.btnPriponyOdebratVse = new System.Windows.Forms.Button();
            this.btnAdresarCil = new System.Windows.Forms.Button();
            this.lblVysledneUmisteni = new System.Windows.Forms.Label();
            this.txbAdresarCil = new System.Windows.Forms.TextBox();
            this.txbNazevZIP = new System.Windows.Forms.TextBox();
            this.lblNazevSouboru = new System.Windows.Forms.Label();
            this.spcHlavni = new System.Windows.Forms.SplitContainer();
            this.lblFiltrPripony = new System.Windows.Forms.Label();
            this.lvChyby = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.clPrvek = new System.Windows.Forms.ColumnHeader();
            this.ilIkony = new System.Windows.Forms.ImageList(this.components);
            this.ts = new System.Windows.Forms.ToolStrip();
            this.tslChyby = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tslVarovani = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbJitNaZdroj = new System.Windows.Forms.ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSoubory)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spcHlavni)).BeginInit();
            this.spcHlavni.Panel1.SuspendLayout();
            this.spcHlavni.Panel2.SuspendLayout();
            this.spcHlavni.SuspendLayout();
            this.ts.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTypDokumentu
            // 
            this.lblTypDokumentu.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblTypDokumentu.Location = new System.Drawing.Point(8, 12);
            this.lblTypDokumentu.Name = "lblTypDokumentu";
            this.lblTypDokumentu.Size = new System.Drawing.Size(145, 13);
            this.lblTypDokumentu.TabIndex = 21;
            this.lblTypDokumentu.Text = "Typ dokumentů:";
            this.lblTypDokumentu.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cmbTypDokumentu
            // 
            this.cmbTypDokumentu.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTypDokumentu.FormattingEnabled = true;
            this.cmbTypDokumentu.Location = new System.Drawing.Point(155, 8);
            this.cmbTypDokumentu.Name = "cmbTypDokumentu";
            this.cmbTypDokumentu.Size = new System.Drawing.Size(228, 21);
            this.cmbTypDokumentu.TabIndex = 22;
            this.cmbTypDokumentu.SelectedIndexChanged += new System.EventHandler(this.cmbTypDokumentu_SelectedIndexChanged);
            // 
            // lblSoubory
            // 
            this.lblSoubory.AutoSize = true;
            this.lblSoubory.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblSoubory.Location = new System.Drawing.Point(5, 110);
            this.lblSoubory.Name = "lblSoubory";
            this.lblSoubory.Size = new System.Drawing.Size(49, 13);
            this.lblSoubory.TabIndex = 25;
            this.lblSoubory.Text = "Soubory:";
            // 
            // dgvSoubory
            // 
            this.dgvSoubory.AllowUserToAddRows = false;
            this.dgvSoubory.AllowUserToDeleteRows = false;
            this.dgvSoubory.AllowUserToResizeRows = false;
            this.dgvSoubory.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvSoubory.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.dgvSoubory.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSoubory.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clVyber,
            this.clPopis,
            this.clSoubor,
            this.clStavStazeni,
            this.clStavProcenta});
            this.dgvSoubory.Location = new System.Drawing.Point(7, 126);
            this.dgvSoubory.MultiSelect = false;
            this.dgvSoubory.Name = "dgvSoubory";
            this.dgvSoubory.RowHeadersVisible = false;
            this.dgvSoubory.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvSoubory.Size = new System.Drawing.Size(667, 211);
            this.dgvSoubory.TabIndex = 26;
            this.dgvSoubory.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvSoubory_CellClick);
            this.dgvSoubory.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgvSoubory_CellPainting);
            // 
            // clVyber
            // 
            this.clVyber.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.clVyber.HeaderText = "";
            this.clVyber.MinimumWidth = 20;
            this.clVyber.Name = "clVyber";
            this.clVyber.ReadOnly = true;
            this.clVyber.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.clVyber.Width = 20;
            // 
            // clPopis
            // 
            this.clPopis.HeaderText = "Popis";
            this.clPopis.Name = "clPopis";
            this.clPopis.ReadOnly = true;
            this.clPopis.Width = 250;
            // 
            // clSoubor
            // 
            this.clSoubor.HeaderText = "Soubor";
            this.clSoubor.Name = "clSoubor";
            this.clSoubor.ReadOnly = true;
            this.clSoubor.Width = 250;
            // 
            // clStavStazeni
            // 
            this.clStavStazeni.HeaderText = "Stav stažení";
            this.clStavStazeni.Name = "clStavStazeni";
            this.clStavStazeni.ReadOnly = true;
            this.clStavStazeni.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clStavProcenta
            // 
            this.clStavProcenta.HeaderText = "Procenta";
            this.clStavProcenta.Name = "clStavProcenta";
            this.clStavProcenta.ReadOnly = true;
            this.clStavProcenta.Visible = false;
            // 
            // btnStahnout
            // 
            this.btnStahnout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnStahnout.Location = new System.Drawing.Point(424, 414);
            this.btnStahnout.Name = "btnStahnout";
            this.btnStahnout.Size = new System.Drawing.Size(122, 23);
            this.btnStahnout.TabIndex = 27;
            this.btnStahnout.Text = "Stáhnout";
            this.btnStahnout.UseVisualStyleBackColor = true;
            this.btnStahnout.Click += new System.EventHandler(this.btnStahnout_Click);
            // 
            // btnZavrit
            // 
            this.btnZavrit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnZavrit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnZavrit.Location = new System.Drawing.Point(552, 414);
            this.btnZavrit.Name = "btnZavrit";
            this.btnZavrit.Size = new System.Drawing.Size(122, 23);
            this.btnZavrit.TabIndex = 28;
            this.btnZavrit.Text = "Zavřít";
            this.btnZavrit.UseVisualStyleBackColor = true;
            // 
            // flpPripony
            // 
            this.flpPripony.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flpPripony.AutoScroll = true;
            this.flpPripony.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.flpPripony.Location = new System.Drawing.Point(7, 57);
            this.flpPripony.Name = "flpPripony";
            this.flpPripony.Size = new System.Drawing.Size(666, 46);
            this.flpPripony.TabIndex = 29;
            // 
            // cbZipovat
            // 
            this.cbZipovat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbZipovat.AutoSize = true;
            this.cbZipovat.Location = new System.Drawing.Point(27, 388);
            this.cbZipovat.Name = "cbZipovat";
            this.cbZipovat.Size = new System.Drawing.Size(62, 17);
            this.cbZipovat.TabIndex = 30;
            this.cbZipovat.Text = "Zipovat";
            this.cbZipovat.UseVisualStyleBackColor = true;
            this.cbZipovat.Visible = false;
            this.cbZipovat.CheckedChanged += new System.EventHandler(this.cbZipovat_CheckedChanged);
            // 
            // btnPriponyVybratVse
            // 
            this.btnPriponyVybratVse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPriponyVybratVse.Location = new System.Drawing.Point(418, 31);
            this.btnPriponyVybratVse.Name = "btnPriponyVybratVse";
            this.btnPriponyVybratVse.Size = new System.Drawing.Size(125, 23);
            this.btnPriponyVybratVse.TabIndex = 31;
            this.btnPriponyVybratVse.Text = "Vybrat vše";
            this.btnPriponyVybratVse.UseVisualStyleBackColor = true;
            this.btnPriponyVybratVse.Click += new System.EventHandler(this.btnPriponyVybratVse_Click);
            // 
            // btnPriponyOdebratVse
            // 
            this.btnPriponyOdebratVse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPriponyOdebratVse.Location = new System.Drawing.Point(549, 31);
            this.btnPriponyOdebratVse.Name = "btnPriponyOdebratVse";
            this.btnPriponyOdebratVse.Size = new System.Drawing.Size(125, 23);
            this.btnPriponyOdebratVse.TabIndex = 32;
            this.btnPriponyOdebratVse.Text = "Odebrat vše";
            this.btnPriponyOdebratVse.UseVisualStyleBackColor = true;
            this.btnPriponyOdebratVse.Click += new System.EventHandler(this.btnPriponyOdebratVse_Click);
            // 
            // btnAdresarCil
            // 
            this.btnAdresarCil.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAdresarCil.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnAdresarCil.Location = new System.Drawing.Point(645, 360);
            this.btnAdresarCil.Name = "btnAdresarCil";
            this.btnAdresarCil.Size = new System.Drawing.Size(29, 23);
            this.btnAdresarCil.TabIndex = 38;
            this.btnAdresarCil.Text = "...";
            this.btnAdresarCil.UseVisualStyleBackColor = true;
            this.btnAdresarCil.Click += new System.EventHandler(this.btnAdresarCil_Click);
            // 
            // lblVysledneUmisteni
            // 
            this.lblVysledneUmisteni.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblVysledneUmisteni.AutoSize = true;
            this.lblVysledneUmisteni.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblVysledneUmisteni.Location = new System.Drawing.Point(5, 343);
            this.lblVysledneUmisteni.Name = "lblVysledneUmisteni";
            this.lblVysledneUmisteni.Size = new System.Drawing.Size(98, 13);
            this.lblVysledneUmisteni.TabIndex = 36;
            this.lblVysledneUmisteni.Text = "Výsledné umístění:";
            // 
            // txbAdresarCil
            // 
            this.txbAdresarCil.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txbAdresarCil.BackColor = System.Drawing.SystemColors.Info;
            this.txbAdresarCil.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.txbAdresarCil.Location = new System.Drawing.Point(8, 361);
            this.txbAdresarCil.Name = "txbAdresarCil";
            this.txbAdresarCil.ReadOnly = true;
            this.txbAdresarCil.Size = new System.Drawing.Size(635, 20);
            this.txbAdresarCil.TabIndex = 37;
            // 
            // txbNazevZIP
            // 
            this.txbNazevZIP.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txbNazevZIP.Location = new System.Drawing.Point(266, 385);
            this.txbNazevZIP.Name = "txbNazevZIP";
            this.txbNazevZIP.Size = new System.Drawing.Size(377, 20);
            this.txbNazevZIP.TabIndex = 39;
            this.txbNazevZIP.Visible = false;
            // 
            // lblNazevSouboru
            // 
            this.lblNazevSouboru.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblNazevSouboru.Location = new System.Drawing.Point(95, 388);
            this.lblNazevSouboru.Name = "lblNazevSouboru";
            this.lblNazevSouboru.Size = new System.Drawing.Size(169, 13);
            this.lblNazevSouboru.TabIndex = 40;
            this.lblNazevSouboru.Text = "Název souboru:";
            this.lblNazevSouboru.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // spcHlavni
            // 
            this.spcHlavni.BackColor = System.Drawing.Color.Navy;
            this.spcHlavni.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spcHlavni.Location = new System.Drawing.Point(0, 0);
            this.spcHlavni.Name = "spcHlavni";
            this.spcHlavni.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // spcHlavni.Panel1
            // 
            this.spcHlavni.Panel1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.spcHlavni.Panel1.Controls.Add(this.btnPriponyOdebratVse);
            this.spcHlavni.Panel1.Controls.Add(this.cmbTypDokumentu);
            this.spcHlavni.Panel1.Controls.Add(this.lblNazevSouboru);
            this.spcHlavni.Panel1.Controls.Add(this.lblTypDokumentu);
            this.spcHlavni.Panel1.Controls.Add(this.txbNazevZIP);
            this.spcHlavni.Panel1.Controls.Add(this.lblFiltrPripony);
            this.spcHlavni.Panel1.Controls.Add(this.btnAdresarCil);
            this.spcHlavni.Panel1.Controls.Add(this.lblSoubory);
            this.spcHlavni.Panel1.Controls.Add(this.lblVysledneUmisteni);
            this.spcHlavni.Panel1.Controls.Add(this.dgvSoubory);
            this.spcHlavni.Panel1.Controls.Add(this.txbAdresarCil);
            this.spcHlavni.Panel1.Controls.Add(this.btnStahnout);
            this.spcHlavni.Panel1.Controls.Add(this.btnZavrit);
            this.spcHlavni.Panel1.Controls.Add(this.btnPriponyVybratVse);
            this.spcHlavni.Panel1.Controls.Add(this.flpPripony);
            this.spcHlavni.Panel1.Controls.Add(this.cbZipovat);
            this.spcHlavni.Panel1MinSize = 385;
            // 
            // spcHlavni.Panel2
            // 
            this.spcHlavni.Panel2.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.spcHlavni.Panel2.Controls.Add(this.lvChyby);
            this.spcHlavni.Panel2.Controls.Add(this.ts);
            this.spcHlavni.Size = new System.Drawing.Size(684, 552);
            this.spcHlavni.SplitterDistance = 448;
            this.spcHlavni.TabIndex = 42;
            // 
            // lblFiltrPripony
            // 
            this.lblFiltrPripony.AutoSize = true;
            this.lblFiltrPripony.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblFiltrPripony.Location = new System.Drawing.Point(5, 41);
            this.lblFiltrPripony.Name = "lblFiltrPripony";
            this.lblFiltrPripony.Size = new System.Drawing.Size(212, 13);
            this.lblFiltrPripony.TabIndex = 23;
            this.lblFiltrPripony.Text = "Filtrovat přípony kopírovaných dokumentů:";
            // 
            // lvChyby
            // 
            this.lvChyby.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.clPrvek});
            this.lvChyby.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvChyby.FullRowSelect = true;
            this.lvChyby.GridLines = true;
            this.lvChyby.HideSelection = false;
            this.lvChyby.Location = new System.Drawing.Point(0, 25);
            this.lvChyby.MultiSelect = false;
            this.lvChyby.Name = "lvChyby";
            this.lvChyby.ShowGroups = false;
            this.lvChyby.Size = new System.Drawing.Size(684, 75);
            this.lvChyby.SmallImageList = this.ilIkony;
            this.lvChyby.TabIndex = 16;
            this.lvChyby.UseCompatibleStateImageBehavior = false;
            this.lvChyby.View = System.Windows.Forms.View.Details;
            this.lvChyby.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lvChyby_MouseDoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Popis";
            this.columnHeader1.Width = 500;
            // 
            // clPrvek
            // 
            this.clPrvek.Text = "Soubor";
            this.clPrvek.Width = 150;
            // 
            // ilIkony
            // 
            this.ilIkony.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilIkony.ImageStream")));
            this.ilIkony.TransparentColor = System.Drawing.Color.Magenta;
            this.ilIkony.Images.SetKeyName(0, "Error.bmp");
            this.ilIkony.Images.SetKeyName(1, "warning.bmp");
            this.ilIkony.Images.SetKeyName(2, "Information.bmp");
            this.ilIkony.Images.SetKeyName(3, "kritickachyba.bmp");
            // 
            // ts
            // 
            this.ts.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ts.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tslChyby,
            this.toolStripSeparator1,
            this.tslVarovani,
            this.toolStripSeparator2,
            this.tsbJitNaZdroj});
            this.ts.Location = new System.Drawing.Point(0, 0);
            this.ts.Name = "ts";
            this.ts.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.ts.Size = new System.Drawing.Size(684, 25);
            this.ts.TabIndex = 15;
            this.ts.Text = "toolStrip1";
            // 
            // tslChyby
            // 
            this.tslChyby.BackColor = System.Drawing.Color.Cornsilk;
            this.tslChyby.Image = ((System.Drawing.Image)(resources.GetObject("tslChyby.Image")));
            this.tslChyby.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.tslChyby.Name = "tslChyby";
            this.tslChyby.Size = new System.Drawing.Size(74, 22);
            this.tslChyby.Text = "Chyby (0)";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tslVarovani
            // 
            this.tslVarovani.BackColor = System.Drawing.Color.Cornsilk;
            this.tslVarovani.Image = ((System.Drawing.Image)(resources.GetObject("tslVarovani.Image")));
            this.tslVarovani.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.tslVarovani.Name = "tslVarovani";
            this.tslVarovani.Size = new System.Drawing.Size(85, 22);
            this.tslVarovani.Text = "Varování (0)";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbJitNaZdroj
            // 
            this.tsbJitNaZdroj.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbJitNaZdroj.Image = global::evriVan.Properties.Resources.jitna;
            this.tsbJitNaZdroj.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbJitNaZdroj.Name = "tsbJitNaZdroj";
            this.tsbJitNaZdroj.Size = new System.Drawing.Size(23, 22);
            this.tsbJitNaZdroj.Text = "Přejít na zdroj";
            this.tsbJitNaZdroj.Click += new System.EventHandler(this.tsbJitNaZdroj_Click);
            // 
            // frmExportPriloh
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(684, 552);
            this.Controls.Add(this.spcHlavni);
            this.MinimumSize = new System.Drawing.Size(700, 550);
            this.Name = "frmExportPriloh";
            this.ShowIcon = false;
            this.Text = "Export dokumentace";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmExportPriloh_FormClosing);
            this.Load += new System.EventHandler(this.frmExportPriloh_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvSoubory)).EndInit();
            this.spcHlavni.Panel1.ResumeLayout(false);
            this.spcHlavni.Panel1.PerformLayout();
            this.spcHlavni.Panel2.ResumeLayout(false);
            this.spcHlavni.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spcHlavni)).EndInit();
            this.spcHlavni.ResumeLayout(false);
            this.ts.ResumeLayout(false);
            this.ts.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
