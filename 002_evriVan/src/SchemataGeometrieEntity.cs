/*
 * Keeps an ordered list of drawing entities for one Uzel and keeps their parameters in step with
 * the tree's parameter calculation (VypocetParametru): adding an entity registers its validity
 * condition, point coordinates and own parameters, and removing it unregisters the same set. The
 * Upravit methods copy values into an entity's existing parameter objects, then start a
 * recalculation and set the tree's edited flag. VratInfoProUlozeni and NacistZeSouboru turn the
 * list and the drawing position, format and scale into text lines and back.
 * GenerovatEntityKresleni turns a list of entities into jsEnt drawing objects: matrix entities
 * move one shared transform, block entities expand their CAD file recursively, and lines, circles
 * and arcs are grouped into coloured regions. RegionEntityKresleni holds one region's settings
 * with its drawing objects, and TextObjAdv draws a ZedGraph text centred under the chart.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.Windows.Forms;

namespace evriVan
{
    /// <summary>
    /// Geometrické entity schématu a generování entit kreslení.
    /// </summary>
    public class SchemataGeometrieEntity
    {
        #region KONSTANTY 
        /// <summary>
        /// Marker lines that VratInfoProUlozeni writes around the saved block; NacistZeSouboru does
        /// not look for them and only reacts to key prefixes and entity markers.
        /// </summary>
        public const string UKLADANI_START = "[GEOMETRIE_START]";
        public const string UKLADANI_KONEC = "[GEOMETRIE_KONEC]";
        #endregion

        #region DEKLARACE

        /// <summary>
        /// Owning node, set once in the constructor; every method reaches the parameter
        /// calculation, regions, CAD files and the edited flag through it, so it must not be null.
        /// </summary>
        Uzel m_uzel;
        /// <summary>
        /// Seznam entit (Podklady pro kreslení).
        /// </summary>
        private List<Entita> m_seznamEntit = new List<Entita>();
        /// <summary>
        /// Aktualní zadané měřítko kreslení.
        /// </summary>       
        private float m_meritkoKresleni = 1.0f;
        /// <summary>
        /// Formát výkresu, do jehož oblasti se má požadoval kreslení entit umísťovat.
        /// </summary>       
        private FormatVykresu m_formatVykresuKresleni;
        /// <summary>
        /// Poloha počátku kreslení entit v rámci listu výkresu - souřadnice X.
        /// </summary>
        private float m_pozicePocatkuKresleniX;
        /// <summary>
        /// Poloha počátku kreslení entit v rámci listu výkresu - souřadnice Y.
        /// </summary>
        private float m_pozicePocatkuKresleniY;

        #endregion


        #region KONSTRUKCE

        /// <summary>
        /// Only the node is stored; the entity list starts empty, the scale at 1.0, the drawing
        /// origin at 0,0 and the format at the enum's default value.
        /// </summary>
        public SchemataGeometrieEntity(Uzel uzel)
        {
            m_uzel = uzel;
        }        

        #endregion


        #region PROPERTY

        public Uzel Uzel
        {
            get { return m_uzel; }
        }

        /// <summary>
        /// Seznam entit (Podklady pro kreslení).
        /// </summary>
        public List<Entita> SeznamEntit
        {
            get { return m_seznamEntit; }
            // Assigning a new list registers and unregisters no parameters, so the calculation
            // keeps whatever PridatEntitu and OdebratEntitu left in it.
            set { m_seznamEntit = value; }
        }

        #endregion

        #region METODY
        /// <summary>
        /// Přidat do projektu nenový záznam s entitou.
        /// </summary>
        public bool PridatEntitu(Entita entita, Entita entPred)
        {
            // Inserts the new entity at the index of entPred, so entPred and everything after it
            // shift down by one: with A,B,C and entPred B, the result is A,X,B,C. A null entPred,
            // or one not in the list, appends at the end instead.
            if (entPred != null && m_seznamEntit.IndexOf(entPred) >= 0)
            {
                m_seznamEntit.Insert(m_seznamEntit.IndexOf(entPred), entita);
            }
            else
            {
                m_seznamEntit.Add(entita);
            }                       
            // After the list change, the validity condition, the four parameters of each point
            // (through PridatBodDoFronty) and the entity's own parameters are queued into the
            // calculation with the flag false, and the tree is marked edited; the method always
            // returns true.
            m_uzel.Strom.VypocetParametru.ZaraditNovyParametrDoVypoctu(entita.PodminkaPlatnosti, false);
            foreach (EntitaBod bod in entita.VratBodyProVypocet())
            {
                PridatBodDoFronty(bod);
            }            
            foreach (Parametr par in entita.VratParametryProVypocet())
            {
                m_uzel.Strom.VypocetParametru.ZaraditNovyParametrDoVypoctu(par, false);
            }            
            m_uzel.Strom.StromEditovanOdPoslednihoUlozeni = true;
            return true;
        }
        
        /// <summary>
        /// Upravit entitu - Úsečka.
        /// </summary>
        public bool UpravitEntituCaru(EntitaCara entCara, EntitaBod bod1, EntitaBod bod2, Parametr hladina, Parametr podminka,
                                        string komentar, string region)
        {                        
            // The Upravit methods write into the parameter objects the entity already owns,
            // copying value, formula and references from the given parameters, so the objects
            // registered by PridatEntitu stay the same ones.
            entCara.PodminkaPlatnosti.DosaditHodnotuParametruVcetneVzorceVcetneReferenci(podminka, m_uzel.Strom.VypocetParametru);
            DosaditBodDoBodu(entCara.Bod, bod1);
            DosaditBodDoBodu(entCara.Bod2, bod2);
            entCara.Hladina.DosaditHodnotuParametruVcetneVzorceVcetneReferenci(hladina, m_uzel.Strom.VypocetParametru);
            entCara.Komentar = komentar;
            entCara.Region = region;
            Chyby chyby = new Chyby();            
            // A recalculation starts with an empty assignment map; its Chyby collector is local
            // and dropped, so no error from it reaches the caller, and the method returns true
            // either way.
            m_uzel.Strom.VypocetParametru.ZahajitNovyPrepocetNaZakladeZmenyPar(new Dictionary<string, Prirazeni>(), null, null, chyby, null, false);                        
            m_uzel.Strom.StromEditovanOdPoslednihoUlozeni = true;
            return true;
        }

        /// <summary>
        /// Upravit entitu - Kružnice.
        /// </summary>
        public bool UpravitEntituKruznicePolomer(EntitaKruznice entKruznice, EntitaBod bod1, Parametr parPolomer, Parametr hladina, Parametr podminka, 
                                                    string komentar, string region)
        {
            // Sets the circle's input mode to centre plus radius before the centre point and
            // radius are copied in.
            entKruznice.Zadani = EntitaKruzniceZadani.eStredPolomer;
            entKruznice.PodminkaPlatnosti.DosaditHodnotuParametruVcetneVzorceVcetneReferenci(podminka, m_uzel.Strom.VypocetParametru);
            DosaditBodDoBodu(entKruznice.Bod, bod1);
            entKruznice.Polomer.DosaditHodnotuParametruVcetneVzorceVcetneReferenci(parPolomer, m_uzel.Strom.VypocetParametru);
            entKruznice.Hladina.DosaditHodnotuParametruVcetneVzorceVcetneReferenci(hladina, m_uzel.Strom.VypocetParametru);
            entKruznice.Komentar = komentar;
            entKruznice.Region = region;
            Chyby chyby = new Chyby();
            m_uzel.Strom.VypocetParametru.ZahajitNovyPrepocetNaZakladeZmenyPar(new Dictionary<string, Prirazeni>(), null, null, chyby, null, false);
            m_uzel.Strom.StromEditovanOdPoslednihoUlozeni = true;
            return true;
        }

        /// <summary>
        /// Upravit entitu - Matice.
        /// </summary>
        public bool UpravitEntituMatice(EntitaMatice entMatice, Parametr parPosunX, Parametr parPosunY, Parametr parRotace,
                                        Parametr hladina, Parametr podminka, string komentar)
        {
            // A matrix entity carries shift X/Y and rotation but no layer or region, so only
            // condition, offsets, rotation and comment are written.
            entMatice.PodminkaPlatnosti.DosaditHodnotuParametruVcetneVzorceVcetneReferenci(podminka, m_uzel.Strom.VypocetParametru);
            entMatice.PosunX.DosaditHodnotuParametruVcetneVzorceVcetneReferenci(parPosunX, m_uzel.Strom.VypocetParametru);
            entMatice.PosunY.DosaditHodnotuParametruVcetneVzorceVcetneReferenci(parPosunY, m_uzel.Strom.VypocetParametru);
            entMatice.Rotace.DosaditHodnotuParametruVcetneVzorceVcetneReferenci(parRotace, m_uzel.Strom.VypocetParametru);
            entMatice.Komentar = komentar;
            Chyby chyby = new Chyby();
            m_uzel.Strom.VypocetParametru.ZahajitNovyPrepocetNaZakladeZmenyPar(new Dictionary<string, Prirazeni>(), null, null, chyby, null, false);
            m_uzel.Strom.StromEditovanOdPoslednihoUlozeni = true;
            return true;
        }

        /// <summary>
        /// Upravit entitu - Oblouk - Startovací zadání.
        /// </summary>
        public bool UpravitEntituOblouk(EntitaOblouk entOblouk, EntitaBod bodStred, Parametr parPolomer, Parametr parUhelStart, Parametr parUhelKonec,
                                        Parametr hladina, Parametr podminka, ObloukOrientaceUhlu orientaceUhlu, string komentar, string region)
        {
            // The three arc overloads differ only in input mode; each sets Zadani to its own mode
            // and copies only the values that mode uses, leaving the arc's other values as they
            // were.
            entOblouk.OrientaceUhlu = orientaceUhlu;
            entOblouk.PodminkaPlatnosti.DosaditHodnotuParametruVcetneVzorceVcetneReferenci(podminka, m_uzel.Strom.VypocetParametru);
            DosaditBodDoBodu(entOblouk.Bod, bodStred);
            entOblouk.Polomer.DosaditHodnotuParametruVcetneVzorceVcetneReferenci(parPolomer, m_uzel.Strom.VypocetParametru);
            entOblouk.UhelStart.DosaditHodnotuParametruVcetneVzorceVcetneReferenci(parUhelStart, m_uzel.Strom.VypocetParametru);
            entOblouk.UhelKonec.DosaditHodnotuParametruVcetneVzorceVcetneReferenci(parUhelKonec, m_uzel.Strom.VypocetParametru);
            entOblouk.Hladina.DosaditHodnotuParametruVcetneVzorceVcetneReferenci(hladina, m_uzel.Strom.VypocetParametru);
            // Centre, radius, start angle and end angle mode.
            entOblouk.Zadani = EntitaObloukZadani.eStredPolomerUhly;            
            entOblouk.Komentar = komentar;
            entOblouk.Region = region;
            Chyby chyby = new Chyby();
            m_uzel.Strom.VypocetParametru.ZahajitNovyPrepocetNaZakladeZmenyPar(new Dictionary<string, Prirazeni>(), null, null, chyby, null, false);
            m_uzel.Strom.StromEditovanOdPoslednihoUlozeni = true;
            return true;
        }

        /// <summary>
        /// Upravit entitu - Oblouk - StartovStred, PoBod, KoBod.
        /// </summary>
        public bool UpravitEntituOblouk(EntitaOblouk entOblouk, EntitaBod bodStred, EntitaBod bodPocatek, EntitaBod bodKonec,
                                        Parametr hladina, Parametr podminka, ObloukOrientaceUhlu orientaceUhlu, string komentar, string region)
        {
            entOblouk.OrientaceUhlu = orientaceUhlu;
            entOblouk.PodminkaPlatnosti.DosaditHodnotuParametruVcetneVzorceVcetneReferenci(podminka, m_uzel.Strom.VypocetParametru);
            DosaditBodDoBodu(entOblouk.Bod, bodStred);
            DosaditBodDoBodu(entOblouk.BodPocatek, bodPocatek);
            DosaditBodDoBodu(entOblouk.BodKonec, bodKonec);            
            entOblouk.Hladina.DosaditHodnotuParametruVcetneVzorceVcetneReferenci(hladina, m_uzel.Strom.VypocetParametru);
            // Centre, start point and end point mode; radius and angles are not touched here.
            entOblouk.Zadani = EntitaObloukZadani.eStredPocatekKonec;            
            entOblouk.Komentar = komentar;
            entOblouk.Region = region;
            Chyby chyby = new Chyby();
            m_uzel.Strom.VypocetParametru.ZahajitNovyPrepocetNaZakladeZmenyPar(new Dictionary<string, Prirazeni>(), null, null, chyby, null, false);
            m_uzel.Strom.StromEditovanOdPoslednihoUlozeni = true;
            return true;
        }

        /// <summary>
        /// Upravit entitu - Oblouk - StartovStred, PoBod, Uhel.
        /// </summary>
        public bool UpravitEntituOblouk(EntitaOblouk entOblouk, EntitaBod bodStred, EntitaBod bodPocatek, Parametr parUhel,
                                        Parametr hladina, Parametr podminka, ObloukOrientaceUhlu orientaceUhlu, string komentar, string region)
        {
            entOblouk.OrientaceUhlu = orientaceUhlu;
            entOblouk.PodminkaPlatnosti.DosaditHodnotuParametruVcetneVzorceVcetneReferenci(podminka, m_uzel.Strom.VypocetParametru);
            DosaditBodDoBodu(entOblouk.Bod, bodStred);
            DosaditBodDoBodu(entOblouk.BodPocatek, bodPocatek);
            entOblouk.UhelOblouku.DosaditHodnotuParametruVcetneVzorceVcetneReferenci(parUhel, m_uzel.Strom.VypocetParametru);
            entOblouk.Hladina.DosaditHodnotuParametruVcetneVzorceVcetneReferenci(hladina, m_uzel.Strom.VypocetParametru);
            // Centre, start point and arc angle mode; the end point is not touched here.
            entOblouk.Zadani = EntitaObloukZadani.eStredPocatekUhel;    
            entOblouk.Komentar = komentar;
            entOblouk.Region = region;
            Chyby chyby = new Chyby();
            m_uzel.Strom.VypocetParametru.ZahajitNovyPrepocetNaZakladeZmenyPar(new Dictionary<string, Prirazeni>(), null, null, chyby, null, false);
            m_uzel.Strom.StromEditovanOdPoslednihoUlozeni = true;
            return true;
        }

        /// <summary>
        /// Upravit entitu - Text.
        /// </summary>
        public bool UpravitEntituText(EntitaText entText, EntitaBod bodStred, Parametr parText, Parametr parVyska, Parametr parDelka, Parametr parRotace,
                                        PosicePocatkuTextu poziceTextu, Parametr hladina, Parametr podminka, string komentar, 
                                        bool bPozadi, bool bPodtrzeni, bool bKurziva)
        {
            // Text gets its string, height, length and rotation as parameters, while anchor
            // position and the background, underline and italic flags are stored directly.
            entText.PodminkaPlatnosti.DosaditHodnotuParametruVcetneVzorceVcetneReferenci(podminka, m_uzel.Strom.VypocetParametru);
            DosaditBodDoBodu(entText.Bod, bodStred);
            entText.Text.DosaditHodnotuParametruVcetneVzorceVcetneReferenci(parText, m_uzel.Strom.VypocetParametru);
            entText.Vyska.DosaditHodnotuParametruVcetneVzorceVcetneReferenci(parVyska, m_uzel.Strom.VypocetParametru);
            entText.Delka.DosaditHodnotuParametruVcetneVzorceVcetneReferenci(parDelka, m_uzel.Strom.VypocetParametru);
            entText.Rotace.DosaditHodnotuParametruVcetneVzorceVcetneReferenci(parRotace, m_uzel.Strom.VypocetParametru);
            entText.Hladina.DosaditHodnotuParametruVcetneVzorceVcetneReferenci(hladina, m_uzel.Strom.VypocetParametru);
            entText.PozicePocatkuTextu = poziceTextu;
            entText.Komentar = komentar;
            entText.bPozadi = bPozadi;
            entText.bPodtrzeni = bPodtrzeni;
            entText.bKurziva = bKurziva;            
            Chyby chyby = new Chyby();
            m_uzel.Strom.VypocetParametru.ZahajitNovyPrepocetNaZakladeZmenyPar(new Dictionary<string, Prirazeni>(), null, null, chyby, null, false);
            m_uzel.Strom.StromEditovanOdPoslednihoUlozeni = true;
            return true;
        }

        /// <summary>
        /// Upravit entity - Blok.
        /// </summary>
        public bool UpravitEntituBlok(EntitaBlok entBlok, EntitaBod bodPozice, Parametr parMeritko, Parametr parRotace, string nazevDXF, 
                                    Parametr podminka, string komentar)
        {
            entBlok.PodminkaPlatnosti.DosaditHodnotuParametruVcetneVzorceVcetneReferenci(podminka, m_uzel.Strom.VypocetParametru);            
            DosaditBodDoBodu(entBlok.Bod, bodPozice);
            entBlok.Meritko.DosaditHodnotuParametruVcetneVzorceVcetneReferenci(parMeritko, m_uzel.Strom.VypocetParametru);
            entBlok.Rotace.DosaditHodnotuParametruVcetneVzorceVcetneReferenci(parRotace, m_uzel.Strom.VypocetParametru);
            // IDBloku is later matched against the IDs of the node's CAD files in
            // GenerovatEntityKresleni to find the file to insert.
            entBlok.IDBloku = nazevDXF;
            entBlok.Komentar = komentar;
            Chyby chyby = new Chyby();
            m_uzel.Strom.VypocetParametru.ZahajitNovyPrepocetNaZakladeZmenyPar(new Dictionary<string, Prirazeni>(), null, null, chyby, null, false);
            m_uzel.Strom.StromEditovanOdPoslednihoUlozeni = true;
            return true;
        }

        /// <summary>
        /// Dosadit souřadnice, úhel a délku zdrojového bodu do cílového bodu.
        /// </summary>
        public void DosaditBodDoBodu(EntitaBod bodCil, EntitaBod bodZdroj)
        {
            // Copies the four parameters of a point one by one (X, Y, angle, length) into the
            // target's own objects, using the same formula and reference copy as the entity
            // parameters.
            bodCil.X.DosaditHodnotuParametruVcetneVzorceVcetneReferenci(bodZdroj.X, m_uzel.Strom.VypocetParametru);
            bodCil.Y.DosaditHodnotuParametruVcetneVzorceVcetneReferenci(bodZdroj.Y, m_uzel.Strom.VypocetParametru);
            bodCil.Uhel.DosaditHodnotuParametruVcetneVzorceVcetneReferenci(bodZdroj.Uhel, m_uzel.Strom.VypocetParametru);
            bodCil.Delka.DosaditHodnotuParametruVcetneVzorceVcetneReferenci(bodZdroj.Delka, m_uzel.Strom.VypocetParametru);
        }

        /// <summary>
        /// Registers the four parameters of one point in the calculation; OdebratBodZFronty removes
        /// the same four.
        /// </summary>
        public void PridatBodDoFronty(EntitaBod bod)
        {
            m_uzel.Strom.VypocetParametru.ZaraditNovyParametrDoVypoctu(bod.X, false);
            m_uzel.Strom.VypocetParametru.ZaraditNovyParametrDoVypoctu(bod.Y, false);
            m_uzel.Strom.VypocetParametru.ZaraditNovyParametrDoVypoctu(bod.Delka, false);
            m_uzel.Strom.VypocetParametru.ZaraditNovyParametrDoVypoctu(bod.Uhel, false);
        }

        /// <summary>
        /// Odebrat entitu ze seznamu a odebrat ze všech prvků, proměnných a fronty.
        /// </summary>
        public bool OdebratEntitu(Entita entita)
        {
            // Mirrors PridatEntitu: List.Remove returns false without an exception when the entity
            // is absent, and the parameter records are still deleted in that case.
            m_seznamEntit.Remove(entita);            
            m_uzel.Strom.VypocetParametru.VymazatZaznamExistenceParametru(entita.PodminkaPlatnosti);
            foreach (EntitaBod bod in entita.VratBodyProVypocet())
            {
                OdebratBodZFronty(bod);
            }            
            foreach (Parametr par in entita.VratParametryProVypocet())
            {
                m_uzel.Strom.VypocetParametru.VymazatZaznamExistenceParametru(par);
            }            
            m_uzel.Strom.StromEditovanOdPoslednihoUlozeni = true;
            return true;
        }

        /// <summary>
        /// Odebrat parametry bodu z výpočtu.        
        /// </summary>
        public void OdebratBodZFronty(EntitaBod bod)
        {
            // Deletes the existence records of the point's X, Y, length and angle from the
            // calculation.
            m_uzel.Strom.VypocetParametru.VymazatZaznamExistenceParametru(bod.X);
            m_uzel.Strom.VypocetParametru.VymazatZaznamExistenceParametru(bod.Y);
            m_uzel.Strom.VypocetParametru.VymazatZaznamExistenceParametru(bod.Delka);
            m_uzel.Strom.VypocetParametru.VymazatZaznamExistenceParametru(bod.Uhel);
        }

        /// <summary>
        /// Posunout entitu v seznamu.
        /// </summary>
        public void Posun(Entita entita, bool bPosunNahoru)
        {
            // Moves the entity by one place by removing and reinserting it: with A,B,C, moving B
            // up gives B,A,C and moving B down gives A,C,B. Moving the first item up or the last
            // item down does nothing. The entity must be in the list.
            int idxVRentity = m_seznamEntit.IndexOf(entita);            

            if (bPosunNahoru)
            {
                if (idxVRentity == 0)
                {
                    return;
                }
                m_seznamEntit.RemoveAt(idxVRentity);
                m_seznamEntit.Insert(idxVRentity - 1, entita);
            }
            else
            {
                if (idxVRentity == m_seznamEntit.Count - 1)
                {
                    return;
                }
                m_seznamEntit.RemoveAt(idxVRentity);
                m_seznamEntit.Insert(idxVRentity + 1, entita);
            }         
        }

        /// <summary>
        /// Vrátí info pro uložení.
        /// </summary>
        public string VratInfoProUlozeni()
        {
            // Each header line is "KEY<TAB>value" passed through Sifrovani.ZasifrujRetezec and
            // ended with CRLF. Floats are formatted in the current culture, and the comma is
            // replaced by a period so that 1,5 is written as 1.5 in every culture. The format is
            // written as its enum name.
            StringBuilder vystup = new StringBuilder();
            vystup.Append(Sifrovani.ZasifrujRetezec(UKLADANI_START) + "\r\n");
            vystup.Append(Sifrovani.ZasifrujRetezec("POZICEKRESLENIX" + "\t" + m_pozicePocatkuKresleniX.ToString().Replace(",", ".")) + "\r\n");
            vystup.Append(Sifrovani.ZasifrujRetezec("POZICEKRESLENIY" + "\t" + m_pozicePocatkuKresleniY.ToString().Replace(",", ".")) + "\r\n");
            vystup.Append(Sifrovani.ZasifrujRetezec("FORMATVYKRESUKRESLENI" + "\t" + m_formatVykresuKresleni) + "\r\n");            
            vystup.Append(Sifrovani.ZasifrujRetezec("MERITKOKRESLENI" + "\t" + m_meritkoKresleni.ToString().Replace(",", ".")) + "\r\n");            
            
            foreach (Entita ent in m_seznamEntit)
            {
                // Entity lines are appended as the entity returns them, without passing through
                // Sifrovani here.
                vystup.Append(ent.VratInfoProUlozeni() + "\r\n");
            }
            vystup.Append(Sifrovani.ZasifrujRetezec(UKLADANI_KONEC) + "\r\n");
            return vystup.ToString();
        }

        /// <summary>
        /// Načte ze souboru.
        /// </summary>
        public void NacistZeSouboru(ArrayList data)
        {            
            // Reads plain "KEY<TAB>value" lines and entity blocks; lines it does not recognise are
            // skipped. Loaded entities are appended to the current list, which is not cleared
            // first, and their parameters are not queued into the calculation here.
            for (int idx = 0; idx < data.Count; idx++)
            {
                // Concatenating with an empty string turns a null item into "" and any other
                // object into its string form.
                string radek = data[idx] + "";                

                if (radek.StartsWith("POZICEKRESLENIX" + "\t"))
                {
                    string[] radkyParametru = radek.Split('\t');
                    if (radkyParametru.Length > 1)
                    {
                        // Global.ToFloat reads the value after the first tab; a line that has only
                        // the key and a tab gives an empty value, which is passed on as it is.
                        m_pozicePocatkuKresleniX = Global.ToFloat(radkyParametru[1].Trim());
                    }
                }
                else if (radek.StartsWith("POZICEKRESLENIY" + "\t"))
                {
                    string[] radkyParametru = radek.Split('\t');
                    if (radkyParametru.Length > 1)
                    {
                        m_pozicePocatkuKresleniY = Global.ToFloat(radkyParametru[1].Trim());
                    }
                }

                else if (radek.StartsWith("FORMATVYKRESUKRESLENI" + "\t"))
                {
                    string[] radkyParametru = radek.Split('\t');
                    if (radkyParametru.Length > 1)
                    {
                        // Enum.TryParse sets the field to the default FormatVykresu value when the
                        // text is not a member name, so a bad value resets the format instead of
                        // keeping the old one.
                        Enum.TryParse(radkyParametru[1] + "", out m_formatVykresuKresleni);
                    }
                }

                else if (radek.StartsWith("MERITKOKRESLENI" + "\t"))
                {
                    string[] radkyParametru = radek.Split('\t');
                    if (radkyParametru.Length > 1)
                    {
                        m_meritkoKresleni = Global.ToFloat(radkyParametru[1].Trim());
                    }
                }
                
                else if (radek == "[ENTITA_START]")
                {                    
                    // Collects the lines of one entity up to [ENTITA_KONEC]. The TYP line selects
                    // the type and is not passed on; every other line goes to
                    // Entita.EntitaZeSouboru. If the end marker is missing, the loop runs to the
                    // end of the data and the entity is dropped. The index is left on the end
                    // marker, and the outer loop's increment steps past it.
                    ArrayList entData = new ArrayList();
                    string typEntity = "";                    
                    idx++;
                    while (idx < data.Count)
                    {
                        radek = data[idx] + "";
                        if (radek.StartsWith("TYP" + "\t"))
                        {
                            string[] radkyParametru = radek.Split('\t');
                            if (radkyParametru.Length > 1)
                            {
                                typEntity = radkyParametru[1];
                            }
                        }
                        else if (radek == "[ENTITA_KONEC]")
                        {
                            m_seznamEntit.Add(Entita.EntitaZeSouboru(typEntity, entData));                        
                            break;
                        }
                        else
                        {
                            entData.Add(radek);
                        }                        
                        idx++;
                    }                    
                }                
            }
        }

        /// <summary>
        /// Z dané kolekce entit vrací jen platné entity (podle podmínky platnosti).
        /// </summary>
        public List<Entita> VratPlatneEntity(List<Entita> entityBezTestuPodminky)
        {
            // Walks the class's own list, not the argument, so the order of the result matches
            // m_seznamEntit. An entity is kept when its condition evaluates true or when it is
            // listed in entityBezTestuPodminky, which must not be null.
            List<Entita> vystup = new List<Entita>();
            foreach (Entita ent in m_seznamEntit)
            {
                if (ent.PodminkaPlatnosti.HodnotaJakoBoolean() || entityBezTestuPodminky.Contains(ent))
                {
                    vystup.Add(ent);
                }
            }
            return vystup;
        }

        /// <summary>
        /// Generování entit kreslení.
        /// </summary>
        public List<jsEntBase> GenerovatEntityKresleni(List<Entita> entity, List<EntitaMatice> maticeNastaveniPozice, float meritko, float meritkoKonst, 
            float rotaceGlobal, List<Entita> entVybrane, Hashtable mapaHladin, List<string> seznamCestNadrazenychBloku, 
            Dictionary<string, evriVanView> mapaOtevrenychVCD, Chyby chyby, System.Drawing.Drawing2D.Matrix pocatecniMatice = null)
        {
            // This offset is passed by ref to every conversion, including nested blocks, so each
            // conversion sees the value the previous one left.
            BodXY offsetTextTest = new BodXY(0, 0);
            // The caller's starting matrix is cloned, so the transforms below never change the
            // caller's object.
            System.Drawing.Drawing2D.Matrix maticeNastaveni = pocatecniMatice == null ? new System.Drawing.Drawing2D.Matrix() : pocatecniMatice.Clone();            
            Dictionary<string, RegionEntityKresleni> mapaRegionuEnt = new Dictionary<string, RegionEntityKresleni>();

            #region INICIALIZACE MATICE SLOUZICI PRO UMISTENI BLOKU

            // Each positioning matrix adds a translation scaled by meritko and, when nonzero, a
            // rotation in degrees. Prepend means later entries act in the frame left by earlier
            // ones: a 90° rotation followed by a shift of (5,0) at meritko 2 moves points 10 units
            // along the rotated X axis.
            foreach (EntitaMatice entMatKresleni in maticeNastaveniPozice)
            {
                maticeNastaveni.Translate(Global.ToFloat(entMatKresleni.PosunX.Vysledek) * meritko,
                    Global.ToFloat(entMatKresleni.PosunY.Vysledek) * meritko, System.Drawing.Drawing2D.MatrixOrder.Prepend);
                float rotace = Global.ToFloat(entMatKresleni.Rotace.Vysledek);
                if (rotace != 0)
                {
                    maticeNastaveni.Rotate(rotace, System.Drawing.Drawing2D.MatrixOrder.Prepend);
                }
            }

            #endregion

            // maticeBloky is the working transform for every converted entity; matrix entities in
            // the list change it, and it is reset from maticeNastaveni when a matrix is not
            // incremental.
            System.Drawing.Drawing2D.Matrix maticeBloky = maticeNastaveni.Clone();
            List<jsEntBase> vystup = new List<jsEntBase>();
            foreach (Entita ent in entity)
            {
                string aktualniHladinaText = null;
                // Only lines, circles and arcs are put into regions; text and blocks are never
                // added to a region.
                if (ent.TypEntity == TypEntity.eCara)
                {
                    aktualniHladinaText = ent.Hladina.VratitVysledekJakoRetezec();
                    jsEntLine entCara = (jsEntLine)ent.KonvertovatDoObjektuDxf(maticeBloky, meritko, ref offsetTextTest);
                    if (entVybrane.Contains(ent))
                    {
                        entCara.m_bSelected = true;
                    }
                    vystup.Add(entCara);                    
                    #region PŘIŘAZENÍ REGIONU
                    // The first entity found for a region creates its RegionEntityKresleni; later
                    // ones join it. An unknown region name logs an error, but the entity is still
                    // drawn.
                    if (ent.Region != "")
                    {
                        SchemataRegion reg = m_uzel.SchemataRegiony.VratRegion(ent.Region);
                        if (reg != null)
                        {
                            if (!mapaRegionuEnt.ContainsKey(ent.Region))
                            {
                                mapaRegionuEnt.Add(ent.Region, new RegionEntityKresleni(reg));
                            }
                            mapaRegionuEnt[ent.Region].EntityKresleni.Add(entCara);
                        }
                        else
                        {
                            chyby.ZapisChybu(new ChybaEntita(RezimVystupu.eRezim1, "Neznámý region '" + ent.Region + "'.", TypChyby.eChyba, m_uzel, ent));
                        }
                    }
                    #endregion
                }
                else if (ent.TypEntity == TypEntity.eKruznice)
                {
                    aktualniHladinaText = ent.Hladina.VratitVysledekJakoRetezec();
                    jsEntCircle entKruznice = (jsEntCircle)ent.KonvertovatDoObjektuDxf(maticeBloky, meritko, ref offsetTextTest);
                    if (entVybrane.Contains(ent))
                    {
                        entKruznice.m_bSelected = true;
                    }
                    vystup.Add(entKruznice);
                    #region PŘIŘAZENÍ REGIONU
                    if (ent.Region != "")
                    {
                        SchemataRegion reg = m_uzel.SchemataRegiony.VratRegion(ent.Region);
                        if (reg != null)
                        {
                            if (!mapaRegionuEnt.ContainsKey(ent.Region))
                            {
                                mapaRegionuEnt.Add(ent.Region, new RegionEntityKresleni(reg));
                            }
                            mapaRegionuEnt[ent.Region].EntityKresleni.Add(entKruznice);
                        }
                        else
                        {
                            chyby.ZapisChybu(new ChybaEntita(RezimVystupu.eRezim1, "Neznámý region '" + ent.Region + "'.", TypChyby.eChyba, m_uzel, ent));
                        }
                    }
                    #endregion
                }
                else if (ent.TypEntity == TypEntity.eOblouk)
                {
                    aktualniHladinaText = ent.Hladina.VratitVysledekJakoRetezec();
                    jsEntArc entOblouk = (jsEntArc)ent.KonvertovatDoObjektuDxf(maticeBloky, meritko, ref offsetTextTest);
                    if (entVybrane.Contains(ent))
                    {
                        entOblouk.m_bSelected = true;
                    }
                    vystup.Add(entOblouk);
                    #region PŘIŘAZENÍ REGIONU
                    if (ent.Region != "")
                    {
                        SchemataRegion reg = m_uzel.SchemataRegiony.VratRegion(ent.Region);
                        if (reg != null)
                        {
                            if (!mapaRegionuEnt.ContainsKey(ent.Region))
                            {
                                mapaRegionuEnt.Add(ent.Region, new RegionEntityKresleni(reg));
                            }
                            mapaRegionuEnt[ent.Region].EntityKresleni.Add(entOblouk);
                        }
                        else
                        {
                            chyby.ZapisChybu(new ChybaEntita(RezimVystupu.eRezim1, "Neznámý region '" + ent.Region + "'.", TypChyby.eChyba, m_uzel, ent));
                        }
                    }
                    #endregion
                }
                else if (ent.TypEntity == TypEntity.eText)
                {
                    aktualniHladinaText = ent.Hladina.VratitVysledekJakoRetezec();
                    // A zero text height is logged as an error, but the text is still converted
                    // and added.
                    if (Global.ToDouble(((EntitaText)ent).Vyska.Vysledek) == 0)
                    {
                        Chyba chyba = new Chyba(RezimVystupu.eRezim1, "Výška v entitě textu je 0.", MistoAplikace.eKonfSchemataEntity, TypChyby.eChyba);
                        chyba.MistoVzniku = new MistoUdalosti(MistoAplikace.eKonfSchemataEntity, m_uzel, ent);
                        chyby.ZapisChybu(chyba);
                    }                    
                    jsEntText entText = (jsEntText)ent.KonvertovatDoObjektuDxf(maticeBloky, meritko, ref offsetTextTest);
                    if (entVybrane.Contains(ent))
                    {
                        entText.m_bSelected = true;
                    }
                    vystup.Add(entText);
                }
                else if (ent.TypEntity == TypEntity.eMatice)
                {
                    EntitaMatice entMatice = (EntitaMatice)ent;
                    // A non-incremental matrix restarts from the base placement, while an
                    // incremental one stacks on the current transform. Two matrices with shift X=5
                    // at meritko 1 give 10 when the second is incremental, and 5 when it is not. A
                    // matrix produces no drawing object and leaves no layer to check.
                    if (entMatice.bPrirustek == false)
                    {
                        maticeBloky = maticeNastaveni.Clone();
                    }
                    maticeBloky.Translate(Global.ToFloat(entMatice.PosunX.Vysledek) * meritko,
                        Global.ToFloat(entMatice.PosunY.Vysledek) * meritko, System.Drawing.Drawing2D.MatrixOrder.Prepend);
                    float rotace = Global.ToFloat(entMatice.Rotace.Vysledek);
                    if (rotace != 0)
                    {
                        maticeBloky.Rotate(rotace, System.Drawing.Drawing2D.MatrixOrder.Prepend);
                    }
                }
                else if (ent.TypEntity == TypEntity.eBlok)
                {
                    #region UMISTENÍ CAD SOUBORU - BLOK                    
                    // Finds the CAD file whose ID equals IDBloku; when none matches, soubor stays
                    // empty and the path below is built from the library path alone.
                    string soubor = "";
                    foreach (CadSoubor dxfSou in m_uzel.DXFSoubory.PoleDXFSouboru)
                    {
                        if (dxfSou.ID == ((EntitaBlok)ent).IDBloku)
                        {
                            soubor = dxfSou.CestaVcADVKnihovne();
                            break;
                        }                        
                    }                    

                    #region TEST NA REKURZIVNÍ PŘIPOJOVÁNÍ SOUBORŮ + MODIFIKACE SEZNAMU SOUBORŮ OSETŘENÝCH PROTI REKURZI

                    // Recursion guard: the parent paths are copied so that sibling blocks do not
                    // see each other's paths, and the path is upper-cased with forward slashes
                    // before comparing. On a repeat, the error is logged and the objects collected
                    // so far are returned at once, without the remaining entities, the
                    // m_bVCDEntita marking or the region objects.
                    List<string> seznamOsetrenychCest = new List<string>(seznamCestNadrazenychBloku);
                    string cestaSouboruBloku = (m_uzel.Strom.CadView.CestaCADKnihovna + "\\" + soubor).ToUpper().Replace("\\", "/");
                    if (seznamOsetrenychCest.Contains(cestaSouboruBloku))
                    {
                        Chyba chyba = new Chyba(RezimVystupu.eRezim1, "Připojená šablona " + soubor +
                                            ": " + "Šablony nesmí vzájemně přímo nebo nepřímo odkazovat na sebe.", MistoAplikace.eKonfSchemataEntity, TypChyby.eChyba);
                        chyba.MistoVzniku = new MistoUdalosti(MistoAplikace.eKonfSchemataEntity, m_uzel, ent);
                        chyby.ZapisChybu(chyba);                        
                        return vystup;
                    }
                    seznamOsetrenychCest.Add(cestaSouboruBloku);

                    #endregion

                    // The block's own errors go to a separate collector and are logged again
                    // below, prefixed with the file name and pointing at this node and entity.
                    Chyby chybyDXFBloku = new Chyby();                    
                    // The block receives a clone, so transforms applied inside the block do not
                    // move the entities that follow it here.
                    List<jsEntBase> entityBloku = ((EntitaBlok)ent).KonvertovatDoObjektuDxf(maticeBloky.Clone(), m_uzel, meritko, meritkoKonst, rotaceGlobal, mapaHladin, seznamOsetrenychCest, ref offsetTextTest, mapaOtevrenychVCD, chybyDXFBloku);

                    foreach (Chyba chyba in chybyDXFBloku.SeznamChyb)
                    {
                        Chyba novaChyba = new Chyba(chyba.RezimVystupu, "Připojená šablona " + soubor + ": " + chyba.Popis, MistoAplikace.eKonfSchemataEntity, chyba.TypChyby);
                        novaChyba.MistoVzniku = new MistoUdalosti(MistoAplikace.eKonfSchemataEntity, m_uzel, ent);
                        chyby.ZapisChybu(novaChyba);
                    }

                    #region PRIZNAK VYBER
                    // When the block entity is selected, every arc, circle, line or text object it
                    // produced is marked selected; objects of other types are left as they are.
                    if (entVybrane.Contains(ent))
                    {
                        foreach (object entDxf in entityBloku)
                        {
                            if (entDxf is jsEntArc)
                            {
                                ((jsEntArc)entDxf).m_bSelected = true;
                            }
                            else if (entDxf is jsEntCircle)
                            {
                                ((jsEntCircle)entDxf).m_bSelected = true;
                            }
                            else if (entDxf is jsEntLine)
                            {
                                ((jsEntLine)entDxf).m_bSelected = true;
                            }
                            else if (entDxf is jsEntText)
                            {
                                ((jsEntText)entDxf).m_bSelected = true;
                            }
                        }
                    }
                    #endregion
                    vystup.AddRange(entityBloku);
                    #endregion                   
                }

                #region KONTROLA NEZNÁMÉ HLADINY
                // Only lines, circles, arcs and text set a layer name; an empty name is skipped,
                // and a name missing from mapaHladin logs an error without stopping the drawing.
                if (aktualniHladinaText != null && aktualniHladinaText != "")
                {                    
                    if (!mapaHladin.ContainsKey(aktualniHladinaText))
                    {
                        Chyba chyba = new Chyba(RezimVystupu.eRezim1, "V definici entity je nastavena neexistující hladina '" + aktualniHladinaText + "'.", MistoAplikace.eKonfSchemataEntity, TypChyby.eChyba);
                        chyba.MistoVzniku = new MistoUdalosti(MistoAplikace.eKonfSchemataEntity, m_uzel, ent);
                        chyby.ZapisChybu(chyba);
                    }
                }
                #endregion
            }            

            // Every generated object is flagged m_bVCDEntita, including those expanded from
            // blocks.
            foreach (jsEntBase entJS in vystup)
            {
                entJS.m_bVCDEntita = true;
            }

            #region BARVENÉ REGIONY  
            // One region object per region used is placed ahead of all other drawing objects, in
            // the dictionary's enumeration order, followed by the entities in their generated
            // order.
            List<jsEntBase> konecnyVystup = new List<jsEntBase>();
            foreach (RegionEntityKresleni reg in mapaRegionuEnt.Values)
            {                
                konecnyVystup.Add(new jsEntRegion(1, reg));                
            }
            konecnyVystup.AddRange(vystup);
            #endregion
           
            return konecnyVystup;
        }

        #endregion

        #region PROPERTY
        /// <summary>
        /// Aktuální zadané měřítko kreslení.
        /// </summary>
        public float MeritkoKresleni
        {
            get { return m_meritkoKresleni; }
            set { m_meritkoKresleni = value; }
        }

        /// <summary>
        /// Poloha počátku kreslení entit v rámci listu výkresu - souřadnice X.
        /// </summary>
        public float PoziceKresleniX
        {
            get { return m_pozicePocatkuKresleniX; }
            set { m_pozicePocatkuKresleniX = value; }
        }

        /// <summary>
        /// Poloha počátku kreslení entit v rámci listu výkresu - souřadnice Y.
        /// </summary>
        public float PoziceKresleniY
        {
            get { return m_pozicePocatkuKresleniY; }
            set { m_pozicePocatkuKresleniY = value; }
        }

        /// <summary>
        /// Formát výkresu, do jehož oblasti se má požadoval kreslení entit umísťovat.
        /// </summary>
        public FormatVykresu FormatVykresuKresleni
        {
            get { return m_formatVykresuKresleni; }
            set { m_formatVykresuKresleni = value; }
        }
        #endregion
    }

    /// <summary>
    /// Holds one region's settings, read from a SchemataRegion or given directly, together with the
    /// drawing objects assigned to it, and is passed to jsEntRegion.
    /// </summary>
    public class RegionEntityKresleni
    {
        /// <summary>
        /// Indikuje zda se mají pod spojitou množinu linek kreslit zabarvené.
        /// </summary>
        public bool bObarvit;
        /// <summary>
        /// Indikuje zda se mají položky v prostoru spojitosti maskovat aplikací stejně barvy pozadí.
        /// </summary>
        public bool bMazaniPozadi;
        /// <summary>
        /// Indikuje zda mají na sobě ležící linie dohromady tvořit kreslicí plochu. Pokud ano, pak barva pozadí nebrání barvě linie aby se projevila i na skrytých linkách.
        /// </summary>
        public bool bRozpoznavaniKresliciPlocha;
        /// <summary>
        /// Colour code and region ID are stored as the string results of the region's parameters at
        /// the moment of construction.
        /// </summary>
        public string BarvaKod;
        public string RegionID;

        /// <summary>
        /// GenerovatEntityKresleni adds the converted line, circle and arc objects here.
        /// </summary>
        public List<jsEntBase> EntityKresleni = new List<jsEntBase>();        

        /// <summary>
        /// Copies the flags and evaluates the colour and ID parameters once, so later changes to
        /// the region are not reflected in this object.
        /// </summary>
        public RegionEntityKresleni(SchemataRegion reg)
        {
            this.bObarvit = reg.bObarvit;
            this.bMazaniPozadi = reg.bMazaniPozadi;
            this.BarvaKod = reg.ParBarva.VratitVysledekJakoRetezec();
            this.bRozpoznavaniKresliciPlocha = reg.bRozpoznavaniKresliciPlocha;
            this.RegionID = reg.ParNavratoveID.VratitVysledekJakoRetezec();
        }

        /// <summary>
        /// Builds a region from explicit values, without a SchemataRegion.
        /// </summary>
        public RegionEntityKresleni(bool bObarvit, bool bMazaniPozadi, bool bRozpoznavaniKresliciPlocha, string barvaKod, string regionID)
        {
            this.bObarvit = bObarvit;
            this.bMazaniPozadi = bMazaniPozadi;
            this.BarvaKod = barvaKod;
            this.bRozpoznavaniKresliciPlocha = bRozpoznavaniKresliciPlocha;
            this.RegionID = regionID;
        }
    }

    /// <summary>
    /// ZedGraph text object whose Draw ignores the base class location and draws its own string in
    /// black, centred horizontally over the chart area near the bottom of the pane.
    /// </summary>
    internal class TextObjAdv : ZedGraph.TextObj 
    {
        System.Drawing.Font m_font;
        ZedGraph.Chart m_chart;
        string m_text = "";
        

        /// <summary>
        /// Keeps the text, font and chart that Draw uses.
        /// </summary>
        public TextObjAdv(string text, System.Drawing.Font f, ZedGraph.Chart chart) 
        {
            m_text = text;
            m_font = f;
            m_chart = chart;
            
        }

        /// <summary>
        /// Measures the string and centres it when it is narrower than the chart: with the chart at
        /// left 50, width 400 and text width 100, left = 150 + 50 = 200. A wider text starts at x
        /// 0. The text is drawn 18 units above the pane's bottom, and scaleFactor is not used.
        /// </summary>
        public override void Draw(System.Drawing.Graphics g, ZedGraph.PaneBase pane, float scaleFactor)
        {
            // Find the size of the string
            System.Drawing.SizeF fontSize = g.MeasureString(m_text, m_font);

            // Find the position of the label
            int left = 0;
           
           
            if (fontSize.Width < m_chart.Rect.Width)
            {
                left = (int)(((m_chart.Rect.Width) - fontSize.Width) / 2) + (int)m_chart.Rect.Left;
            }
            g.DrawString(m_text, m_font, System.Drawing.Brushes.Black, left, pane.Rect.Bottom - 18);
        }

    }

}
