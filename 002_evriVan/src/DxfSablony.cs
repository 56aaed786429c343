using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace evriVan
{
    /// <summary>
    /// Zápis DXF souboru podle vzorové šablony: hlavička, tabulky a bloky vzoru zůstanou, do sekce
    /// ENTITIES se zapíší předané entity s novými handly, chybějící hladiny se doplní do tabulky
    /// LAYER a $HANDSEED se posune za poslední použitý handle. Vzor čte třída Dxf (CRLF, kódová
    /// stránka 1250), stejně se i zapisuje.
    /// </summary>
    public class DxfSablony
    {
        private string m_cestaVzor;
        private Hashtable m_mapaHladin;

        public DxfSablony(string cestaVzor, Hashtable mapaHladin)
        {
            m_cestaVzor = cestaVzor;
            m_mapaHladin = mapaHladin ?? new Hashtable();
        }

        /// <summary>
        /// Uloží výkres do souboru cesta.
        /// bEntitySablony: entity vzoru zůstanou v sekci ENTITIES před zapsanými (oba volající dávají true).
        /// entity: text DXF entit (string, jak ho vrací Dxf.VratTransformovaneEntity) nebo jsEntBase.
        /// entitySchematu: entity schématu (m_bVCDEntita), které v textu nejsou; píší se přes MakeDxfString.
        /// Vrací false a nic nezapíše, když nejde přečíst vzor nebo zapsat cíl.
        /// </summary>
        public bool Uloz(bool bEntitySablony, ArrayList entity, ArrayList entitySchematu, string cesta)
        {
            ArrayList vse = new ArrayList(entity ?? new ArrayList());
            if (entitySchematu != null) vse.AddRange(entitySchematu);
            return Zapis(bEntitySablony, vse, cesta, false, 0, 0, 1);
        }

        /// <summary>
        /// Jako Uloz, ale entity se převedou do jednotek papíru (MakeDxfStringVMeritku s počátkem x, y a měřítkem),
        /// entity vzoru stejně (VMeritku), takže obrázek i vzor jsou v jednom měřítku.
        /// </summary>
        public bool UlozWorkVMeritku(string cesta, ArrayList entity, double x, double y, double meritko)
        {
            return Zapis(true, entity ?? new ArrayList(), cesta, true, x, y, meritko);
        }

        private bool Zapis(bool bEntitySablony, ArrayList entity, string cesta, bool bVMeritku, double x, double y, double meritko)
        {
            string docasny = null;
            try
            {
                // vzor přečte a rozdělí na části čtečka Dxf
                Dxf vzor = new Dxf(m_cestaVzor, 0L);
                string chyba;
                if (!vzor.OtevriDxf(out chyba)) return false;
                Encoding kodovani = Encoding.GetEncoding(1250);
                string soubor = File.ReadAllText(m_cestaVzor, kodovani);
                int start = vzor.PocatekSekceEntitDxf(ref soubor);
                int konec = vzor.KonecSekceEntitDxf(ref soubor, start);
                List<string> hlava = Radky(soubor.Substring(0, start));
                List<string> pata = Radky(soubor.Substring(konec));

                long handle = DalsiHandle(Radky(soubor));
                ArrayList hladiny = new ArrayList();
                if (bEntitySablony)
                {
                    ArrayList hladinyVzoru = null;
                    vzor.VratSeznamHladin(ref hladinyVzoru);
                    hladiny.AddRange(hladinyVzoru);
                }

                StringBuilder sb = new StringBuilder();
                if (bEntitySablony) sb.Append(bVMeritku ? VMeritku(vzor.VratObecneEntity(), x, y, meritko) : vzor.VratObecneEntity());
                foreach (object o in entity)
                {
                    if (o is string)
                    {
                        // text entit dostane nové handly, aby se nepotkaly se vzorem ani s jinou stranou
                        List<string> r = Radky((string)o);
                        for (int i = 0; i + 1 < r.Count; i += 2)
                        {
                            string kod = r[i].Trim();
                            if (kod == "5") r[i + 1] = (handle++).ToString("X");
                            else if (kod == "8" && !hladiny.Contains(r[i + 1])) hladiny.Add(r[i + 1]);
                        }
                        foreach (string radek in r) sb.Append(radek).Append("\r\n");
                    }
                    else if (o is jsEntBase)
                    {
                        jsEntBase e = (jsEntBase)o;
                        string h = (handle++).ToString("X");
                        sb.Append(bVMeritku ? e.MakeDxfStringVMeritku(h, m_mapaHladin, x, y, meritko) : e.MakeDxfString(h, m_mapaHladin));
                        // MakeDxfString píše hladinu mimo mapu jako "0"
                        if (m_mapaHladin.ContainsKey(e.m_Layer) && !hladiny.Contains(e.m_Layer)) hladiny.Add(e.m_Layer);
                    }
                }

                DoplnHladiny(hlava, hladiny, ref handle);
                for (int i = 0; i + 3 < hlava.Count; i += 2)
                {
                    if (hlava[i].Trim() == "9" && hlava[i + 1].Trim() == "$HANDSEED") hlava[i + 3] = handle.ToString("X");
                }

                StringBuilder vystup = new StringBuilder();
                foreach (string radek in hlava) vystup.Append(radek).Append("\r\n");
                vystup.Append(sb.ToString());
                foreach (string radek in pata) vystup.Append(radek).Append("\r\n");

                // zapíše se vedle cíle a teprve celý soubor se přejmenuje, takže nevznikne polovičatý
                docasny = cesta + ".tmp";
                File.WriteAllText(docasny, vystup.ToString(), kodovani);
                if (File.Exists(cesta)) File.Delete(cesta);
                File.Move(docasny, cesta);
                return true;
            }
            catch (Exception)
            {
                try
                {
                    if (docasny != null && File.Exists(docasny)) File.Delete(docasny);
                }
                catch (Exception) { }
                return false;
            }
        }

        /// <summary>
        /// Řádky textu DXF bez posledního prázdného za koncovým CRLF.
        /// </summary>
        private static List<string> Radky(string text)
        {
            List<string> r = new List<string>(text.Split(new string[] { "\r\n" }, StringSplitOptions.None));
            if (r.Count > 0 && r[r.Count - 1] == "") r.RemoveAt(r.Count - 1);
            return r;
        }

        /// <summary>
        /// Text entit převedený jako v MakeDxfStringVMeritku: x (kódy 10, 11) * meritko + x, y (kódy 20, 21) * meritko - y,
        /// výška textu a poloměr (kód 40) * meritko.
        /// </summary>
        private static string VMeritku(string text, double x, double y, double meritko)
        {
            List<string> r = Radky(text);
            double v;
            for (int i = 0; i + 1 < r.Count; i += 2)
            {
                string kod = r[i].Trim();
                if (!double.TryParse(r[i + 1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out v)) continue;
                if (kod == "10" || kod == "11") r[i + 1] = Global.DXFSouradniceFormat(v * meritko + x);
                else if (kod == "20" || kod == "21") r[i + 1] = Global.DXFSouradniceFormat(v * meritko - y);
                else if (kod == "40") r[i + 1] = Global.DXFSouradniceFormat(v * meritko);
            }
            StringBuilder sb = new StringBuilder();
            foreach (string radek in r) sb.Append(radek).Append("\r\n");
            return sb.ToString();
        }

        /// <summary>
        /// První volný handle: větší z $HANDSEED a z nejvyššího handlu (kód 5 nebo 105) plus jedna.
        /// </summary>
        private static long DalsiHandle(List<string> r)
        {
            long dalsi = 1;
            long h;
            for (int i = 0; i + 1 < r.Count; i += 2)
            {
                string kod = r[i].Trim();
                if ((kod == "5" || kod == "105") && long.TryParse(r[i + 1].Trim(), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out h))
                    dalsi = Math.Max(dalsi, h + 1);
                if (kod == "9" && r[i + 1].Trim() == "$HANDSEED" && i + 3 < r.Count && long.TryParse(r[i + 3].Trim(), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out h))
                    dalsi = Math.Max(dalsi, h);
            }
            return dalsi;
        }

        /// <summary>
        /// Hladiny, které tabulka LAYER vzoru nemá, se do ní přidají jako kopie jejího prvního záznamu
        /// s novým jménem a handlem. Vzor bez tabulky LAYER zůstane beze změny.
        /// </summary>
        private static void DoplnHladiny(List<string> r, ArrayList hladiny, ref long handle)
        {
            int tabulka = -1;
            for (int i = 0; i + 3 < r.Count; i += 2)
            {
                if (r[i].Trim() == "0" && r[i + 1] == "TABLE" && r[i + 2].Trim() == "2" && r[i + 3] == "LAYER")
                {
                    tabulka = i;
                    break;
                }
            }
            if (tabulka < 0) return;

            int pocet = -1, vzorOd = -1, vzorDo = -1, konecTab = -1;
            ArrayList existujici = new ArrayList();
            for (int i = tabulka + 4; i + 1 < r.Count; i += 2)
            {
                string kod = r[i].Trim();
                if (kod == "0" && r[i + 1] == "ENDTAB")
                {
                    konecTab = i;
                    if (vzorOd >= 0 && vzorDo < 0) vzorDo = i;
                    break;
                }
                if (kod == "0" && vzorOd >= 0 && vzorDo < 0) vzorDo = i;
                if (kod == "0" && r[i + 1] == "LAYER" && vzorOd < 0) vzorOd = i;
                if (kod == "70" && vzorOd < 0 && pocet < 0) pocet = i + 1;
                if (kod == "2" && vzorOd >= 0) existujici.Add(r[i + 1].ToUpper());
            }
            if (konecTab < 0) return;

            List<string> nove = new List<string>();
            int pridano = 0;
            foreach (string jmeno in hladiny)
            {
                // jména hladin v DXF nerozlišují velikost písmen
                if (jmeno == "" || existujici.Contains(jmeno.ToUpper())) continue;
                existujici.Add(jmeno.ToUpper());
                pridano++;
                string h = (handle++).ToString("X");
                if (vzorOd < 0)
                {
                    nove.AddRange(new string[] { "  0", "LAYER", "  5", h, "  2", jmeno, " 70", "     0", " 62", "     7", "  6", "CONTINUOUS" });
                    continue;
                }
                for (int i = vzorOd; i < vzorDo; i += 2)
                {
                    string kod = r[i].Trim();
                    nove.Add(r[i]);
                    if (kod == "5") nove.Add(h);
                    else if (kod == "2") nove.Add(jmeno);
                    else if (kod == "70") nove.Add("     0");
                    else if (kod == "62") nove.Add(r[i + 1].Replace("-", ""));
                    else nove.Add(r[i + 1]);
                }
            }
            r.InsertRange(konecTab, nove);
            int n;
            if (pocet >= 0 && int.TryParse(r[pocet].Trim(), out n)) r[pocet] = (n + pridano).ToString().PadLeft(6);
        }
    }
}
