/*
 * Defines external calculations that a tree can call. Each one points either at a .NET DLL whose
 * public static methods carry vklFunkceAttribute, or at a VCK macro file that is loaded as another
 * Strom. ExterniVypocet holds one definition and writes and reads it as tab-separated "TAG value"
 * lines between UKLADANI_START and UKLADANI_KONEC. ExterniVypocty keeps the ordered list and wraps
 * those blocks in its own markers. ExterniVypocetFunkce describes one callable function and its
 * parameters, built by reflection from a DLL or from a macro tree's input and output parameters.
 * SpustitFunkci resolves the stored path against the view's library folder, finds the function and
 * runs it.
 */
using System;
using System.Collections;
using System.Text;
using Microsoft.Win32;
using System.Collections.Generic;
using System.Windows.Forms;
using ZedGraph;
using System.Reflection;
using System.Reflection.Emit;
using vklExterniFunkce;
using Microsoft.Office.Interop.Excel;

// ReSharper disable LocalizableElement

namespace evriVan
{
    /// <summary>
    /// One configured external calculation. Its five fields are everything that the copy
    /// constructor, VratInfoProUlozeni and Nacitani carry, so a new field has to be added to all
    /// three.
    /// </summary>
    public class ExterniVypocet
    {
        /// <summary>
        /// The text fields start empty rather than null, so the getters return empty text until
        /// they are set, and a name lookup on a fresh entry compares against "".
        /// </summary>
        private string m_nazev = "";
        private string m_cesta = "";
        private string m_jmenoFunkce = "";
        private string m_komentar = "";
        private ExterniVypocetTyp m_externiVypocetTyp;

        /// <summary>
        /// Marker lines that bracket one saved entry. ExterniVypocty.NacistInfoZeSouboru compares
        /// incoming lines against these exact texts to find where an entry begins and ends.
        /// </summary>
        public const string UKLADANI_START  = "[EXTERNIVYPOCET]";
        public const string UKLADANI_KONEC  = "[KONEC_EXTERNIVYPOCET]";

        /// <summary>
        /// Leaves every text field empty and the type at the enum's default value. Callers fill the
        /// entry through the properties or through Nacitani.
        /// </summary>
        public ExterniVypocet()
        {

        }

        /// <summary>
        /// Kopírovací konstruktor.
        /// </summary>
        /// <param name="kopie"></param>
        public ExterniVypocet(ExterniVypocet kopie)
        {
            // Copies field by field. All of these are strings or an enum, so the copy shares no
            // mutable state with kopie.
            m_nazev = kopie.m_nazev;
            m_cesta = kopie.m_cesta;
            m_komentar = kopie.m_komentar;
            m_externiVypocetTyp = kopie.m_externiVypocetTyp;
            m_jmenoFunkce = kopie.m_jmenoFunkce;
        }

        /// <summary>
        /// Builds one entry block: the start marker, then one "TAG&lt;tab&gt;value" line per field
        /// in the order name, comment, path, type, function name, then the end marker. Each line
        /// goes through Sifrovani.ZasifrujRetezec and ends with CRLF. The type is written with the
        /// enum's ToString, which is the text Nacitani later reads back with Enum.TryParse.
        /// Example: the name "Pevnost" yields the line "NAZEV&lt;tab&gt;Pevnost" before it is
        /// passed to Sifrovani.
        /// </summary>
        internal string VratInfoProUlozeni()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(Sifrovani.ZasifrujRetezec(UKLADANI_START) + "\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(String.Format("{0}{1}{2}", ExterniVypocet.Ukl_Nazev, '\t', this.m_nazev)));

            sb.Append("\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(String.Format("{0}{1}{2}", ExterniVypocet.Ukl_Komentar, '\t', this.m_komentar)));

            sb.Append("\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(String.Format("{0}{1}{2}", ExterniVypocet.Ukl_Cesta, '\t', this.m_cesta)));

            sb.Append("\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(String.Format("{0}{1}{2}", ExterniVypocet.Ukl_Typ, '\t', this.m_externiVypocetTyp)));

            sb.Append("\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(String.Format("{0}{1}{2}", ExterniVypocet.Ukl_JmenoFunkce, '\t', this.m_jmenoFunkce)));

            sb.Append("\r\n" + Sifrovani.ZasifrujRetezec(UKLADANI_KONEC) + "\r\n");

            return sb.ToString();
        }

        /// <summary>
        /// Tags that open each saved field line. Nacitani matches them exactly, including letter
        /// case.
        /// </summary>
        private const string Ukl_Nazev = "NAZEV";
        private const string Ukl_Komentar = "KOMENTAR";
        private const string Ukl_Cesta = "CESTA";
        private const string Ukl_Typ = "TYP";
        private const string Ukl_JmenoFunkce = "JMENOFUNKCE";


        /// <summary>
        /// Fills extVypocet from the lines of one block, with the markers already removed. Each
        /// line is split on tabs, and only lines with exactly two parts are used, so unknown tags,
        /// blank lines and values that contain a tab are skipped. Example:
        /// "CESTA&lt;tab&gt;calc.dll" sets the path, while "KOMENTAR&lt;tab&gt;a&lt;tab&gt;b"
        /// splits into three parts and leaves the comment unchanged. If a tag appears twice, the
        /// last value wins.
        /// </summary>
        internal static void Nacitani(ExterniVypocet extVypocet, ArrayList radky)
        {
            
            for (int iR = 0; iR < radky.Count; iR++)
            {
                // string.Concat turns a null item into empty text and any other object into its
                // ToString, so the ArrayList may hold non-string items.
                string[] poleDat = string.Concat(radky[iR]).Split(new string[] { "\t" }, StringSplitOptions.None);

                if (poleDat.Length == 2)
                {
                    string znacka = poleDat[0];

                    if (znacka == ExterniVypocet.Ukl_Nazev)
                    {
                        extVypocet.m_nazev = poleDat[1];
                    }
                    else if (znacka == ExterniVypocet.Ukl_Komentar)
                    {
                        extVypocet.m_komentar = poleDat[1];
                    }
                    else if (znacka == ExterniVypocet.Ukl_Cesta)
                    {
                        extVypocet.m_cesta = poleDat[1];

                    }
                    else if (znacka == ExterniVypocet.Ukl_JmenoFunkce)
                    {
                        extVypocet.m_jmenoFunkce = poleDat[1];
                    }
                    else if (znacka == ExterniVypocet.Ukl_Typ)
                    {
                        ExterniVypocetTyp res = ExterniVypocetTyp.eDLL;
                        // Enum.TryParse assigns res even when it fails, setting it to the enum's
                        // default value, so unparseable type text yields that default. Matching is
                        // case-sensitive because the ignoreCase overload is not used.
                        Enum.TryParse<ExterniVypocetTyp>(poleDat[1], out res);
                        extVypocet.m_externiVypocetTyp = res;
                    }
                }
            }
        }
        #region private static metody
        /// <summary>
        /// Collects lines from index iR up to and including the first line equal to
        /// znackaKonecSekce, or to the end of the list. iR is left on the end marker, or at
        /// radky.Count, so the caller must move past it. Example: lines {"A","B","END","C"} with iR
        /// 0 return {"A","B","END"} and leave iR at 2.
        /// </summary>
        private static ArrayList VratDataPodsekce(ArrayList radky, string znackaKonecSekce, ref int iR)
        {
            ArrayList returnPole = new ArrayList();

            while (iR < radky.Count)
            {
                string vstup = string.Concat(radky[iR]);
                returnPole.Add(vstup);
                if (znackaKonecSekce == vstup) break;
                iR++;
            }

            return returnPole;
        }

        /// <summary>
        /// Plain accessors with no checks. Changing Cesta, JmenoFunkce or the type only affects
        /// what the next NajitFunkci or SpustitFunkci call loads.
        /// </summary>
        public string Nazev { get { return m_nazev; } set { m_nazev = value; } }
        public string Komentar { get { return m_komentar; } set { m_komentar = value; } }
        public ExterniVypocetTyp ExterniVypocetTyp { get { return m_externiVypocetTyp; } set { m_externiVypocetTyp = value; } }
        public string JmenoFunkce { get { return m_jmenoFunkce; } set { m_jmenoFunkce = value; } }
        public string Cesta { get { return m_cesta; } set { m_cesta = value; } }
        /// <summary>
        /// Display text for the type: "VCK makro" for eVCK and "DLL" for any other value.
        /// </summary>
        public string Typ { 
            get
            {
                if (m_externiVypocetTyp == ExterniVypocetTyp.eVCK)
                    return "VCK makro";
                else
                    return "DLL";
            }
        }

        #endregion

        /// <summary>
        /// Metoda najde externí funkci definovanou v  externím výpočtu.
        /// </summary>
        /// <param name="cadView">Pohled CAD.</param>
        /// <param name="funkceNazev">Název externí funkce.</param>
        /// <returns>Externí funkce</returns>
        /// <exception cref="ArgumentException">Chyba při hledání funkce.</exception>
        public ExterniVypocetFunkce NajitFunkci(evriVanView cadView, string funkceNazev)
        {
            // m_cesta is taken as relative to the view's library folder. Path.Combine returns
            // m_cesta unchanged when it is already a rooted path.
            string plnaCesta = System.IO.Path.Combine(cadView.CestaExterniVypoctyKnihovna, m_cesta);
            ExterniVypocetFunkce funkce = null;
            if (m_externiVypocetTyp == ExterniVypocetTyp.eDLL)
            {
                try
                {
                    // For a DLL, every attributed public static function is listed, and the first
                    // one whose display name equals m_jmenoFunkce is returned. The result is null
                    // when none matches. Load and scan failures are rethrown as
                    // ApplicationException with the original exception as the inner exception.
                    Assembly assembly = Assembly.LoadFile(plnaCesta);

                    if (assembly == null)
                    {
                        throw new ApplicationException(String.Format("Není otevřená knihovna '{0}'.", plnaCesta));
                    }
                    funkce = ExterniVypocetFunkce.NacistFunkceZDLL(assembly).Find(a => a.nazev == m_jmenoFunkce);
                }
                catch (Exception err)
                {
                    throw new ApplicationException(String.Format("Nepodařilo se najít externí funkci '{0}' z knihovny '{1}'.", m_nazev, plnaCesta), err);
                }
            }
            else if (m_externiVypocetTyp == ExterniVypocetTyp.eVCK)
            {
                // For a macro, NacistFunkceZVCK yields a single "Makro" entry, so m_jmenoFunkce is
                // not consulted and index 0 is returned. Any error or critical error collected
                // while loading the tree stops the call, with all descriptions joined by newlines.
                Chyby chyby = new Chyby();
                List<ExterniVypocetFunkce> seznamFunkci = ExterniVypocetFunkce.NacistFunkceZVCK(System.IO.Path.Combine(cadView.CestaExterniVypoctyKnihovna, m_cesta), cadView, chyby);
                if(chyby.PocetKritickychChyb() > 0 || chyby.PocetChyb() > 0)
                {
                    string cChyby = "";
                    foreach(Chyba chyba in chyby.SeznamChyb)
                    {
                        cChyby += chyba.Popis + "\n";
                    }
                    throw new ApplicationException(String.Format("Nepodařilo se najít externí funkci '{0}' z knihovny '{1}': ", m_nazev, plnaCesta) + cChyby);
                }
                return seznamFunkci[0];
            }
            else
            {
                // Any type other than eDLL or eVCK is rejected.
                throw new ApplicationException("Neznámý typ externího výpočtu " + m_externiVypocetTyp);
            }
            return funkce;

        }

        /// <summary>
        /// Runs the calculation with parametry and returns its result, or null. For a DLL, the
        /// arguments must match the attributed parameters one to one. For a macro, they are the
        /// tree's public inputs in order, followed by one extra item that names the output
        /// parameter to read.
        /// </summary>
        public object SpustitFunkci(evriVanView cadView, object[] parametry)
        {
            object vysledek = null;
            string plnaCesta = System.IO.Path.Combine(cadView.CestaExterniVypoctyKnihovna, m_cesta);
            if (m_externiVypocetTyp == ExterniVypocetTyp.eDLL)
            {
                try
                {
                    Assembly assembly = Assembly.LoadFile(System.IO.Path.Combine(cadView.CestaExterniVypoctyKnihovna, m_cesta));

                    if (assembly == null)
                    {
                        throw new ApplicationException(String.Format("Není otevřená knihovna '{0}'.", plnaCesta));
                    }
                    
                    // The function is found by its display name, as in NajitFunkci, but the method
                    // to invoke is rebuilt from plnyNazev.
                    List<ExterniVypocetFunkce> seznamFunkci = ExterniVypocetFunkce.NacistFunkceZDLL(assembly);
                    ExterniVypocetFunkce funkce = seznamFunkci.Find(fu => fu.nazev == m_jmenoFunkce);


                    if (funkce == null)
                    {
                        throw new ApplicationException(String.Format("Neznámá funkce: {0}", m_jmenoFunkce));
                    }

                    // plnyNazev has the form "TypeFullName.Method" and is split at its last dot.
                    // Example: for "A.B.C", pos is 3, so the type is Substring(0,3) = "A.B" and
                    // the method is Substring(4, 5-3-1) = "C".
                    int pos = funkce.plnyNazev.LastIndexOf('.');
                    if (pos == -1)
                        throw new ArgumentException(String.Format("Neplatný název funkce [{0}].", funkce.plnyNazev));

                    string typNazev = funkce.plnyNazev.Substring(0, pos);
                    string funcNazev = funkce.plnyNazev.Substring(pos + 1, funkce.plnyNazev.Length - pos - 1);

                    // GetMethod looks up by name alone. A null from GetType, or an ambiguous
                    // overloaded name, surfaces as an exception that the catch below wraps.
                    System.Reflection.MethodInfo mifo = assembly.GetType(typNazev).GetMethod(funcNazev);
                    // A function with no attributed parameters has a null list. Replacing it with
                    // an empty list means the count check then accepts only an empty argument
                    // array.
                    if (funkce.m_parametry == null) funkce.m_parametry = new List<ExterniVypocetFunkce.ParametrFunkce>();


                    if (funkce.m_parametry.Count != parametry.Length)
                    {
                        throw new ApplicationException("Byl zadán neplatný počet parametrů externího výpočtu.");
                    }

                    object[] temppar = new object[funkce.m_parametry.Count];
                    for (int i = 0; i < funkce.m_parametry.Count; i++)
                    {
                        if (funkce.m_parametry[i].typ == typeof(double))
                        {
                            temppar[i] = Global.ToDouble(parametry[i]);
                        }
                        else if (funkce.m_parametry[i].typ == typeof(int))
                        {
                            temppar[i] = Global.ToInt(parametry[i]);
                        }
                        else
                        {
                            temppar[i] = parametry[i];
                        }
                    }

                    // The target is null because only static methods are listed. The method's
                    // return value, boxed, becomes the result.
                    vysledek = mifo.Invoke(null, temppar);
                }
                catch (Exception err)
                {
                    // Every failure in this branch, including the checks above, is rethrown as one
                    // ApplicationException that names the calculation and the library, with the
                    // cause as the inner exception.
                    vysledek = null;
                    throw new ApplicationException(String.Format("Nepodařilo se zavolat externí funkci '{0}' z knihovny '{1}'.", m_nazev, plnaCesta), err);
                }
            }
            else if (m_externiVypocetTyp == ExterniVypocetTyp.eVCK)
            {
                // At least the output-name item is required. When that is the only item, the tree
                // must have no public inputs.
                if(parametry.Length < 1)
                {
                    throw new Exception("Volání externího stromu  '" + m_nazev + "' nemá žádné parametry. Musí obsahovat alespoň parametr s vybraným návratovým parametrem.");
                }
                Chyby chyby = new Chyby();
                Strom strom = cadView.VratStromProExterniVypocet(System.IO.Path.Combine(cadView.CestaExterniVypoctyKnihovna, m_cesta), chyby);
                string cChyby = "";
                foreach (Chyba chyba in chyby.SeznamChyb)
                {
                    cChyby += chyba.Popis + "\n";
                }
                if (strom == null)
                {
                    throw new Exception("Chyba výpočtu externího stromu '"+m_nazev+"': " + cChyby);
                }
                else
                {
                    // The number of items in parametry, minus the last one, must equal the number
                    // of public inputs. Example: a tree with two inputs needs three items, such as
                    // {"5", "abc", "VYSLEDEK"}, where "VYSLEDEK" names the output to return.
                    if (strom.Koren.VstupParamVerejne.Parametry.Count != parametry.Length - 1)
                    {
                        throw new Exception("Neshoduje se počet vstupních parametrů v externím stromu '" + m_nazev + "' s počtem parametrů volání.");
                    }
                    Dictionary<string, Prirazeni> mapaParametru = new Dictionary<string, Prirazeni>();
                    for (int i = 0; i < parametry.Length - 1; i++)
                    {
                        // Inputs are matched to the tree's public parameters by position, not by
                        // name. Each value is turned to text, wrapped in double quotes and
                        // evaluated as a formula, so 5 is evaluated as the quoted formula "5".
                        string vstupniHodnota = string.Concat(parametry[i]);
                        Parametr parametr = (Parametr)strom.Koren.VstupParamVerejne.Parametry[i];
                        ChybyBlok chybyB = new ChybyBlok();
                        Parametr novyParametr = strom.VypocetParametru.SpocitatHodnotuVzorce("\"" + vstupniHodnota + "\"",
                            new Dictionary<string, Parametr>(), chybyB);
                        if (novyParametr == null)
                        {
                            cChyby = "";
                            foreach (Chyba chyba in chyby.SeznamChyb)
                            {
                                cChyby += chyba.Popis + "\n";
                            }
                            throw new Exception("Chyba výpočtu externího stromu '" + m_nazev + "': " + cChyby);

                        }
                        
                        // Dictionary.Add throws if two public inputs share a name.
                        mapaParametru.Add(parametr.Nazev,new Prirazeni(novyParametr));
                    }
                    // All inputs are applied together in one recalculation. Any message present in
                    // chyby afterwards aborts the call, with the messages joined into the
                    // exception text.
                    strom.VypocetParametru.NovyPrepocetNaZakladeZmenyPar(mapaParametru,null,null,chyby, 
                        new Dictionary<string, Parametr>(), false);
                    cChyby = "";
                    foreach (Chyba chyba in chyby.SeznamChyb)
                    {
                        cChyby += chyba.Popis + "\n";
                    }
                    if (cChyby != "")
                    {
                        throw new Exception("Chyba výpočtu externího stromu '" + m_nazev + "': " + cChyby);

                    }
                    // The last item names the output. The first output parameter with that name
                    // returns its value as text; if none matches, the method falls through and
                    // returns null.
                    string vystupniParametr = string.Concat(parametry[parametry.Length - 1]);
                    foreach(Parametr parametr in strom.Koren.VystupniParametry.Parametry)
                    {
                        if(parametr.Nazev == vystupniParametr)
                        {
                            return parametr.VratitVysledekJakoRetezec();
                        }
                    }
                }
            }
            return vysledek;
        }

    }

    /// <summary>
    /// Describes one callable function: display name, full "Type.Method" name, description, author,
    /// return type, ordered parameters and named return values. Both collections stay null until
    /// their first item is added.
    /// </summary>
    public class ExterniVypocetFunkce
    {
        public String nazev;
        public String popis;
        public String autor;
        public String plnyNazev;

        public Type navratovyTyp;


        /// <summary>
        /// Name, description and type of one parameter or one return value.
        /// </summary>
        public class ParametrFunkce
        {
            public String nazev;
            public String popis;
            public Type typ;

            public ParametrFunkce(String nazev, String popis, Type typ)
            {
                this.nazev = nazev;
                this.popis = popis;
                this.typ = typ;
            }
        }

        /// <summary>
        /// Kept in the order parameters were added. SpustitFunkci converts arguments by position
        /// against this list.
        /// </summary>
        public List<ParametrFunkce> m_parametry;
        /// <summary>
        /// Keyed by name, so a second return value with the same name throws from Dictionary.Add.
        /// </summary>
        public Dictionary<String, ParametrFunkce> m_navratoveHodnoty;

        /// <summary>
        /// Vrací string pro zobrazení když object je zobrazen jako text (ToString).
        /// </summary>
        /// <returns>Řetězec reprezentující funkci.</returns>
        public override string ToString()
        {
            return nazev;
        }

        public ExterniVypocetFunkce(String nazev, String plnyNazev, String popis, String autor, Type navratovyTyp)
        {
            this.nazev = nazev;
            this.plnyNazev = plnyNazev;
            this.popis = popis;
            this.autor = autor;
            this.navratovyTyp = navratovyTyp;
            this.m_parametry = null;
            this.m_navratoveHodnoty = null;

        }

        /// <summary>
        /// Creates the list on first use, so a function that never gets a parameter keeps
        /// m_parametry null. Parameters are appended in call order.
        /// </summary>
        public void PridejParametr(String nazev, String popis, Type typ)
        {
            if (m_parametry == null)
            {
                m_parametry = new List<ParametrFunkce>();
            }
            m_parametry.Add(new ParametrFunkce(nazev, popis, typ));
        }

        public void PridejNavratovouHodnotu(String nazev, String popis, Type typ)
        {
            if (m_navratoveHodnoty == null)
            {
                m_navratoveHodnoty = new Dictionary<string, ParametrFunkce>();
            }
            m_navratoveHodnoty.Add(nazev, new ParametrFunkce(nazev, popis, typ));
        }

        #region Načtení parametrů z DLL

        /// <summary>
        /// Scans every type in the assembly and each of its public static methods. Each
        /// vklFunkceAttribute on a method produces its own entry named by the attribute, with
        /// plnyNazev set to "TypeFullName.MethodName". Only parameters that carry
        /// vklParametrAttribute are recorded, in declaration order and with their real parameter
        /// type. Return values come from vklReturnAttribute on the return type and all share the
        /// method's return type. Any failure, including a type that cannot be loaded, is rethrown
        /// as ApplicationException that carries only the original message.
        /// </summary>
        public static List<ExterniVypocetFunkce> NacistFunkceZDLL(System.Reflection.Assembly assembly)
        {
            List<ExterniVypocetFunkce> seznamFunkci = new List<ExterniVypocetFunkce>();



            try
            {
                foreach (Type typ in assembly.GetTypes())
                {
                    foreach (System.Reflection.MethodInfo metoda in typ.GetMethods(BindingFlags.Public | BindingFlags.Static))
                    {
                        foreach (vklFunkceAttribute info in metoda.GetCustomAttributes(typeof(vklFunkceAttribute), false))
                        {
                            ExterniVypocetFunkce funkce = new ExterniVypocetFunkce(info.Nazev, String.Format("{0}.{1}", typ.FullName, metoda.Name), info.Popis, info.Autor, metoda.ReturnType);

                            seznamFunkci.Add(funkce);
                            foreach (System.Reflection.ParameterInfo paramInfo in metoda.GetParameters())
                            {
                                foreach (vklParametrAttribute info2 in
                                    paramInfo.GetCustomAttributes(typeof(vklParametrAttribute),
                                        false))
                                    funkce.PridejParametr(info2.Nazev, info2.Popis, paramInfo.ParameterType);
                            }

                            foreach (object attr in metoda.ReturnTypeCustomAttributes.GetCustomAttributes(false))
                            {
                                if (attr is vklReturnAttribute)
                                {
                                    vklReturnAttribute retAttr = (vklReturnAttribute)attr;
                                    funkce.PridejNavratovouHodnotu(retAttr.Nazev, retAttr.Popis, metoda.ReturnType);

                                }
                            }
                        }
                    }
                }
            }
            catch (Exception err)
            {
                throw new ApplicationException(String.Format("Nepodařilo se získat seznam funkcí z dll knihovny '{0}'. {1}", assembly.FullName, err.Message));
            }


            return seznamFunkci;

        }


        /// <summary>
        /// Loads the file at cesta and lists its functions. Load and scan errors are rethrown as
        /// ApplicationException that carries the path and the original message.
        /// </summary>
        public static List<ExterniVypocetFunkce> NacistFunkceZDLL(string cesta)
        {
            Assembly assembly = null;
            try
            {

                assembly = Assembly.LoadFile(cesta);

                if (assembly != null)
                {
                    return ExterniVypocetFunkce.NacistFunkceZDLL(assembly);
                }
                else
                {
                    Exception err = new Exception("Knihovnu se nepodařilo otevřít.");
                }
            }
            catch (Exception err)
            {
                assembly = null;
                throw new ApplicationException(String.Format("Nepodařilo se získat seznam funkcí z dll knihovny '{0}'. {1}", cesta, err.Message));
            }

            // Reached only when LoadFile gives no assembly; an empty list is returned in that
            // case.
            return new List<ExterniVypocetFunkce>();
        }

        /// <summary>
        /// Metoda načte seznam funkcí z externího stromu s cestou k souboru databáze a převede tyto
        /// funkce na seznam externích výpočtů.
        /// </summary>
        /// <param name="cesta">Cesta k souboru databáze.</param>
        /// <param name="cadView">Pohled CAD.</param>
        /// <param name="chyby">Výstupní seznam chyb.</param>
        /// <returns>Vrací seznam externích výpočtů.</returns>
        public static List<ExterniVypocetFunkce> NacistFunkceZVCK(string cesta, evriVanView cadView, Chyby chyby)
        {
            Strom strom = Strom.NactiStromZeSouboru(cesta, null, cadView, chyby);
            string autor ="";
            string popis ="";
            // Each constant input is evaluated as a formula. The ones named AUTOR and POPIS supply
            // the author and the description, and all others are evaluated but not used. If a name
            // appears twice, the later value wins.
            foreach(Parametr parametr in strom.Koren.VstupParamKonstanty.Parametry)
            {
                ChybyBlok chyba = new ChybyBlok();
                Parametr par = strom.VypocetParametru.SpocitatHodnotuVzorce(parametr.Vzorec,new Dictionary<string, Parametr>(), chyba);
                if (parametr.Nazev == "AUTOR")
                    autor = par.VratitVysledekJakoRetezec();
                else if (parametr.Nazev == "POPIS")
                    popis = par.VratitVysledekJakoRetezec();
            }
            // The whole tree becomes one string-returning function named "Makro". Each public
            // input becomes a string parameter in order, and each output becomes a string return
            // value. The list therefore holds exactly one item, which NajitFunkci relies on when
            // it takes index 0.
            ExterniVypocetFunkce funkceM = new ExterniVypocetFunkce("Makro", "Makro", popis, autor, typeof(string));

            foreach(Parametr parametr in strom.Koren.VstupParamVerejne.Parametry)
            {
                funkceM.PridejParametr(parametr.Nazev, parametr.Komentar, typeof(string));
            }
            foreach (Parametr parametr in strom.Koren.VystupniParametry.Parametry)
            {
                funkceM.PridejNavratovouHodnotu(parametr.Nazev, parametr.Komentar, typeof(string));
            }


            return new List<ExterniVypocetFunkce>() { funkceM };
        }



        #endregion

        /// <summary>
        /// Returns a display label for common types. double, decimal, int, long, short, string and
        /// bool each map to a fixed label. Arrays recurse on the element type and add the "Pole
        /// typů " prefix, and any other type falls back to Type.ToString. Example: double[][] gives
        /// "Pole typů Pole typů Číslo", and DateTime gives "System.DateTime".
        /// </summary>
        public String VratNazevTypu(Type t)
        {
            String retVal = null;

            #region if(t == typeof(double))
            if (t == typeof(double))
            {
                retVal = "Číslo";
            }
            #endregion

            #region if(t == typeof(decimal))
            else if (t == typeof(decimal))
            {
                retVal = "Decimální číslo";
            }
            #endregion

            #region if(t == typeof(int))
            else if (t == typeof(int))
            {
                retVal = "Celé číslo";
            }
            #endregion

            #region if(t == typeof(long))
            else if (t == typeof(long))
            {
                retVal = "Celé číslo (long)";
            }
            #endregion


            #region if(t == typeof(short))
            else if (t == typeof(short))
            {
                retVal = "Celé číslo (short)";
            }
            #endregion

            #region if(t == typeof(string))
            else if (t == typeof(string))
            {
                retVal = "Text";
            }
            #endregion

            #region if(t == typeof(bool))
            else if (t == typeof(bool))
            {
                retVal = "Logická hodnota";
            }
            #endregion

            #region if(t.IsArray)
            else if (t.IsArray)
            {
                retVal = "Pole typů " + VratNazevTypu(t.GetElementType());
            }
            #endregion

            #region else 
            else
            {
                retVal = t.ToString();
            }
            #endregion

            return retVal;
        }

    }


    /// <summary>
    /// Tovární třída pro externí výpočty.
    /// </summary>
    public class ExterniVypocty
    {
        /// <summary>
        /// The tree this list belongs to. The copy constructor takes it as a separate argument
        /// rather than from the source list.
        /// </summary>
        public Strom m_strom;
        /// <summary>
        /// Order is kept: it is the order VratInfoProUlozeni writes and the order
        /// NovyExterniVypocet inserts into.
        /// </summary>
        private List<ExterniVypocet> m_poleVypoctu = new List<ExterniVypocet> ();
        /// <summary>
        /// Markers around the whole list in the saved output, outside each entry's own markers.
        /// </summary>
        public const string UKL_EXTERNIVYPOCTY_START = "[EXTERNIVYPOCTY]";
        public const string UKL_EXTERNIVYPOCTY_KONEC = "[KONEC_EXTERNIVYPOCTY]";

        public ExterniVypocty(Strom s)
        {
            m_strom = s;
        }

        /// <summary>
        /// Kopírovací konstruktor.
        /// </summary>
        /// <param name="zdroj">Zdroj.</param>
        /// <param name="s">Strom.</param>
        public ExterniVypocty(ExterniVypocty zdroj, Strom s)
        {
            // Each entry is copied with the ExterniVypocet copy constructor, so editing the copy
            // leaves zdroj unchanged.
            m_strom = s;
            foreach (ExterniVypocet extVyp in zdroj.m_poleVypoctu)
            {
                m_poleVypoctu.Add(new ExterniVypocet(extVyp));
            }
        }

        /// <summary>
        /// Removes the given instance. IndexOf falls back to reference equality because
        /// ExterniVypocet does not override Equals, so a different object with the same values is
        /// not found. In that case the method returns false and puts a message in chyba.
        /// </summary>
        public bool VymazExterniVypocet(ExterniVypocet extVyp, out string chyba)
        {
            chyba = "";
            int pozice = m_poleVypoctu.IndexOf(extVyp);

            if (pozice < 0)
            {
                chyba = "Nepodařilo se vymazat externí výpočet, protože nebyl nalezen v seznamu.";
                return false;
            }

            m_poleVypoctu.RemoveAt(pozice);

            return true;
        }

        /// <summary>
        /// A position outside 0 to Count-1 appends; any other position inserts before the item
        /// currently there. Example: with 3 entries, pozice -1 or 5 puts the new entry at index 3,
        /// and pozice 1 shifts the old index 1 to index 2.
        /// </summary>
        public ExterniVypocet NovyExterniVypocet(string nazev, string komentar,string cesta,string jmenoFunkce, ExterniVypocetTyp typ, int pozice)
        {
            ExterniVypocet externiVyp = new ExterniVypocet();
            externiVyp.Nazev = nazev;
            externiVyp.Komentar = komentar;
            externiVyp.JmenoFunkce = jmenoFunkce;
            externiVyp.Cesta = cesta;
            externiVyp.ExterniVypocetTyp = typ;
            if(pozice < 0 || pozice >= m_poleVypoctu.Count)
            {
                m_poleVypoctu.Add(externiVyp);
            }
            else
            {
                m_poleVypoctu.Insert(pozice, externiVyp);
            }
            return externiVyp;
        }


        /// <summary>
        /// Overwrites all five settings of ev in place. ev does not have to belong to this list,
        /// and true is returned in every case.
        /// </summary>
        public bool UpravitExterniVypocet(ExterniVypocet ev, string nazev, string komentar, string cesta, string jmenoFunkce, ExterniVypocetTyp typ)
        {
            ev.Nazev = nazev;
            ev.Komentar = komentar;
            ev.JmenoFunkce = jmenoFunkce;
            ev.Cesta = cesta;
            ev.ExterniVypocetTyp = typ;
            return true;
        }

        /// <summary>
        /// Walks the lines as a small state machine. A line equal to UKLADANI_START starts
        /// collecting, and the lines after it are buffered. UKLADANI_KONEC parses the buffer with
        /// Nacitani into a new entry, appends it to the existing list and resets the state. Lines
        /// outside blocks, including the list's own markers, are ignored. An end marker seen
        /// without a start still appends an entry, built from an empty buffer.
        /// </summary>
        public void NacistInfoZeSouboru(ArrayList poleRadek, Chyby chyby)
        {

            ArrayList tempRadky = new ArrayList();
            bool zacatek = false;

            for (int i = 0; i < poleRadek.Count; i++)
            {
                string radek = poleRadek[i].ToString();
                if (radek == ExterniVypocet.UKLADANI_START)
                {
                    zacatek = true;
                }
                else if (radek == ExterniVypocet.UKLADANI_KONEC)
                {
                    ExterniVypocet externiVyp = new ExterniVypocet();

                    ExterniVypocet.Nacitani(externiVyp, tempRadky);
                    m_poleVypoctu.Add(externiVyp);

                    tempRadky.Clear();
                    zacatek = false;
                }
                else if (zacatek == true)
                {
                    tempRadky.Add(radek);
                }
            }
        }

        /// <summary>
        /// Writes the list start marker, then each entry's block in list order, then the end
        /// marker. An empty list produces just the two marker lines.
        /// </summary>
        public string VratInfoProUlozeni()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(Sifrovani.ZasifrujRetezec(UKL_EXTERNIVYPOCTY_START) + "\r\n");
            foreach (ExterniVypocet extVyp in m_poleVypoctu)
            {
                sb.Append(extVyp.VratInfoProUlozeni());
            }
            sb.Append(Sifrovani.ZasifrujRetezec(UKL_EXTERNIVYPOCTY_KONEC) + "\r\n");

            return sb.ToString();
        }

        #region public gety a buldry

        /// <summary>
        /// Returns the live list, so callers can change or reorder it directly without going
        /// through the methods above.
        /// </summary>
        public List<ExterniVypocet> PoleExterVypoctu { get { return m_poleVypoctu; } }

        #endregion

        /// <summary>
        /// Returns the first entry whose name matches exactly, or null if there is none.
        /// </summary>
        public ExterniVypocet VratExterniVypocet(string nazev)
        {
            return m_poleVypoctu.Find(a => a.Nazev == nazev);
        }

    }
}
