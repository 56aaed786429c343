/*
 * Assembles a schematic from placed components and draws it on a uiDxfObrazek control. The
 * expected sequence is NastavFormatAReset to set format, origin, forced scale and margins (it also
 * empties the canvas), then Napln once per component, then GenerovatVsechnyKresliciEntity to
 * compute one common scale and produce the entities, then Kresli or VlozitDoSchemaObjektyKresleni
 * to load them into the control. m_komponenty and the control's list of drawn regions are the
 * shared state; double click, the Delete key and drag-and-drop search both from last to first and
 * report the hit through events. The Kresli overload taking Graphics and VytvorDXF render the
 * loaded data to a surface or a DXF file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace evriVan
{
    public class DXFObrazekKresleniSchemata
    {
        /// <summary>
        /// Jednotka, kterou stačí propadnout na obrazovce v souřadnicích kresleného výkresu.
        /// </summary>
        private const int IGNOROVAT_ZAPORNE_HODNOTY = 20;
        /// <summary>
        /// Control that owns the drawing data, the layer map and the drawn regions; its input
        /// events are hooked in the constructor.
        /// </summary>
        private uiDxfObrazek m_dxfObrazek;
        private FormatVykresu m_format;
        /// <summary>
        /// Origin of the drawing on the canvas; it reserves room in the scale fit and, plus the
        /// left and bottom margins, is passed to InicializujObrazek.
        /// </summary>
        private float m_x0VeVysledku;
        private float m_y0VeVysledku;
        /// <summary>
        /// Multiplied with the fitted scale; it keeps its default of 0 until NastavFormatAReset
        /// sets it.
        /// </summary>
        private float m_meritkoVynucene;
        /// <summary>
        /// When true, no VCD entities are generated and zero envelopes are not reported in Napln.
        /// </summary>
        private bool m_bRezimVCDProhlizece = true;
        private evriVanView m_cadView;
        /// <summary>
        /// When true, only each component's selected entity is handed to VratPlatneEntity.
        /// </summary>
        private bool m_bVybraneEntityNetestovatPodminku;
        /// <summary>
        /// The four margins are removed from the canvas size before fitting; left and bottom also
        /// shift the origin.
        /// </summary>
        private double m_offsetZleva;
        private double m_offsetZprava;
        private double m_offsetShora;
        private double m_offsetZdola;

        /// <summary>
        /// Raised on a left double click over a component, with its Objekt and the ID of the region
        /// under the cursor or null.
        /// </summary>
        public event VyberObjektu VyberObjektuEvent;
        public delegate void VyberObjektu(object objektVybrany, string vybranyRegion);
        /// <summary>
        /// Raised when Delete is pressed with the mouse over a component.
        /// </summary>
        public event DeleteObjektu DeleteObjektuEvent;
        public delegate void DeleteObjektu(object objektVybrany, string vybranyRegion);

        /// <summary>
        /// Raised on a drop; unlike the other two events it also fires over empty canvas, with null
        /// as the target.
        /// </summary>
        public event DropObjektu DropObjektuEvent;
        public delegate void DropObjektu(object objektCil, string vybranyRegion, object objektDrop);

        /// <summary>
        /// Filled by Napln in call order; hit tests run from the end, so later components count as
        /// lying on top.
        /// </summary>
        private List<KomponentaSchematu> m_komponenty = new List<KomponentaSchematu>();
    

        public DXFObrazekKresleniSchemata(uiDxfObrazek dxfObrazek, evriVanView cadView, bool bRezimVCDProhlizece,bool bVybraneEntityNetestovatPodminku)
        {
            m_dxfObrazek = dxfObrazek;
            m_cadView = cadView;
            m_bRezimVCDProhlizece = bRezimVCDProhlizece;
            m_bVybraneEntityNetestovatPodminku = bVybraneEntityNetestovatPodminku;
            // Subscribing here makes the instance react to input from the moment it is built.
            m_dxfObrazek.MouseDoubleClick += new MouseEventHandler(DxfObrazek_MouseDoubleClick);
            m_dxfObrazek.KeyDown += new KeyEventHandler(DxfObrazek_KeyDown);

            m_dxfObrazek.AllowDrop = true;
            m_dxfObrazek.DragDrop += new DragEventHandler(DxfObrazek_DragDrop);
            m_dxfObrazek.DragOver += new DragEventHandler(DxfObrazek_DragOver);           
        }

        private void DxfObrazek_DragOver(object sender, DragEventArgs e)
        {
            //Konkrétní typ dragu nelze specifikovat kvůli předávání do soldero dll, kde nejsou definovány
            if (e.Data.GetDataPresent(typeof(DragObjektSchema)))
            {               
                // All lets the drop go through whatever effect the source allows;
                // DxfObrazek_DragDrop accepts Copy, Move or All.
                e.Effect = DragDropEffects.All;
            }            
            else 
            { 
                e.Effect = DragDropEffects.None; 
            }
        }

        private void DxfObrazek_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(DragObjektSchema)))
            {
                DragObjektSchema obj = (DragObjektSchema)e.Data.GetData(typeof(DragObjektSchema));
                if (e.Effect == DragDropEffects.Copy || e.Effect == DragDropEffects.Move || e.Effect == DragDropEffects.All)
                {
                    // The drop point is taken from the current cursor position converted to client
                    // coordinates, not from the event's screen point.
                    System.Drawing.Point pt = m_dxfObrazek.PointToClient(Cursor.Position);
                    KomponentaSchematu komp = VratObalkuNaSouradnicicich(pt.X, pt.Y);
                    string reg = null;
                    RegionEntityKresleni regEnt = VratRegionNaSouradnicicich(pt.X, pt.Y);
                    if (regEnt != null)
                    {
                        reg = regEnt.RegionID;
                    }
                    if (DropObjektuEvent != null)
                    {
                        // A missing component under the cursor gives a null target, while the
                        // dragged object is still passed.
                        DropObjektuEvent((komp != null ? komp.Objekt : null), reg, obj.Objekt);
                    }
                }
            }
        }

        private void DxfObrazek_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                // Delete acts on whatever lies under the mouse cursor, not on any selection.
                System.Drawing.Point pt = m_dxfObrazek.PointToClient(Cursor.Position);
                KomponentaSchematu komp = VratObalkuNaSouradnicicich(pt.X, pt.Y);
                string reg = null;
                RegionEntityKresleni regEnt = VratRegionNaSouradnicicich(pt.X, pt.Y);
                if (regEnt != null)
                {
                    reg = regEnt.RegionID;
                }
                // Nothing is raised when no component is hit, even if a region is.
                if (komp != null && DeleteObjektuEvent != null)
                {
                    DeleteObjektuEvent(komp.Objekt, reg);
                }
            }
        }

        private void DxfObrazek_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {             
                // Double-click coordinates are already client coordinates, so no conversion is
                // needed.
                KomponentaSchematu komp=VratObalkuNaSouradnicicich(e.X,e.Y);
                string reg = null;
                RegionEntityKresleni regEnt = VratRegionNaSouradnicicich(e.X, e.Y);
                if (regEnt != null)
                {
                    reg = regEnt.RegionID;
                }
                if (komp != null && VyberObjektuEvent != null)
                {
                    VyberObjektuEvent(komp.Objekt,reg);                
                }
            }
        }

        /// <summary>
        /// Najde Region na souřadnicích
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private RegionEntityKresleni VratRegionNaSouradnicicich(int x, int y)
        {
            m_dxfObrazek.XSouradniceZBoduObrazovky(x);
            m_dxfObrazek.YSouradniceZBoduObrazovky(y);

            // Regions are tested in client pixels against the Region objects stored by the
            // control, from the last drawn to the first, so the topmost region wins.
            for (int i = m_dxfObrazek.VykresleneRozpoznavaneRegiony.Count - 1; i >= 0; i--)
            {
                Tuple<Region, jsEntRegion> tpl = m_dxfObrazek.VykresleneRozpoznavaneRegiony[i];
                if (tpl.Item1.IsVisible(x, y))
                {
                    return tpl.Item2.m_regionEntityKresleni;
                }
            }
            return null;
        }

        /// <summary>
        /// Najde objekt dle souřadnic - poslední, (který na pozici je). Slouží jen pro zkoušení editace v C#
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private KomponentaSchematu VratObalkuNaSouradnicicich(int x, int y)
        {
            // The client point is converted to drawing coordinates and truncated to int before
            // testing the envelopes.
            int X = (int)m_dxfObrazek.XSouradniceZBoduObrazovky(x);
            int Y = (int)m_dxfObrazek.YSouradniceZBoduObrazovky(y);

            // Searching backwards returns the most recently added component when envelopes
            // overlap.
            for (int i = m_komponenty.Count - 1; i >= 0; i--)
            {
                KomponentaSchematu komp = m_komponenty[i];
                if (komp.BodVObalce(X, Y))
                {
                    return komp;
                }
            }
            return null;
        }       

        public void Reset()
        {
            // Empty data in the current format; the control is suspended and components and
            // regions are forgotten, so Napln must run again before generating.
            m_dxfObrazek.m_DxfData = new jsDxfObrazek(1, m_format);
            m_dxfObrazek.bSuspended = true;
            m_komponenty.Clear();
            m_dxfObrazek.VykresleneRozpoznavaneRegiony.Clear();
        }
     

        /// <summary>
        /// Vygeneruje všechny kreslící objekty uzlů ve schématu.
        /// </summary>
        /// <param name="chyby"></param>
        /// <param name="bResetPozice"></param>
        /// <param name="poleHladinDXF"></param>
        /// <returns></returns>
        public List<jsEntBase> GenerovatVsechnyKresliciEntity(Chyby chyby, bool bResetPozice = true, ArrayList poleHladinDXF = null)
        {
            // The layer list is read from the view's layer file only when the caller passes none.
            if (poleHladinDXF == null)
            {
                poleHladinDXF = new ArrayList();
                Global.OtevriSouborHladinDxf(m_cadView.CestaDXFModul_SouborHladin, ref poleHladinDXF);  
            }
            // The map keeps the first layer for each name, so later duplicates are ignored.
            Hashtable mapaHladinDXFEntit = new Hashtable();
            foreach (jsHladina hl in poleHladinDXF)
            {
                if (!mapaHladinDXFEntit.ContainsKey(hl.Jmeno))
                {
                    mapaHladinDXFEntit.Add(hl.Jmeno, hl);
                }
            }
            //Najít 4 superobalka
            float xMin = float.MaxValue;
            float xMax = float.MinValue;
            float yMin = float.MaxValue;
            float yMax = float.MinValue;
            foreach (KomponentaSchematu komp in m_komponenty)
            {
                foreach (PointF pt in komp.VratHranicniBody())
                {
                    if (xMin > pt.X) xMin = pt.X;
                    if (xMax < pt.X) xMax = pt.X;
                    if (yMin > pt.Y) yMin = pt.Y;
                    if (yMax < pt.Y) yMax = pt.Y;
                }
            }

            //Najít Vynucene meritko, Ma se najit jedno meritko, aby se meritko nemenilo pri zmene umisteni
            //ve schematu. Jinak se zmeni parametry v grafech a to neni spravne.
            double sirka = 0;
            double vyska = 0;
            // Canvas width and height for the current format.
            m_dxfObrazek.VelikostPlatnaDleFormatu(m_format, ref sirka, ref vyska);
            // A non-positive size after removing margins is clamped to 1, so the scale fit never
            // divides into a zero or negative space.
            sirka = sirka - (m_offsetZprava + m_offsetZleva);
            if (sirka <= 0) { sirka = 1; }

            vyska = vyska - (m_offsetShora + m_offsetZdola);
            if (vyska <= 0) { vyska = 1; }


            double meritko = 1;
            double IGNOROVAT_ZAPORNE_HODNOTY_x = IGNOROVAT_ZAPORNE_HODNOTY;
            double IGNOROVAT_ZAPORNE_HODNOTY_y = IGNOROVAT_ZAPORNE_HODNOTY;
            // Fitting runs only when neither both x extremes nor both y extremes are zero;
            // otherwise the scale stays 1.
            if (xMax != 0 || xMin != 0)
            {
                if (yMax != 0 || yMin != 0)
                {
                    // Only the positive extent from the origin is fitted: the room beyond the
                    // origin offset divided by the largest coordinate, e.g. height 200,
                    // m_y0VeVysledku 20, yMax 90 gives (200-20)/90 = 2.
                    float zbyvajiciSirka = xMax;
                    float zbyvajiciVyska = yMax;
                    double zbyvajiciVyskaMeritko = 1;
                    if (zbyvajiciVyska > 0)
                    {
                        zbyvajiciVyskaMeritko = (vyska - m_y0VeVysledku) / zbyvajiciVyska;
                    }
                    double zbyvajiciSirkaMeritko = 1;
                    if (zbyvajiciSirka > 0)
                    {
                        zbyvajiciSirkaMeritko = (sirka - m_x0VeVysledku) / zbyvajiciSirka;
                    }
                   
                    // The smaller scale is taken so both directions fit; a width scale of 3 and a
                    // height scale of 2 give 2.
                    if (zbyvajiciSirkaMeritko < zbyvajiciVyskaMeritko)
                    {
                        meritko = zbyvajiciSirkaMeritko;
                    }
                    else
                    {
                        meritko = zbyvajiciVyskaMeritko;
                    }
                     // Negative coordinates must fit into the origin offset, e.g. m_y0VeVysledku
                     // 40 and yMin -10 cap the scale at 4, while an offset of 15 would leave yMin
                     // ignored.
                     if (m_y0VeVysledku > IGNOROVAT_ZAPORNE_HODNOTY_y &&
                        m_y0VeVysledku > 0 && yMin<0)
                     {
                         double pomocne = m_y0VeVysledku / Math.Abs(yMin);
                        if (pomocne < meritko)
                        {
                            meritko = pomocne;
                        }
                     }
                  if (m_x0VeVysledku > IGNOROVAT_ZAPORNE_HODNOTY_x &&
                       m_x0VeVysledku > 0 && xMin < 0)
                    {
                        double pomocne = m_x0VeVysledku / Math.Abs(xMin);
                        if (pomocne < meritko)
                        {
                            meritko = pomocne;
                        }
                    }
                 
                }
            }

            
            // Final scale for parameter evaluation, entity generation and the canvas, e.g. fitted
            // 2 times m_meritkoVynucene 0.5 gives 1.
            float meritkoVynucene = (float)meritko * m_meritkoVynucene;
            // One map is shared by all components in this pass and passed to both entity
            // generators.
            Dictionary<string, evriVanView> mapaModuleCadView = new Dictionary<string, evriVanView>();
            List<jsEntBase> objektyKresleni = new List<jsEntBase>();
            

            for (int i = 0; i < m_komponenty.Count; i++)
            {
                KomponentaSchematu komp = m_komponenty[i];
                // The node's tree parameters are recalculated with the final scale and the
                // component's rotation before its geometry is produced; errors go into chyby.
                komp.Uzel.Strom.VypocetParametru.NovyPrepocetFunkceKonst(meritkoVynucene,komp.Rotace, chyby);

                //1) DXF generovani
                ArrayList dxfsoubory = komp.Uzel.DXFSoubory.VratPoleEntitDXFProVykresleni(komp.CADView.CestaCADKnihovna,komp.Uzel,ref chyby);
                List<jsEntBase> seznamEntitDXF = new List<jsEntBase>();
               
                // VCD entities are built only outside viewer mode; in viewer mode the list stays
                // empty.
                if (!m_bRezimVCDProhlizece)
                {
                    seznamEntitDXF = komp.Uzel.DXFSoubory.VratPoleEntitVCDProVykresleni(komp.CADView.CestaCADKnihovna, komp.Uzel, new List<Entita>(), komp.Px, komp.Py, komp.Rotace, 1, meritkoVynucene,
                                                    mapaHladinDXFEntit, mapaModuleCadView, ref chyby);
                }
                objektyKresleni.AddRange(seznamEntitDXF);
                
                //dxf soubory
                for (int j = 0; j < dxfsoubory.Count; j++)
                {
                    m_dxfObrazek.PridejDxf(1, (string)dxfsoubory[j], m_format, true, false);
                }

                //2) Kresleni entit bez VCD
                SchemataGeometrieEntity sge = komp.Uzel.SchemataGeometrieEntity;

                List<Entita> entityJednaVybrana;
                // The flag decides what VratPlatneEntity receives: an empty list, or a list
                // holding only the component's selected entity.
                if (!m_bVybraneEntityNetestovatPodminku)
                {
                    entityJednaVybrana = new List<Entita>();                    
                }
                else
                {
                    entityJednaVybrana = new List<Entita>();
                    entityJednaVybrana.Add(komp.EntitaSel);
                }

                List<Entita> platneEntity = sge.VratPlatneEntity(entityJednaVybrana);//new List<Entita>()=>neti testovat podminku, jen jedna <= bez testovani

                //Vlastní matice
                List<EntitaMatice> zakladniMatice = new List<EntitaMatice>();
                // A base transform is added only when the component is moved or rotated, so one at
                // 0,0 with rotation 0 is generated untransformed.
                if (komp.Px != 0 || komp.Py != 0 || komp.Rotace != 0)
                {
                    zakladniMatice.Add(new EntitaMatice(
                        Parametr.VytvorParametrKonstanta(komp.Px),
                        Parametr.VytvorParametrKonstanta(komp.Py),
                        Parametr.VytvorParametrKonstanta(komp.Rotace),
                         true, Parametr.VytvorPlatnouPodminkuPlatnosti(), ""));
                }
                // The block directory is the tree's full path in upper case with forward slashes,
                // e.g. c:\a\b becomes C:/A/B.
                List<string> adresarBloku = new List<string>() { (komp.Uzel.Strom.CelaCesta.ToUpper().Replace("\\", "/")) };
                // The selected entity is passed again here, separately from the filtered valid
                // entities.
                List<jsEntBase> seznamEntit = komp.Uzel.SchemataGeometrieEntity.GenerovatEntityKresleni(platneEntity, zakladniMatice, 1, meritkoVynucene, komp.Rotace, new List<Entita>() { komp.EntitaSel},
                  mapaHladinDXFEntit, adresarBloku, mapaModuleCadView, chyby);
                objektyKresleni.AddRange(seznamEntit);
               
            }

            //Překreslit data
             m_dxfObrazek.InicializujObrazek(m_cadView, 1, m_format, poleHladinDXF, 1, "", m_cadView.CestaDXFModul_Vzor, (int)(m_x0VeVysledku + m_offsetZleva), (int)(m_y0VeVysledku + m_offsetZdola), (float)meritkoVynucene, bResetPozice);

            // The returned list still has to be loaded into the canvas through Kresli or
            // VlozitDoSchemaObjektyKresleni.
            return objektyKresleni;
               
        }

        /// <summary>
        /// Pouze přídává data do dxf objektů, které mají danou referenci uživatelem.
        /// </summary>
        /// <param name="objektyKresleniCeleSchema"></param>
        /// <param name="hladinyKresleniVyber"></param>
        /// <param name="bResetovatPlatno"></param>
        /// <param name="bRegionyKreslit"></param>
        /// <param name="bKrelitBodPocatku"></param>
        /// <param name="chyby"></param>
        /// <param name="poleHladinDXF"></param>
        public void VlozitDoSchemaObjektyKresleni(List<jsEntBase> objektyKresleniCeleSchema, Hashtable hladinyKresleniVyber, bool bResetovatPlatno,bool bRegionyKreslit,bool bKrelitBodPocatku, Chyby chyby, ArrayList poleHladinDXF = null)
        {
            if (poleHladinDXF == null)
            {
                poleHladinDXF = new ArrayList();
                Global.OtevriSouborHladinDxf(m_cadView.CestaDXFModul_SouborHladin, ref poleHladinDXF);
            }
            Hashtable mapaHladinDXFEntit = new Hashtable();
            foreach (jsHladina hl in poleHladinDXF)
            {
                if (!mapaHladinDXFEntit.ContainsKey(hl.Jmeno))
                {
                    mapaHladinDXFEntit.Add(hl.Jmeno, hl);
                }
            }

            // With bResetovatPlatno the data start from an empty jsDxfObrazek; otherwise the
            // objects are added to what is already there.
            if (bResetovatPlatno)
            {
                m_dxfObrazek.m_DxfData = new jsDxfObrazek(1, m_format);
                m_dxfObrazek.VykresleneRozpoznavaneRegiony.Clear();
            }
            // Clearing here lets PridatObjektyDoDxf rebuild the region list from scratch when
            // regions are drawn.
            if (bRegionyKreslit)
            {
                m_dxfObrazek.VykresleneRozpoznavaneRegiony.Clear();
            }
            
            m_dxfObrazek.m_DxfData.PridatObjektyDoDxf(objektyKresleniCeleSchema, 1, mapaHladinDXFEntit, hladinyKresleniVyber, bRegionyKreslit,chyby);
            // Marks the data as loaded and lifts the suspension set by Reset; no Invalidate is
            // issued here, so the control repaints only when something else triggers it.
            m_dxfObrazek.m_bDataJsouNaplnena = true;
            m_dxfObrazek.m_bKreslitBodPocatku = bKrelitBodPocatku;
            m_dxfObrazek.bSuspended = false;
            
        }

        /// <summary>
        /// Kreslí celé schéma a pouze podle dat uložených v this objektu
        /// </summary>
        /// <param name="objektyKresleniCeleSchema"></param>
        /// <param name="hladinyKresleniVyber"></param>
        /// <param name="bResetovatPlatno"></param>
        /// <param name="bRegionyKreslit"></param>
        /// <param name="chyby"></param>
        /// <param name="poleHladinDXF"></param>
        public void Kresli(List<jsEntBase> objektyKresleniCeleSchema, Hashtable hladinyKresleniVyber, bool bResetovatPlatno, bool bRegionyKreslit,bool bKrelitBodPocatku, Chyby chyby, ArrayList poleHladinDXF = null)
        {
            if (poleHladinDXF == null)
            {
                poleHladinDXF = new ArrayList();
                Global.OtevriSouborHladinDxf(m_cadView.CestaDXFModul_SouborHladin, ref poleHladinDXF);
            }
            Hashtable mapaHladinDXFEntit = new Hashtable();
            foreach (jsHladina hl in poleHladinDXF)
            {
                if (!mapaHladinDXFEntit.ContainsKey(hl.Jmeno))
                {
                    mapaHladinDXFEntit.Add(hl.Jmeno, hl);
                }
            }

            if (bResetovatPlatno)
            {
                m_dxfObrazek.m_DxfData = new jsDxfObrazek(1, m_format);
                m_dxfObrazek.VykresleneRozpoznavaneRegiony.Clear();
            }
            if (bRegionyKreslit)
            {
                m_dxfObrazek.VykresleneRozpoznavaneRegiony.Clear();
            }
            m_dxfObrazek.m_DxfData.PridatObjektyDoDxf(objektyKresleniCeleSchema, 1, mapaHladinDXFEntit, hladinyKresleniVyber, bRegionyKreslit, chyby);
            m_dxfObrazek.m_bDataJsouNaplnena = true;
            m_dxfObrazek.m_bKreslitBodPocatku = bKrelitBodPocatku;
            m_dxfObrazek.bSuspended = false;
          
            // Same loading as VlozitDoSchemaObjektyKresleni, followed by a request to repaint the
            // control.
            m_dxfObrazek.Invalidate();
        }

        public void Kresli(Graphics g, int sirka, int vyska, int startX, int startY,
            ArrayList poleDodatecnychEntit, string dxfEntity, Hashtable mapaHladinDXFEntitFiltr, double dxfEntityMeritko,bool bKreslitPocatek)
        {

            m_dxfObrazek.m_bKreslitBodPocatku = bKreslitPocatek;
            // The transform is saved and restored at the end, so the translation to startX, startY
            // affects only this drawing.
            System.Drawing.Drawing2D.Matrix povodni = g.Transform.Clone();
            g.TranslateTransform(startX, startY);
            // The layer map is read from file only when the control has none yet.
            if (m_dxfObrazek.MapaHladin.Count == 0)
            {
                ArrayList poleHladinDXF = new ArrayList();
                Global.OtevriSouborHladinDxf(m_cadView.CestaDXFModul_SouborHladin,ref  poleHladinDXF);
                m_dxfObrazek.NactiMapuHladin(poleHladinDXF);
            }
            // Drawn at 0,0 because the translation already applied the start offset.
            m_dxfObrazek.KresliObrazekPrimo(true, g, sirka, vyska, 0, 0, poleDodatecnychEntit, 1, dxfEntity, mapaHladinDXFEntitFiltr, dxfEntityMeritko);
            g.Transform = povodni;
        }

        public bool VytvorDXF(string cesta, int sirka, int vyska, int startX, int startY,
            ArrayList poleDodatecnychEntit, string dxfEntity, Hashtable mapaHladinDXFEntitFiltr)
        {
            // The layer file is read on every call, unlike the Graphics overload which caches the
            // map in the control.
            ArrayList poleHladinDXF = new ArrayList();
            Global.OtevriSouborHladinDxf(m_cadView.CestaDXFModul_SouborHladin, ref poleHladinDXF);
            Hashtable mapaHladinDXFEntit = new Hashtable();
            foreach (jsHladina hl in poleHladinDXF)
            {
                if (!mapaHladinDXFEntit.ContainsKey(hl.Jmeno))
                {
                    mapaHladinDXFEntit.Add(hl.Jmeno, hl);
                }
            }
            // Returns the result of writing the loaded drawing to the file at cesta.
            return m_dxfObrazek.KresliObrazekPrimoDoDXF(cesta, sirka, vyska, 0, 0, mapaHladinDXFEntit, poleDodatecnychEntit, 1, dxfEntity, mapaHladinDXFEntitFiltr);
        }

        public void NastavFormatAReset(FormatVykresu format, float x0VeVysledku, float y0VeVysledku, float meritkoVynucene, float offsetZleva = 0, float offsetZprava = 0,float offsetShora = 0, float offsetZdola = 0)
        {
            m_format = format;
            m_x0VeVysledku = x0VeVysledku;
            m_y0VeVysledku = y0VeVysledku;
            m_meritkoVynucene = meritkoVynucene;
            m_offsetZleva = offsetZleva;
            m_offsetZprava = offsetZprava;
            m_offsetShora = offsetShora;
            m_offsetZdola = offsetZdola;
            // Reset also empties the component list, so Napln calls must follow before generating.
            Reset();
        }

        /// <summary>
        /// Objekt se odesle do grafické části k převzorkování.
        /// </summary>
        /// <param name="cadView">Modul, z kterého objekt pochází.</param>
        /// <param name="IDUzlu">ID uzlu, podle kterého nemůže objekt máteřské uzel.</param>
        /// <param name="Px">Parametry</param>
        /// <param name="Py"></param>
        /// <param name="rotace"></param>
        /// <param name="objekt">Objekt, který je nositelem informace podle které se odkazuje na.</param>
        /// <param name="entVybrana">Entita, která je uživatelem vybrána v tomto bloku. Plati, jen kdyz  m_bVybraneEntityNetestovatPodminku=true v konstruktoru.</param>
        public bool Napln(evriVanView cadView, string IDUzlu, double Px, double Py,double rotace,object objekt,Chyby chyby, Entita entVybrana = null)
        {
            ArrayList uzelKNC = new ArrayList();
            // The node is looked up by its DXF document ID; on failure an error is logged and
            // false returned with the component list unchanged.
            cadView.Strom.NajitUzlyDleDXFDokumentID(new ArrayList() { IDUzlu }, uzelKNC);
            if (uzelKNC.Count == 0)
            {
                chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim1, "Nepodařilo se najít obrázek s ID '" + IDUzlu + "'.", MistoAplikace.eNic, TypChyby.eChyba));
                return false;
            }

            // When several nodes share the ID, only the first is used.
            Uzel uzel = (Uzel)uzelKNC[0];
            // Envelope corners come from the node's evaluated envelope parameters; placement,
            // rotation, caller object and selected entity are stored with them.
            KomponentaSchematu komp = new KomponentaSchematu(
                cadView,
                uzel,
                Global.ToFloat(uzel.ObalkaX1.Vysledek),
                Global.ToFloat(uzel.ObalkaY1.Vysledek),
                Global.ToFloat(uzel.ObalkaX2.Vysledek),
                Global.ToFloat(uzel.ObalkaY2.Vysledek),
                (float)Px,
                (float)Py,
                (float)rotace,
                objekt,
                entVybrana);
            //Chyby
            if (!m_bRezimVCDProhlizece)
            {
                // Reported only when both x corners or both y corners are zero, e.g. x1 = x2 = 0;
                // x1 = x2 = 5 also has zero width but passes. The component is added and true
                // returned either way.
                if ((komp.x1 == 0 && komp.x2 == 0) || (komp.y1 == 0 && komp.y2 == 0))
                {
                    chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim1, "Uzel " + uzel.Nazev + ": šířka nebo výška obálky je nulová.", MistoAplikace.eKonfSchemataNastaveni, TypChyby.eChyba));
                }
            }
            m_komponenty.Add(komp);
            return true;
        }
        public void VratSirkuVyskuCelehoObsahu(out float sirka, out float vyska,out float xMin,out float yMin,out float xMax,out float yMax)
        {
            // Same bounding box as in GenerovatVsechnyKresliciEntity; with no components width and
            // height become negative infinity, since float.MinValue minus float.MaxValue
            // overflows.
            sirka = 0;
            vyska = 0;
            xMin = float.MaxValue;
            xMax = float.MinValue;
            yMin = float.MaxValue;
            yMax = float.MinValue;
            foreach (KomponentaSchematu komp in m_komponenty)
            {
                foreach (PointF pt in komp.VratHranicniBody())
                {
                    if (xMin > pt.X) xMin = pt.X;
                    if (xMax < pt.X) xMax = pt.X;
                    if (yMin > pt.Y) yMin = pt.Y;
                    if (yMax < pt.Y) yMax = pt.Y;
                }
            }
            sirka = xMax - xMin;
            vyska = yMax - yMin;
        }

      

       
    }

    /// <summary>
    /// Payload type the canvas accepts in drag-and-drop; Objekt is passed to DropObjektuEvent as
    /// the dropped object.
    /// </summary>
    public class DragObjektSchema
    {
        public object Objekt;
        public DragObjektSchema(object objekt)
        {
            Objekt = objekt;
        }
    }
}
