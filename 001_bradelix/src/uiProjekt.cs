/*
 * Holds a project tree whose root stands for the project, with folder nodes and NodeDil part nodes
 * below it, and keeps the highlighted node in step with the configurator panel and the preview
 * picture. The tree and the project settings in Nastaveni are turned into escaped, tab-separated
 * text records, and a file of such records is rebuilt into a new tree by keeping the last node
 * seen at each level. Recalculation reopens each part's configuration in the application's shared
 * editor with the current units and copies the print values back into the part. Printing lays out
 * all pages into lists of PolozkaTisku when the first page is requested and then only draws the
 * stored page. Most operations reach the main window through the aplikace field, so
 * NastavHlavniObjekty must run before any of them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using evriVan;

namespace bradelix
{
    /// <summary>
    /// Pravý panel hlavního okna: strom projektu (kořen = projekt, složky, díly NodeDil), soubor .mns,
    /// přepočet dílů na jednotky aplikace a tisk projektu.
    /// Soubor .mns: UTF-16, jeden záznam na řádek, pole oddělená tabulátorem; v textech jsou \ TAB CR LF |
    /// zapsány jako \\ \t \r \n \p, seznam je "#" + položky oddělené "|" (prázdný seznam = prázdné pole).
    /// </summary>
    public partial class uiProjekt : UserControl
    {
        /// <summary>
        /// Brání druhému spuštění tisku, dokud první běží.
        /// </summary>
        public static bool m_bTiskJizSpusten = false;

        /// <summary>
        /// First field of the first record; OtevritSoubor refuses any file whose decoded first
        /// field differs from this text.
        /// </summary>
        const string c_Hlavicka = "BRADELIX_MNS";
        const string c_Verze = "1";

        /// <summary>
        /// Set only by NastavHlavniObjekty; translation, the configurator panel, the editor and the
        /// program directory are all reached through it.
        /// </summary>
        frmAplikace aplikace;
        /// <summary>
        /// The node currently painted with the highlight colour, remembered so SkrytVyberUzlu can
        /// restore its colour; at most one node is highlighted at a time.
        /// </summary>
        TreeNode m_oznacenyUzel;

        public uiProjekt()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Při startu (true) vytvoří prázdný projekt, při změně jazyka jen přeloží texty.
        /// </summary>
        public void NastavHlavniObjekty(frmAplikace app, bool bNaplnitStromProjektu)
        {
            // Must be assigned before Preklad, because Preloz reads the translator and language
            // from the application.
            aplikace = app;
            Preklad();
            if (bNaplnitStromProjektu)
            {
                NaplnPrazdnyStrom();
            }
            else
            {
                // On a language change the tree is kept and only the root label is rebuilt, so an
                // unnamed project shows the default name in the new language.
                PojmenovaniProjektu(Nastaveni.m_nazev);
            }
        }

        internal string Preloz(string klic)
        {
            return aplikace.m_prekladac.PrelozSlovo(klic, aplikace.m_jazykAplikace);
        }

        private void Preklad()
        {
            tsNovaSlozka.Text = Preloz("uiProjekt_tsNovaSlozka");
            tsUpravit.Text = Preloz("uiProjekt_tsUpravit");
        }

        /// <summary>
        /// poloha rozdělovače je 55 % výšky okna (jako u výrobního rozsahu)
        /// </summary>
        public void ZakladniVzhledOkna(int vyskaOkna)
        {
            // The window height is scaled and rounded before conversion, e.g. a height of 800 puts
            // the splitter at 440.
            splitterHor.SplitPosition = Global.ToInt(Math.Round(0.55 * vyskaOkna));
        }

        #region Strom

        TreeNode Koren
        {
            // Null while the tree is empty, so callers check it before using the root.
            get { return tvProjekt.Nodes.Count > 0 ? tvProjekt.Nodes[0] : null; }
        }

        string NazevKorene(string nazev)
        {
            // A null or empty project name is replaced by the translated default; the same text
            // names the root, the suggested file and the printed title.
            if (string.IsNullOrEmpty(nazev)) return Preloz("uiProjekt_projekt");
            return nazev;
        }

        /// <summary>
        /// Nový prázdný projekt: jen kořen, který zůstane vybraný (vkládání potřebuje vybraný uzel).
        /// </summary>
        public void NaplnPrazdnyStrom()
        {
            // Forgotten before Clear so that SkrytVyberUzlu never recolours a node that has left
            // the tree.
            m_oznacenyUzel = null;
            tvProjekt.Nodes.Clear();
            TreeNode koren = new TreeNode(NazevKorene(Nastaveni.m_nazev));
            tvProjekt.Nodes.Add(koren);
            // The root is not a NodeDil, so this only selects and highlights it without touching
            // the configurator.
            NastavSelectedNode(koren);
            // Passing null makes the preview fall back to the logo picture.
            ZobrazNahled(null);
        }

        public void PojmenovaniProjektu(string nazev)
        {
            if (Koren != null) Koren.Text = NazevKorene(nazev);
        }

        /// <summary>
        /// Název souboru navržený při prvním uložení.
        /// </summary>
        public string VratNazevProjektu()
        {
            string nazev = NazevKorene(Nastaveni.m_nazev);
            // Each character not allowed in a file name becomes an underscore, e.g. a project
            // named "A/B" suggests "A_B".
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                nazev = nazev.Replace(c, '_');
            }
            return nazev;
        }

        /// <summary>
        /// True, pokud strom (start null = celý projekt) obsahuje alespoň jeden díl.
        /// </summary>
        public bool ObsahujeStromDil(TreeNode start)
        {
            // With start null the search begins at the top-level collection, which holds the root,
            // so the whole project is searched.
            TreeNodeCollection uzly = start == null ? tvProjekt.Nodes : start.Nodes;
            foreach (TreeNode uzel in uzly)
            {
                // Depth-first; it returns at the first part it meets without visiting the rest of
                // the tree.
                if (uzel is NodeDil || ObsahujeStromDil(uzel)) return true;
            }
            return false;
        }

        /// <summary>
        /// Projekt je rozpracovaný, dokud obsahuje díly (jejich texty jsou v jazyce, ve kterém vznikly).
        /// </summary>
        public bool ProjektNastaven()
        {
            return ObsahujeStromDil(null);
        }

        internal void VratDily(TreeNode start, ArrayList dily)
        {
            // Collects parts in pre-order (a node before its children), which is also the order
            // used when recalculating and printing; children of a part are searched too.
            TreeNodeCollection uzly = start == null ? tvProjekt.Nodes : start.Nodes;
            foreach (TreeNode uzel in uzly)
            {
                if (uzel is NodeDil) dily.Add(uzel);
                VratDily(uzel, dily);
            }
        }

        public TreeNode VratSelectedNode()
        {
            return tvProjekt.SelectedNode;
        }

        public void OznacKorenStromu()
        {
            // An empty tree has nothing to select.
            if (Koren == null) return;
            Koren.ExpandAll();
            NastavSelectedNode(Koren);
            // The root is never a part, so updating a part from the configurator is switched off.
            aplikace.VypniTlacitkoProAktualizaci();
        }

        /// <summary>
        /// Vybere uzel. Vybraný díl se stává dílem, který konfigurátor aktualizuje.
        /// </summary>
        public void NastavSelectedNode(TreeNode node)
        {
            // Sets the selection directly; for non-part nodes the preview picture is left as it
            // was.
            tvProjekt.SelectedNode = node;
            OznacUzel(node);
            NodeDil dil = node as NodeDil;
            if (dil != null)
            {
                aplikace.StredniPanel.NastavTlacitkoProAktualizaci(dil.NodeProduct, dil, false);
                ZobrazNahled(dil);
            }
        }

        public void FocusNaPanel()
        {
            tvProjekt.Focus();
        }

        void OznacUzel(TreeNode node)
        {
            // The previous highlight is removed first, which keeps only one node coloured.
            SkrytVyberUzlu();
            m_oznacenyUzel = node;
            if (node == null) return;
            node.BackColor = SystemColors.Highlight;
        }

        /// <summary>
        /// Zruší zvýraznění vybraného uzlu (výběr sám zůstane pro vkládání).
        /// </summary>
        public void SkrytVyberUzlu()
        {
            if (m_oznacenyUzel == null) return;
            m_oznacenyUzel.BackColor = Color.Empty;
            m_oznacenyUzel = null;
        }

        /// <summary>
        /// Text dílu ve stromu: [pozice - ]počet x název: objednávkové číslo
        /// </summary>
        public string VratPopisNodu(NodeDil dil)
        {
            // Traced: 2 pieces of "Valve" with order number "123" and position "P1" give "P1 - 2x
            // Valve: 123"; without a position the prefix is left out.
            string popis = dil.PocetKusu + "x " + dil.Nazev + ": " + dil.ObjednavkoveCislo;
            if (!string.IsNullOrEmpty(dil.Pozice)) popis = dil.Pozice + " - " + popis;
            return popis;
        }

        /// <summary>
        /// Díl, který volající právě vložil do stromu nebo aktualizoval, se ukáže: jeho nadřazený uzel se rozbalí.
        /// </summary>
        public void ZaradAktualizujDilvBOM(NodeDil dil)
        {
            if (dil.Parent != null) dil.Parent.Expand();
        }

        /// <summary>
        /// Cesta relativní k adresáři programu (v datech se lomítka píší libovolně).
        /// </summary>
        internal string CestaKsouboru(string relativni)
        {
            // An empty path returns "", which File.Exists rejects, so the preview shows the logo.
            if (string.IsNullOrEmpty(relativni)) return "";
            // Both slash kinds are turned into the platform separator before joining, e.g.
            // "Data\img/a.png" works on every platform.
            relativni = relativni.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar);
            return Path.Combine(aplikace.CestaExeSouboru, relativni);
        }

        void ZobrazNahled(NodeDil dil)
        {
            // No part, or a part whose picture file is missing, falls through to the shared logo.
            string cesta = dil != null ? CestaKsouboru(dil.VratCestuNaObrazekSeZohlednenimPrepnuti()) : "";
            if (!File.Exists(cesta)) cesta = Path.Combine(aplikace.CestaExeSouboru, "Data", "Komponenty", "SDILENE", "logo.png");
            uiNahled.NastavitNahledBezListy(cesta);
        }

        /// <summary>
        /// Výběr uzlu uživatelem: díl se zobrazí v konfigurátoru, jinak se vypne jeho aktualizace.
        /// </summary>
        void ZobrazUzel(TreeNode node)
        {
            // Can be null when a key is released with nothing selected.
            if (node == null) return;
            OznacUzel(node);
            NodeDil dil = node as NodeDil;
            // A part whose product code was not found on loading (NodeProduct null) is handled
            // like a folder: the configurator is not switched to it.
            if (dil != null && dil.NodeProduct != null)
            {
                aplikace.StredniPanel.NastavSelector(dil.NodeProduct, false, dil);
            }
            else
            {
                aplikace.VypniTlacitkoProAktualizaci();
            }
            ZobrazNahled(dil);
        }

        private void tvProjekt_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // The clicked node is made the selection first, so ZobrazUzel and a following double
            // click both act on that node.
            tvProjekt.SelectedNode = e.Node;
            ZobrazUzel(e.Node);
        }

        private void tvProjekt_KeyUp(object sender, KeyEventArgs e)
        {
            // Runs after any key, so moving with the arrow keys shows the node the selection
            // landed on.
            ZobrazUzel(tvProjekt.SelectedNode);
        }

        private void tvProjekt_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // The preceding click has already selected the node, so the edit dialog opens for it.
            tsUpravit_Click(sender, e);
        }

        /// <summary>
        /// Nová složka na stejné úrovni jako vybraná složka, nebo pod ní (pod kořenem vždy pod něj).
        /// U vybraného dílu se vychází z jeho složky.
        /// </summary>
        private void tsNovaSlozka_Click(object sender, EventArgs e)
        {
            // Without a selection the new folder is placed relative to the root.
            TreeNode vychozi = tvProjekt.SelectedNode ?? Koren;
            // A part is never a parent of a new folder here; its containing folder is used
            // instead.
            if (vychozi is NodeDil) vychozi = vychozi.Parent;
            // Only null when the tree is empty.
            if (vychozi == null) return;

            frmSlozkaProjektu frm = new frmSlozkaProjektu(aplikace, true, true, vychozi.Parent != null, "", 1, "");
            // Cancelling or entering a blank name leaves the tree unchanged.
            if (frm.ShowDialog(aplikace) != DialogResult.OK || frm.Nazev.Trim().Length == 0) return;

            TreeNode slozka = new TreeNode(frm.Nazev.Trim());
            // The root has no parent to hold a sibling, so below the root the folder is always
            // added as a child; otherwise it goes right after the start folder, e.g. a folder at
            // index 2 gets the new one at index 3.
            if (frm.Poduroven || vychozi.Parent == null)
            {
                vychozi.Nodes.Add(slozka);
            }
            else
            {
                vychozi.Parent.Nodes.Insert(vychozi.Index + 1, slozka);
            }
            // Expands the ancestors and scrolls so the new folder is shown before it is selected.
            slozka.EnsureVisible();
            NastavSelectedNode(slozka);
            aplikace.VypniTlacitkoProAktualizaci();
        }

        /// <summary>
        /// Složce mění název, dílu název, počet kusů a pozici.
        /// </summary>
        private void tsUpravit_Click(object sender, EventArgs e)
        {
            TreeNode uzel = tvProjekt.SelectedNode;
            // The root is not edited here; its text comes from the project name.
            if (uzel == null || uzel.Parent == null) return;

            NodeDil dil = uzel as NodeDil;
            frmSlozkaProjektu frm;
            if (dil == null)
            {
                frm = new frmSlozkaProjektu(aplikace, false, true, false, uzel.Text, 1, "");
            }
            else
            {
                frm = new frmSlozkaProjektu(aplikace, false, false, false, dil.Nazev, dil.PocetKusu, dil.Pozice);
            }
            if (frm.ShowDialog(aplikace) != DialogResult.OK) return;

            if (dil == null)
            {
                // A blank name is ignored and the folder keeps its old text.
                if (frm.Nazev.Trim().Length > 0) uzel.Text = frm.Nazev.Trim();
                return;
            }
            dil.Nazev = frm.Nazev;
            dil.PocetKusu = frm.PocetKusu;
            dil.Pozice = frm.Pozice;
            // The tree text is derived from name, count and position, so it is rebuilt after they
            // change.
            dil.Text = VratPopisNodu(dil);
            // The configurator heading is refreshed after the part's values change.
            aplikace.NastavNadpisSelektoru();
        }

        #endregion

        #region Soubor projektu

        /// <summary>
        /// Backslash is escaped first; doing it later would double the backslashes just added for
        /// the other characters. Traced: "a|b&lt;TAB&gt;c" becomes "a\pb\tc", and null becomes "".
        /// </summary>
        static string Zakoduj(string s)
        {
            if (s == null) return "";
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\r", "\\r").Replace("\n", "\\n").Replace("|", "\\p");
        }

        /// <summary>
        /// Reverses Zakoduj in one pass: after a backslash the next character is read as an escape,
        /// t, r, n and p map back to tab, CR, LF and "|", and any other character, including a
        /// second backslash, is copied as is. A lone backslash at the very end is kept.
        /// </summary>
        static string Dekoduj(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    i++;
                    switch (s[i])
                    {
                        case 't': sb.Append('\t'); break;
                        case 'r': sb.Append('\r'); break;
                        case 'n': sb.Append('\n'); break;
                        case 'p': sb.Append('|'); break;
                        default: sb.Append(s[i]); break;
                    }
                }
                else
                {
                    sb.Append(s[i]);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// An empty field gives an empty list; otherwise the leading "#" is dropped and the rest
        /// split on "|", which is safe because "|" inside items is stored as \p.
        /// </summary>
        static ArrayList DekodujPole(string s)
        {
            ArrayList pole = new ArrayList();
            if (s.Length == 0) return pole;
            foreach (string polozka in s.Substring(1).Split('|'))
            {
                pole.Add(Dekoduj(polozka));
            }
            return pole;
        }

        /// <summary>
        /// Values are joined with tabs; an ArrayList becomes "#" and its escaped items joined by
        /// "|", anything else is escaped from ToString. A null value, including a null list, is
        /// written as an empty field and therefore reads back as an empty list rather than null.
        /// The record ends with CRLF, and since CR, LF and tab inside values are escaped, each
        /// record stays on one line.
        /// </summary>
        static void ZapisZaznam(StringBuilder sb, params object[] hodnoty)
        {
            for (int i = 0; i < hodnoty.Length; i++)
            {
                if (i > 0) sb.Append('\t');
                ArrayList pole = hodnoty[i] as ArrayList;
                if (pole == null)
                {
                    sb.Append(Zakoduj(hodnoty[i] == null ? "" : hodnoty[i].ToString()));
                    continue;
                }
                sb.Append('#');
                for (int j = 0; j < pole.Count; j++)
                {
                    if (j > 0) sb.Append('|');
                    sb.Append(Zakoduj(pole[j] == null ? "" : pole[j].ToString()));
                }
            }
            sb.Append("\r\n");
        }

        /// <summary>
        /// Celý projekt jako text: hlavička, vlastnosti, pak složky a díly v pořadí stromu s úrovní zanoření.
        /// Díl nese všechny hodnoty konstruktoru NodeDil (produkt svým kódem).
        /// </summary>
        public string VratInfoProUlozeni()
        {
            StringBuilder sb = new StringBuilder();
            // The header record comes first so that OtevritSoubor can recognise the file; it has
            // two fields, so the loader skips it as too short.
            ZapisZaznam(sb, c_Hlavicka, c_Verze);
            // Five settings follow the record name; the loader needs at least six fields for this
            // record.
            ZapisZaznam(sb, "PROJEKT", Nastaveni.m_nazev, Nastaveni.m_projektant, Nastaveni.m_vedProjektu, Nastaveni.m_zakaznik, Nastaveni.m_poznamka);
            // The root itself is not written; its text is recreated from the project name on
            // loading.
            if (Koren != null) UlozUzly(Koren.Nodes, sb);
            return sb.ToString();
        }

        void UlozUzly(TreeNodeCollection uzly, StringBuilder sb)
        {
            foreach (TreeNode uzel in uzly)
            {
                NodeDil d = uzel as NodeDil;
                if (d == null)
                {
                    // Direct children of the root have Level 1, which the loader uses as an index
                    // into its list of parents, where entry 0 is the root.
                    ZapisZaznam(sb, "SLOZKA", uzel.Level, uzel.Text);
                    UlozUzly(uzel.Nodes, sb);
                    continue;
                }
                // Tag drží kód produktu, který se při otevření nenašel
                string kod = d.NodeProduct != null ? d.NodeProduct.Kod : d.Tag as string;
                // The order must match the indices in VytvorDil: after the record name and level
                // come 46 values, so a complete part record has 48 fields.
                ZapisZaznam(sb, "DIL", d.Level, d.PocetKusu, d.Nazev, d.ObjednavkoveCislo, kod, d.PoleUzivVstupu, d.Pozice, d.CestaObrazek,
                    d.Provedeni, d.Prutok, d.Rychlost, d.TlakZtrata, d.Rozmery, d.Lwa, d.Hmotnost, d.Plocha,
                    d.Lrel63, d.Lrel125, d.Lrel250, d.Lrel500, d.Lrel1000, d.Lrel2000, d.Lrel4000, d.Lrel8000,
                    d.NadpisHlakustiky, d.Pole0Akustiky, d.Pole1Akustiky, d.Pole2Akustiky, d.Pole3Akustiky, d.Pole4Akustiky, d.Pole5Akustiky,
                    d.TiskovaPoznamka, d.RozsahTlakCidla, d.MaxRychlostMedia,
                    d.TiskNadpisRegulace, d.TiskPodnadpis2Regulace, d.TiskPodnadpis3Regulace, d.TiskPole11Regulace, d.TiskPole12Regulace, d.TiskPole13Regulace,
                    d.TiskPole21Regulace, d.TiskPole22Regulace, d.TiskPole23Regulace, d.TiskPole24Regulace, d.TiskPole25Regulace, d.TiskPole26Regulace,
                    d.TiskPole31Regulace);
            }
        }

        NodeDil VytvorDil(string[] p)
        {
            // p[0] = "DIL", p[1] = úroveň, p[2..47] = hodnoty konstruktoru
            Func<int, string> S = i => Dekoduj(p[2 + i]);
            Func<int, ArrayList> L = i => DekodujPole(p[2 + i]);
            // S reads a decoded text and L a decoded list from field 2 + i; the product is looked
            // up again by the saved code (index 3).
            NodeDil dil = new NodeDil(Global.ToInt(S(0)), S(1), S(2), aplikace.VratNodeProduktuDleKodu(S(3)), L(4), S(5), S(6),
                S(7), S(8), S(9), S(10), S(11), S(12), S(13), S(14),
                S(15), S(16), S(17), S(18), S(19), S(20), S(21), S(22),
                S(23), L(24), L(25), L(26), L(27), L(28), L(29),
                S(30), S(31), S(32),
                S(33), S(34), S(35), L(36), L(37), L(38),
                L(39), L(40), L(41), L(42), L(43), L(44),
                L(45));
            // A code that matched no product is kept in Tag so that saving writes it back
            // unchanged.
            if (dil.NodeProduct == null) dil.Tag = S(3);
            dil.Text = VratPopisNodu(dil);
            return dil;
        }

        /// <summary>
        /// Načte soubor uložený z VratInfoProUlozeni a postaví z něj strom a vlastnosti projektu.
        /// Nečitelný soubor ponechá projekt beze změny.
        /// </summary>
        public void OtevritSoubor(string cesta)
        {
            List<string[]> zaznamy = new List<string[]>();
            try
            {
                // Encoding.Unicode is UTF-16 little-endian.
                using (StreamReader reader = new StreamReader(cesta, Encoding.Unicode))
                {
                    string radek;
                    while ((radek = reader.ReadLine()) != null)
                    {
                        // Empty lines are skipped; lines are split on real tabs, which never occur
                        // inside values because those are written as \t.
                        if (radek.Length > 0) zaznamy.Add(radek.Split('\t'));
                    }
                }
                // A missing or wrong header raises an exception caught by the same handler as read
                // errors, so the message is shown and the current tree is left untouched.
                if (zaznamy.Count == 0 || Dekoduj(zaznamy[0][0]) != c_Hlavicka)
                {
                    throw new FormatException(cesta);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(aplikace, string.Format(Preloz("uiProjekt_chybaOtevreni"), e.Message), Preloz("obecne_chyba"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // From here the old tree is replaced; this is reached only after the whole file has
            // been read.
            m_oznacenyUzel = null;
            tvProjekt.Nodes.Clear();
            TreeNode koren = new TreeNode();
            tvProjekt.Nodes.Add(koren);
            // rodice[i] = poslední uzel na úrovni i
            List<TreeNode> rodice = new List<TreeNode>();
            rodice.Add(koren);
            foreach (string[] p in zaznamy)
            {
                // The project record overwrites the global settings wherever it appears in the
                // file.
                if (p[0] == "PROJEKT" && p.Length >= 6)
                {
                    Nastaveni.m_nazev = Dekoduj(p[1]);
                    Nastaveni.m_projektant = Dekoduj(p[2]);
                    Nastaveni.m_vedProjektu = Dekoduj(p[3]);
                    Nastaveni.m_zakaznik = Dekoduj(p[4]);
                    Nastaveni.m_poznamka = Dekoduj(p[5]);
                    continue;
                }
                // Records with fewer than three fields, the header included, are ignored.
                if (p.Length < 3) continue;
                int uroven = Global.ToInt(p[1]);
                // A level is accepted only from 1 to one deeper than the last node: with parents
                // [root, A] level 1 adds beside A, level 2 under A, and level 3 is skipped.
                if (uroven < 1 || uroven > rodice.Count) continue;

                TreeNode uzel;
                if (p[0] == "SLOZKA") uzel = new TreeNode(Dekoduj(p[2]));
                else if (p[0] == "DIL" && p.Length >= 48) uzel = VytvorDil(p);
                else continue;

                // The node goes under the last node one level up; afterwards deeper entries are
                // dropped and the node is appended. Traced: with [root, A, B] and a level-2 node
                // C, C is added to A and the list becomes [root, A, C]. A part can thus also
                // receive deeper nodes.
                rodice[uroven - 1].Nodes.Add(uzel);
                rodice.RemoveRange(uroven, rodice.Count - uroven);
                rodice.Add(uzel);
            }
            // Set after the loop because the project record may come anywhere in the file.
            koren.Text = NazevKorene(Nastaveni.m_nazev);
            koren.ExpandAll();
        }

        #endregion

        #region Přepočet dle nastavení

        /// <summary>
        /// Každý díl se přepočte na aktuální jednotky: jeho konfigurace se otevře jako v konfigurátoru
        /// (jednotky jako veřejné vstupy, pak uložené uživatelské vstupy dílu) a převezmou se znovu tiskové
        /// hodnoty. Díl, jehož konfigurace hlásí chyby, zůstane beze změny.
        /// </summary>
        public void AktualizovatProjektDleNastaveniAplikace()
        {
            // Parts are visited in tree order.
            ArrayList dily = new ArrayList();
            VratDily(null, dily);
            if (dily.Count == 0) return;

            // One unit dictionary serves every part, both for the public inputs and for loading
            // the stored user inputs.
            Dictionary<string, string> jednotky = Nastaveni.VratJednotky();

            // The single application editor is reused for each part in turn.
            evriVanEditor editor = aplikace.m_vklEditor;
            Chyby chyby = new Chyby();
            Cursor = Cursors.WaitCursor;
            foreach (NodeDil dil in dily)
            {
                // Parts without a product or without a configuration path keep their stored
                // values.
                if (dil.NodeProduct == null || dil.NodeProduct.CestaVck.Length == 0) continue;

                // Each part gets its own error list so that a failing part is skipped without
                // affecting the others; all errors are gathered and shown once at the end.
                Chyby chybyDilu = new Chyby();
                if (editor.OtevritSouborVck(CestaKsouboru(dil.NodeProduct.CestaVck), ref chybyDilu, false))
                {
                    // Units are applied before the part's stored user inputs are loaded.
                    editor.Aktualizovat(jednotky, chybyDilu);
                    if (dil.PoleUzivVstupu != null)
                    {
                        editor.UzivVstupNacistHodnotyZRetezce(dil.PoleUzivVstupu, chybyDilu, jednotky);
                    }
                }
                if (chybyDilu.SeznamChyb.Count > 0)
                {
                    chyby.ZapisChyby(chybyDilu);
                    continue;
                }
                // Reads from the editor's current state, so it has to follow the loading steps
                // above.
                PrevzitParametryTisku(dil);
            }
            Cursor = Cursors.Default;

            // editor už drží jinou konfiguraci, než ukazuje konfigurátor
            aplikace.StredniPanel.ResetNoduProZobrazeni();
            aplikace.ZobrazChyby(chyby);
        }

        void PrevzitParametryTisku(NodeDil d)
        {
            // Every slot starts as an empty string or empty list so each ref argument has a value;
            // the order in the call below must match the assignments to the part.
            string[] t = new string[23];
            for (int i = 0; i < t.Length; i++) t[i] = "";
            ArrayList[] a = new ArrayList[16];
            for (int i = 0; i < a.Length; i++) a[i] = new ArrayList();

            aplikace.VratParametryTisku(ref t[0], ref t[1], ref t[2], ref t[3], ref t[4], ref t[5], ref t[6], ref t[7],
                ref t[8], ref t[9], ref t[10], ref t[11], ref t[12], ref t[13], ref t[14], ref t[15],
                ref t[16], ref a[0], ref a[1], ref a[2], ref a[3], ref a[4], ref a[5],
                ref t[17], ref t[18], ref t[19],
                ref t[20], ref t[21], ref t[22], ref a[6], ref a[7], ref a[8],
                ref a[9], ref a[10], ref a[11], ref a[12], ref a[13], ref a[14], ref a[15]);

            d.Provedeni = t[0]; d.Prutok = t[1]; d.Rychlost = t[2]; d.TlakZtrata = t[3];
            d.Rozmery = t[4]; d.Lwa = t[5]; d.Hmotnost = t[6]; d.Plocha = t[7];
            d.Lrel63 = t[8]; d.Lrel125 = t[9]; d.Lrel250 = t[10]; d.Lrel500 = t[11];
            d.Lrel1000 = t[12]; d.Lrel2000 = t[13]; d.Lrel4000 = t[14]; d.Lrel8000 = t[15];
            d.NadpisHlakustiky = t[16];
            d.Pole0Akustiky = a[0]; d.Pole1Akustiky = a[1]; d.Pole2Akustiky = a[2];
            d.Pole3Akustiky = a[3]; d.Pole4Akustiky = a[4]; d.Pole5Akustiky = a[5];
            d.TiskovaPoznamka = t[17]; d.RozsahTlakCidla = t[18]; d.MaxRychlostMedia = t[19];
            d.TiskNadpisRegulace = t[20]; d.TiskPodnadpis2Regulace = t[21]; d.TiskPodnadpis3Regulace = t[22];
            d.TiskPole11Regulace = a[6]; d.TiskPole12Regulace = a[7]; d.TiskPole13Regulace = a[8];
            d.TiskPole21Regulace = a[9]; d.TiskPole22Regulace = a[10]; d.TiskPole23Regulace = a[11];
            d.TiskPole24Regulace = a[12]; d.TiskPole25Regulace = a[13]; d.TiskPole26Regulace = a[14];
            d.TiskPole31Regulace = a[15];

            // The order number is taken from the "INFO_ORDER" output when the configuration has
            // one; otherwise the part keeps its old number.
            Parametr p = aplikace.m_vklEditor.VratVystupniParametr("INFO_ORDER");
            if (p != null) d.ObjednavkoveCislo = p.VratitVysledekJakoRetezec();
            // The tree text includes the order number, so it is rebuilt last.
            d.Text = VratPopisNodu(d);
        }

        #endregion

        #region Tisk

        /// <summary>
        /// Náhled tisku celého projektu (volající předávají bJenVybranaVetev vždy false).
        /// Opakované spuštění hlídá volající přes m_bTiskJizSpusten.
        /// </summary>
        public void Tisk(bool bJenVybranaVetev)
        {
            // The bJenVybranaVetev argument is not read; the whole project is previewed and any
            // exception is shown as a message.
            try
            {
                // Both are disposed when the preview closes, which also disposes the document's
                // fonts.
                using (TiskProjektu dokument = new TiskProjektu(this))
                using (PrintPreviewDialog dialog = new PrintPreviewDialog())
                {
                    dialog.Document = dokument;
                    dialog.WindowState = FormWindowState.Maximized;
                    dialog.ShowDialog(aplikace);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(aplikace, e.Message, Preloz("obecne_chyba"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Tisk celého projektu na tiskárnu zvolenou v dialogu (bJenVybranaVetev jako u Tisk).
        /// </summary>
        public void PrimyTisk(bool bJenVybranaVetev)
        {
            // The static flag lets only one printing run at a time; the finally block clears it
            // even after an error.
            if (m_bTiskJizSpusten) return;
            m_bTiskJizSpusten = true;
            try
            {
                using (TiskProjektu dokument = new TiskProjektu(this))
                using (PrintDialog dialog = new PrintDialog())
                {
                    dialog.Document = dokument;
                    dialog.UseEXDialog = true;
                    // Printing starts only when the dialog is confirmed.
                    if (dialog.ShowDialog(aplikace) == DialogResult.OK)
                    {
                        dokument.Print();
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(aplikace, e.Message, Preloz("obecne_chyba"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                m_bTiskJizSpusten = false;
            }
        }

        /// <summary>
        /// Jeden kreslený prvek stránky: text nebo obrázek v obdélníku (setiny palce).
        /// </summary>
        public class PolozkaTisku
        {
            /// <summary>
            /// An item with a non-null Obrazek is drawn as a picture and its Text is not used.
            /// </summary>
            public string Text;
            public string Obrazek;
            /// <summary>
            /// Rectangle relative to the top-left corner of the printable area; UmistitBlok adds
            /// the page position to Y.
            /// </summary>
            public RectangleF Misto;
            public Font Pismo;
            public ZarovnaniDosDocTextu Zarovnani;

            public void Kresli(Graphics g, float dx, float dy, float k)
            {
                // The offset is added before scaling, e.g. X 100 with dx 50 and k 0.72 gives 108
                // points.
                RectangleF misto = new RectangleF((Misto.X + dx) * k, (Misto.Y + dy) * k, Misto.Width * k, Misto.Height * k);
                if (Obrazek != null)
                {
                    try
                    {
                        using (Image img = Image.FromFile(Obrazek))
                        {
                            // One scale factor fits the whole picture into the box without
                            // distortion, anchored at the top-left, e.g. a 400x300 picture in a
                            // 200x150 box is drawn at half size.
                            float meritko = Math.Min(misto.Width / img.Width, misto.Height / img.Height);
                            g.DrawImage(img, misto.X, misto.Y, img.Width * meritko, img.Height * meritko);
                        }
                    }
                    catch
                    {
                    }
                    return;
                }
                using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap))
                {
                    // Text stays on one line and is cut with an ellipsis when it is wider than the
                    // box.
                    format.Trimming = StringTrimming.EllipsisCharacter;
                    // GDI+ neumí zarovnání do bloku, eMezi se kreslí zleva
                    if (Zarovnani == ZarovnaniDosDocTextu.ePravy) format.Alignment = StringAlignment.Far;
                    else if (Zarovnani == ZarovnaniDosDocTextu.eStred) format.Alignment = StringAlignment.Center;
                    else format.Alignment = StringAlignment.Near;
                    // o řádek vyšší obdélník: Mono klade písmo níž a v obdélníku na výšku řádku by ořízlo jeho spodek
                    g.DrawString(Text, Pismo, Brushes.Black, new RectangleF(misto.X, misto.Y, misto.Width, 2 * misto.Height), format);
                }
            }
        }

        /// <summary>
        /// Tiskový dokument projektu. Stránky se rozvrhnou při tisku první stránky (vlastnosti projektu, pak
        /// bloky dílů, blok se nedělí mezi stránky) a při tisku stránky se jen vykreslí.
        /// </summary>
        public class TiskProjektu : PrintDocument
        {
            /// <summary>
            /// One list of items per page, filled by Rozvrhnout and read by OnPrintPage.
            /// </summary>
            public readonly List<List<PolozkaTisku>> Stranky = new List<List<PolozkaTisku>>();

            readonly uiProjekt m_projekt;
            /// <summary>
            /// The fonts belong to the document and are disposed with it; printed items only refer
            /// to them.
            /// </summary>
            readonly Font m_pismoNadpis = new Font(FontFamily.GenericSansSerif, 14, FontStyle.Bold);
            readonly Font m_pismoTucne = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Bold);
            readonly Font m_pismo = new Font(FontFamily.GenericSansSerif, 9);
            /// <summary>
            /// Index of the next page to draw; 0 also means the layout has to be made.
            /// </summary>
            int m_strana;
            /// <summary>
            /// Offset, width and height of the margin area minus two lines kept free for the page
            /// number.
            /// </summary>
            RectangleF m_oblast;

            // právě sestavovaný blok a jeho výška
            List<PolozkaTisku> m_blok;
            /// <summary>
            /// Current height of the block being built; items are placed at this Y and callers move
            /// it down.
            /// </summary>
            float m_y;

            public TiskProjektu(uiProjekt projekt)
            {
                m_projekt = projekt;
                DocumentName = projekt.VratNazevProjektu();
            }

            protected override void Dispose(bool disposing)
            {
                // Fonts are released only on an explicit Dispose, not from the finaliser path.
                if (disposing)
                {
                    m_pismoNadpis.Dispose();
                    m_pismoTucne.Dispose();
                    m_pismo.Dispose();
                }
                base.Dispose(disposing);
            }

            float Radek(Font f)
            {
                // Line height at 100 dpi, i.e. in hundredths of an inch, the unit of the whole
                // layout.
                return f.GetHeight(100);
            }

            /// <summary>
            /// Adds one single-line item at the current height without moving m_y.
            /// </summary>
            void Text(string text, Font f, float x, float sirka, ZarovnaniDosDocTextu zarovnani)
            {
                PolozkaTisku p = new PolozkaTisku();
                p.Text = text ?? "";
                p.Pismo = f;
                p.Misto = new RectangleF(x, m_y, sirka, Radek(f));
                p.Zarovnani = zarovnani;
                m_blok.Add(p);
            }

            void Hodnota(string klic, string hodnota, float x)
            {
                // Empty values print nothing, neither the label nor a row.
                if (string.IsNullOrEmpty(hodnota)) return;
                // The label is 170 units wide and the value starts 175 units right of x, e.g. with
                // x 215 the value begins at 390 and uses the rest of the width.
                Text(m_projekt.Preloz(klic), m_pismo, x, 170, ZarovnaniDosDocTextu.eLevy);
                // Each line of a multi-line value takes its own row; CR is removed so both CRLF
                // and LF line ends work.
                foreach (string cast in hodnota.Replace("\r", "").Split('\n'))
                {
                    Text(cast, m_pismo, x + 175, m_oblast.Width - x - 175, ZarovnaniDosDocTextu.eLevy);
                    m_y += Radek(m_pismo);
                }
            }

            static bool JePrazdne(ArrayList pole)
            {
                if (pole == null) return true;
                foreach (object o in pole)
                {
                    // A list counts as empty when it is null or holds only nulls and whitespace.
                    if (o != null && o.ToString().Trim().Length > 0) return false;
                }
                return true;
            }

            /// <summary>
            /// Řádek tabulky: buňky stejné šířky přes celou šířku stránky.
            /// </summary>
            void Bunky(IList bunky, Font f)
            {
                if (bunky == null || bunky.Count == 0) return;
                // Cells share the width equally, e.g. 8 cells on 650 units are 81.25 each; the
                // first is left-aligned, the others centred.
                float sirka = m_oblast.Width / bunky.Count;
                for (int i = 0; i < bunky.Count; i++)
                {
                    Text(bunky[i] == null ? "" : bunky[i].ToString(), f, i * sirka, sirka, i == 0 ? ZarovnaniDosDocTextu.eLevy : ZarovnaniDosDocTextu.eStred);
                }
                m_y += Radek(f);
            }

            void Nadpis(string text, Font f)
            {
                // An empty heading takes no space.
                if (string.IsNullOrEmpty(text)) return;
                Text(text, f, 0, m_oblast.Width, ZarovnaniDosDocTextu.eLevy);
                m_y += Radek(f);
            }

            void BlokProjektu()
            {
                // Centred project title, followed by 10 units of extra space and the filled-in
                // project values.
                Text(m_projekt.NazevKorene(Nastaveni.m_nazev), m_pismoNadpis, 0, m_oblast.Width, ZarovnaniDosDocTextu.eStred);
                m_y += Radek(m_pismoNadpis) + 10;
                Hodnota("uiProjekt_tiskProjektant", Nastaveni.m_projektant, 0);
                Hodnota("uiProjekt_tiskVedProjektu", Nastaveni.m_vedProjektu, 0);
                Hodnota("uiProjekt_tiskZakaznik", Nastaveni.m_zakaznik, 0);
                Hodnota("uiProjekt_tiskPoznamka", Nastaveni.m_poznamka, 0);
                m_y += Radek(m_pismo);
            }

            void BlokDilu(NodeDil d)
            {
                // cesta ve stromu bez kořene
                string cesta = d.VratCestuVeStromu();
                // The part of the path before the first slash is dropped and trailing slashes
                // trimmed, so a path like "P/A/B/" prints "A/B"; without a slash nothing is
                // printed.
                int i = cesta.IndexOf('/');
                Nadpis(i >= 0 ? cesta.Substring(i + 1).TrimEnd('/') : "", m_pismo);

                string nadpis = d.PocetKusu + "x  " + d.Nazev;
                if (!string.IsNullOrEmpty(d.Pozice)) nadpis = d.Pozice + "   " + nadpis;
                // The heading takes the left 60 % of the width and the order number the
                // right-aligned 40 %.
                Text(nadpis, m_pismoTucne, 0, m_oblast.Width * 0.6f, ZarovnaniDosDocTextu.eLevy);
                Text(d.ObjednavkoveCislo, m_pismoTucne, m_oblast.Width * 0.6f, m_oblast.Width * 0.4f, ZarovnaniDosDocTextu.ePravy);
                m_y += Radek(m_pismoTucne) + 5;

                float yObrazku = m_y;
                float x = 0;
                // With a picture, a 200x150 box is reserved on the left and the values move to x =
                // 215.
                string obrazek = m_projekt.CestaKsouboru(d.VratCestuNaObrazekSeZohlednenimPrepnuti());
                if (File.Exists(obrazek))
                {
                    PolozkaTisku p = new PolozkaTisku();
                    p.Obrazek = obrazek;
                    p.Misto = new RectangleF(0, m_y, 200, 150);
                    m_blok.Add(p);
                    x = 215;
                }
                Hodnota("uiProjekt_tiskProvedeni", d.Provedeni, x);
                Hodnota("uiProjekt_tiskPrutok", d.Prutok, x);
                Hodnota("uiProjekt_tiskRychlost", d.Rychlost, x);
                Hodnota("uiProjekt_tiskTlakZtrata", d.TlakZtrata, x);
                Hodnota("uiProjekt_tiskRozmery", d.Rozmery, x);
                Hodnota("uiProjekt_tiskLwa", d.Lwa, x);
                Hodnota("uiProjekt_tiskHmotnost", d.Hmotnost, x);
                Hodnota("uiProjekt_tiskPlocha", d.Plocha, x);
                Hodnota("uiProjekt_tiskRozsahTlakCidla", d.RozsahTlakCidla, x);
                Hodnota("uiProjekt_tiskMaxRychlostMedia", d.MaxRychlostMedia, x);
                Hodnota("uiProjekt_tiskPoznamka", d.TiskovaPoznamka, x);
                // The block is at least as tall as the picture beside the values.
                if (x > 0) m_y = Math.Max(m_y, yObrazku + 150);
                m_y += 5;

                // maska tisku 1 = jen hlavní hodnoty, jinak i akustika a regulace, pokud je díl má
                if (d.NodeProduct != null && d.NodeProduct.MaskaTisk == 1) return;

                // The octave-band values form one row, printed under a row of band labels only
                // when at least one value is filled.
                ArrayList lrel = new ArrayList(new string[] { d.Lrel63, d.Lrel125, d.Lrel250, d.Lrel500, d.Lrel1000, d.Lrel2000, d.Lrel4000, d.Lrel8000 });
                ArrayList[] akustika = { d.Pole0Akustiky, d.Pole1Akustiky, d.Pole2Akustiky, d.Pole3Akustiky, d.Pole4Akustiky, d.Pole5Akustiky };
                // The acoustics section appears when it has a heading or any non-empty row.
                bool bAkustika = !string.IsNullOrEmpty(d.NadpisHlakustiky) || !JePrazdne(lrel);
                foreach (ArrayList pole in akustika) bAkustika |= !JePrazdne(pole);
                if (bAkustika)
                {
                    Nadpis(d.NadpisHlakustiky, m_pismoTucne);
                    if (!JePrazdne(lrel))
                    {
                        Bunky(new string[] { "63 Hz", "125 Hz", "250 Hz", "500 Hz", "1 kHz", "2 kHz", "4 kHz", "8 kHz" }, m_pismoTucne);
                        Bunky(lrel, m_pismo);
                    }
                    foreach (ArrayList pole in akustika)
                    {
                        if (!JePrazdne(pole)) Bunky(pole, m_pismo);
                    }
                    m_y += 5;
                }

                // Three regulation sections with 3, 6 and 1 rows, paired by index with the three
                // headings; only the first heading is bold.
                ArrayList[][] regulace = {
                    new ArrayList[] { d.TiskPole11Regulace, d.TiskPole12Regulace, d.TiskPole13Regulace },
                    new ArrayList[] { d.TiskPole21Regulace, d.TiskPole22Regulace, d.TiskPole23Regulace, d.TiskPole24Regulace, d.TiskPole25Regulace, d.TiskPole26Regulace },
                    new ArrayList[] { d.TiskPole31Regulace } };
                string[] nadpisy = { d.TiskNadpisRegulace, d.TiskPodnadpis2Regulace, d.TiskPodnadpis3Regulace };
                for (int s = 0; s < regulace.Length; s++)
                {
                    // A section is printed when its heading or any of its rows is non-empty.
                    bool bCast = !string.IsNullOrEmpty(nadpisy[s]);
                    foreach (ArrayList pole in regulace[s]) bCast |= !JePrazdne(pole);
                    if (!bCast) continue;
                    Nadpis(nadpisy[s], s == 0 ? m_pismoTucne : m_pismo);
                    foreach (ArrayList pole in regulace[s])
                    {
                        if (!JePrazdne(pole)) Bunky(pole, m_pismo);
                    }
                    m_y += 5;
                }
            }

            /// <summary>
            /// Vloží hotový blok na stránku; nevejde-li se, začne novou.
            /// </summary>
            void UmistitBlok(ref float yStrany)
            {
                // A new page starts only when the current page already has content, so the first
                // block on a page is never moved, whatever its height. Traced: page height 900,
                // 400 used, block 600 tall gives a new page.
                if (yStrany > 0 && yStrany + m_y > m_oblast.Height)
                {
                    Stranky.Add(new List<PolozkaTisku>());
                    yStrany = 0;
                }
                foreach (PolozkaTisku p in m_blok)
                {
                    // Block items start at Y 0; the page position is added here.
                    p.Misto.Y += yStrany;
                    Stranky[Stranky.Count - 1].Add(p);
                }
                // 15 units of space separate consecutive blocks.
                yStrany += m_y + 15;
            }

            protected override void OnBeginPrint(PrintEventArgs e)
            {
                base.OnBeginPrint(e);
                // Reset on each print start, so both the preview and a later print lay the pages
                // out again.
                m_strana = 0;
            }

            /// <summary>
            /// Oblast okrajů předává až tisk stránky (PageSettings.Bounds je na Mono už bez okrajů, na .NET s nimi).
            /// </summary>
            void Rozvrhnout(Rectangle okraje)
            {
                // Two lines at the bottom are kept free for the page number.
                m_oblast = new RectangleF(okraje.X, okraje.Y, okraje.Width, okraje.Height - 2 * Radek(m_pismo));

                Stranky.Clear();
                Stranky.Add(new List<PolozkaTisku>());
                float yStrany = 0;

                m_blok = new List<PolozkaTisku>();
                m_y = 0;
                BlokProjektu();
                // The project block always comes first on page one, before any part.
                UmistitBlok(ref yStrany);

                ArrayList dily = new ArrayList();
                m_projekt.VratDily(null, dily);
                foreach (NodeDil d in dily)
                {
                    m_blok = new List<PolozkaTisku>();
                    m_y = 0;
                    BlokDilu(d);
                    UmistitBlok(ref yStrany);
                }
            }

            protected override void OnPrintPage(PrintPageEventArgs e)
            {
                base.OnPrintPage(e);
                // Layout needs the margin bounds, which are only given here, so it is done when
                // the first page is requested.
                if (m_strana == 0) Rozvrhnout(e.MarginBounds);
                // Tiskárna pod Monem klade text v bodech, ostatní kresbu v setinách palce; v bodech sedí obojí (na .NET také),
                // proto se na tiskárnu kreslí v bodech (k: setiny palce na body). Náhled kreslí do bitmapy v setinách palce.
                float k = 1;
                if (!PrintController.IsPreview)
                {
                    e.Graphics.PageUnit = GraphicsUnit.Point;
                    // 0.72 turns hundredths of an inch into points, e.g. a width of 650 becomes
                    // 468 points.
                    k = 0.72f;
                }
                foreach (PolozkaTisku p in Stranky[m_strana])
                {
                    p.Kresli(e.Graphics, m_oblast.X, m_oblast.Y, k);
                }
                using (StringFormat format = new StringFormat(StringFormatFlags.NoClip))
                {
                    format.Alignment = StringAlignment.Center;
                    // The page number such as "1 / 3" is centred one line below the layout area,
                    // in the strip reserved by Rozvrhnout.
                    e.Graphics.DrawString((m_strana + 1) + " / " + Stranky.Count, m_pismo, Brushes.Black,
                        new RectangleF(m_oblast.X * k, (m_oblast.Bottom + Radek(m_pismo)) * k, m_oblast.Width * k, Radek(m_pismo) * k), format);
                }
                m_strana++;
                // Requests further pages until every laid-out page has been drawn.
                e.HasMorePages = m_strana < Stranky.Count;
            }
        }

        #endregion
    }
}
