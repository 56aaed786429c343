/*
 * Shows one page of a vector drawing held in a jsDxfObrazek as a Windows Forms control with zoom,
 * pan, printing and export. An InicializujObrazek overload must run first: it loads layers, builds
 * per-layer pens, brushes and the hidden-layer set, creates the data object and resets zoom.
 * PridejDxf then adds entities per page, and the caller sets m_bDataJsouNaplnena. Each paint calls
 * KresliObrazek, whose helper turns the pending m_TypZoomu command into a scale m_maxX and an
 * origin m_StartX/m_StartY before every entity of the page is drawn with its layer pen. Zoom
 * commands only set that state and invalidate, so the next paint applies them.
 */
namespace evriVan 
{
    using System;
    using System.IO;
    using System.Text;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Drawing.Printing;
    using System.Collections;
    using System.Collections.Generic;
    using System.Windows.Forms;

    public partial class uiDxfObrazek : System.Windows.Forms.UserControl
    {

        /// <summary>
        /// Number of pages. InicializujObrazek copies it into the page selector maximum, and
        /// pd_PrintPage keeps requesting more pages while the current print page is below it.
        /// </summary>
        private int m_pocetStran;                                               //pocet stran v dokumentu-vyresu
        /// <summary>
        /// Image file drawn under the drawing when printing with logos enabled. Image.FromFile is
        /// called on it for every such draw, so a missing file makes that print path throw.
        /// </summary>
        private string m_cestaPozadi = "";
        /// <summary>
        /// Template path passed on to entity parsing, to UlozDxfSoubor when saving and to
        /// DxfSablony for scaled export. It is also exposed read-only as CestaVzor.
        /// </summary>
        private string m_cestaVzor = "";
        /// <summary>
        /// Never set in this class. KresliObrazek, KresliObrazekPrimoDoDXF and, without an entity
        /// string, KresliObrazekPrimo return early while it is false, so a caller has to set it to
        /// true before anything is drawn.
        /// </summary>
        public bool m_bDataJsouNaplnena;

        /// <summary>
        /// 1-based page counter for printing. Tisk resets it to 1 and pd_PrintPage advances it per
        /// page. pd_PrintPage also resets it after the last page, so a second print run from the
        /// preview starts again at page 1.
        /// </summary>
        private int m_aktualniTiskovaStrana = 1;
        /// <summary>
        /// Maps layer name to jsHladina. NactiMapuHladin fills it, and NactiPera and
        /// NaplnMapuSkrytychHladin derive the pen, brush and hidden-layer tables from it, so those
        /// tables must be rebuilt after it changes.
        /// </summary>
        private Hashtable m_HladinyDxf = new Hashtable();                   //s jmeny hladin
        /// <summary>
        /// Fallback pen and brush, used when neither the entity's layer nor the file's default
        /// layer has an entry. The white brush is handed to every text draw call as its background
        /// brush.
        /// </summary>
        private Pen m_penDefaultni = new Pen(Color.Black, 1f);
        private Brush m_brushDefaultni = new SolidBrush(Color.Black);
        private Brush m_brushPozadi = new SolidBrush(Color.White);

        /// <summary>
        /// Command availability flags. The property setters show or hide the matching toolbar
        /// button and menu item together, and the separator before the export group is visible
        /// while any of the three is true.
        /// </summary>
        private bool m_bPrikazExport11 = true;
        private bool m_bPrikazExportIFC = false;
        private bool m_bPrikazSave = true;
        /// <summary>
        /// Font cache keyed by truncated size and style flags, filled by VratFont. Both
        /// InicializujObrazek overloads replace it with an empty table.
        /// </summary>
        private Hashtable m_mapaFontu = new Hashtable();                //uchovava font pro danou hladinu
        /// <summary>
        /// Pen and brush per layer name, plus the extra key "#ENT_SELECTED" used for selected
        /// entities. NactiPera builds both tables.
        /// </summary>
        private Hashtable m_MapaPer = new Hashtable();                      //uchovava pero pro danou hladinu
        private Hashtable m_MapaBrush = new Hashtable();                    //uchovava brush pro danou hladinu

        /// <summary>
        /// Layer names treated as hidden. Only the keys are looked up; the stored value is a
        /// placeholder. It is filled from invisible layers at initialisation and extended during
        /// drawing whenever a layer yields a null pen or brush.
        /// </summary>
        private Hashtable m_MapaSkrytychHladin = new Hashtable();           //uchovava skryte hladiny, aby nebylo nutne je nacitat znovu pro kazdou entitu
        private bool m_bTooltipSouradnice = false;
        /// <summary>
        /// Extra factor multiplied into the computed pixels-per-unit scale, so 2 draws the content
        /// twice as large inside the same paper fit. It is read only when the view is recomputed
        /// and by the direct drawing methods.
        /// </summary>
        private float m_meritkoVynucene = 1;
        /// <summary>
        /// Pairs of screen region and region entity collected while drawing. The list is cleared at
        /// the start of each draw, so it always describes the most recent draw only.
        /// </summary>
        private List<Tuple<Region, jsEntRegion>> m_regionyRozpoznavane = new List<Tuple<Region, jsEntRegion>>();
        /// <summary>
        /// When true, a red dot marks the on-screen position of the drawing origin at the end of
        /// each draw.
        /// </summary>
        public bool m_bKreslitBodPocatku = true;
        public jsDxfObrazek m_DxfData = null;
        public string m_DxfEntity = null;
        /// <summary>
        /// Screen position in pixels of drawing coordinate 0,0, with m_maxX as pixels per drawing
        /// unit. The conversion methods below treat a screen point as m_StartX + x*m_maxX and
        /// m_StartY - y*m_maxX, so drawing y grows upward.
        /// </summary>
        private double m_StartX;
        private double m_StartY;
        private double m_maxX;

        private PrintPreviewDialog printPreviewDialog1;
        private NumericUpDown nudStrany;
        private SaveFileDialog saveFileDialog1;
        private PrintDialog printDialogObr;
        private ImageList imageList1;
        private ContextMenuStrip cmsPlocha;
        private ToolStripMenuItem miZall;
        private ToolStripMenuItem miZ11;
        private ToolStripMenuItem miZ21;
        private ToolStripMenuItem miZpan;
        private ToolStripMenuItem miZplus;
        private ToolStripMenuItem miZminus;
        private ToolStripMenuItem miZpredesly;
        private ToolStripMenuItem miZdopredu;
        private ToolStripSeparator miSepCAD11;
        private ToolStripMenuItem miCAD11;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem miTisk;
        private ToolStripMenuItem miSave;
        private ToolStripMenuItem miDoNovehoOkna;
        private ToolStrip tsNastroje;
        private ToolStripButton tsbZAll;
        private ToolStripButton tsbZ21;
        private ToolStripButton tsbZPan;
        private ToolStripButton tsbZplus;
        private ToolStripButton tsbZPredesly;
        private ToolStripSeparator tsSepCAD11;
        private ToolStripButton tsbCAD11;
        private ToolStripSeparator tsSep;
        private ToolStripButton tsbTisk;
        private ToolStripButton tsbSave;
        private ToolStripButton tsbNoveOkno;
        private ToolStripButton tsbZDopredu;
        private ToolStripButton tsbZ11;
        private ToolStripButton tsbZminus;
        private ToolStripButton tsbZ12;
        private ToolStripButton tsbZ22;
        private ToolTip ttHlavni;
        private ToolStripButton tsbExportDoIFC;
        private ToolStripMenuItem tsmiExportDoIFC;
        /// <summary>
        /// Null when the cadView overload initialised the control. In that case the 1:1 export
        /// returns at once and the new window is opened from the data object instead of from the
        /// node.
        /// </summary>
        private Uzel m_uzel = null;                         //kvuli kresleni z opcniho_servisu, kdy neni vytvorena polozka strom
        /// <summary>
        /// While true, KresliObrazek draws nothing, and KresliObrazekPrimo draws only when it is
        /// given an entity string.
        /// </summary>
        private bool m_bSuspended = false;
        /// <summary>
        /// Offset of the content in drawing units. It is multiplied by the page's pixels per
        /// millimetre before being added to the origin, and y is subtracted because screen y grows
        /// downward.
        /// </summary>
        private int m_posunX = 0;
        private int m_posunY = 0;
        private evriVanView m_cadView = null;
        private const int POSUNUTI_REZERVA = 10;

        /// <summary>
        /// Pending view command, read by NastavHodnotyKoeficientuVykreslovani on the next paint.
        /// Most commands switch it to eNepocitat once applied, so later paints reuse the stored
        /// view. A finished drag switches it back to eMove so panning continues.
        /// </summary>
        private TypZoomu m_TypZoomu;
        /// <summary>
        /// Corner points of the zoom window in screen pixels, or the press and release points of a
        /// pan drag.
        /// </summary>
        private Point m_PrvniBod;
        private Point m_DruhyBod;
        /// <summary>
        /// Screen size used at the last full-page fit. It replaces a non-positive size passed to
        /// the view computation, and Zoomuj halves it to build zoom windows.
        /// </summary>
        private double m_screenSirka;
        private double m_screenVyska;
        /// <summary>
        /// Zoom level counter: 0 at full page, raised by each zoom-in and lowered by each zoom-out.
        /// Zoomuj compares it with the limits 5 and -4 to disable commands. The Old copy is what
        /// gets stored in history entries.
        /// </summary>
        private int m_PocitadloZvetseni;
        private int m_PocitadloZvetseniOld;
        private int m_MaxPocetZvetseni;
        private int m_MaxPocetZmenseni;
        /// <summary>
        /// Back and forward history. Each entry is a four-item ArrayList of zoom counter, m_maxX,
        /// m_StartX and m_StartY, and the last item is the most recent.
        /// </summary>
        private ArrayList m_polePredeslych = new ArrayList();
        private ArrayList m_poleDopredu = new ArrayList();

        #region Metody

        /// <summary>
        /// Double buffering makes each paint go through an off-screen buffer. The wheel handler is
        /// attached here because InitializeComponent does not subscribe MouseWheel.
        /// </summary>
        public uiDxfObrazek()
        {
            InitializeComponent();
            this.DoubleBuffered = true;
            this.MouseWheel += UiDxfObrazek_MouseWheel;
        }

        /// <summary>
        /// Also drives the visibility of the 1:1 export button and menu item. InicializujObrazek
        /// later overrides that visibility with its attachment check.
        /// </summary>
        public bool bPrikazExport11
        {
            get { return m_bPrikazExport11; }
            set
            {
                m_bPrikazExport11 = value;
                tsbCAD11.Visible = miCAD11.Visible = value;
                // The separator stays visible while any of the IFC export, 1:1 export or save
                // commands is enabled.
                tsSepCAD11.Visible = m_bPrikazExportIFC || m_bPrikazExport11 || m_bPrikazSave;
                miSepCAD11.Visible = m_bPrikazExportIFC || m_bPrikazExport11 || m_bPrikazSave;
            }
        }

        public bool bPrikazExportIFC
        {
            get { return m_bPrikazExportIFC; }
            set
            {
                m_bPrikazExportIFC = value;
                tsbExportDoIFC.Visible = tsmiExportDoIFC.Visible = value;
                tsSepCAD11.Visible = m_bPrikazExportIFC || m_bPrikazExport11 || m_bPrikazSave;
                miSepCAD11.Visible = m_bPrikazExportIFC || m_bPrikazExport11 || m_bPrikazSave;
            }
        }

        /// <summary>
        /// Only the save button and menu item change here. Separator visibility is recomputed by
        /// the other two setters and by InicializujObrazek.
        /// </summary>
        public bool bPrikazSave
        {
            get { return m_bPrikazSave; }
            set
            {
                m_bPrikazSave = value;
                tsbSave.Visible = miSave.Visible = value;
            }
        }

        public bool bTooltipSouradnice
        {
            get { return m_bTooltipSouradnice; }
            set { m_bTooltipSouradnice = value; }
        }

        /// <summary>
        /// Returns the live table rather than a copy, so changes made by the caller affect the next
        /// NactiPera and NaplnMapuSkrytychHladin.
        /// </summary>
        public Hashtable MapaHladin
        {
            get { return m_HladinyDxf; }
        }

        /// <summary>
        /// kresleni hladin
        /// </summary>
        /// <param name="poleHladin">pole jsHladin</param>
        public void NactiMapuHladin(ArrayList poleHladin)
        {
            // Rebuilds the layer table from a list of jsHladina; a repeated layer name keeps the
            // last entry. Every item must be a jsHladina or the cast throws. The pen and brush
            // tables are not updated here, so callers rebuild them afterwards, as
            // InicializujObrazek does.
            m_HladinyDxf.Clear();
            //projdu vsechny polozky
            for (int i = 0; i < poleHladin.Count; i++)
            {
                jsHladina nactenaHladina = (jsHladina)poleHladin[i];

                if (m_HladinyDxf.Contains(nactenaHladina.Jmeno))
                {
                    m_HladinyDxf[nactenaHladina.Jmeno] = nactenaHladina;
                }
                else
                {
                    m_HladinyDxf.Add(nactenaHladina.Jmeno, nactenaHladina);
                }
            }//for(int i=...)
        }//public void NactiMapuHladin(ArrayList poleHladin)

        private void AktualizovatObrazekIkonkyExportDXF(string firma)
        {
            // Swaps the save icons for a DXF icon only for one firm identifier, compared
            // case-insensitively through ToUpper. Any other value keeps the designer icons, and a
            // null identifier throws.
            if (firma.ToUpper() == "DALVATRO")
            {
                tsbSave.Image = evriVan.Properties.Resources.dxf;
                miSave.Image = evriVan.Properties.Resources.dxf;
            }
        }

        public void InicializujObrazek(Uzel uzel, int cisloStrany, FormatVykresu format, ArrayList poleHladin, int pocetStran, bool bCAD, string cestaPozadi, string cestaVzor, bool bResetPozice = true)
        {
            // Order matters. Translations and layers come first, then the font cache is emptied
            // and the data object is created only if none exists. Pens, brushes and the
            // hidden-layer set are then rebuilt from the new layers, and finally zoom is reset if
            // asked. Because an existing m_DxfData is kept, a repeated call ignores the format
            // argument and previously added entities stay.
            AktualizovatObrazekIkonkyExportDXF(evriVanView.IDFirmaUkladani);

            m_uzel = uzel;
            // m_uzel.Strom.CadView is dereferenced here, so uzel must not be null.
            PrekladKontrolek(m_uzel.Strom.CadView);
            //////////////////////////////////////////////////
            //Pomoci metody vratnapotrebnesoubory ziskaji seznam
            //souboru potrebnych pro tvorbu aktualniho dokumentu.
            //Pokud je seznam velikosti=no, pak je akce povolena
            /////////////////////////////////////////////////
            bool bPocet = false;
            // The 1:1 export is offered only for CAD documents whose node has at least one valid
            // attachment. Only the count of the returned list is used.
            if (bCAD)
            {
                List<TypPrilohy> polePotrebnychPrilohZeStromu = new List<TypPrilohy>();
                bPocet = uzel.Prilohy.VratPlatnePrilohy(polePotrebnychPrilohZeStromu).Count > 0;
            }
            m_cestaPozadi = cestaPozadi;
            m_cestaVzor = cestaVzor;

            // Both entries are visible only when the attachment check passed and the export flag
            // is on; otherwise they are hidden regardless of the flag.
            if (bPocet && m_bPrikazExport11 == true)
            {
                tsbCAD11.Visible = true;
                miCAD11.Visible = true;
            }
            else
            {
                tsbCAD11.Visible = false;
                miCAD11.Visible = false;
            }

            tsSepCAD11.Visible = m_bPrikazExportIFC || m_bPrikazExport11 || m_bPrikazSave;
            miSepCAD11.Visible = m_bPrikazExportIFC || m_bPrikazExport11 || m_bPrikazSave;
            m_pocetStran = pocetStran;
            // The page selector becomes visible for two or more pages. It is never hidden again
            // here, so it stays shown if a later call passes fewer pages.
            nudStrany.Maximum = pocetStran;
            if (m_pocetStran >= 2)
            {
                nudStrany.Visible = true;
            }

            //nacte hladiny
            if (poleHladin != null)
            {
                NactiMapuHladin(poleHladin);
            }

            m_mapaFontu = new Hashtable();

            #region Nacteni dxf dat

            if (m_DxfData == null)
            {
                m_DxfData = new jsDxfObrazek(cisloStrany, format);
            }

            #endregion Nacteni dxf dat

            m_MapaPer = new Hashtable();
            m_MapaBrush = new Hashtable();

            //nactu pera
            NactiPera();

            //naplnim mapu skrytych hladin pro efektivnejsi kresleni
            NaplnMapuSkrytychHladin();

            // Resetting sets eStart, so the next paint fits the whole page without adding to
            // history. Both history stacks start empty, with back and forward disabled.
            if (bResetPozice)
            {
                m_TypZoomu = TypZoomu.eStart;
                NaplnMaxPocetZvetseni(cisloStrany);
                m_PocitadloZvetseni = 0;
                m_polePredeslych = new ArrayList();
                m_poleDopredu = new ArrayList();

                tsbZ11.Enabled = true;
                tsbZ12.Enabled = true;
                tsbZ21.Enabled = true;
                tsbZ22.Enabled = true;
                tsbZminus.Enabled = true;
                tsbZplus.Enabled = true;
                tsbZDopredu.Enabled = false;
                tsbZPredesly.Enabled = false;

                miZminus.Enabled = true;
                miZplus.Enabled = true;
                miZdopredu.Enabled = false;
                miZpredesly.Enabled = false;
            }

            // The background colour is also passed to region drawing as its base colour.
            this.BackColor = Color.White;
        }

        /// <summary>
        /// inicializace obrazku bez uzlu stromu, s vynucenym posunem a meritkem obsahu
        /// </summary>
        public void InicializujObrazek(evriVanView cadView, int cisloStrany, FormatVykresu format, ArrayList poleHladin, int pocetStran, string cestaPozadi, string cestaVzor, int xOdsazeni, int yOdsazeni, float meritkoObsahu, bool bResetPozice = true)
        {
            // Follows the same steps as the node overload, plus a forced offset and content scale
            // that every later view computation uses. With no node the 1:1 export is hidden. If
            // the data object already exists, only this page's format is replaced and its entities
            // are kept.
            AktualizovatObrazekIkonkyExportDXF(evriVanView.IDFirmaUkladani);

            PrekladKontrolek(cadView);
            m_cadView = cadView;
            m_posunX = xOdsazeni;
            m_posunY = yOdsazeni;
            m_meritkoVynucene = meritkoObsahu;

            m_cestaPozadi = cestaPozadi;
            m_cestaVzor = cestaVzor;

            //bez uzlu neni export 1:1 k dispozici
            tsbCAD11.Visible = false;
            miCAD11.Visible = false;

            tsSepCAD11.Visible = m_bPrikazExportIFC || m_bPrikazExport11 || m_bPrikazSave;
            miSepCAD11.Visible = m_bPrikazExportIFC || m_bPrikazExport11 || m_bPrikazSave;
            m_pocetStran = pocetStran;
            nudStrany.Maximum = pocetStran;
            if (m_pocetStran >= 2)
            {
                nudStrany.Visible = true;
            }

            //nacte hladiny
            if (poleHladin != null)
            {
                NactiMapuHladin(poleHladin);
            }

            m_mapaFontu = new Hashtable();

            if (m_DxfData == null)
            {
                m_DxfData = new jsDxfObrazek(cisloStrany, format);
                m_DxfData.m_cestaVzor = cestaVzor;
            }
            else
            {
                // The indexer adds or replaces, so a repeated call can change the paper format of
                // a page that is already shown.
                m_DxfData.m_MapaFormatu[cisloStrany.ToString()] = format;
            }

            m_MapaPer = new Hashtable();
            m_MapaBrush = new Hashtable();

            //nactu pera
            NactiPera();

            //naplnim mapu skrytych hladin pro efektivnejsi kresleni
            NaplnMapuSkrytychHladin();

            if (bResetPozice)
            {
                m_TypZoomu = TypZoomu.eStart;
                NaplnMaxPocetZvetseni(cisloStrany);
                m_PocitadloZvetseni = 0;
                m_polePredeslych = new ArrayList();
                m_poleDopredu = new ArrayList();

                tsbZ11.Enabled = true;
                tsbZ12.Enabled = true;
                tsbZ21.Enabled = true;
                tsbZ22.Enabled = true;
                tsbZminus.Enabled = true;
                tsbZplus.Enabled = true;
                tsbZDopredu.Enabled = false;
                tsbZPredesly.Enabled = false;

                miZminus.Enabled = true;
                miZplus.Enabled = true;
                miZdopredu.Enabled = false;
                miZpredesly.Enabled = false;
            }

            this.BackColor = Color.White;
        }

        /// <summary>
        /// metoda inicializuje kontextové menu a nadpisy nástrojovách tipů, v závislosti na jazykové verzi 
        /// slovníku předaném z rodičovského formuláře (tj. formuláře, v kterém je definována tato 
        /// uživatelská komponenta (UserControl) uiDxfObrazek.cs).
        /// </summary>
        /// <param name="cadView">prohlížeč</param>
        private void PrekladKontrolek(evriVanView cadView)
        {
            // Runs only when a dictionary and a selected language exist; otherwise the designer
            // texts stay. Each assignment gives the toolbar tooltip and the menu item the same
            // translated text. cadView must not be null.
            if (cadView.Slovnik != null && !string.IsNullOrEmpty(cadView.SlovnikVybranyJazyk))
            {
                tsbTisk.ToolTipText = miTisk.Text = cadView.Slovnik.PrelozSlovo("DXFProhlizec_tisk", cadView.SlovnikVybranyJazyk);
                tsbSave.ToolTipText = miSave.Text = cadView.Slovnik.PrelozSlovo("DXFProhlizec_ulozit", cadView.SlovnikVybranyJazyk);
                tsbNoveOkno.ToolTipText = miDoNovehoOkna.Text = cadView.Slovnik.PrelozSlovo("DXFProhlizec_noveokno", cadView.SlovnikVybranyJazyk);

                tsbZ11.ToolTipText = miZ11.Text = cadView.Slovnik.PrelozSlovo("DXFProhlizec_zoomhorni", cadView.SlovnikVybranyJazyk);
                tsbZDopredu.ToolTipText = miZdopredu.Text = cadView.Slovnik.PrelozSlovo("DXFProhlizec_zoomvpred", cadView.SlovnikVybranyJazyk);
                tsbZPredesly.ToolTipText = miZpredesly.Text = cadView.Slovnik.PrelozSlovo("DXFProhlizec_zoomzpet", cadView.SlovnikVybranyJazyk);
                tsbZAll.ToolTipText = miZall.Text = cadView.Slovnik.PrelozSlovo("DXFProhlizec_zoomzaklad", cadView.SlovnikVybranyJazyk);
                tsbZminus.ToolTipText = miZminus.Text = cadView.Slovnik.PrelozSlovo("DXFProhlizec_zoomzmensit", cadView.SlovnikVybranyJazyk);
                tsbZplus.ToolTipText = miZplus.Text = cadView.Slovnik.PrelozSlovo("DXFProhlizec_zoomzvetsit", cadView.SlovnikVybranyJazyk);
                tsbZPan.ToolTipText = miZpan.Text = cadView.Slovnik.PrelozSlovo("DXFProhlizec_zoomposun", cadView.SlovnikVybranyJazyk);
                tsbZ21.ToolTipText = miZ21.Text = cadView.Slovnik.PrelozSlovo("DXFProhlizec_zoomspodni", cadView.SlovnikVybranyJazyk);

                //saveFileDialog
                saveFileDialog1.Title = cadView.Slovnik.PrelozSlovo("DXFProhlizec_savedlg", cadView.SlovnikVybranyJazyk);
                string strSavedlgfiltrdxf = cadView.Slovnik.PrelozSlovo("DXFProhlizec_savedlgfiltrdxf", cadView.SlovnikVybranyJazyk);
                string strSavedlgfiltrostatni = cadView.Slovnik.PrelozSlovo("DXFProhlizec_savedlgfiltrostatni", cadView.SlovnikVybranyJazyk);
                // The filter must keep its description|pattern pairs separated by '|', so
                // translated labels must not contain that character.
                saveFileDialog1.Filter = strSavedlgfiltrdxf + " (*.dxf)|*.dxf|" + strSavedlgfiltrostatni + "|*.*";


                tsbCAD11.ToolTipText = miCAD11.Text = cadView.Slovnik.PrelozSlovo("DXFProhlizec_vykres11", cadView.SlovnikVybranyJazyk);

                tsbExportDoIFC.ToolTipText = tsmiExportDoIFC.Text = cadView.Slovnik.PrelozSlovo("DXFProhlizec_exportIFC", cadView.SlovnikVybranyJazyk);
            }
        }

        /// <summary>
        /// metoda kresli obrazek z parametru bez ukladani do member variables
        /// </summary>
        /// <param name="screenSirka"></param>
        /// <param name="screenVyska"></param>
        /// <param name="StartX"></param>
        /// <param name="StartY"></param>
        /// <param name="poleDodatecnychEntit">dalsi entity, ktere se maji vykreslit pri vykreslovani,
        /// tyto entity se nezapocitaji do vysledneho bounding boxu pro vykresleny obrazek
        /// </param>
        public void KresliObrazekPrimo(bool bTisk, Graphics dc, double screenSirka, double screenVyska,
            int startX, int startY, ArrayList poleDodatecnychEntit = null, int cisloStrany = 1, string dxfEntity = "",
            Hashtable mapaHladinDXFEntitFiltr = null, double dxfEntityMeritko = 1d)
        {
            // Draws a page with a scale derived only from the arguments. The paper is fitted into
            // screenSirka by screenVyska, scaled by m_meritkoVynucene and shifted by the stored
            // offset; the stored view fields are not changed. It returns without drawing when
            // suspended or when no data is loaded, unless a non-empty entity string is given. It
            // also returns when the scale comes out 0.
            if ((m_bSuspended == true || m_bDataJsouNaplnena == false) &&
                   (dxfEntity ?? "").Trim() == "")
            {
                return;
            }

            double dxfSirka = 0.0;
            double dxfVyska = 0.0;
            double dxfSirka2 = 0.0;
            double dxfVyska2 = 0.0;
            // A page with no format entry is drawn as A0.
            FormatVykresu dxfFormat = FormatVykresu.A0;
            if (m_DxfData.m_MapaFormatu.Contains(cisloStrany.ToString()) == true)
            {
                dxfFormat = (FormatVykresu)m_DxfData.m_MapaFormatu[cisloStrany.ToString()];
            }
            VelikostPlatnaDleFormatu(dxfFormat, ref dxfSirka2, ref dxfVyska2);

            // Worked fit: A4 paper, 210 x 297, on a 600 x 600 area gives 600/297 = 2.02 by height
            // and 600/210 = 2.86 by width. Height is limiting, so screenSirka becomes 600*210/297
            // = 424.2 while screenVyska stays 600.
            double pomS = screenVyska / dxfVyska2;

            if ((screenSirka / dxfSirka2) < pomS)
            {
                screenVyska = (screenSirka * dxfVyska2) / dxfSirka2;
            }
            else
            {
                screenSirka = (screenVyska * dxfSirka2) / dxfVyska2;
            }

            // dxfSirka is the pixels per millimetre of paper, 2.02 in that example. The offset is
            // converted with it, without the forced scale.
            dxfSirka = screenSirka / dxfSirka2;
            dxfVyska = dxfVyska2 * dxfSirka;

            // These locals hide the fields of the same name, which stay untouched. Y starts at the
            // bottom edge of the fitted area because drawing y grows upward.
            double maxX = screenSirka / dxfSirka2 * m_meritkoVynucene;
            double m_StartX = startX + m_posunX * dxfSirka;
            double m_StartY = startY - m_posunY * dxfSirka + screenVyska;
            // A zero scale, for example from a zero screen width, leaves nothing to draw, so the
            // method stops.
            if (maxX == 0.0)
            {
                return;
            }
            Pen myPen = null;
            Brush myBrush = null;

            // The background is stretched to the fitted width and to an A4 portrait height of
            // width*297/210. It starts at the raw start point, not at the offset origin.
            if (bTisk && evriVanView.m_bVystupyBezLoga == false)
            {
                Image b = Image.FromFile(m_cestaPozadi);
                dc.DrawImage(b, startX, startY, (float)screenSirka, (float)((screenSirka * 297.0 / 210.0)));
            }

            // Cleared before drawing so that VykresleneRozpoznavaneRegiony holds only the regions
            // from this call.
            m_regionyRozpoznavane.Clear();

            //vykreslim predanou entitu
            ArrayList poleKresleneEntity = new ArrayList(m_DxfData.m_poleEntit);
            if (poleDodatecnychEntit != null)
            {
                poleKresleneEntity.AddRange(poleDodatecnychEntit);
            }

            if ((dxfEntity ?? "").Trim() != "")
            {
                // The string is parsed as page 1 with the current layer table, the template path
                // and the optional layer filter. The parsed entities go only into the local copy.
                ArrayList poleEntitZRetezce = m_DxfData.NacistDXFEntityZRetezce(
                    1, dxfEntity, m_HladinyDxf, false, CestaVzor, true, mapaHladinDXFEntitFiltr);
                poleKresleneEntity.AddRange(poleEntitZRetezce);

                //obnovim pera pokud predchozi kresleni vratilo chybu
                if (m_MapaPer == null || m_MapaPer.Count == 0)
                {
                    // A missing or empty pen table is rebuilt here, before the parsed entities are
                    // drawn.
                    m_MapaPer = new Hashtable();
                    NactiPera();
                }
            }


            // Entities flagged m_bEntitaBezPrepoctu get these two zero values in place of the page
            // origin, and dxfEntityMeritko as their scale instead of the fitted page scale.
            double delta = 0.0;
            double p_count = 0.0;
            for (int k = 0; k < poleKresleneEntity.Count; k++)
            {
                // Each entity is matched by its type. Only entities of the requested page are
                // drawn, and types not listed here are skipped.
                if (poleKresleneEntity[k] is jsEntLine)
                {
                    jsEntLine line = (jsEntLine)poleKresleneEntity[k];
                    if (cisloStrany == line.m_cisloStrany)
                    {
                        string strLayer = line.m_Layer;
                        // Selected entities switch to the "#ENT_SELECTED" pen, which NactiPera
                        // builds as magenta with width 3.
                        if (line.m_bSelected == true)
                        {
                            strLayer = "#ENT_SELECTED";
                        }
                        // The pen lookup falls back from the entity's layer to the file's default
                        // layer name, and then to m_penDefaultni.
                        if (m_MapaPer.Contains(strLayer) == true)
                        {
                            myPen = (Pen)m_MapaPer[strLayer];
                        }
                        else if (m_MapaPer.Contains(evriVanView.m_jmenoDefaultniHladinyZeSouboru) == true)
                        {
                            myPen = (Pen)m_MapaPer[evriVanView.m_jmenoDefaultniHladinyZeSouboru];
                        }
                        else
                        {
                            myPen = m_penDefaultni;
                        }

                        // A null pen marks the layer as hidden in the map passed to every Kresli
                        // call. The entity's own layer name is used here even for selected
                        // entities.
                        if (myPen == null && m_MapaSkrytychHladin.Contains(line.m_Layer) == false)
                        {
                            m_MapaSkrytychHladin.Add(line.m_Layer, "a");
                        }


                        if (line.m_bEntitaBezPrepoctu == true)
                        {
                            // Origin zero and the caller's scale instead of the page mapping.
                            line.Kresli(m_MapaSkrytychHladin, myPen, dc, delta, p_count, dxfEntityMeritko);
                        }
                        else
                        {
                            // All other lines get the local origin and the fitted page scale
                            // multiplied by the forced scale.
                            line.Kresli(m_MapaSkrytychHladin, myPen, dc, m_StartX, m_StartY, maxX);
                        }
                    }
                }
                else if (poleKresleneEntity[k] is jsEntCircle)
                {
                    // Circles use the same pen choice, page filter and hidden-layer rule as lines.
                    jsEntCircle circle = (jsEntCircle)poleKresleneEntity[k];
                    if (cisloStrany == circle.m_cisloStrany)
                    {
                        string strLayer = circle.m_Layer;
                        if (circle.m_bSelected == true)
                        {
                            strLayer = "#ENT_SELECTED";
                        }
                        if (m_MapaPer.Contains(strLayer) == true)
                        {
                            myPen = (Pen)m_MapaPer[strLayer];
                        }
                        else if (m_MapaPer.Contains(evriVanView.m_jmenoDefaultniHladinyZeSouboru) == true)
                        {
                            myPen = (Pen)m_MapaPer[evriVanView.m_jmenoDefaultniHladinyZeSouboru];
                        }
                        else
                        {
                            myPen = m_penDefaultni;
                        }

                        if (myPen == null && m_MapaSkrytychHladin.Contains(circle.m_Layer) == false)
                        {
                            m_MapaSkrytychHladin.Add(circle.m_Layer, "a");
                        }

                        if (circle.m_bEntitaBezPrepoctu == true)
                        {
                            circle.Kresli(m_MapaSkrytychHladin, myPen, dc, delta, p_count, dxfEntityMeritko);
                        }
                        else
                        {
                            circle.Kresli(m_MapaSkrytychHladin, myPen, dc, m_StartX, m_StartY, maxX);
                        }
                    }
                }
                else if (poleKresleneEntity[k] is jsEntArc)
                {
                    // Arcs use the same pen choice, page filter and hidden-layer rule as lines.
                    jsEntArc arc = (jsEntArc)poleKresleneEntity[k];
                    if (cisloStrany == arc.m_cisloStrany)
                    {
                        string strLayer = arc.m_Layer;
                        if (arc.m_bSelected == true)
                        {
                            strLayer = "#ENT_SELECTED";
                        }
                        if (m_MapaPer.Contains(strLayer) == true)
                        {
                            myPen = (Pen)m_MapaPer[strLayer];
                        }
                        else if (m_MapaPer.Contains(evriVanView.m_jmenoDefaultniHladinyZeSouboru) == true)
                        {
                            myPen = (Pen)m_MapaPer[evriVanView.m_jmenoDefaultniHladinyZeSouboru];
                        }
                        else
                        {
                            myPen = m_penDefaultni;
                        }

                        if (myPen == null && m_MapaSkrytychHladin.Contains(arc.m_Layer) == false)
                        {
                            m_MapaSkrytychHladin.Add(arc.m_Layer, "a");
                        }

                        if (arc.m_bEntitaBezPrepoctu == true)
                        {
                            arc.Kresli(m_MapaSkrytychHladin, myPen, dc, delta, p_count, dxfEntityMeritko);
                        }
                        else
                        {
                            arc.Kresli(m_MapaSkrytychHladin, myPen, dc, m_StartX, m_StartY, maxX);
                        }
                    }
                }
                else if (poleKresleneEntity[k] is jsEntText)
                {
                    jsEntText text = (jsEntText)poleKresleneEntity[k];
                    if (cisloStrany == text.m_cisloStrany)
                    {
                        string strLayer = text.m_Layer;
                        if (text.m_bSelected == true)
                        {
                            strLayer = "#ENT_SELECTED";
                        }
                        // Text has no pen. The pen width of its layer, truncated to an integer and
                        // raised to at least 1, only decides whether VratFont makes the font bold
                        // (a width above 1).
                        int sirkaCary = 1;
                        if (m_MapaPer.Contains(strLayer) == true)
                        {
                            sirkaCary = (int)((Pen)m_MapaPer[strLayer]).Width;
                        }
                        else if (m_MapaPer.Contains(evriVanView.m_jmenoDefaultniHladinyZeSouboru) == true)
                        {
                            sirkaCary = (int)((Pen)m_MapaPer[evriVanView.m_jmenoDefaultniHladinyZeSouboru]).Width;
                        }
                        else if (m_penDefaultni != null)
                        {
                            sirkaCary = (int)m_penDefaultni.Width;
                        }
                        if (sirkaCary < 1)
                            sirkaCary = 1;
                        // The brush lookup uses the same fallback order as the pens, ending at the
                        // black default brush.
                        if (m_MapaBrush.Contains(strLayer) == true)
                        {
                            myBrush = (Brush)m_MapaBrush[strLayer];
                        }
                        else if (m_MapaBrush.Contains(evriVanView.m_jmenoDefaultniHladinyZeSouboru) == true)
                        {
                            myBrush = (Brush)m_MapaBrush[evriVanView.m_jmenoDefaultniHladinyZeSouboru];
                        }
                        else
                        {
                            myBrush = m_brushDefaultni;
                        }

                        if (myBrush == null && m_MapaSkrytychHladin.Contains(text.m_Layer) == false)
                        {
                            m_MapaSkrytychHladin.Add(text.m_Layer, "a");
                        }

                        #region Font

                        // The font size is the text height times the scale in use. Text without
                        // recalculation is therefore sized by dxfEntityMeritko, and all other text
                        // by the fitted page scale.
                        if (text.m_bEntitaBezPrepoctu == true)
                        {
                            Font font = VratFont(text.m_height, dxfEntityMeritko, text.m_bPodtrhnout, text.m_bKurziva, sirkaCary);
                            text.Kresli(font, m_MapaSkrytychHladin, myBrush, dc, delta, p_count, dxfEntityMeritko, dxfEntityMeritko, m_brushPozadi);
                        }
                        else
                        {
                            Font font = VratFont(text.m_height, maxX, text.m_bPodtrhnout, text.m_bKurziva, sirkaCary);
                            text.Kresli(font, m_MapaSkrytychHladin, myBrush, dc, m_StartX, m_StartY, maxX, (float)maxX, m_brushPozadi);
                        }

                        #endregion
                    }
                }
                else if (poleKresleneEntity[k] is jsEntRegion)
                {
                    jsEntRegion region = (jsEntRegion)poleKresleneEntity[k];
                    if (cisloStrany == region.m_cisloStrany)
                    {
                        // The region entity hands back its screen Region through the out
                        // parameter. Only regions whose drawing settings mark them for recognition
                        // are kept, together with their entity.
                        System.Drawing.Region rozpoznavanyRegion = null;
                        region.Kresli(m_MapaSkrytychHladin, myPen, dc, m_StartX, m_StartY, maxX,
                            this.BackColor, out rozpoznavanyRegion);

                        if (region.m_regionEntityKresleni.bRozpoznavaniKresliciPlocha == true)
                        {
                            m_regionyRozpoznavane.Add(new Tuple<Region, jsEntRegion>(rozpoznavanyRegion, region));
                        }
                    }
                }
            }

            if (m_bKreslitBodPocatku)
            {
                // A 6-pixel red dot centred on the origin. The int casts truncate the fractional
                // origin.
                dc.FillEllipse(new SolidBrush(Color.Red), (int)m_StartX - 3, (int)m_StartY - 3, 6, 6);
            }
        }

        /// <summary>
        /// provede export do real-world dxf, tzn. metoda odstrani Grafiku.Translate,
        /// pridanu pri kresleni funkci KresliObrazekPrimo
        /// </summary>
        /// <param name="screenSirka"></param>
        /// <param name="screenVyska"></param>
        /// <param name="StartX"></param>
        /// <param name="StartY"></param>
        /// <param name="poleDodatecnychEntit">dalsi entity, ktere se maji vykreslit pri vykreslovani,
        /// tyto entity se nezapocitaji do vysledneho bounding boxu pro vykresleny obrazek</param>
        /// <returns>vraci ve variante, kdy se nepodari obrazek vykreslit (no data, chyba zis), true pokud se vykreslil</returns>
        public bool KresliObrazekPrimoDoDXF(string cesta, double screenSirka, double screenVyska,
            int startX, int startY, Hashtable mapaHladin, ArrayList poleDodatecnychEntit = null,
            int cisloStrany = 1, string dxfEntity = "", Hashtable mapaHladinDXFEntitFiltr = null)
        {
            // Writes the page to a DXF file through the template instead of drawing it. The same
            // paper fit and offset as in KresliObrazekPrimo produce an origin and scale, and
            // DxfSablony.UlozWorkVMeritku receives all entities with them and decides the result.
            // Returns false when no data is loaded or the scale is 0. The suspended flag is not
            // checked here.
            if (m_bDataJsouNaplnena == false)
            {
                return false;
            }

            double dxfSirka = 0.0;
            double dxfVyska = 0.0;
            double dxfSirka2 = 0.0;
            double dxfVyska2 = 0.0;
            FormatVykresu dxfFormat = FormatVykresu.A0;
            if (m_DxfData.m_MapaFormatu.Contains(cisloStrany.ToString()) == true)
            {
                dxfFormat = (FormatVykresu)m_DxfData.m_MapaFormatu[cisloStrany.ToString()];
            }
            // Fit example: A3, 420 x 297, on an 800 x 400 area gives 800/420 = 1.905 by width and
            // 400/297 = 1.347 by height. The width shrinks to 400*420/297 = 565.7 and the scale
            // becomes 1.347 pixels per millimetre.
            VelikostPlatnaDleFormatu(dxfFormat, ref dxfSirka2, ref dxfVyska2);

            double pomS = screenVyska / dxfVyska2;

            if ((screenSirka / dxfSirka2) < pomS)
            {
                screenVyska = (screenSirka * dxfVyska2) / dxfSirka2;
            }
            else
            {
                screenSirka = (screenVyska * dxfSirka2) / dxfVyska2;
            }

            dxfSirka = screenSirka / dxfSirka2;
            dxfVyska = dxfVyska2 * dxfSirka;

            double dxfEntityMeritko = screenSirka / dxfSirka2 * m_meritkoVynucene;
            double dxfEntityX = startX + m_posunX * dxfSirka;
            // The y origin is the bottom of the fitted area, as in the screen drawing.
            double dxfEntityY = startY - m_posunY * dxfSirka + screenVyska;
            //kresleni neprobehlo
            if (dxfEntityMeritko == 0.0)
            {
                return false;
            }

            //vykreslim predanou entitu
            ArrayList poleKresleneEntity = new ArrayList(m_DxfData.m_poleEntit);
            if (poleDodatecnychEntit != null)
            {
                poleKresleneEntity.AddRange(poleDodatecnychEntit);
            }

            if ((dxfEntity ?? "").Trim() != "")
            {
                // Unlike the screen path, the fourth argument passed to the parser is true here.
                ArrayList poleEntitZRetezce = m_DxfData.NacistDXFEntityZRetezce(
                    1, dxfEntity, m_HladinyDxf, true, CestaVzor, true, mapaHladinDXFEntitFiltr);
                poleKresleneEntity.AddRange(poleEntitZRetezce);
            }

            // The writer receives the template path and the caller's layer table, not
            // m_HladinyDxf.
            DxfSablony sablona = new DxfSablony(m_cestaVzor, mapaHladin);
            return sablona.UlozWorkVMeritku(cesta, poleKresleneEntity, dxfEntityX, dxfEntityY, dxfEntityMeritko);
        }

        /// <summary>
        /// metoda kresli obrazek z member variables
        /// </summary>
        /// <param name="bTisk">parametr určuje, jestli se kreslí pro tisk (s pozadím)</param>
        /// <param name="dc"></param>
        public void KresliObrazek(bool bTisk, int cisloStrany, Graphics dc, double screenSirka, double screenVyska, int vyskaToolbaru, int startX, int startY, ArrayList poleDodatecnychEntit = null)
        {
            // Draws a page using the stored view. The helper first applies any pending zoom
            // command to m_maxX, m_StartX and m_StartY; then every entity of the page is drawn
            // with the same pen, brush and hidden-layer rules as KresliObrazekPrimo. Paint,
            // printing and VratProRTF all call it, so a pending command is consumed by whichever
            // of them runs first.
            if (m_bSuspended == true)
            {
                return;
            }
            if (m_bDataJsouNaplnena == false)
            {
                return;
            }

            // Must run before m_maxX is tested, because at eStart or eAll the scale is first
            // computed here.
            NastavHodnotyKoeficientuVykreslovani(cisloStrany, vyskaToolbaru, screenSirka, screenVyska, startX, startY);

            if (m_maxX == 0.0)
            {
                return;
            }
            Pen myPen = null;
            Brush myBrush = null;

            // The background is drawn first so the entities paint over it. It uses the same A4
            // portrait proportion as KresliObrazekPrimo.
            if (bTisk == true && evriVanView.m_bVystupyBezLoga == false)
            {
                Image b = Image.FromFile(m_cestaPozadi);
                dc.DrawImage(b, startX, startY, (float)screenSirka, (float)((screenSirka * 297.0 / 210.0)));
            }

            m_regionyRozpoznavane.Clear();

            //vykreslim predanou entitu
            ArrayList poleKresleneEntity = new ArrayList(m_DxfData.m_poleEntit);
            if (poleDodatecnychEntit != null)
            {
                poleKresleneEntity.AddRange(poleDodatecnychEntit);
            }


            for (int k = 0; k < poleKresleneEntity.Count; k++)
            {
                if (poleKresleneEntity[k] is jsEntLine)
                {
                    jsEntLine line = (jsEntLine)poleKresleneEntity[k];
                    if (cisloStrany == line.m_cisloStrany)
                    {
                        string strLayer = line.m_Layer;
                        if (line.m_bSelected == true)
                        {
                            strLayer = "#ENT_SELECTED";
                        }
                        if (m_MapaPer.Contains(strLayer) == true)
                        {
                            myPen = (Pen)m_MapaPer[strLayer];
                        }
                        else if (m_MapaPer.Contains(evriVanView.m_jmenoDefaultniHladinyZeSouboru) == true)
                        {
                            myPen = (Pen)m_MapaPer[evriVanView.m_jmenoDefaultniHladinyZeSouboru];
                        }
                        else
                        {
                            myPen = m_penDefaultni;
                        }

                        if (myPen == null && m_MapaSkrytychHladin.Contains(line.m_Layer) == false)
                        {
                            m_MapaSkrytychHladin.Add(line.m_Layer, "a");
                        }


                        // Entities without recalculation are passed x origin 0, the stored y
                        // origin and scale 1 instead of the view values.
                        if (line.m_bEntitaBezPrepoctu == true)
                        {
                            line.Kresli(m_MapaSkrytychHladin, myPen, dc, 0, m_StartY, 1);
                        }
                        else
                        {
                            line.Kresli(m_MapaSkrytychHladin, myPen, dc, m_StartX, m_StartY, m_maxX);
                        }
                    }
                }
                else if (poleKresleneEntity[k] is jsEntCircle)
                {
                    jsEntCircle circle = (jsEntCircle)poleKresleneEntity[k];
                    if (cisloStrany == circle.m_cisloStrany)
                    {
                        string strLayer = circle.m_Layer;
                        if (circle.m_bSelected == true)
                        {
                            strLayer = "#ENT_SELECTED";
                        }
                        if (m_MapaPer.Contains(strLayer) == true)
                        {
                            myPen = (Pen)m_MapaPer[strLayer];
                        }
                        else if (m_MapaPer.Contains(evriVanView.m_jmenoDefaultniHladinyZeSouboru) == true)
                        {
                            myPen = (Pen)m_MapaPer[evriVanView.m_jmenoDefaultniHladinyZeSouboru];
                        }
                        else
                        {
                            myPen = m_penDefaultni;
                        }

                        if (myPen == null && m_MapaSkrytychHladin.Contains(circle.m_Layer) == false)
                        {
                            m_MapaSkrytychHladin.Add(circle.m_Layer, "a");
                        }


                        if (circle.m_bEntitaBezPrepoctu == true)
                        {
                            circle.Kresli(m_MapaSkrytychHladin, myPen, dc, 0, m_StartY, 1);
                        }
                        else
                        {
                            circle.Kresli(m_MapaSkrytychHladin, myPen, dc, m_StartX, m_StartY, m_maxX);
                        }
                    }
                }
                else if (poleKresleneEntity[k] is jsEntArc)
                {
                    jsEntArc arc = (jsEntArc)poleKresleneEntity[k];
                    if (cisloStrany == arc.m_cisloStrany)
                    {
                        string strLayer = arc.m_Layer;
                        if (arc.m_bSelected == true)
                        {
                            strLayer = "#ENT_SELECTED";
                        }
                        if (m_MapaPer.Contains(strLayer) == true)
                        {
                            myPen = (Pen)m_MapaPer[strLayer];
                        }
                        else if (m_MapaPer.Contains(evriVanView.m_jmenoDefaultniHladinyZeSouboru) == true)
                        {
                            myPen = (Pen)m_MapaPer[evriVanView.m_jmenoDefaultniHladinyZeSouboru];
                        }
                        else
                        {
                            myPen = m_penDefaultni;
                        }

                        if (myPen == null && m_MapaSkrytychHladin.Contains(arc.m_Layer) == false)
                        {
                            m_MapaSkrytychHladin.Add(arc.m_Layer, "a");
                        }

                        if (arc.m_bEntitaBezPrepoctu == true)
                        {
                            arc.Kresli(m_MapaSkrytychHladin, myPen, dc, 0, m_StartY, 1);
                        }
                        else
                        {
                            arc.Kresli(m_MapaSkrytychHladin, myPen, dc, m_StartX, m_StartY, m_maxX);
                        }
                    }
                }
                else if (poleKresleneEntity[k] is jsEntText)
                {
                    jsEntText text = (jsEntText)poleKresleneEntity[k];
                    if (cisloStrany == text.m_cisloStrany)
                    {
                        string strLayer = text.m_Layer;
                        if (text.m_bSelected == true)
                        {
                            strLayer = "#ENT_SELECTED";
                        }
                        int sirkaCary = 1;
                        if (m_MapaPer.Contains(strLayer) == true)
                        {
                            sirkaCary = (int)((Pen)m_MapaPer[strLayer]).Width;
                        }
                        else if (m_MapaPer.Contains(evriVanView.m_jmenoDefaultniHladinyZeSouboru) == true)
                        {
                            sirkaCary = (int)((Pen)m_MapaPer[evriVanView.m_jmenoDefaultniHladinyZeSouboru]).Width;
                        }
                        else if (m_penDefaultni != null)
                        {
                            sirkaCary = (int)m_penDefaultni.Width;
                        }
                        if (sirkaCary < 1)
                            sirkaCary = 1;
                        if (m_MapaBrush.Contains(strLayer) == true)
                        {
                            myBrush = (Brush)m_MapaBrush[strLayer];
                        }
                        else if (m_MapaBrush.Contains(evriVanView.m_jmenoDefaultniHladinyZeSouboru) == true)
                        {
                            myBrush = (Brush)m_MapaBrush[evriVanView.m_jmenoDefaultniHladinyZeSouboru];
                        }
                        else
                        {
                            myBrush = m_brushDefaultni;
                        }

                        if (myBrush == null && m_MapaSkrytychHladin.Contains(text.m_Layer) == false)
                        {
                            m_MapaSkrytychHladin.Add(text.m_Layer, "a");
                        }

                        #region Font

                        // The font is always sized by the view scale here, also for text without
                        // recalculation, which is then drawn with scale 1.
                        Font font = VratFont(text.m_height, m_maxX, text.m_bPodtrhnout, text.m_bKurziva, sirkaCary);
                        if (text.m_bEntitaBezPrepoctu == true)
                        {
                            text.Kresli(font, m_MapaSkrytychHladin, myBrush, dc, 0, m_StartY, 1, 1, m_brushPozadi);
                        }
                        else
                        {
                            text.Kresli(font, m_MapaSkrytychHladin, myBrush, dc, m_StartX, m_StartY, m_maxX, (float)m_maxX, m_brushPozadi);
                        }

                        #endregion
                    }
                }
                else if (poleKresleneEntity[k] is jsEntRegion)
                {
                    jsEntRegion region = (jsEntRegion)poleKresleneEntity[k];
                    if (cisloStrany == region.m_cisloStrany)
                    {
                        System.Drawing.Region rozpoznavanyRegion = null;
                        region.Kresli(m_MapaSkrytychHladin, myPen, dc, m_StartX, m_StartY, m_maxX,
                            this.BackColor, out rozpoznavanyRegion);

                        if (region.m_regionEntityKresleni.bRozpoznavaniKresliciPlocha == true)
                        {
                            m_regionyRozpoznavane.Add(new Tuple<Region, jsEntRegion>(rozpoznavanyRegion, region));
                        }
                    }
                }
            }

            if (m_bKreslitBodPocatku)
            {
                dc.FillEllipse(new SolidBrush(Color.Red), (int)m_StartX - 3, (int)m_StartY - 3, 6, 6);
            }
        }

        private void Obrazek_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Uses the clip rectangle as the drawing area, less 6- and 10-pixel margins, and
            // substitutes 300 for any side below 50. Example: a full repaint of the 456 x 208
            // control gives 450 x 198. The y origin is placed below the 25-pixel toolbar plus 10
            // pixels through the toolbar-height argument.
            int q = e.ClipRectangle.Width - 6;
            int w = e.ClipRectangle.Height - 10;
            if (q < 50)
            {
                q = 300;
            }
            if (w < 50)
            {
                w = 300;
            }
            KresliObrazek(false, (int)nudStrany.Value, e.Graphics, q, w, tsNastroje.Height + 10, 4, -4);

        }
        #region Rich Text Box

        public string VratProRTF()
        {
            // Renders the current page into a 609 x 861 bitmap, a height-to-width ratio of about
            // 1.414 like A4 portrait, and returns it as an RTF picture group. Setting eTisk makes
            // KresliObrazek refit the page to the bitmap with the print background and push the
            // previous view onto the back stack. The stored screen size and view are left at the
            // bitmap values.
            Bitmap bm = new Bitmap(609, 861);
            Graphics dc = Graphics.FromImage(bm);
            m_TypZoomu = TypZoomu.eTisk;
            // Drawing 4 pixels smaller than the bitmap from a 2-pixel start leaves a 2-pixel
            // border on each side. No toolbar height is added.
            KresliObrazek(true, (int)nudStrany.Value, dc, bm.Width - 4, bm.Height - 4, 0, 2, 2);
            string strBitMap = "";
            if (bm != null)
            {
                strBitMap = GetRtfImageString(bm, 0, 0);
            }
            return strBitMap;
        }

        /// <summary>
        /// Encodes the bitmap as PNG and wraps its bytes in an RTF shape-picture group. Each byte
        /// is written as two lowercase hex digits, with a line break after every 64 bytes (128
        /// characters); for example, bytes 0x0A 0xFF become "0aff". Scale keywords are written only
        /// for positive percentages, and VratProRTF passes 0, so none appear.
        /// </summary>
        private string GetRtfImageString(Bitmap bmp, int nScaleX, int nScaleY)
        {
            Bitmap img = bmp;

            //
            // Retrieve the raw bmp data
            //

            System.IO.MemoryStream msImg = new System.IO.MemoryStream();

            // We explicitly use png because some metafiles don't play too
            // well with Word.
            img.Save(msImg, System.Drawing.Imaging.ImageFormat.Png);
            // Rewinding is required because ReadByte below reads from the current position, which
            // sits at the end after Save.
            msImg.Flush();
            msImg.Seek(0, System.IO.SeekOrigin.Begin);


            //
            //  Write this out as a png picture in hexadecimal form.
            //
            System.IO.MemoryStream m_stream = new System.IO.MemoryStream();
            System.IO.StreamWriter sw_rtf = new System.IO.StreamWriter(m_stream, System.Text.Encoding.ASCII);
            // The three opening braces here are balanced by the "}}}" written after the data. The
            // group must stay balanced, or an RTF reader misreads everything after it.
            sw_rtf.Write("{{\\*\\shppict{\\pict");

            if (nScaleX > 0)
            {
                sw_rtf.Write(string.Format("\\picscalex{0:d}", nScaleX));
            }

            if (nScaleY > 0)
            {
                sw_rtf.Write(string.Format("\\picscaley{0:d}", nScaleY));
            }

            // The space after \pngblip ends the control word, so the hex data that follows is not
            // read as part of it.
            sw_rtf.Write("\\pngblip ");
            int count = 0;
            int nbyte;
            while ((nbyte = msImg.ReadByte()) >= 0)
            {
                sw_rtf.Write(nbyte.ToString("x2"));
                if (++count == 64)
                {
                    sw_rtf.WriteLine();
                    count = 0;
                }
            }
            sw_rtf.Write("}}}");
            // Flush pushes the buffered text into m_stream before that stream is rewound and read
            // back.
            sw_rtf.Flush();
            sw_rtf = null;

            m_stream.Seek(0, System.IO.SeekOrigin.Begin);

            //
            // Read the stream back into a string
            //
            System.IO.StreamReader sr = new System.IO.StreamReader(m_stream);
            string data = sr.ReadToEnd();
            msImg.Close();
            sr.Close();

            return data;
        }

        #endregion
        #region DocoVektoru.DataSet1TableAdapters
        /// <summary>
        /// Adds entity text for one page, first clearing all pages when bPridat is false. A format
        /// code from "1" to "10" picks the paper, and any other text falls back to A0. The format
        /// is recorded only for a page number not yet in the map, so the first call for a page
        /// decides it. Example: page 2 with "4" becomes A4 portrait, 210 x 297.
        /// </summary>
        public void PridejDxf(int cisloStrany, string entity, string strFormat, bool bPridat, bool bPrekrytPozadi)
        {
            if (bPridat == false)
            {
                m_DxfData.Clear();
            }
            if (m_DxfData.m_MapaFormatu.Contains(cisloStrany.ToString()) == false)
            {
                if (strFormat == "10")
                {
                    m_DxfData.m_MapaFormatu.Add(cisloStrany.ToString(), FormatVykresu.A4L);
                }
                else if (strFormat == "9")
                {
                    m_DxfData.m_MapaFormatu.Add(cisloStrany.ToString(), FormatVykresu.DALVATRO_F2);
                }
                else if (strFormat == "8")
                {
                    m_DxfData.m_MapaFormatu.Add(cisloStrany.ToString(), FormatVykresu.DALVATRO_F1);
                }
                else if (strFormat == "7")
                {
                    m_DxfData.m_MapaFormatu.Add(cisloStrany.ToString(), FormatVykresu.A4x5);
                }
                else if (strFormat == "6")
                {
                    m_DxfData.m_MapaFormatu.Add(cisloStrany.ToString(), FormatVykresu.A4x4);
                }
                else if (strFormat == "5")
                {
                    m_DxfData.m_MapaFormatu.Add(cisloStrany.ToString(), FormatVykresu.A4x3);
                }
                else if (strFormat == "4")
                {
                    m_DxfData.m_MapaFormatu.Add(cisloStrany.ToString(), FormatVykresu.A4);
                }
                else if (strFormat == "3")
                {
                    m_DxfData.m_MapaFormatu.Add(cisloStrany.ToString(), FormatVykresu.A3);
                }
                else if (strFormat == "2")
                {
                    m_DxfData.m_MapaFormatu.Add(cisloStrany.ToString(), FormatVykresu.A2);
                }
                else if (strFormat == "1")
                {
                    m_DxfData.m_MapaFormatu.Add(cisloStrany.ToString(), FormatVykresu.A1);
                }
                else
                {
                    m_DxfData.m_MapaFormatu.Add(cisloStrany.ToString(), FormatVykresu.A0);
                }
            }


            // The parser receives the current layer table and template path, so layers must be
            // loaded before entities are added.
            m_DxfData.PridejDxf(cisloStrany, entity, m_HladinyDxf, bPrekrytPozadi, m_cestaVzor);
        }

        /// <summary>
        /// Same as the string overload, but the format is given directly. An existing entry for the
        /// page still wins.
        /// </summary>
        public void PridejDxf(int cisloStrany, string entity, FormatVykresu format, bool bPridat, bool bPrekrytPozadi)
        {
            if (bPridat == false)
            {
                m_DxfData.Clear();
            }

            if (!m_DxfData.m_MapaFormatu.Contains(cisloStrany.ToString()))
            {
                m_DxfData.m_MapaFormatu.Add(cisloStrany.ToString(), format);
            }

            m_DxfData.PridejDxf(cisloStrany, entity, m_HladinyDxf, bPrekrytPozadi, m_cestaVzor);
        }

        /// <summary>
        /// nacteni per a stetcu pro jednotlive hladiny
        /// </summary>
        private void NactiPera()
        {
            // Builds a pen for every layer, using the layer colour, its thickness as width and its
            // dash style, plus a solid brush of the same colour. Then it adds the magenta
            // selection pen and brush. Only the pen table is cleared here. Brushes are added with
            // Hashtable.Add, which throws on an existing key, so the brush table must be empty on
            // entry; InicializujObrazek ensures this by replacing it.
            m_MapaPer.Clear();

            foreach (DictionaryEntry de in m_HladinyDxf)
            {
                jsHladina h = (jsHladina)de.Value;
                Pen pen = new Pen(h.Barva, (float)h.Tloustka);
                pen.DashStyle = h.Styl;
                m_MapaPer.Add((string)de.Key, pen);

                Brush br = new SolidBrush(h.Barva);
                m_MapaBrush.Add((string)de.Key, br);
            }

            // If a layer is itself named "#ENT_SELECTED", it keeps its own pen and brush, and
            // selected entities are drawn with them.
            if (!m_MapaPer.ContainsKey("#ENT_SELECTED"))
            {
                Brush br = new SolidBrush(Color.Magenta);
                m_MapaBrush.Add("#ENT_SELECTED", br);
                Pen pen = new Pen(Color.Magenta, 3);
                pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                m_MapaPer.Add("#ENT_SELECTED", pen);
            }
        }
        #endregion
        #region Zoom

        private void NastavHodnotyKoeficientuVykreslovani(int cisloStrany, int vyskaToolBaru, double screenSirka, double screenVyska, int startX, int startY)
        {
            // Applies the pending m_TypZoomu to the stored view. eAll, eStart and eTisk refit the
            // whole page. ePredesly and eDopredu restore a saved view, eMoveFinish shifts the
            // origin by the drag, and eWindow rescales so the rectangle between m_PrvniBod and
            // m_DruhyBod fills the area. eMove and eNepocitat keep the view unchanged. Before
            // eMoveFinish, eWindow, eDopredu and eTisk, the current view is pushed onto the back
            // stack.
            double dxfVyska = 0.0;
            double dxfSirka = 0.0;

            double dxfVyska2 = 0.0;
            double dxfSirka2 = 0.0;

            FormatVykresu format = FormatVykresu.A0;
            // Uses the page's format, or A0 if the page has none.
            if (m_DxfData.m_MapaFormatu.Contains(cisloStrany.ToString()) == true)
            {
                format = (FormatVykresu)m_DxfData.m_MapaFormatu[cisloStrany.ToString()];
            }

            VelikostPlatnaDleFormatu(format, ref dxfSirka2, ref dxfVyska2); //ok

            // Non-positive sizes fall back to the last fitted size.
            if (screenSirka <= 0)
            {
                screenSirka = m_screenSirka;
            }
            if (screenVyska <= 0)
            {
                screenVyska = m_screenVyska;
            }

            //nasloudi li se opakovane stejne vykresleni, pak nebude pocitat start a maxX
            if (m_TypZoomu == TypZoomu.eAll || m_TypZoomu == TypZoomu.eMoveFinish || m_TypZoomu == TypZoomu.eWindow || m_TypZoomu == TypZoomu.eDopredu || m_TypZoomu == TypZoomu.eTisk)
            {
                //ulozim rect v poli predesle
                ArrayList predString = new ArrayList(4);
                predString.Add(m_PocitadloZvetseniOld);
                predString.Add(m_maxX);
                predString.Add(m_StartX);
                predString.Add(m_StartY);
                // A full-view refit pushes nothing. The entry stores the zoom level from before
                // the command.
                if (m_TypZoomu != TypZoomu.eAll)
                {
                    m_polePredeslych.Add(predString);
                }

            }

            // Worked fit for the Paint call on a 456 x 208 control with an A4L page (297 x 210).
            // The area is 450 x 198, and 198/210 = 0.943 is smaller than 450/297 = 1.515, so the
            // width becomes 198*297/210 = 280. With zero offsets and forced scale 1, this gives
            // m_maxX = 0.943, m_StartX = 4 and m_StartY = -4 + 198 + 35 = 229.
            if (m_TypZoomu == TypZoomu.eAll || m_TypZoomu == TypZoomu.eStart || m_TypZoomu == TypZoomu.eTisk)
            {
                m_screenSirka = screenSirka;
                m_screenVyska = screenVyska;

                double pomS = screenVyska / dxfVyska2;

                if ((screenSirka / dxfSirka2) < pomS)
                {
                    screenVyska = (screenSirka * dxfVyska2) / dxfSirka2;
                }
                else
                {
                    screenSirka = (screenVyska * dxfSirka2) / dxfVyska2;
                }

                // The fitted rectangle becomes the current window, with its top shifted below the
                // toolbar offset.
                m_PrvniBod.X = startX;
                m_PrvniBod.Y = startY + vyskaToolBaru;
                m_DruhyBod.X = Convert.ToInt32(screenSirka);
                m_DruhyBod.Y = Convert.ToInt32(screenVyska + vyskaToolBaru);

                dxfSirka = screenSirka / dxfSirka2;

                m_maxX = screenSirka / dxfSirka2 * m_meritkoVynucene;
                m_StartX = startX + m_posunX * dxfSirka;
                m_StartY = startY - m_posunY * dxfSirka + screenVyska + vyskaToolBaru;
                // Switching to eNepocitat stops later paints from refitting until another command
                // arrives.
                m_TypZoomu = TypZoomu.eNepocitat;
            }
            //navrat zpet
            else if (m_TypZoomu == TypZoomu.ePredesly)
            {
                //pokud neni co nastavit, pak jen vykresli stare
                if (m_polePredeslych == null || m_polePredeslych.Count == 0)
                    return;

                //najdeme polozku a jeji nastaveni
                int jinaPol = NajdiJineZobrazeni(ref m_polePredeslych);
                // NajdiJineZobrazeni has already dropped entries equal to the current view, so
                // back moves to a visibly different view. If none remains, the view stays as it
                // is.
                if (jinaPol < 0)
                    return;
                ArrayList data = (ArrayList)m_polePredeslych[jinaPol];
                //odstranim ji z pole
                m_polePredeslych.RemoveAt(jinaPol);

                //nastavime ji
                m_maxX = (double)data[1];
                m_StartX = (double)data[2];
                m_StartY = (double)data[3];

                m_TypZoomu = TypZoomu.eNepocitat;

                // The back commands are disabled once the stack is empty.
                if (m_polePredeslych == null || m_polePredeslych.Count == 0)
                {
                    tsbZPredesly.Enabled = false;
                    miZpredesly.Enabled = false;
                }
            }
            else if (m_TypZoomu == TypZoomu.eDopredu)
            {
                //pokud neni co nastavit, pak jen vykresli stare
                if (m_poleDopredu == null || m_poleDopredu.Count == 0)
                    return;

                //najdeme polozku a jeji nastaveni
                int jinaPol = m_poleDopredu.Count - 1;
                // Forward pops the most recent forward entry. The view it replaces was pushed onto
                // the back stack above.
                ArrayList data = (ArrayList)m_poleDopredu[jinaPol];
                //odstranim ji z pole
                m_poleDopredu.RemoveAt(jinaPol);

                //nastavime ji
                m_maxX = (double)data[1];
                m_StartX = (double)data[2];
                m_StartY = (double)data[3];

                m_TypZoomu = TypZoomu.eNepocitat;
            }
            else if (m_TypZoomu == TypZoomu.eMoveFinish)
            {
                //nastavime ji
                double posunX = m_DruhyBod.X - m_PrvniBod.X;
                double posunY = m_DruhyBod.Y - m_PrvniBod.Y;

                // The drag vector is added to the origin, so the content follows the mouse. For
                // example, pressing at (100,80) and releasing at (130,60) moves the origin 30
                // right and 20 up. The mode then returns to eMove, so the next drag pans again
                // without a new command.
                m_StartX += posunX;
                m_StartY += posunY;

                m_TypZoomu = TypZoomu.eMove;
            }
            else if (m_TypZoomu == TypZoomu.eWindow)
            {
                // The candidate scales a1 and a2 fit the rectangle's width and height; the smaller
                // one is used so the whole rectangle stays visible, and pom is the zoom ratio.
                // Example: an area of 400 x 300, old scale 1 and a 200 x 150 rectangle give a1 =
                // a2 = 2 and pom = 2, and m_StartX becomes (old m_StartX - left edge) * 2.
                double m_StarY = m_StartY;
                double maX = m_maxX;
                int pomX = Math.Abs(m_PrvniBod.X - m_DruhyBod.X);
                int pomY = Math.Abs(m_PrvniBod.Y - m_DruhyBod.Y);
                double a1 = screenSirka / ((double)pomX / maX);
                double a2 = screenVyska / ((double)pomY / maX);
                if (a1 > a2)
                {
                    m_maxX = a2;
                }
                else
                {
                    m_maxX = a1;
                }
                double pom = m_maxX / maX;

                // The left edge is whichever point has the smaller x, so windows dragged in either
                // direction work.
                if (m_PrvniBod.X > m_DruhyBod.X)
                {
                    m_StartX = (m_StartX - m_DruhyBod.X) * pom;
                }
                else
                {
                    m_StartX = (m_StartX - m_PrvniBod.X) * pom;
                }
                // The vertical origin is rescaled around the bottom of the area, using the
                // rectangle's lower edge: the point with the larger y.
                if (m_PrvniBod.Y < m_DruhyBod.Y)
                {
                    m_StartY = vyskaToolBaru + screenVyska + (m_StarY - screenVyska) * pom + (screenVyska - m_DruhyBod.Y) * pom;
                }
                else
                {
                    m_StartY = vyskaToolBaru + screenVyska + (m_StarY - screenVyska) * pom + (screenVyska - m_PrvniBod.Y) * pom;
                }

                m_TypZoomu = TypZoomu.eNepocitat;

            }
        }

        /// <summary>
        /// metoda vrati meritko papiru formatu format, ktere je vykresleno v tomto controlu
        /// </summary>
        /// <param name="format"></param>
        /// <returns></returns>
        public double VratMeritkoPapiru(FormatVykresu format)
        {
            // Returns the pixels per millimetre for fitting the given paper into the control size,
            // less the same 6- and 10-pixel margins as Paint. The forced scale, offsets and zoom
            // are not included. Example: A4 (210 x 297) on 456 x 208 gives 198/297 = 0.667 by
            // height, which is smaller than 450/210 = 2.14, so the result is 0.667.
            double dxfVyska = 0.0;
            double dxfSirka = 0.0;

            VelikostPlatnaDleFormatu(format, ref dxfSirka, ref dxfVyska); //ok

            double screenSirka = this.Width - 6;
            double screenVyska = this.Height - 10;


            double pomS = screenVyska / dxfVyska;

            if ((screenSirka / dxfSirka) < pomS)
            {
                screenVyska = (screenSirka * dxfVyska) / dxfSirka;
            }
            else
            {
                screenSirka = (screenVyska * dxfSirka) / dxfVyska;
            }

            return (screenSirka / dxfSirka);
        }

        /// <summary>
        /// metoda provede prepocet y-ove souradnice na zaklade meritka, posunu papiru a predane souradnice o
        /// </summary>
        /// <param name="y">y souradnice v obrazovce</param>
        /// <returns></returns>
        public double YSouradniceZBoduObrazovky(double y)
        {
            // Inverse of the vertical mapping; the sign flip makes drawing y grow upward. With
            // m_StartY 229 and m_maxX 0.943, screen y 135 gives (135 - 229) / -0.943 = 99.7.
            return ((y - m_StartY) / (-m_maxX));
        }

        /// <summary>
        /// metoda provede prepocet x-ove souradnice na zaklade meritka, posunu papiru a predane souradnice o
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public double XSouradniceZBoduObrazovky(double x)
        {
            // Example: with m_StartX 4 and m_maxX 2, screen x 104 becomes drawing x 50.
            return ((x - m_StartX) / (m_maxX));
        }

        private int NajdiJineZobrazeni(ref ArrayList polePredeslych)
        {

            // Walks the back stack from its top, removing entries whose scale and origin exactly
            // match the current view under double equality. Returns the index of the first
            // differing entry, or -1 once all matching entries have been removed.
            for (int i = polePredeslych.Count - 1; i >= 0; i--)
            {
                ArrayList predString = (ArrayList)polePredeslych[i];
                if (m_maxX != (double)predString[1] || m_StartX != (double)predString[2] || m_StartY != (double)predString[3])
                {
                    return i;
                }
                polePredeslych.RemoveAt(i);
            }
            return -1;

        }

        #endregion
        #region Tisk

        private void NaplnMapuSkrytychHladin()
        {
            // Rebuilds the hidden-layer set from the layers marked invisible. Layers added during
            // drawing because of null pens are dropped as well.
            m_MapaSkrytychHladin.Clear();

            foreach (DictionaryEntry de in m_HladinyDxf)
            {
                if (((jsHladina)de.Value).Viditelnost == false)
                {
                    m_MapaSkrytychHladin.Add(de.Key, "a");
                }
            }
        }

        //vrati font pro text v entite textlinetext
        private Font VratFont(double vyska, double m_maxX, bool bPodtrzen, bool bKurziva, int sirkaCary)
        {
            // Turns height times scale into a whole size by cutting the number's text at the first
            // comma, or failing that at the first dot, so either culture separator works. Example:
            // 3.5 * 2.4 = 8.4 prints as "8,4" or "8.4" and gives size 8. Sizes below 1 become 1,
            // including negatives such as "-0.5", which is cut to "-0". A product printed in
            // exponent form without a separator makes Convert.ToInt32 throw.
            double pomFont = vyska * m_maxX;

            string pomFontsstr = pomFont.ToString();

            string ciarka = ",";
            int kdeCiarka = pomFontsstr.IndexOf(ciarka, 0);
            if (kdeCiarka > 0)
            {
                pomFontsstr = pomFontsstr.Substring(0, kdeCiarka);
            }
            else
            {
                ciarka = ".";
                kdeCiarka = pomFontsstr.IndexOf(ciarka, 0);
                if (kdeCiarka > 0)
                {
                    pomFontsstr = pomFontsstr.Substring(0, kdeCiarka);
                }
            }


            int pomFonti = Convert.ToInt32(pomFontsstr, 10);
            if (pomFonti <= 0)
            {
                pomFonti = 1;
            }
            Font myFont = null;
            // Fonts are cached per truncated size, underline, italic and bold flag. The cache is
            // emptied whenever the control is initialised.
            string strFontStyle = pomFonti.ToString() + bPodtrzen.ToString() + bKurziva.ToString() + (sirkaCary > 1).ToString();
            if (m_mapaFontu.Contains(strFontStyle) == true)
            {
                myFont = (Font)m_mapaFontu[strFontStyle];
            }
            else
            {
                FontStyle myStyle = FontStyle.Regular;
                if (bPodtrzen == true)
                    myStyle = myStyle | FontStyle.Underline;
                if (bKurziva == true)
                    myStyle = myStyle | FontStyle.Italic;
                if (sirkaCary > 1)
                    myStyle = myStyle | FontStyle.Bold;

                // The size is in points, the default unit of this Font constructor.
                myFont = new Font("a", pomFonti, myStyle);
                m_mapaFontu.Add(strFontStyle, myFont);
            }

            return myFont;
        }

        /// <summary>
        /// Builds a PrintDocument whose orientation comes from page 1's format: portrait only for
        /// A4, landscape otherwise. It then shows the print dialog and, on OK, the preview, which
        /// renders pages through pd_PrintPage. Page 1 must have a format entry, or the cast of the
        /// missing value throws. Afterwards eAll is set and the control repainted, so the screen
        /// view is refitted after printing changed the stored view.
        /// </summary>
        private void Tisk()
        {
            PrintDocument printDoc = new PrintDocument();

            // Indicate that the file is to be printed.

            m_aktualniTiskovaStrana = 1;
            printDoc.PrintPage += new PrintPageEventHandler(pd_PrintPage);

            // Modify PageSettings properties.
            printDoc.DefaultPageSettings.PrinterSettings.PrintRange = PrintRange.AllPages;
            if (((FormatVykresu)m_DxfData.m_MapaFormatu["1"]) == FormatVykresu.A4)
            {
                printDoc.DefaultPageSettings.Landscape = false;
            }
            else
            {
                printDoc.DefaultPageSettings.Landscape = true;
            }

            printPreviewDialog1.Document = printDoc;
            printDialogObr.Document = printDoc;

            if (DialogResult.OK == printDialogObr.ShowDialog())
            {
                // Errors raised while the preview renders are shown in a message box instead of
                // propagating.
                try
                {
                    printPreviewDialog1.ShowDialog();
                }
                catch (Exception exc)
                {
                    MessageBox.Show(this, string.Format("Nepodařilo vytisknout soubor. {0}", exc.Message), "Chyba",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }//if (DialogResult.OK == printDialogObr.ShowDialog())

            m_TypZoomu = TypZoomu.eAll;
            this.Invalidate();
        }//private void Tisk()

        private void pd_PrintPage(object sender, PrintPageEventArgs ev)
        {
            // Draws one page into the margin rectangle, enlarged by half of the right and bottom
            // margins, in the printer's hundredths of an inch. Example: a page of 827 x 1169 with
            // 100 margins gives pomS = pomV = 50 and an area of 677 x 1019 starting at (100,100).
            // Setting eTisk makes every page refit to the printable area.
            int pomS = Convert.ToInt32((ev.PageSettings.Bounds.Right - ev.MarginBounds.Right) / 2);
            int pomV = Convert.ToInt32((ev.PageSettings.Bounds.Bottom - ev.MarginBounds.Bottom) / 2);

            m_TypZoomu = TypZoomu.eTisk;

            KresliObrazek(true, m_aktualniTiskovaStrana, ev.Graphics, ev.MarginBounds.Width + pomS, ev.MarginBounds.Height + pomV, 0, ev.MarginBounds.Left, ev.MarginBounds.Top);

            // While pages remain, the next page is requested and its orientation chosen from its
            // format. After the last page the counter returns to 1.
            if (m_pocetStran > m_aktualniTiskovaStrana)
            {
                ev.HasMorePages = true;
                m_aktualniTiskovaStrana++;

                if (m_DxfData.m_MapaFormatu.Contains(m_aktualniTiskovaStrana.ToString()) == true)
                {
                    if (((FormatVykresu)m_DxfData.m_MapaFormatu[m_aktualniTiskovaStrana.ToString()]) == FormatVykresu.A4)
                    {
                        ev.PageSettings.Landscape = false;
                    }
                    else
                    {
                        ev.PageSettings.Landscape = true;
                    }
                }
            }
            else
            {
                ev.HasMorePages = false;
                m_aktualniTiskovaStrana = 1;
            }
        }

        #endregion
        #region Ulozeni

        private void Save(string cestaVzor)
        {
            // Saving goes through the data object, with the template path and the current layer
            // table.
            m_DxfData.UlozDxfSoubor(cestaVzor, m_HladinyDxf);
        }

        #endregion

        /// <summary>
        /// The left button in pan mode records the drag start. The middle button always starts a
        /// pan at this point: it enables back, clears the forward stack and remembers the zoom
        /// level for the history entry pushed when the drag finishes.
        /// </summary>
        private void Obrazek_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            //nachystani Panu
            if (m_TypZoomu == TypZoomu.eMove && e.Button == MouseButtons.Left)
            {
                m_PrvniBod.X = e.X;
                m_PrvniBod.Y = e.Y;
            }
            //nastaveni vybiraciho ctverce
            if (e.Button == MouseButtons.Middle)
            {
                m_PrvniBod.X = e.X;
                m_PrvniBod.Y = e.Y;

                m_PocitadloZvetseniOld = m_PocitadloZvetseni;
                m_TypZoomu = TypZoomu.eMove;
                this.Cursor = Cursors.Hand;
                tsbZPredesly.Enabled = true;
                miZpredesly.Enabled = true;
                m_poleDopredu.Clear();
            }
        }

        /// <summary>
        /// Releasing stores the end point and sets eMoveFinish, so the next paint shifts the origin
        /// and pushes the old view onto the back stack. After a middle-button drag the cursor is
        /// restored, although the mode still returns to eMove after that paint.
        /// </summary>
        private void Obrazek_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            //nachystani Panu
            if (m_TypZoomu == TypZoomu.eMove && e.Button == MouseButtons.Left)
            {
                m_DruhyBod.X = e.X;
                m_DruhyBod.Y = e.Y;

                m_TypZoomu = TypZoomu.eMoveFinish;
                this.Invalidate();
            }
            //prekresleni SelectBoxu
            else if (m_TypZoomu == TypZoomu.eMove && e.Button == MouseButtons.Middle)
            {
                m_DruhyBod.X = e.X;
                m_DruhyBod.Y = e.Y;
                m_TypZoomu = TypZoomu.eMoveFinish;
                this.Cursor = Cursors.Default;
                this.Invalidate();
            }
        }

        /// <summary>
        /// The limits are the same for every page. Zoomuj disables zoom-in at level 5 and zoom-out
        /// at level -4.
        /// </summary>
        private void NaplnMaxPocetZvetseni(int cisloStrany)
        {
            m_MaxPocetZvetseni = 5;
            m_MaxPocetZmenseni = -4;
        }

        /// <summary>
        /// Switching pages refits the new page with eStart, so nothing is pushed. It also resets
        /// the zoom level, empties both histories, restores every zoom command and leaves pan mode.
        /// </summary>
        private void nudStrany_ValueChanged(object sender, System.EventArgs e)
        {
            m_TypZoomu = TypZoomu.eStart;
            NaplnMaxPocetZvetseni((int)nudStrany.Value);
            m_PocitadloZvetseni = 0;
            m_polePredeslych.Clear();
            m_poleDopredu.Clear();

            tsbZDopredu.Enabled = false;
            tsbZPredesly.Enabled = false;
            tsbZ11.Enabled = true;
            tsbZ12.Enabled = true;
            tsbZ21.Enabled = true;
            tsbZ22.Enabled = true;
            tsbZplus.Enabled = true;
            tsbZminus.Enabled = true;
            miZdopredu.Enabled = false;
            miZpredesly.Enabled = false;
            miZplus.Enabled = true;
            miZminus.Enabled = true;
            this.Cursor = Cursors.Default;

            this.Invalidate();
        }

        private void miZminus_Click(object sender, System.EventArgs e)
        {
            Zoomuj(ButtonZoomu.tbZminus);
        }

        private void miTisk_Click(object sender, System.EventArgs e)
        {
            Tisk();
        }

        private void miSave_Click(object sender, System.EventArgs e)
        {
            Save(m_cestaVzor);
        }

        /// <summary>
        /// Translates a zoom command into pending view state and triggers a repaint. sirka and
        /// vyska are half the last fitted screen size; for example, 450 x 198 gives 225 x 99.
        /// Window commands set the corner points, raise or lower the level and clear the forward
        /// stack. The enable states of all zoom commands are updated at the end from the level and
        /// the forward stack.
        /// </summary>
        private void Zoomuj(ButtonZoomu button)
        {
            int pomSirka = 2;
            int sirka = Convert.ToInt32(m_screenSirka) / pomSirka;
            int vyska = Convert.ToInt32(m_screenVyska) / pomSirka;
            //zakladni meritko
            if (button == ButtonZoomu.tbZAll)
            {
                // Full view empties both histories and disables back and forward, since eAll
                // itself pushes no entry.
                m_PocitadloZvetseniOld = 0;
                m_PocitadloZvetseni = 0;
                m_TypZoomu = TypZoomu.eAll;
                this.Cursor = Cursors.Default;
                this.Invalidate();

                tsbZPredesly.Enabled = true;
                miZpredesly.Enabled = true;

                m_poleDopredu.Clear();
                m_polePredeslych.Clear();
                tsbZDopredu.Enabled = false;
                tsbZPredesly.Enabled = false;
                miZdopredu.Enabled = false;
                miZpredesly.Enabled = false;
            }
            else if (button == ButtonZoomu.tbZPredesly)
            {
                // Back stores the current view on the forward stack and takes the level from the
                // top back entry. The view itself is restored on the next paint.
                m_TypZoomu = TypZoomu.ePredesly;
                this.Cursor = Cursors.Default;
                if (m_polePredeslych == null || m_polePredeslych.Count == 0)
                {
                    tsbZPredesly.Enabled = false;
                    miZpredesly.Enabled = false;
                    return;
                }

                //najdu predchozi, ulozim si ji do about
                int jinaPol = m_polePredeslych.Count - 1;
                ArrayList data = (ArrayList)m_polePredeslych[jinaPol];

                //do about si ulozim to co je ted, pro prepinani pres about
                ArrayList dataAbout = new ArrayList(4);
                dataAbout.Add(m_PocitadloZvetseni);
                dataAbout.Add(m_maxX);
                dataAbout.Add(m_StartX);
                dataAbout.Add(m_StartY);
                m_poleDopredu.Add(dataAbout);

                // When this is the last back entry, back is disabled in advance.
                if (m_polePredeslych.Count == 1)
                {
                    tsbZPredesly.Enabled = false;
                    miZpredesly.Enabled = false;
                }

                m_PocitadloZvetseni = (int)data[0];
                this.Invalidate();
            }
            else if (button == ButtonZoomu.tbZDopredu)
            {
                // Forward only sets the mode and level here. The paint pops the forward entry and
                // pushes the current view onto the back stack, which is why back is enabled.
                m_TypZoomu = TypZoomu.eDopredu;
                this.Cursor = Cursors.Default;
                if (m_poleDopredu == null || m_poleDopredu.Count == 0)
                {
                    tsbZDopredu.Enabled = false;
                    miZdopredu.Enabled = false;
                    return;
                }

                tsbZPredesly.Enabled = true;
                miZpredesly.Enabled = true;

                int jinaPol = m_poleDopredu.Count - 1;
                ArrayList data = (ArrayList)m_poleDopredu[jinaPol];

                if (m_poleDopredu.Count == 1)
                {
                    tsbZDopredu.Enabled = false;
                    miZdopredu.Enabled = false;
                }

                m_PocitadloZvetseni = (int)data[0];
                this.Invalidate();

            }
            else if (button == ButtonZoomu.tbZPan)
            {
                // Pan only switches the mode and cursor; the mouse handlers supply the points.
                m_PocitadloZvetseniOld = m_PocitadloZvetseni;
                m_TypZoomu = TypZoomu.eMove;
                this.Cursor = Cursors.Hand;
                tsbZPredesly.Enabled = true;
                miZpredesly.Enabled = true;

                m_poleDopredu.Clear();
            }
            else if (button == ButtonZoomu.tbZ11)
            {
                // Selects the upper-left quarter of the fitted area, shifted below the toolbar.
                // With 225 x 99 and a 25-pixel toolbar the window is (0,25)-(225,124), which
                // doubles the scale on a 450 x 198 area.
                m_TypZoomu = TypZoomu.eWindow;
                m_PocitadloZvetseniOld = m_PocitadloZvetseni;
                m_PocitadloZvetseni++;
                this.Cursor = Cursors.Default;
                tsbZPredesly.Enabled = true;
                miZpredesly.Enabled = true;
                m_PrvniBod.X = 0;
                m_DruhyBod.X = sirka;
                m_PrvniBod.Y = tsNastroje.Height;
                m_DruhyBod.Y = vyska + tsNastroje.Height;
                this.Invalidate();
                m_poleDopredu.Clear();
            }
            else if (button == ButtonZoomu.tbZ12)
            {
                // Upper-right quarter: (225,25)-(450,124) in the same example.
                m_TypZoomu = TypZoomu.eWindow;
                m_PocitadloZvetseniOld = m_PocitadloZvetseni;
                m_PocitadloZvetseni++;
                this.Cursor = Cursors.Default;
                tsbZPredesly.Enabled = true;
                miZpredesly.Enabled = true;
                m_PrvniBod.X = sirka;
                m_DruhyBod.X = sirka * 2;
                m_PrvniBod.Y = tsNastroje.Height;
                m_DruhyBod.Y = vyska + tsNastroje.Height;
                this.Invalidate();
                m_poleDopredu.Clear();
            }
            else if (button == ButtonZoomu.tbZ21)
            {
                // Lower-left quarter: (0,124)-(225,223) in the same example.
                m_TypZoomu = TypZoomu.eWindow;
                m_PocitadloZvetseniOld = m_PocitadloZvetseni;
                m_PocitadloZvetseni++;
                this.Cursor = Cursors.Default;
                tsbZPredesly.Enabled = true;
                miZpredesly.Enabled = true;
                m_PrvniBod.X = 0;
                m_DruhyBod.X = sirka;
                m_PrvniBod.Y = vyska + tsNastroje.Height;
                m_DruhyBod.Y = 2 * vyska + tsNastroje.Height;
                this.Invalidate();
                m_poleDopredu.Clear();
            }
            else if (button == ButtonZoomu.tbZ22)
            {
                // Lower-right quarter: (225,124)-(450,223) in the same example.
                m_TypZoomu = TypZoomu.eWindow;
                m_PocitadloZvetseniOld = m_PocitadloZvetseni;
                m_PocitadloZvetseni++;
                this.Cursor = Cursors.Default;
                tsbZPredesly.Enabled = true;
                miZpredesly.Enabled = true;
                m_PrvniBod.X = sirka;
                m_DruhyBod.X = sirka * 2;
                m_PrvniBod.Y = vyska + tsNastroje.Height;
                m_DruhyBod.Y = 2 * vyska + tsNastroje.Height;
                this.Invalidate();
                m_poleDopredu.Clear();
            }
            else if (button == ButtonZoomu.tbZplus)
            {
                // Zoom in uses page 1's format, whichever page is shown. It shrinks the half size
                // along the side the paper does not fill, then selects a window centred on that
                // half size. Example: A4L on 450 x 198 gives sirka = 280/2 = 140, so x runs from
                // 70 to 210.
                double dxfVyska = 0.0;
                double dxfSirka = 0.0;

                FormatVykresu format = FormatVykresu.A0;
                if (m_DxfData.m_MapaFormatu.Contains("1"))
                {
                    format = (FormatVykresu)m_DxfData.m_MapaFormatu["1"];
                }
                VelikostPlatnaDleFormatu(format, ref dxfSirka, ref dxfVyska); //ok

                double pomS = m_screenVyska / dxfVyska;

                if ((m_screenSirka / dxfSirka) < pomS)
                {
                    vyska = Convert.ToInt32((m_screenSirka * dxfVyska) / dxfSirka) / pomSirka;
                }
                else
                {
                    sirka = Convert.ToInt32((m_screenVyska * dxfSirka) / dxfVyska) / pomSirka;
                }


                m_TypZoomu = TypZoomu.eWindow;
                m_PocitadloZvetseniOld = m_PocitadloZvetseni;
                m_PocitadloZvetseni++;
                this.Cursor = Cursors.Default;
                tsbZPredesly.Enabled = true;
                miZpredesly.Enabled = true;
                int pomX = Convert.ToInt32(sirka * 0.5);
                int pomY = Convert.ToInt32(vyska * 0.5);
                m_PrvniBod.X = pomX;
                // The extra 10 pixels match the toolbar offset that Paint adds.
                m_PrvniBod.Y = pomY + tsNastroje.Height + (10);
                m_DruhyBod.X = Convert.ToInt32(sirka * 1.5);
                m_DruhyBod.Y = Convert.ToInt32(1.5 * vyska) + tsNastroje.Height + (10);
                this.Invalidate();
                m_poleDopredu.Clear();
            }
            else if (button == ButtonZoomu.tbZminus)
            {
                // Zoom out selects a window spanning minus one to three half sizes in each
                // direction. With sirka 140 and vyska 99, the window is 560 x 396; on a 450 x 198
                // area, the height ratio halves the scale.
                double dxfVyska = 0.0;
                double dxfSirka = 0.0;

                FormatVykresu format = FormatVykresu.A0;
                if (m_DxfData.m_MapaFormatu.Contains("1"))
                {
                    format = (FormatVykresu)m_DxfData.m_MapaFormatu["1"];
                }
                VelikostPlatnaDleFormatu(format, ref dxfSirka, ref dxfVyska); //ok

                double pomS = m_screenVyska / dxfVyska;

                if ((m_screenSirka / dxfSirka) < pomS)
                {
                    vyska = Convert.ToInt32((m_screenSirka * dxfVyska) / dxfSirka) / pomSirka;
                }
                else
                {
                    sirka = Convert.ToInt32((m_screenVyska * dxfSirka) / dxfVyska) / pomSirka;
                }

                m_TypZoomu = TypZoomu.eWindow;
                m_PocitadloZvetseniOld = m_PocitadloZvetseni;
                m_PocitadloZvetseni--;
                this.Cursor = Cursors.Default;
                tsbZPredesly.Enabled = true;
                miZpredesly.Enabled = true;
                m_PrvniBod.X = -1 * Convert.ToInt32(sirka);
                m_PrvniBod.Y = -1 * Convert.ToInt32(vyska) + tsNastroje.Height + (10);
                m_DruhyBod.X = Convert.ToInt32(sirka * 3);
                m_DruhyBod.Y = Convert.ToInt32(3 * vyska) + tsNastroje.Height + (10);
                this.Invalidate();
                m_poleDopredu.Clear();
            }

            #region Kontrola zakazani moznosti zoomu

            // The commands are re-enabled whenever the level is back inside the limits.
            if (m_PocitadloZvetseni >= m_MaxPocetZvetseni)
            {
                tsbZ11.Enabled = false;
                tsbZ12.Enabled = false;
                tsbZ21.Enabled = false;
                tsbZ22.Enabled = false;
                tsbZplus.Enabled = false;
                miZplus.Enabled = false;
            }
            else
            {
                tsbZ11.Enabled = true;
                tsbZ12.Enabled = true;
                tsbZ21.Enabled = true;
                tsbZ22.Enabled = true;
                tsbZplus.Enabled = true;
                miZplus.Enabled = true;
            }
            if (m_PocitadloZvetseni <= m_MaxPocetZmenseni)
            {
                tsbZminus.Enabled = false;
                miZminus.Enabled = false;
            }
            else
            {
                tsbZminus.Enabled = true;
                miZminus.Enabled = true;
            }
            // Outside forward mode, forward is enabled exactly when the forward stack has entries.
            // In forward mode, the state set above is kept.
            if (m_TypZoomu != TypZoomu.eDopredu)
            {
                if (m_poleDopredu == null || m_poleDopredu.Count == 0)
                {
                    tsbZDopredu.Enabled = false;
                    miZdopredu.Enabled = false;
                    return;
                }
                tsbZDopredu.Enabled = true;
                miZdopredu.Enabled = true;
            }
            #endregion
        }

        private void miZall_Click(object sender, System.EventArgs e)
        {
            Zoomuj(ButtonZoomu.tbZAll);
        }

        private void miZplus_Click(object sender, System.EventArgs e)
        {
            Zoomuj(ButtonZoomu.tbZplus);
        }

        private void miZpan_Click(object sender, System.EventArgs e)
        {
            Zoomuj(ButtonZoomu.tbZPan);
        }

        private void miZpredesly_Click(object sender, System.EventArgs e)
        {
            Zoomuj(ButtonZoomu.tbZPredesly);
        }

        private void miZdopredu_Click(object sender, System.EventArgs e)
        {
            Zoomuj(ButtonZoomu.tbZDopredu);
        }

        private void miCAD11_Click(object sender, System.EventArgs e)
        {
            ZkopirujCAD11();
        }

        /// <summary>
        /// Does nothing without a tree node. A subscriber to EventExportDokumentace can veto by
        /// returning false; with no subscriber the export proceeds. The node's DXF document ID is
        /// then passed to the viewer's VratPrilohy, together with an empty second list and the
        /// viewer's web-generation flag.
        /// </summary>
        private void ZkopirujCAD11()
        {
            if (m_uzel == null)
            {
                return;
            }
            if (EventExportDokumentace != null && EventExportDokumentace() == false)
            {
                return;
            }
            ArrayList polePrilohKVygenerovani = new ArrayList();
            polePrilohKVygenerovani.Add(m_uzel.DXFDokumentID);

            //provede vygenerovani priloh a zkopirovani do formularu
            m_uzel.Strom.CadView.VratPrilohy(polePrilohKVygenerovani, new ArrayList(),
                m_uzel.Strom.CadView.bPrilohyGenerovatZWebu);
        }

        private void miZ21_Click(object sender, System.EventArgs e)
        {
            Zoomuj(ButtonZoomu.tbZ21);
        }

        private void miZ11_Click(object sender, System.EventArgs e)
        {
            Zoomuj(ButtonZoomu.tbZ11);
        }

        private void miDoNovehoOkna_Click(object sender, System.EventArgs e)
        {
            DetailNoveOkno();
        }

        private void DetailNoveOkno()
        {
            // Without a node, opens a modal viewer over the same data object. It passes page 1's
            // format, a list of all layers, the page count, paths, offsets and forced scale, so
            // page 1 needs a format entry. With a node, only the node is passed.
            if (m_uzel == null)
            {
                ArrayList pole = new ArrayList();
                foreach (jsHladina hl in m_HladinyDxf.Values)
                {
                    pole.Add(hl);
                }

                frmDXFProhlizec frm = new frmDXFProhlizec(
                    m_cadView, m_DxfData, 1, (FormatVykresu)m_DxfData.m_MapaFormatu["1"], pole, m_pocetStran, m_cestaPozadi, m_cestaVzor,
                    m_posunX, m_posunY, m_meritkoVynucene);
                frm.ShowDialog();
            }
            else
            {
                frmDXFProhlizec frm = new frmDXFProhlizec(m_uzel);
                frm.ShowDialog();
            }
        }

        /// <summary>
        /// The toolbar button and the context-menu item are shown or hidden together. The getter
        /// reports the toolbar button only.
        /// </summary>
        public bool bTlacitkoNahled
        {
            get { return this.tsbNoveOkno.Visible; }
            set
            {
                tsbNoveOkno.Visible = this.miDoNovehoOkna.Visible = value;
            }
        }

        #region Zareagování na změnu velikosti

        private void uiDxfObrazek_SizeChanged(object sender, EventArgs e)
        {
            // Any resize performs the full-view command once a data object exists. This resets
            // zoom and history so the page is refitted to the new size.
            if (m_DxfData != null)
            {
                miZall.PerformClick();
            }
        }
        #endregion

        private void uiDxfObrazek_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // A middle-button double-click resets to the full view.
            if (e.Button == MouseButtons.Middle)
            {
                miZall.PerformClick();
            }
        }

        private void UiDxfObrazek_MouseWheel(object sender, MouseEventArgs e)
        {
            // Wheel up zooms in and wheel down zooms out, both through the menu items.
            // PerformClick raises Click only while the item is enabled, so the wheel respects the
            // same limits as the commands. A zero delta does nothing.
            if (e.Delta > 0)
            {
                miZplus.PerformClick();
            }
            else if (e.Delta < 0)
            {
                miZminus.PerformClick();
            }
        }

        private void toolBarZoom_ButtonClick(object sender, ToolStripItemClickedEventArgs e)
        {
            // One ItemClicked handler serves the whole toolbar. The IFC button is not matched here
            // because it has its own Click handler, and separators fall through.
            if (e.ClickedItem == tsbTisk)
            {
                Tisk();
            }
            else if (e.ClickedItem == tsbSave)
            {
                Save(m_cestaVzor);
            }
            else if (e.ClickedItem == tsbZAll)
            {
                Zoomuj(ButtonZoomu.tbZAll);
            }
            else if (e.ClickedItem == tsbZPredesly)
            {
                Zoomuj(ButtonZoomu.tbZPredesly);
            }
            else if (e.ClickedItem == tsbZDopredu)
            {
                Zoomuj(ButtonZoomu.tbZDopredu);
            }
            else if (e.ClickedItem == tsbZPan)
            {
                Zoomuj(ButtonZoomu.tbZPan);
            }
            else if (e.ClickedItem == tsbZ11)
            {
                Zoomuj(ButtonZoomu.tbZ11);
            }
            else if (e.ClickedItem == tsbZ12)
            {
                Zoomuj(ButtonZoomu.tbZ12);
            }
            else if (e.ClickedItem == tsbZ21)
            {
                Zoomuj(ButtonZoomu.tbZ21);
            }
            else if (e.ClickedItem == tsbZ22)
            {
                Zoomuj(ButtonZoomu.tbZ22);
            }
            else if (e.ClickedItem == tsbZplus)
            {
                Zoomuj(ButtonZoomu.tbZplus);
            }
            else if (e.ClickedItem == tsbZminus)
            {
                Zoomuj(ButtonZoomu.tbZminus);
            }
            else if (e.ClickedItem == this.tsbCAD11)
            {
                ZkopirujCAD11();
            }
            else if (e.ClickedItem == tsbNoveOkno)
            {
                DetailNoveOkno();
            }
        }


        #region Obrazek_MouseMove (tooltip)

        private void uiDxfObrazek_MouseMove(object sender, MouseEventArgs e)
        {
            // Shows the drawing coordinates under the pointer as a tooltip, using the same
            // conversion as XSouradniceZBoduObrazovky and YSouradniceZBoduObrazovky. Nothing
            // happens when the option is off or the pointer is over the toolbar. Example: m_StartX
            // 4, m_StartY 229 and m_maxX 2 turn pointer (104,129) into 50, 50 before
            // Global.Zaokrouhleni is applied.
            if (!m_bTooltipSouradnice)
            {
                return;
            }

            if (e.Y < tsNastroje.Height)
            {
                return;
            }

            string zaver = "";

            ttHlavni.SetToolTip(
                this,
                Global.Zaokrouhleni((e.X - m_StartX) / m_maxX) +
                ", " +
                Global.Zaokrouhleni((m_StartY - e.Y) / m_maxX) + zaver);
        }
        #endregion

        #endregion

        public bool bSuspended
        {
            set
            {
                m_bSuspended = value;
            }
            get
            {
                return m_bSuspended;
            }
        }

        /// <summary>
        /// Metoda vrátí velikost papíru v mm podle vybraného formátu.
        /// </summary>
        /// <param name="format">Vybraný formát, pro který chci získat velikost papíru.</param>
        /// <param name="dxfSirka">Šířka papíru v mm.</param>
        /// <param name="dxfVyska">Výška papíru v mm.</param>
        public void VelikostPlatnaDleFormatu(FormatVykresu format, ref double dxfSirka, ref double dxfVyska)
        {
            // Width is the horizontal paper side, so A4 is 210 wide and A4L 297 wide. The A4x
            // formats are 297 high and 3, 4 or 5 times 210 wide. An unlisted format leaves both
            // values as passed in, and the callers in this class pass in 0.0.
            switch (format)
            {
                case FormatVykresu.A0:
                    dxfVyska = 841.0;
                    dxfSirka = 1189.0;
                    break;
                case FormatVykresu.A1:
                    dxfVyska = 594.0;
                    dxfSirka = 841.0;
                    break;
                case FormatVykresu.A2:
                    dxfVyska = 420.0;
                    dxfSirka = 594.0;
                    break;
                case FormatVykresu.A3:
                    dxfVyska = 297.0;
                    dxfSirka = 420.0;
                    break;
                case FormatVykresu.A4:
                    dxfVyska = 297.0;
                    dxfSirka = 210.0;
                    break;
                case FormatVykresu.A4L:
                    dxfVyska = 210.0;
                    dxfSirka = 297.0;
                    break;
                case FormatVykresu.A4x3:
                    dxfVyska = 297.0;
                    dxfSirka = 630.0;
                    break;
                case FormatVykresu.A4x4:
                    dxfVyska = 297.0;
                    dxfSirka = 840.0;
                    break;
                case FormatVykresu.A4x5:
                    dxfVyska = 297.0;
                    dxfSirka = 1050.0;
                    break;
                case FormatVykresu.DALVATRO_F1:
                    dxfVyska = 144.0;//Rez stolice
                    dxfSirka = 276.0;
                    break;
                case FormatVykresu.DALVATRO_F2:
                    dxfVyska = 130.0;//Stolice 45°
                    dxfSirka = 300.0;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// A new value takes effect at the next refit (page change, full view, print), because
        /// m_maxX keeps the old product until then.
        /// </summary>
        public float MeritkoObsahu
        {
            get
            {
                return m_meritkoVynucene;
            }
            set
            {
                m_meritkoVynucene = value;
            }
        }

        /// <summary>
        /// posun obrazku v dxf
        /// </summary>
        public int PosunX
        {
            // Like the forced scale, the offset is read only when the view is refitted or by the
            // direct drawing methods.
            get
            {
                return m_posunX;
            }
            set
            {
                m_posunX = value;
            }
        }

        /// <summary>
        /// posun obrazku v dxf
        /// </summary>
        public int PosunY
        {
            get
            {
                return m_posunY;
            }
            set
            {
                m_posunY = value;
            }
        }

        /// <summary>
        /// vrací nebo nastavuje aktuální meritko vykreslovaneho obsahu
        /// </summary>
        public double MeritkoHlavni
        {
            // Gives direct access to the current pixels-per-unit scale. A value set here is used
            // by the next paint in eNepocitat mode and by coordinate conversion until a refit
            // replaces it.
            get
            {
                return m_maxX;
            }
            set
            {
                m_maxX = value;
            }
        }

        /// <summary>
        /// Metoda vrací cestu k \cfg\vzor_dxf
        /// </summary>
        public string CestaVzor
        {
            get
            {
                return m_cestaVzor;
            }
        }

        /// <summary>
        /// metoda vrací regiony pro rozpoznávané plochy, které nyní byly vykresleny
        /// </summary>
        public List<Tuple<Region, jsEntRegion>> VykresleneRozpoznavaneRegiony
        {
            // Returns the live list, whose contents are replaced by every draw.
            get
            {
                return m_regionyRozpoznavane;
            }
        }

        /// <summary>
        /// Metoda vrací dxf data, které slouží k vykreslování
        /// </summary>
        public jsDxfObrazek DxfDataKresleni
        {
            // Returns the same data object the control draws, so changes made through it appear at
            // the next paint.
            get
            {
                return m_DxfData;
            }
        }

        private void tsbExportDoIFC_Click(object sender, EventArgs e)
        {
            // Raised by both the IFC button and the IFC menu item. The value returned by the
            // subscriber is not used.
            if(EventExportIFC != null)
            {
                EventExportIFC();
            }
        }

        /// <summary>
        /// A subscriber that returns false cancels the 1:1 export in ZkopirujCAD11.
        /// </summary>
        public delegate bool ExportDokumentace();
        public event ExportDokumentace EventExportDokumentace;

        public delegate bool ExportIFC();
        public event ExportIFC EventExportIFC;
    }
}
