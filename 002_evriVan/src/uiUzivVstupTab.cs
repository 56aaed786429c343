/*
 * A WinForms user control for a table-style user input: the user picks one cell of a grid, and the
 * grid can show several data pages that share the same X and Y axes. NastavitVlastnosti receives
 * the page list and does the setup in order: it builds the axis labels and a merged error matrix
 * from the pages, syncs one button per page, sizes the columns across all pages, and restores the
 * stored cell; btn_Click then loads the chosen page into the single page control. The selection
 * lives in m_rowIndexSel and m_columnIndexSel, which NastavitBunku, SimulovatZadaniUzivVstupu,
 * ZiskatHodnotuParametru and UlozitAktualniUzivVstup all read or write. A cell is stored either by
 * index as "row;column" or by labels as "Xlabel|Ylabel".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Web;
using System.Text.RegularExpressions;

namespace evriVan
{
    public class uiUzivVstupTab : uiUzivVstup
    {
        #region members

        /// <summary>
        /// Selected index on the Y axis; m_columnIndexSel below is the index on the X axis.
        /// </summary>
        private int m_rowIndexSel;
        private int m_columnIndexSel;
        /// <summary>
        /// Reset to 0 by NastavitVlastnosti and otherwise only read and written through ScrollX and
        /// ScrollY.
        /// </summary>
        private int m_scrollX;
        private int m_scrollY;

        /// <summary>
        /// One UzivVstupTabStranaData per page; element 0 defines the axes and the allowed cells
        /// for every page.
        /// </summary>
        private ArrayList m_tabulky = new ArrayList();
        /// <summary>
        /// Button of the page now shown, kept so that a rebuild in NastavitVlastnosti shows the
        /// same page again.
        /// </summary>
        private Button m_vybranaStranka;

        System.Drawing.Color m_barvaVybraneTlacitko = System.Drawing.Color.DeepSkyBlue;


        /// <summary>
        /// Display-only mode; it decides whether MinimalniPozadovanaVyska and
        /// MinimalniPozadovanaSirka constrain the control's size.
        /// </summary>
        private bool m_pouzeProInfo;
        /// <summary>
        /// Axis labels taken from the first page; SimulovatZadaniUzivVstupu matches "X|Y" input
        /// against these lists.
        /// </summary>
        private ArrayList m_polePopisuOsaX = new ArrayList();
        private ArrayList m_polePopisuOsaY = new ArrayList();

        private System.ComponentModel.IContainer components;
        private FlowLayoutPanel flpMenu;
        private Label lblNadpis3;
        private Label lblNadpis2;
        private Label lblNadpis1;
        private Panel pnlTabulky;
        private uiUzivVstupTabStrana uiUzivVstupTabStrana;
        /// <summary>
        /// Indexed [X, Y]; each cell is null or the messages of every page for that cell, joined by
        /// newlines.
        /// </summary>
        private object[,] m_maticeChyb;
        private Panel pnlNadpis;
        private Label lblNadpis;
        private string m_cisloNadpisu = "1";

        private Panel pnlNapoveda;
        private Button btnNapoveda;
        /// <summary>
        /// One font per X column, built in NastavitVlastnosti; ZiskatPozadovaneSirkySl indexes it
        /// by column, so it must be filled first.
        /// </summary>
        private ArrayList m_poleFontuSloupcu = new ArrayList();
        #endregion

        public uiUzivVstupTab()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Finds the node that owns the parameter and stores it in m_uzel through the ref argument.
        /// </summary>
        public uiUzivVstupTab(Parametr parametr, Strom strom): this()
        {
            m_parametr = parametr;
            m_strom = strom;

            // These locals exist only to satisfy the ref signature below, and their values are not
            // used afterwards.
            CadSoubor cadVChyby = null;
            CadSoubor cadNabidkaSoubor = null;
            string nabidkaCelkGr = null;
            string nabidkaPolozka = null;
            Priloha prilohaVChybach = null;
            Entita entitaVChybach = null;
            SchemataRegion schemataRegion = null;

            m_strom.VypocetParametru.NajitVlastnikaParametru(parametr, ref m_uzel, ref cadVChyby, ref cadNabidkaSoubor, ref nabidkaCelkGr, ref nabidkaPolozka, ref prilohaVChybach, ref entitaVChybach, ref schemataRegion);
        }

        /// <summary>
        /// Requires at least one page, because tabulky[0] is read without a check. m_bStart is set
        /// at the start and cleared only at the end of the visual branch.
        /// </summary>
        public void NastavitVlastnosti(string popis, bool bViditelnost, int skupina, string nahled, string cisloNadpisu, ArrayList tabulky,  string posledniNastavenaHodnota, bool pouzeProInfo, ArrayList poleFormatuSloupcu)
        {
            m_bStart = true;
            m_popis = popis;            
            m_cisloNadpisu = cisloNadpisu;
            m_bViditelnost = bViditelnost;

            m_skupina = skupina;
            m_nahled = nahled;      
            m_tabulky = tabulky;
            m_posledniNastavenaHodnota = posledniNastavenaHodnota;
            m_pouzeProInfo = pouzeProInfo;

            // jenom pro prvni stranku, jelikoz u vsetkych musi byt rovnake osy x a y
            UzivVstupTabStranaData tabulkaPrvni = (UzivVstupTabStranaData)tabulky[0];
            // nastaveni matice chyb
            m_maticeChyb = new object[tabulkaPrvni.OsaX.Count, tabulkaPrvni.OsaY.Count];
            // The loop named iRow walks the X axis because the matrix is [X, Y], the same order as
            // the page data matrices.
            for (int iRow = 0; iRow < tabulkaPrvni.OsaX.Count; iRow++)
            {
                for (int iColumn = 0; iColumn < tabulkaPrvni.OsaY.Count; iColumn++)
                {
                    m_maticeChyb[iRow, iColumn] = null;
                }
            }

            m_polePopisuOsaX.Clear();
            for (int iIndex = 0; iIndex < tabulkaPrvni.OsaX.Count; iIndex++)
            {
                // Concatenating with "" turns a null label into "" and any other object into its
                // string form.
                string popisOsaX = "" + tabulkaPrvni.OsaX[iIndex];
                m_strom.CadView.Slovnik.PrelozSlovo(popisOsaX, m_strom.CadView.SlovnikVybranyJazyk); 
                m_polePopisuOsaX.Add(popisOsaX);
            }
            m_polePopisuOsaY.Clear();
            for (int iIndex = 0; iIndex < tabulkaPrvni.OsaY.Count; iIndex++)
            {
                string popisOsaY = "" + tabulkaPrvni.OsaY[iIndex];
                m_strom.CadView.Slovnik.PrelozSlovo(popisOsaY, m_strom.CadView.SlovnikVybranyJazyk);
                m_polePopisuOsaY.Add(popisOsaY);
            }
            string popisTab = tabulkaPrvni.PopisTab??"";
            m_strom.CadView.Slovnik.PrelozSlovo(popisTab, m_strom.CadView.SlovnikVybranyJazyk); 
            

             // Messages are merged only when the first page uses error mode 1 (text messages).
             // Each page is read with the first page's axis sizes. Example: page 1 holds "A" at
             // [0,1] and page 2 holds "B" there, so the cell becomes "A\nB".
             if (tabulkaPrvni.RezimChyb == 1)
            {
                for (int iTabIndex = 0; iTabIndex < tabulky.Count; iTabIndex++)
                {
                    UzivVstupTabStranaData tabulka = (UzivVstupTabStranaData)tabulky[iTabIndex];
                    if(tabulka.DataHlaskyPriznaky != null)
                    {
                        for (int iRow = 0; iRow < tabulka.OsaX.Count; iRow++)
                        {
                            for (int iColumn = 0; iColumn < tabulka.OsaY.Count; iColumn++)
                            {
                                if ("" + tabulka.DataHlaskyPriznaky.Data[iRow, iColumn] != "")
                                {
                                    if (m_maticeChyb[iRow, iColumn] == null)
                                    {
                                        m_maticeChyb[iRow, iColumn] = "" + tabulka.DataHlaskyPriznaky.Data[iRow, iColumn];
                                    }
                                    else
                                    {
                                        m_maticeChyb[iRow, iColumn] = (string)m_maticeChyb[iRow, iColumn] + "\n" + tabulka.DataHlaskyPriznaky.Data[iRow, iColumn];
                                    }
                                }
                            }
                        }
                    }
                }
            }            

            // All widget work happens only while visualization is on; otherwise only the stored
            // value is rebuilt from the current indices (see the else branch).
            if (m_strom.CadView.UzVstupyVizualizace)
            {
                lblNadpis.Text = popis;
                // The hidden template labels lblNadpis1-3 supply the heading fonts. Any number
                // other than "2" or "3", including null, falls back to level 1.
                if (cisloNadpisu == "2")
                {
                    lblNadpis.Font = lblNadpis2.Font;
                }
                else if (cisloNadpisu == "3")
                {
                    lblNadpis.Font = lblNadpis3.Font;
                }
                else
                {
                    lblNadpis.Font = lblNadpis1.Font;
                }

                // The measured height plus 2 px is kept at no less than the panel minimum.
                // Example: text 18 px high gives 20, which is raised to the designer minimum of
                // 23.
                int iVyskaNadpis = TextRenderer.MeasureText(lblNadpis.Text, lblNadpis.Font).Height +2;
                if (iVyskaNadpis < pnlNadpis.MinimumSize.Height)
                {
                    iVyskaNadpis = pnlNadpis.MinimumSize.Height;
                }
                pnlNadpis.Height = iVyskaNadpis;

                pnlNapoveda.Visible = (m_strom.CadView.UzivatelskeVstupyZpusobNapovedy == UzivatelskeVstupyZpusobNapovedy.eInformacniTlacitkoPrimo);
                btnNapoveda.Visible = NahledProTlacitkoNapovedyExistuje();
                
                // pole fontu sloupcu. Pokud je prvek v poleFormatuSloupcu 'b' tak je text tucny
                m_poleFontuSloupcu = new ArrayList();
                for (int iSl = 0; iSl < tabulkaPrvni.OsaX.Count; iSl++)
                {
                    // Any format entry containing "b" makes the column bold. A non-null format
                    // list must have at least as many entries as the X axis.
                    if(poleFormatuSloupcu != null && ("" + poleFormatuSloupcu[iSl]).Contains("b"))
                    {
                        m_poleFontuSloupcu.Add(new System.Drawing.Font(this.uiUzivVstupTabStrana.Font, System.Drawing.FontStyle.Bold));
                    }
                    else
                    {
                        m_poleFontuSloupcu.Add(this.uiUzivVstupTabStrana.FontTab);
                    }
                }
                
                #region Tlacitka s nazvama karet
                Button btnVybrane = null;
                bool bPrepocitatSirky = false;
                // Existing buttons are reused by position. Column widths are recomputed when a
                // page's data differ (ZmenaDat), when a button held no page, or when buttons are
                // added or removed.
                for (int i = 0; i < tabulky.Count; i++)
                {
                    UzivVstupTabStranaData tabulka = (UzivVstupTabStranaData)tabulky[i];                                        
                    if (flpMenu.Controls.Count >= i + 1)
                    {                        
                        if (flpMenu.Controls[i].Tag is UzivVstupTabStranaData)
                        {
                            if (UzivVstupTabStranaData.ZmenaDat(tabulka.Data, ((UzivVstupTabStranaData)flpMenu.Controls[i].Tag).Data))
                            {
                                bPrepocitatSirky = true;
                            }
                        }
                        else
                        {
                            bPrepocitatSirky = true;
                        }
                        flpMenu.Controls[i].Text = tabulka.Popis;
                        flpMenu.Controls[i].Tag = tabulka;
                        // Remembers the old selected button if it survives reuse, so the same page
                        // is reselected below.
                        if (flpMenu.Controls[i] == m_vybranaStranka)
                        {
                            btnVybrane = m_vybranaStranka;
                        }
                    }
                    else
                    {
                        bPrepocitatSirky = true;
                        Button button = new Button();
                        button.AutoSize = true;
                        button.Text = tabulka.Popis;
                        button.FlatStyle = FlatStyle.Flat;                        
                        button.Click += new System.EventHandler(this.btn_Click);
                        button.Tag = tabulka;
                        flpMenu.Controls.Add(button);
                    }
                }
                // Buttons beyond the new page count are removed from the end.
                while (flpMenu.Controls.Count > tabulky.Count)
                {
                    flpMenu.Controls.RemoveAt(flpMenu.Controls.Count - 1);
                    bPrepocitatSirky = true;
                }                
                #endregion

                m_scrollX = 0;
                m_scrollY = 0;

                this.uiUzivVstupTabStrana.NastavitStyly(m_barvaPozadi);
                // Fills the page control with what all pages share: axis labels, the error matrix
                // and the column fonts. The data of one page arrive later through btn_Click.
                this.uiUzivVstupTabStrana.Naplnit(this, popisTab, tabulkaPrvni.RezimChyb, m_polePopisuOsaX, m_polePopisuOsaY, m_maticeChyb, pouzeProInfo, m_poleFontuSloupcu);
                

                #region Nastaveni sirky sloupcu
                // Every X column gets one common width, the widest need over all pages and
                // columns, and the last slot holds the label column width. Example: page 1 needs
                // [60, 80 | 100] and page 2 needs [90, 70 | 120], which gives [90, 90 | 120].
                if (bPrepocitatSirky)
                {
                    int iSirkaSlJednMax = int.MinValue;
                    int iSirkaSlWidthMax = int.MinValue;
                    foreach (UzivVstupTabStranaData uvsd in tabulky)
                    {
                        // Assumes each page's PoleX has as many entries as the first page's OsaX,
                        // since the result is indexed by OsaX.Count.
                        int[] iSirkyPotrebne = ZiskatPozadovaneSirkySl(uvsd, m_polePopisuOsaY);
                        for (int iColumn = 0; iColumn < tabulkaPrvni.OsaX.Count; iColumn++)
                        {
                            if (iSirkyPotrebne[iColumn] > iSirkaSlJednMax)
                            {
                                iSirkaSlJednMax = iSirkyPotrebne[iColumn];
                            }
                        }
                        if (iSirkyPotrebne[tabulkaPrvni.OsaX.Count] > iSirkaSlWidthMax)
                        {
                            iSirkaSlWidthMax = iSirkyPotrebne[tabulkaPrvni.OsaX.Count];
                        }
                    }

                    int[] iSirky = new int[tabulkaPrvni.OsaX.Count + 1];
                    iSirky[tabulkaPrvni.OsaX.Count] = iSirkaSlWidthMax;
                    for (int iColumn = 0; iColumn < tabulkaPrvni.OsaX.Count; iColumn++)
                    {
                        iSirky[iColumn] = iSirkaSlJednMax;
                    }
                    this.uiUzivVstupTabStrana.NastavitSirkySloupcu(iSirky);
                    ZmenaMinimalniVelikosti();
                }
                #endregion
                
                m_bStart = false;
                // If the stored cell cannot be parsed or is out of range, the selection falls back
                // to (0,0). NastavitBunku then moves it off any forbidden cell.
                if (bViditelnost && m_posledniNastavenaHodnota != null)
                {
                    if (!NastavitIndexyPodleRetezce(Convert.ToString(m_posledniNastavenaHodnota), tabulkaPrvni.OsaX, tabulkaPrvni.OsaY))
                    {
                        m_columnIndexSel = m_rowIndexSel = 0;
                    }
                    NastavitBunku(m_rowIndexSel, m_columnIndexSel);
                }               
                // A null EventArgs is fine, because btn_Click only uses the sender.
                if (btnVybrane != null)
                {
                    btn_Click(btnVybrane, null);
                }
                else if(flpMenu.Controls.Count > 0)
                {
                    btn_Click((Button)flpMenu.Controls[0], null); 
                }

                // The page strip is hidden only for a single page with an empty title.
                flpMenu.Visible = (tabulky.Count != 1 || ((UzivVstupTabStranaData)tabulky[0]).Popis != "");                   
            } 
            else
            {
                // Without visualization, the current indices are written back in "row;column"
                // form.
                m_posledniNastavenaHodnota = m_rowIndexSel + ";" + m_columnIndexSel;                
            }
        }
        /// <summary>
        /// Returns PoleX.Count+1 widths. Entry i is the larger of header i plus 16 and each cell in
        /// column i plus 6, with 20 more per cell in error mode 1. The last entry is the label
        /// column width. Example: a 50 px header gives 66; a 70 px cell gives 76, or 96 in mode 1;
        /// so the column needs 96.
        /// </summary>
        public int[] ZiskatPozadovaneSirkySl(UzivVstupTabStranaData uvsd, ArrayList poleYProZobrazeni)
        {
            int[] iSirkyPotrebne = new int[uvsd.Data.PoleX.Count + 1];

            for (int iColumn = 0; iColumn < uvsd.Data.PoleX.Count; iColumn++)
            {
                string popisSl = "" + uvsd.Data.PoleX[iColumn];
                m_strom.CadView.Slovnik.PrelozSlovo(popisSl, m_strom.CadView.SlovnikVybranyJazyk);
                int iSirkaTemp = TextRenderer.MeasureText(popisSl, (Font)m_poleFontuSloupcu[iColumn]).Width + 16;
                for (int iRow = 0; iRow < uvsd.Data.PoleY.Count; iRow++)
                {
                    // Page data are indexed [column, row], the same way as the error matrix.
                    int iSirkaBunky = TextRenderer.MeasureText("" + uvsd.Data.Data[iColumn, iRow], (Font)m_poleFontuSloupcu[iColumn]).Width + 6;
                    if (uvsd.RezimChyb == 1)
                    {
                        iSirkaBunky += 20;
                    }
                    if (iSirkaBunky > iSirkaTemp)
                    {
                        iSirkaTemp = iSirkaBunky;
                    }
                }
                iSirkyPotrebne[iColumn] = iSirkaTemp;
            }

            // The label column takes the widest of: each Y label plus 25, the table title, and
            // column 0's width when a column exists.
            int iSirkaSl1 = int.MinValue;
            for (int iRow = 0; iRow < poleYProZobrazeni.Count; iRow++)
            {
                string popisOsaX = "" + poleYProZobrazeni[iRow];
                m_strom.CadView.Slovnik.PrelozSlovo(popisOsaX, m_strom.CadView.SlovnikVybranyJazyk);
                int sirka = TextRenderer.MeasureText(popisOsaX, this.uiUzivVstupTabStrana.FontTab).Width + 25;
                if (sirka > iSirkaSl1)
                {
                    iSirkaSl1 = sirka;
                }
            }

            int sirkaNadpisTab = TextRenderer.MeasureText(uvsd.PopisTab??"", this.uiUzivVstupTabStrana.FontTab).Width;
            if (sirkaNadpisTab > iSirkaSl1)
            {
                iSirkaSl1 = sirkaNadpisTab;
            }
            if (iSirkyPotrebne.Length > 1 && iSirkyPotrebne[0] > iSirkaSl1)
            {
                iSirkaSl1 = iSirkyPotrebne[0];
            }
            iSirkyPotrebne[uvsd.Data.PoleX.Count] = iSirkaSl1;
            return iSirkyPotrebne;
        }
        /// <param name="souradnice">format souradnice '1;2' nebo 'popisOsaX|PopisOsaY'</param>
        private bool NastavitIndexyPodleRetezce(string souradnice, ArrayList osaX, ArrayList osaY)
        {            
            // Index form: the first number goes to the row and is checked against osaY, the second
            // goes to the column and is checked against osaX. Example: "2;5" selects row 2, column
            // 5, and fails when osaX has 5 or fewer entries. \d+ rejects negative numbers.
            Match match = new Regex(@"^(\d+);(\d+)$").Match(souradnice??"");            
            // The greedy groups split at the last "|", so "a|b|c" gives X "a|b" and Y "c". A
            // string matching neither form, including null (read as ""), leaves both indices
            // unchanged and returns true.
            Match match2 = new Regex(@"^(.*)\|(.*)$").Match(souradnice??"");
            
            if (match.Success)
            {
                // The indices are written before the range check, so a false return can leave them
                // out of range; callers reset them or report an error.
                m_rowIndexSel = Global.ToInt(match.Groups[1].Value);        // souradnice x              
                m_columnIndexSel = Global.ToInt(match.Groups[2].Value); // souradnice y                

                if (m_columnIndexSel >= osaX.Count || m_rowIndexSel >= osaY.Count)
                {
                    return false;
                }
            }
            else if(match2.Success)     // nazvy
            {
                string osaXParam = match2.Groups[1].Value;                
                string osaYParam = match2.Groups[2].Value;                
                
                // index do osy X
                bool bExistuje = false;
                for (int i = 0; i < osaX.Count; i++)
                {
                    // Axis labels are trimmed before comparison but the parameter is not, and the
                    // first equal label wins.
                    if (("" + osaX[i]).Trim() == osaXParam)
                    {
                        m_columnIndexSel = i;                        
                        bExistuje = true;
                        break;
                    }
                }
                // index do osy Y
                bool bExistujeY = false;
                for (int i = 0; i < osaY.Count; i++)
                {
                    if (("" + osaY[i]).Trim() == osaYParam)
                    {
                        m_rowIndexSel = i;
                        bExistujeY = true;
                        break;
                    }
                }                                                
                if (!bExistuje || !bExistujeY)
                {
                    return false;
                }                
            }            
            return true;            
        }
        void btn_Click(object sender, EventArgs e)
        {
            // The sender must be a page button whose Tag holds UzivVstupTabStranaData.
            Button btn= (Button)sender;

            foreach (Control btnTemp in flpMenu.Controls)
            {
                // Every button is reset to the default colour before the chosen one is
                // highlighted, so only one button looks selected.
                btnTemp.BackColor = SystemColors.ControlLightLight;
            }
            
            btn.BackColor = m_barvaVybraneTlacitko;                        
            m_vybranaStranka = btn;

            UzivVstupTabStranaData uzivVstupTabData = (UzivVstupTabStranaData)btn.Tag;            
            // The shared error matrix is passed in, so the markers match no matter which page is
            // shown.
            this.uiUzivVstupTabStrana.NaplnitData(this, uzivVstupTabData, m_maticeChyb);
        }
        public override void NastavitStyly(int sirkaSlJedn, int sirkaSlLabel, int vyskaRadky, System.Drawing.Color barvaPozadi, System.Drawing.Font font)
        {
            m_barvaPozadi = barvaPozadi;

            NastavitPozadi();

            float puvodniVelikostFontu = lblNadpis.Font.Size;
            // Only the font family comes from the new font; size and style are kept, so the
            // heading level chosen in NastavitVlastnosti survives a style change.
            lblNadpis.Font = new Font(font.FontFamily, puvodniVelikostFontu, lblNadpis.Font.Style);
            this.Font = font;

            // vyska nadpisu, pokud bylo potreba ji zvetsit kvuli velikosti symbolu
            int iVyskaNadpis = TextRenderer.MeasureText(lblNadpis.Text, lblNadpis.Font).Height + 2;
            if (iVyskaNadpis < pnlNadpis.MinimumSize.Height)
            {
                iVyskaNadpis = pnlNadpis.MinimumSize.Height;
            }
            pnlNadpis.Height = iVyskaNadpis;
            
            // styly pro tabulky
            foreach (Control tab in pnlTabulky.Controls)
            {
                // Assumes pnlTabulky holds only page controls, because each child is cast without
                // a check.
                uiUzivVstupTabStrana uiTab = (uiUzivVstupTabStrana)tab;
                uiTab.NastavitStyly(barvaPozadi);
            }                        
        }
        public void NastavitBunku(int iRow, int iColumn)
        {
            UzivVstupTabStranaData uzivVstupPrvniTabulka = (UzivVstupTabStranaData)m_tabulky[0];

            // The first page decides validity for all pages. A cell outside the axes, or a cell
            // whose forbidden flag is above 0, is replaced by the first allowed cell.
            if (uzivVstupPrvniTabulka.Data.PoleX.Count <= iColumn || uzivVstupPrvniTabulka.Data.PoleY.Count <= iRow ||
                (uzivVstupPrvniTabulka.DataZakazaneHodnoty != null && Global.ToInt(uzivVstupPrvniTabulka.DataZakazaneHodnoty.Data[iColumn, iRow]) > 0))
            {
                // nastavi se indexy na prvni vhodnou bunku, aby nedochazelo k chybe
                iRow = iColumn = 0;
                // The scan runs column by column and goes down the rows inside each column.
                // Example: with 2x2 flags [0,0]=1, [0,1]=1, [1,0]=0, it picks column 1, row 0. If
                // every cell is forbidden, the result is (0,0).
                for (int iC = 0; iC < uzivVstupPrvniTabulka.Data.PoleX.Count; iC++)
                {
                    bool bPovoleno = false;
                    for (int iR = 0; iR < uzivVstupPrvniTabulka.Data.PoleY.Count; iR++)
                    {
                        if (uzivVstupPrvniTabulka.DataZakazaneHodnoty == null || Global.ToInt(uzivVstupPrvniTabulka.DataZakazaneHodnoty.Data[iC, iR]) <= 0)
                        {
                            iRow = iR;
                            iColumn = iC;
                            bPovoleno = true;
                            break;                            
                        }
                    }
                    if (bPovoleno)
                    {
                        break;
                    }
                }
            }

            m_rowIndexSel = iRow;
            m_columnIndexSel = iColumn;
            if (m_strom.CadView.UzVstupyVizualizace)
            {
                foreach (Control zadost in pnlTabulky.Controls)
                {
                    uiUzivVstupTabStrana uiZadost = (uiUzivVstupTabStrana)zadost;
                    uiZadost.NastavitBunku(iRow, iColumn);
                }
            }
            // Stored in "row;column" order, the format that NastavitIndexyPodleRetezce reads back.
            m_posledniNastavenaHodnota = iRow + ";" + iColumn;
        }
        public override object ZiskatHodnotuParametru()
        {
            // The order here is column first, then row, which is the reverse of the stored string.
            return new object[] { m_columnIndexSel , m_rowIndexSel};
        }
        public override bool SimulovatZadaniUzivVstupu(string hodnota, string jedn, bool bZadanoUzivatelem, Chyby chyby)
        {
            // A hidden input only keeps the value and unit; nothing is parsed or checked.
            if (!m_bViditelnost)
            {
                m_posledniNastavenaHodnota = hodnota;
                m_posledniNastavenaJedn = jedn;
                return true;
            }            

            // After Chyba has cleared the page controls, the call succeeds without changing the
            // selection.
            if(pnlTabulky.Controls.Count == 0)
            {
                return true;
            }
            uiUzivVstupTabStrana uiZadost = (uiUzivVstupTabStrana)pnlTabulky.Controls[0];

            if (!NastavitIndexyPodleRetezce(hodnota, m_polePopisuOsaX, m_polePopisuOsaY))
            {
                string zprava;
                // Uses the dictionary template when it exists, formatted with the heading and the
                // input value; otherwise it uses the built-in Czech message.
                if (m_strom.CadView.Slovnik != null &&
                    m_strom.CadView.Slovnik.ExistujePreklad("cfg_chyba_nacitani_tab", m_strom.CadView.SlovnikVybranyJazyk))
                {
                    zprava = "cfg_chyba_nacitani_tab";
                    m_strom.CadView.Slovnik.PrelozSlovo(ref zprava, m_strom.CadView.SlovnikVybranyJazyk);
                    zprava = String.Format(zprava, this.lblNadpis.Text, hodnota);
                }
                else
                {
                    zprava = "Uživatelský vstup '" + this.lblNadpis.Text + "' - nepodařilo se dohledat pomocí souřadnic '" + hodnota + "' požadovanou hodnotu v tabulce.";
                }
                chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim2, zprava, MistoAplikace.eUzivatelskeVstupy, TypChyby.eChyba));
                return false;
            }

            // NastavitBunku can still move the cell if it is forbidden; ZmenaHodnotyParam then
            // reports the change.
            NastavitBunku(m_rowIndexSel, m_columnIndexSel);
            ZmenaHodnotyParam();
           
            return true;
        }
        public override string UlozitAktualniUzivVstup()
        {
            string pomOsaY = "";
            // Both indices are range-checked against the first page's raw OsaX and OsaY; the
            // labels are written as those objects' string forms.
            if (m_columnIndexSel >= 0 && m_columnIndexSel < ((UzivVstupTabStranaData)m_tabulky[0]).OsaX.Count)
            {
                if(m_rowIndexSel >= 0 && m_rowIndexSel < ((UzivVstupTabStranaData)m_tabulky[0]).OsaY.Count)
                {
                    pomOsaY = ((UzivVstupTabStranaData)m_tabulky[0]).OsaX[m_columnIndexSel] + "|" + ((UzivVstupTabStranaData)m_tabulky[0]).OsaY[m_rowIndexSel];
                }
            }            
            // Fields are tab-separated: tree name, parameter name, the cell as
            // "Xlabel|Ylabel", unit, and an empty last field. The cell is written by its labels, so a
            // reload finds it by name rather than by position. The field is left empty when either
            // index is out of range.
            return m_strom.NazevStromu(false) + "\t" + m_parametr.Nazev + "\t" + pomOsaY + "\t" + m_posledniNastavenaJedn
                + "\t" + "";            
        }
        private void txbHodnota_Enter(object sender, EventArgs e)
        {
            // zobrazeni nahledoveho obrazku
            this.ZobrazitNahled();
        }
        #region vlastnosti
        public override string Typ
        {
            get
            {
                // Fixed type identifier of this input kind.
                return "TABULKA";
            }
        }

        public int RowIndexSel
        {
            get
            {
                return m_rowIndexSel; 
            }
            // Sets the index only; it does not validate it, update the page controls or store the
            // value the way NastavitBunku does.
            set 
            { 
                m_rowIndexSel = value; 
            }
        }
        public int ColumnIndexSel
        {
            get 
            {
                return m_columnIndexSel; 
            }
            set 
            { 
                m_columnIndexSel = value; 
            }
        }
        /// <summary>
        /// Public wrapper around the inherited ZobrazitNahled.
        /// </summary>
        public void ZobrazitNahledProTabulku()
        {
            this.ZobrazitNahled();
        }        
        public override bool Chyba
        {
            get 
            { 
                return m_bChyba; 
            }
            // Setting true removes every page control and page button, so
            // SimulovatZadaniUzivVstupu returns early and the minimum height counts no page.
            // Setting false does not rebuild them.
            set 
            { 
                m_bChyba = value;
                if (m_bChyba)
                {
                    pnlTabulky.Controls.Clear();
                    flpMenu.Controls.Clear();
                }
                NastavitPozadi();
            }
        }
        public override bool Editovaci
        {
            get 
            {
                // Reports editable even in display-only mode.
                return true;
            }
        }
        public int ScrollX
        {
            get
            {
                return m_scrollX;
            }
            set
            {
                m_scrollX = value;
            }
        }
        public int ScrollY
        {
            get
            {
                return m_scrollY;
            }
            set
            {
                m_scrollY = value;
            }
        }
        #endregion       

        /// <summary>
        /// Also wired to clicks on the page button strip.
        /// </summary>
        private void lblNadpis_Click(object sender, EventArgs e)
        {
            lblNadpis.Select();
        }
        /// <summary>
        /// Heading height, plus the strip height when it is visible, plus the tallest page minimum.
        /// Example: 23 + 30 + 120 = 173. Only display-only mode also fixes this control's minimum
        /// height.
        /// </summary>
        public int MinimalniPozadovanaVyska()
        {
            int iVyska = 0;
            foreach (Control zadost in pnlTabulky.Controls)
            {
                uiUzivVstupTabStrana uiZadost = (uiUzivVstupTabStrana)zadost;
                int min = uiZadost.MinimalniPozadonaVyska();
                if (min > iVyska)
                {
                    iVyska = min;
                }
            }
            int iVyskaCelkem = pnlNadpis.Height;
            if (flpMenu.Visible)
            {
                iVyskaCelkem += flpMenu.Height;
            }
            iVyskaCelkem += iVyska;

            if (m_pouzeProInfo)
            {
                this.MinimumSize = new Size(this.MinimumSize.Width, iVyskaCelkem);
            }

            return iVyskaCelkem;
        }
        public int MinimalniPozadovanaSirka()
        {
            // Outside display-only mode, no width is required.
            if (!m_pouzeProInfo)
            {
                return 0;
            }
            int iSirka = 0;            
            foreach (Control zadost in pnlTabulky.Controls)
            {
                uiUzivVstupTabStrana uiZadost = (uiUzivVstupTabStrana)zadost;
                int min = uiZadost.MinimalniPozadonaSirka();
                if (min > iSirka)
                {
                    iSirka = min;
                }
            }
            return iSirka;
        }

        /// <summary>
        /// Returns the list itself, so changes made by a caller affect this control.
        /// </summary>
        public ArrayList Tabulky
        {
            get { return m_tabulky; }            
        }

        public string CisloNadpisu
        {
            get { return m_cisloNadpisu; }
        }
        
        public ArrayList PolePopisuOsaX
        {
            get { return m_polePopisuOsaX; }
        }
        
        public ArrayList PolePopisuOsaY
        {
            get { return m_polePopisuOsaY; }
        }
        
        public object[,] MaticeChyb
        {
            get { return m_maticeChyb; }
        }

        /// <summary>
        /// Returns three descriptions of the parameter layout, each one key longer than the one
        /// before: 10 keys, then "pouze pro info", then "formáty sloupců". Copying with the
        /// dictionary constructor keeps the earlier variants unchanged.
        /// </summary>
        public override List<Dictionary<string, string>> VratPopisVariant()
        {
            List<Dictionary<string, string>> retVal = new List<Dictionary<string, string>>();
            
            Dictionary<string, string> p1 = new Dictionary<string, string>();
            p1.Add("popis", "Zobrazený popisek v řádce kontrolky na stránce Uživatelské vstupy.");
            p1.Add("podmínka viditelnosti", "Udává platnost celého uživatelského vstupu.");
            p1.Add("skupina", "Číslo sekce v rozmezí 1 - 4, kam má být kontrolka umístěna v okně Uživatelské vstupy.");
            p1.Add("náhled", "Relativní cesta od umístění souboru vck na soubor pro zobrazení náhledu.");
            p1.Add("číslo nadpisu", "Číslo určující předdefinovaný typ nadpisu.");
            p1.Add("pole osa X", "Pole s popiskem pro osu X v tabulkách");
            p1.Add("pole osa Y", "Pole s popiskem pro osu Y v tabulkách");
            p1.Add("matice N/A hodnot", "Matice hodnot <0,1> určující zakázané hodnoty v tabulkách");
            p1.Add("režim chyb", "0 = bez zobrazování chyb a zvýrazňování, 1 = matice chyb v parametru pole definic tabulek obsahuje řetězce, 2 = matice chyb v parametru pole definic tabulek obsahuje čísla s příznaky podbarvení 0-9.");
            p1.Add("pole definic tabulek", "Pole n-tic obsahující postupně definice pro jednotlivé tabulky");
            retVal.Add(p1);

            Dictionary<string, string> p2 = new Dictionary<string, string>(p1);
            p2.Add("pouze pro info", "1 – pouze zobrazení hodnot bez možnosti výběru, 0 – včetně výběru");
            retVal.Add(p2);

            Dictionary<string, string> p3 = new Dictionary<string, string>(p2);
            p3.Add("formáty sloupců", "pole, kde i-tý prvek určuje formát písma i-tého sloupce. Tučný formát = \"b\", výchozí formát = \"\".");
            retVal.Add(p3);


            return retVal;
        }

        /// <summary>
        /// Same preview as the entry handler, shown from the header help button.
        /// </summary>
        private void btnNapoveda_Click(object sender, EventArgs e)
        {
            ZobrazitNahled();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The designer components are disposed only on an explicit dispose, not from a
            // finalizer.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }                
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uiUzivVstupTab));
            this.lblNadpis3 = new System.Windows.Forms.Label();
            this.lblNadpis2 = new System.Windows.Forms.Label();
            this.lblNadpis1 = new System.Windows.Forms.Label();
            this.flpMenu = new System.Windows.Forms.FlowLayoutPanel();
            this.pnlTabulky = new System.Windows.Forms.Panel();
            this.uiUzivVstupTabStrana = new evriVan.uiUzivVstupTabStrana();
            this.pnlNadpis = new System.Windows.Forms.Panel();
            this.pnlNapoveda = new System.Windows.Forms.Panel();
            this.btnNapoveda = new System.Windows.Forms.Button();
            this.lblNadpis = new System.Windows.Forms.Label();
            this.pnlTabulky.SuspendLayout();
            this.pnlNadpis.SuspendLayout();
            this.pnlNapoveda.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblNadpis3
            // 
            this.lblNadpis3.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblNadpis3.Location = new System.Drawing.Point(431, -4);
            this.lblNadpis3.Name = "lblNadpis3";
            this.lblNadpis3.Size = new System.Drawing.Size(48, 24);
            this.lblNadpis3.TabIndex = 6;
            this.lblNadpis3.Text = "nad";
            this.lblNadpis3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblNadpis3.Visible = false;
            // 
            // lblNadpis2
            // 
            this.lblNadpis2.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblNadpis2.Location = new System.Drawing.Point(412, -4);
            this.lblNadpis2.Name = "lblNadpis2";
            this.lblNadpis2.Size = new System.Drawing.Size(48, 24);
            this.lblNadpis2.TabIndex = 5;
            this.lblNadpis2.Text = "nad";
            this.lblNadpis2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblNadpis2.Visible = false;
            // 
            // lblNadpis1
            // 
            this.lblNadpis1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblNadpis1.Location = new System.Drawing.Point(393, -4);
            this.lblNadpis1.Name = "lblNadpis1";
            this.lblNadpis1.Size = new System.Drawing.Size(48, 24);
            this.lblNadpis1.TabIndex = 4;
            this.lblNadpis1.Text = "nad";
            this.lblNadpis1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblNadpis1.Visible = false;
            // 
            // flpMenu
            // 
            this.flpMenu.AutoScroll = true;
            this.flpMenu.AutoSize = true;
            this.flpMenu.Dock = System.Windows.Forms.DockStyle.Top;
            this.flpMenu.Location = new System.Drawing.Point(0, 23);
            this.flpMenu.MaximumSize = new System.Drawing.Size(0, 95);
            this.flpMenu.MinimumSize = new System.Drawing.Size(360, 0);
            this.flpMenu.Name = "flpMenu";
            this.flpMenu.Size = new System.Drawing.Size(547, 0);
            this.flpMenu.TabIndex = 4;
            this.flpMenu.Click += new System.EventHandler(this.lblNadpis_Click);
            // 
            // pnlTabulky
            // 
            this.pnlTabulky.Controls.Add(this.uiUzivVstupTabStrana);
            this.pnlTabulky.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTabulky.Location = new System.Drawing.Point(0, 23);
            this.pnlTabulky.Name = "pnlTabulky";
            this.pnlTabulky.Size = new System.Drawing.Size(547, 44);
            this.pnlTabulky.TabIndex = 3;
            // 
            // uiUzivVstupTabStrana
            // 
            this.uiUzivVstupTabStrana.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.uiUzivVstupTabStrana.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiUzivVstupTabStrana.Location = new System.Drawing.Point(0, 0);
            this.uiUzivVstupTabStrana.Name = "uiUzivVstupTabStrana";
            this.uiUzivVstupTabStrana.Size = new System.Drawing.Size(547, 44);
            this.uiUzivVstupTabStrana.TabIndex = 0;
            // 
            // pnlNadpis
            // 
            this.pnlNadpis.Controls.Add(this.pnlNapoveda);
            this.pnlNadpis.Controls.Add(this.lblNadpis);
            this.pnlNadpis.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlNadpis.Location = new System.Drawing.Point(0, 0);
            this.pnlNadpis.MinimumSize = new System.Drawing.Size(0, 23);
            this.pnlNadpis.Name = "pnlNadpis";
            this.pnlNadpis.Size = new System.Drawing.Size(547, 23);
            this.pnlNadpis.TabIndex = 1;
            // 
            // pnlNapoveda
            // 
            this.pnlNapoveda.Controls.Add(this.btnNapoveda);
            this.pnlNapoveda.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlNapoveda.Location = new System.Drawing.Point(521, 0);
            this.pnlNapoveda.Margin = new System.Windows.Forms.Padding(0);
            this.pnlNapoveda.Name = "pnlNapoveda";
            this.pnlNapoveda.Size = new System.Drawing.Size(26, 23);
            this.pnlNapoveda.TabIndex = 5;
            // 
            // btnNapoveda
            // 
            this.btnNapoveda.Image = ((System.Drawing.Image)(resources.GetObject("btnNapoveda.Image")));
            this.btnNapoveda.Location = new System.Drawing.Point(0, 0);
            this.btnNapoveda.Name = "btnNapoveda";
            this.btnNapoveda.Size = new System.Drawing.Size(24, 23);
            this.btnNapoveda.TabIndex = 0;
            this.btnNapoveda.UseVisualStyleBackColor = true;
            this.btnNapoveda.Click += new System.EventHandler(this.btnNapoveda_Click);
            // 
            // lblNadpis
            // 
            this.lblNadpis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblNadpis.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblNadpis.Location = new System.Drawing.Point(0, 0);
            this.lblNadpis.Name = "lblNadpis";
            this.lblNadpis.Size = new System.Drawing.Size(547, 23);
            this.lblNadpis.TabIndex = 2;
            this.lblNadpis.Text = "nadpis";
            this.lblNadpis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblNadpis.Click += new System.EventHandler(this.lblNadpis_Click);
            // 
            // uiUzivVstupTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblNadpis3);
            this.Controls.Add(this.lblNadpis2);
            this.Controls.Add(this.pnlTabulky);
            this.Controls.Add(this.lblNadpis1);
            this.Controls.Add(this.flpMenu);
            this.Controls.Add(this.pnlNadpis);
            this.Name = "uiUzivVstupTab";
            this.Size = new System.Drawing.Size(547, 67);
            this.pnlTabulky.ResumeLayout(false);
            this.pnlNadpis.ResumeLayout(false);
            this.pnlNapoveda.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
