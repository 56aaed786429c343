/*
 * Places one block in the schema: a position, a scale and a rotation formula, plus an ID that
 * picks one of the node's CAD files. The inherited conversion returns an empty list. The overload
 * that takes the node does the drawing. It finds the file by ID, then either re-evaluates a nested
 * schema or reads a static DXF file and moves its entities into the block's placement. Opened
 * nested schemas are cached in a map the caller shares, keyed by lowercased path. Saving writes
 * encrypted tab-separated key lines between the entity markers. Loading matches the same keys in
 * plain lines, in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing;

namespace evriVan
{
    /// <summary>
    /// Třída entity bloku ve schématu
    /// </summary>
    public class EntitaBlok : Entita
    {
        /// Měřítko
        public Parametr Meritko;
        /// Zadání bloku
        public EntitaBlokZadani Zadani;
        /// ID bloku / jméno bloku v DXF souborovém prohlížeči - pro schéma to je IDSouboru, pô vykreslení v dxf se to vybírá podle jména (kvůli zpětné kompatibilitě)
        public string IDBloku;
        /// Otočení bodu
        public Parametr Rotace;

        /// <summary>
        /// Konstruktor třídy
        /// </summary>
        /// <param name="bod">Pozice</param>
        /// <param name="meritko">Měřítko</param>
        /// <param name="rotace">Rotace</param>
        /// <param name="nazevDXF">Název DXF</param>
        /// <param name="zadani">Zadání bloku</param>
        /// <param name="komentar">Komentář</param>
        /// <param name="podminkaPlatnosti">Podmínka platnosti</param>

        public EntitaBlok(EntitaBod bod, Parametr meritko, Parametr rotace, String nazevDXF, EntitaBlokZadani zadani, Parametr podminkaPlatnosti, String komentar)
            : base(bod, null, podminkaPlatnosti, komentar, "")
        {
            // The base gets no layer, so Hladina stays null for a block.
            Meritko = meritko;
            Rotace = rotace;
            // The base constructor does not set the type, so each subclass sets it itself.
            TypEntity = evriVan.TypEntity.eBlok;
            Zadani = zadani;
            // The name given to the constructor is kept as the ID that the conversion compares
            // with CadSoubor.ID.
            IDBloku = nazevDXF;
        }

        /// Konvertování do entity DXF
        public override object KonvertovatDoObjektuDxf(Matrix transMatice, float meritko, ref BodXY bod0ProRelativni)
        {                     
            // Returns an empty list, so this signature yields no drawing for a block; the overload
            // below, which receives the node, produces the entities.
            return new List<Entita>();
        }

        /// <summary>
        /// Vrací objekty s množinou entit kreslení v DXF formátu, jinak nevrací nic
        /// </summary>
        public List<jsEntBase> KonvertovatDoObjektuDxf(Matrix transMatice, Uzel uzel, float meritko, float meritkoKonst, float rotaceGlobal, Hashtable mapaHladin, List<string> seznamCestNadrazenychBloku, ref BodXY bod0ProRelativni,  Dictionary<string, evriVanView> mapaOtevrenychVCD, Chyby chyby)
        {         
            // Every exit returns this list; it is empty when the file is not found, cannot be
            // opened, or has a use that neither branch handles.
            List<jsEntBase> retVal = new List<jsEntBase>();
            
            //geometrické transformace - pro určení reálné pozice bodu
            BodXY bodNove = Bod.VratBodXY(meritko, bod0ProRelativni);
            PointF nb = new PointF((float)bodNove.X, (float)bodNove.Y);            
            PointF[] retval = { nb };
            transMatice.TransformPoints(retval);
            // The caller's relative origin moves to this block's untransformed position, so the
            // next relative entity measures from here; the nested-schema branch also reads it as
            // its shift.
            bod0ProRelativni = bodNove;

            // Linear search over the node's files; the first file whose ID equals IDBloku wins.
            CadSoubor cadSoubor = null;
            //najdu soubor podle jména
            foreach (CadSoubor soub in uzel.DXFSoubory.PoleDXFSouboru)
            {
                if (soub.ID == IDBloku)
                {
                    cadSoubor = soub;
                    break;
                }
            }

            if (cadSoubor == null)
            {
                // A missing definition is only a warning, and the block adds nothing to the
                // drawing.
                chyby.ZapisChybu(new ChybaEntita(RezimVystupu.eRezim1, "Nepodařilo se najít žádnou platnou definici bloku s ID = " + IDBloku + ".", TypChyby.eVarovani, uzel, this, null));
                return retVal;
            }
            else
            {     
                // Any use other than these two leaves the list empty and records no error.
                if (cadSoubor.PouzitiCADSouboru == PouzitiCadSouboru.eVCDSchema)
                {
                    evriVanView schemaVCD = null;
                    string cestaSouboruVCD = System.IO.Path.Combine(uzel.Strom.CadView.CestaCADKnihovna, cadSoubor.CestaVcADVKnihovne());
                    // The lowercased full path is the cache key, so paths that differ only in
                    // letter case share one opened schema.
                    string nazevSouboruVCD = cestaSouboruVCD.ToLower();

                    //má se dát do mapy otevřených souborů
                    if (mapaOtevrenychVCD.ContainsKey(nazevSouboruVCD))
                    {
                        // The cached view is reused and updated again below with this block's
                        // assignments, so it holds the values of whichever block used it last.
                        schemaVCD = mapaOtevrenychVCD[nazevSouboruVCD];
                    }
                    else
                    {
                        //natažení dat - načtu schéma
                        schemaVCD = uzel.Strom.CadView.VytvoritKopiiObjektu();
                        // If opening fails, the block yields nothing and nothing is cached, so a
                        // later block with the same file tries again.
                        if (!schemaVCD.OtevritSouborSchemaVCD(cestaSouboruVCD, ref chyby, false))
                        {
                            return retVal;
                        }
                        mapaOtevrenychVCD.Add(nazevSouboruVCD, schemaVCD);
                    }
                                        
                    Dictionary<string, string> slovnik = new Dictionary<string,string>();
                    //prevedu slovník
                    foreach (string nazevKlice in cadSoubor.Prirazeni.Keys)
                    {
                        // The keys are unique because they come from the assignment collection's
                        // own keys, so Add cannot meet a duplicate.
                        slovnik.Add(nazevKlice, cadSoubor.Prirazeni[nazevKlice].VratitVysledekJakoRetezec());
                    }
                    //natahám položky v editačních polích - aktualizace schématu
                    schemaVCD.Aktualizovat(slovnik, chyby);
                    
                    //přepočítám si konstanty
                    schemaVCD.Strom.VypocetParametru.NovyPrepocetFunkceKonst(meritkoKonst, rotaceGlobal, chyby);
                    
                    // The valid entities are read only after the assignments are applied and the
                    // constants recomputed, so conditions and formulas see this block's values.
                    List<Entita> originEntity = schemaVCD.Strom.Koren.SchemataGeometrieEntity.VratPlatneEntity(new List<Entita>());
                    List<EntitaMatice> posunovaciMatice = new List<EntitaMatice>();
                    Parametr ParPosunX = Parametr.VytvorParametrKonstanta(bod0ProRelativni.X);
                    Parametr ParPosunY = Parametr.VytvorParametrKonstanta(bod0ProRelativni.Y);
                    // Example: a block at (10, 5) with rotation 90 gives one matrix entity that
                    // shifts by 10, 5 and turns by 90.
                    Parametr ParRotace = Parametr.VytvorParametrKonstanta(Global.ToDouble(Rotace.Vysledek));                    

                    // This single matrix is the starting transform list for the nested entities.
                    posunovaciMatice.Add(new EntitaMatice(ParPosunX, ParPosunY, ParRotace, true, Parametr.VytvorPlatnouPodminkuPlatnosti(), ""));

                    //vypočítám si transformace pro našo entitu - matice pro blok

                    List<jsEntBase> vykresleneEntity = schemaVCD.Strom.Koren.SchemataGeometrieEntity.GenerovatEntityKresleni(originEntity, posunovaciMatice, Global.ToFloat(Meritko.Vysledek), meritkoKonst, rotaceGlobal, new List<Entita>(), mapaHladin, seznamCestNadrazenychBloku, mapaOtevrenychVCD, chyby, transMatice.Clone());

                    // The block's scale is passed as the scale. Clone gives the nested generation
                    // its own copy of the outer matrix.
                    retVal.AddRange(vykresleneEntity);                    
                }
                else if (cadSoubor.PouzitiCADSouboru == PouzitiCadSouboru.eDXFStaticky)
                {
                    //vygeneruji prirazeni            
                    Hashtable mapa = new Hashtable();                
                    foreach (string nazevKlice in cadSoubor.Prirazeni.Keys)
                    {
                        // Each assignment is evaluated to a string for ZkonkretizujDxfSpecial.
                        mapa.Add(nazevKlice, cadSoubor.Prirazeni[nazevKlice].VratitVysledekJakoRetezec());
                    }

                   // Dxf holds no open file (reading closes its own stream), so nothing is disposed.
                   Dxf dxfSoubor = new Dxf(System.IO.Path.Combine(uzel.Strom.CadView.CestaCADKnihovna, cadSoubor.CestaVcADVKnihovne()), 0);
                    {
                        // Filled by OtevriDxf with the reason when opening fails.
                        string popisChyby = "";
                        //otevřu soubor pro vyhledání bloků. Jinak má uvnitř v sekci entit jen blok                        
                        bool bOk = dxfSoubor.OtevriDxf(out popisChyby);

                        if (!bOk)
                        {                            
                            // Unlike a missing ID, an unreadable file is recorded as an error,
                            // prefixed with the node's name; the block yields nothing.
                            ChybaCadSoubor ceSoub = new ChybaCadSoubor(RezimVystupu.eRezim1, uzel.VratitBlizsiNazevUzlu() + ": " + popisChyby, TypChyby.eChyba, uzel, cadSoubor);
                            chyby.ZapisChybu(ceSoub);                            
                            return retVal;
                        }

                        // The file's own shift, rotation and assignment map are applied here. This
                        // block's placement is applied later, per entity.
                        dxfSoubor.ZkonkretizujDxfSpecial(new ArrayList(), Global.ToDouble(cadSoubor.ParametrPosunX.VratitVysledekJakoRetezec()), Global.ToDouble(cadSoubor.ParametrPosunY.VratitVysledekJakoRetezec()),
                          Global.ToDouble(cadSoubor.ParametrRotace.VratitVysledekJakoRetezec()), mapa, uzel.Strom.CadView.Slovnik, uzel.Strom.CadView.SlovnikVybranyJazyk);

                        // The transformed entities come back as DXF text and are parsed into
                        // entity objects by loading them into the drawing object below.
                        string polozkyDXF = dxfSoubor.VratTransformovaneEntity();


                        FormatVykresu papir = FormatVykresu.A0;
                        uiDxfObrazek p = new uiDxfObrazek();
                        int vrstvaNeni = 1;
                        ArrayList hladiny = new ArrayList();
                        // The drawing object is initialised with every layer in the layer map.
                        hladiny.AddRange(mapaHladin.Values);
                        p.InicializujObrazek(uzel, 1, papir, hladiny, vrstvaNeni, true, "", "", true);
                        bool bOtevritProcesy = false;

                        // After this call the parsed entities are read from
                        // p.m_DxfData.m_poleEntit.
                        p.PridejDxf(1, polozkyDXF, papir, bOtevritProcesy, false);

                        // The block's placement: the outer matrix, then this block's position,
                        // rotation and scale.
                        Matrix maticeBloku = transMatice.Clone();
                        maticeBloku.Translate((float)bodNove.X, (float)bodNove.Y, MatrixOrder.Prepend);
                        maticeBloku.Rotate(Global.ToFloat(Rotace.Vysledek), MatrixOrder.Prepend);
                        // Prepend makes the scale act first, then the rotation, then the
                        // translation, then the outer matrix. Example with an identity outer
                        // matrix: a point (1, 0), scale 2, rotation 90 and position (10, 5) goes
                        // to (2, 0), then (0, 2), then (10, 7).
                        maticeBloku.Scale(Global.ToFloat(Meritko.Vysledek), Global.ToFloat(Meritko.Vysledek), MatrixOrder.Prepend);
                        foreach (jsEntBase ent in p.m_DxfData.m_poleEntit)
                        {
                            // Region entities from the static file are left out. Every other
                            // entity is carried by the block's placement.
                            if (!(ent is jsEntRegion))
                            {
                                //překopíruji entity
                                jsEntBase entNova = Umistit(ent, maticeBloku);
                                retVal.Add(entNova);
                            }                            
                        }
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// A copy of an entity of the static file in the block's placement: its points moved, its
        /// radius, height and length scaled and its angles turned by the matrix.
        /// </summary>
        private static jsEntBase Umistit(jsEntBase ent, Matrix matice)
        {
            // Scale and angle come from transforming the unit X vector, which ignores translation.
            // Example: scale 2 and rotation 90 give (0, 2), so meritko 2 and uhel 90. This assumes
            // the matrix scales equally in X and Y.
            PointF[] smer = { new PointF(1, 0) };
            matice.TransformVectors(smer);
            double meritko = Math.Sqrt(smer[0].X * smer[0].X + smer[0].Y * smer[0].Y);
            double uhel = EntitaBod.RadToStupne(Math.Atan2(smer[0].Y, smer[0].X));
            if (ent is jsEntLine)
            {
                // The copy constructor keeps the parsed entity unchanged; only the copy is moved.
                jsEntLine cara = new jsEntLine((jsEntLine)ent);
                PointF[] body = { new PointF((float)cara.m_xStart, (float)cara.m_yStart), new PointF((float)cara.m_xEnd, (float)cara.m_yEnd) };
                matice.TransformPoints(body);
                cara.m_xStart = body[0].X; cara.m_yStart = body[0].Y; cara.m_xEnd = body[1].X; cara.m_yEnd = body[1].Y;
                return cara;
            }
            // One-element buffer shared by the circle, arc and text cases.
            PointF[] bod = new PointF[1];
            if (ent is jsEntCircle)
            {
                jsEntCircle kruznice = new jsEntCircle((jsEntCircle)ent);
                bod[0] = new PointF((float)kruznice.m_xStart, (float)kruznice.m_yStart);
                matice.TransformPoints(bod);
                kruznice.m_xStart = bod[0].X; kruznice.m_yStart = bod[0].Y; kruznice.m_radius *= meritko;
                return kruznice;
            }
            if (ent is jsEntArc)
            {
                jsEntArc oblouk = new jsEntArc((jsEntArc)ent);
                bod[0] = new PointF((float)oblouk.m_xStart, (float)oblouk.m_yStart);
                matice.TransformPoints(bod);
                oblouk.m_xStart = bod[0].X; oblouk.m_yStart = bod[0].Y; oblouk.m_radius *= meritko;
                // Arc angles turn by the same angle as the matrix, so the arc keeps its position
                // relative to its centre.
                oblouk.m_startAngle += uhel; oblouk.m_endAngle += uhel;
                return oblouk;
            }
            // Every entity that is not a line, circle or arc is taken as text, and the cast
            // requires it to be a jsEntText.
            jsEntText text = new jsEntText((jsEntText)ent);
            bod[0] = new PointF((float)text.m_xStart, (float)text.m_yStart);
            matice.TransformPoints(bod);
            // Both the height and the length to stretch the text to scale with the block.
            text.m_xStart = bod[0].X; text.m_yStart = bod[0].Y; text.m_height *= meritko; text.m_DelkaVdxf *= meritko;
            text.m_rotace += uhel;
            return text;
        }

        /// Název entity
        public override string Nazev()
        {
            return "Blok";
        }

        /// Vrací znakový řetězec s informací o entitě pro uložení do textového souboru
        public override String VratInfoProUlozeni()
        {
            StringBuilder retVal = new StringBuilder();

            // Each line is encrypted on its own and then ends with CRLF.
            retVal.Append(Sifrovani.ZasifrujRetezec(UKLADANI_START) + "\r\n");
            retVal.Append(Sifrovani.ZasifrujRetezec("TYP\t" + TypEntity) + "\r\n");
            // The point writes its own marked block with the suffix "_POZICE", which is what
            // NacistZeSouboru looks for.
            retVal.Append(Bod.VratInfoProUlozeni("_POZICE") + "\r\n");
            retVal.Append(Sifrovani.ZasifrujRetezec("MERITKO\t" + Meritko.Vzorec) + "\r\n");
            retVal.Append(Sifrovani.ZasifrujRetezec("ROTACE\t" + Rotace.Vzorec) + "\r\n");
            retVal.Append(Sifrovani.ZasifrujRetezec("PODMINKA\t" + PodminkaPlatnosti.Vzorec) + "\r\n");
            // The enum is written by name and read back with Enum.TryParse.
            retVal.Append(Sifrovani.ZasifrujRetezec("ZADANI\t" + Zadani) + "\r\n");
            retVal.Append(Sifrovani.ZasifrujRetezec("NAZEVDXF\t" + IDBloku) + "\r\n");
            retVal.Append(Sifrovani.ZasifrujRetezec("KOMENTAR\t" + Komentar) + "\r\n");
            retVal.Append(Sifrovani.ZasifrujRetezec(UKLADANI_KONEC) + "\r\n");

            return retVal.ToString();
        }

        /// Načítání informací o entitě ze souboru
        public override void NacistZeSouboru(ArrayList data)
        {
            // Keys are matched in any order, and unknown keys are ignored.
            for (int i = 0; i < data.Count; ++i)
            {
                string str = data[i].ToString();
                //naetnim si bod
                if (str == "[BOD_START]_POZICE")
                {
                    // Skips the start marker. The inner loop gathers the point's lines until the
                    // end marker.
                    i++;
                    ArrayList dataEntita = new ArrayList();
                    //ukladani bodu
                    for (; i < data.Count; ++i)
                    {
                        string s = data[i].ToString();
                        if (s == "[BOD_KONEC]")
                        {
                            // The point is loaded only when the end marker is found; without it,
                            // the gathered lines are dropped and the loop runs to the end of the
                            // data.
                            Bod.NacistBod(dataEntita);
                            break;
                        }
                        else
                        {
                            dataEntita.Add(s);
                        }
                    }
                }
                // After a point block, str is still the start marker, which matches no key. The
                // outer ++i then steps past the end marker.
                string[] sectena = str.Split('\t');

                if (sectena[0] == "PODMINKA")
                {
                    // Only the formula is replaced; the parameter object built by EntitaZeSouboru
                    // stays.
                    PodminkaPlatnosti.Vzorec = sectena[1];
                }
                else if (sectena[0] == "MERITKO")
                {
                    Meritko.Vzorec = sectena[1];
                }
                else if (sectena[0] == "ROTACE")
                {
                    Rotace.Vzorec = sectena[1];
                }
                else if (sectena[0] == "NAZEVDXF")
                {
                    IDBloku = sectena[1];
                }
                else if (sectena[0] == "ZADANI")
                {
                    // On a failed parse TryParse sets Zadani to the enum's default value rather
                    // than keeping the earlier one.
                    Enum.TryParse(sectena[1], out Zadani);
                }
                else if (sectena[0] == "KOMENTAR")
                {
                    Komentar = sectena[1];
                }
            }
        }

        /// Vrací bod, podle něhož se mají relativně posunovat entity
        public override EntitaBod VratBodProRelativniPozici()
        {
            // Entities placed relative to others measure from the block's position.
            return Bod;
        }

        /// Vrací pole objektů Bod, se vším se hýbe relativně
        public override List<EntitaBod> VratBodyProVypocet()
        {
            return new List<EntitaBod>() { Bod };
        }

        /// <summary>
        /// Vrací pole parametrů podle nichž se vypočítávají souřadnice entity
        /// </summary>
        public override List<Parametr> VratParametryProVypocet()
        {
            // Only scale and rotation are listed; the validity condition is not among them.
            return new List<Parametr>() { Meritko, Rotace };
        }

        /// Vrací text popisující typ zadání
        public override string VratTypZadaniPopis()
        {
            return VratTypZadaniPopis(Zadani);
        }

        public static string VratTypZadaniPopis(EntitaBlokZadani zadani)
        {
            //vrací popis pro uživatele
            if (zadani == EntitaBlokZadani.ePoziceMeritko)
            {
                // Only ePoziceMeritko has a description; every other value shows "-".
                return "Pozice, měřítko";
            }
            else
                return "-";
        }
        


        /// <summary>
        /// Vrací pole údajů udětu entity
        /// </summary>
        /// <param name="bVzorce">TRUE - v poli jsou vzorce, FALSE - v poli jsou problčítané výsledky</param>
        public override List<string> VratPoleUdajuProZobrazeni(bool bVzorce)
        {
            List<String> retVal = new List<String>();

            Bod.PridatBodHodnotySloupceDoPole(bVzorce, retVal);            
            // bVzorce chooses between the formula and the computed result.
            retVal.Add(bVzorce ? Meritko.Vzorec : Meritko.VratitVysledekJakoRetezec());            
            retVal.Add(bVzorce ? Rotace.Vzorec : Rotace.VratitVysledekJakoRetezec());
            // The ID is shown as it is in both modes.
            retVal.Add(IDBloku);            

            return retVal;
        }

        /// <summary>
        /// Vrací pole popisků údajů o entitě
        /// </summary>
        public override List<string> VratPopisyPoleUdajuProZobrazeni()
        {
            List<String> retVal = new List<String>();

            // The labels must stay in the same order as the values in VratPoleUdajuProZobrazeni.
            Bod.PridatBodPopisySloupceDoPole("Pozice", retVal);            
            retVal.Add("Měřítko");
            retVal.Add("Rotace");
            retVal.Add("ID bloku");            

            return retVal;
        }

        /// Vytvoření kopie
        public override Entita Kopie()
        {
            // The point and parameters are copied through their copy constructors, so editing the
            // copy's formulas leaves this block unchanged. The copy's Region is empty because the
            // constructor passes "".
            return new EntitaBlok(new EntitaBod(Bod), new Parametr(Meritko), new Parametr(Rotace), IDBloku, Zadani, new Parametr(PodminkaPlatnosti), Komentar);
        }
    }
}
