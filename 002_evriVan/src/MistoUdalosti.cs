/*
 * Records where an error or warning arose. A location is an application area (MistoAplikace) plus
 * whichever objects narrow it down: a tree, a node, a CAD file, a parameter, a database number, a
 * table group, an attachment, a schema entity, a region or a layer. Each constructor fills only
 * the fields for one kind of location and leaves the rest null, or -1 for the number.
 * VratPopisMistaVzniku turns the area into a Czech label. VratBlizsiUmisteni builds a detail text
 * from the first matching combination of set fields. JeStejnymMistem compares two locations field
 * by field, so several reports about one place can be recognised as such.
 */
using System.Windows.Forms;

namespace evriVan
{
    /// <summary>
    /// Místo výskytu chyby nebo varování
    /// </summary>
    public class MistoUdalosti
    {
        /// <summary>
        /// The default area eNeurceno has no branch in VratPopisMistaVzniku, so such a location
        /// gets an empty label.
        /// </summary>
        protected MistoAplikace m_mistoAplikace = MistoAplikace.eNeurceno;
        protected Uzel m_uzel;
        protected Strom m_strom;
        protected CadSoubor m_cadsoubor;
        protected string m_cadsouborPromenna;
        protected Parametr m_cadSouborParametr;
        protected Parametr m_parametr;
        protected string m_nazevVstupParamPrirazeni;
        protected string m_nazevDB;
        /// <summary>
        /// -1 means "no number". VratBlizsiUmisteni then leaves out the number part, and
        /// JeStejnymMistem compares this value like any other field.
        /// </summary>
        protected int m_cislo = -1;
        protected SkupinaTabulek m_skupinaTabulek;
        protected TabulkaVeSkupine m_tabulka;
        protected string m_nazevDiluSestavy;
        protected Priloha m_priloha;
        protected Parametr m_prilohaParametr;

        protected Entita m_entita;
        /// <summary>
        /// The entity, region and layer constructors always set this to true. The CAD-file
        /// constructors copy it from uz.Strom.bSchema, one constructor takes it as an argument, and
        /// every other constructor leaves it false.
        /// </summary>
        protected bool m_bRezimSchemat;
        protected SchemataRegion m_region;
        protected jsHladina m_hladina;

        /// <summary>
        /// Vytvoří nové místo události
        /// </summary>
        public MistoUdalosti()
        {

        }

        /// <summary>
        /// Vytvoří nové místo události
        /// </summary>
        public MistoUdalosti(MistoAplikace mistoApp)
        {
            this.m_mistoAplikace = mistoApp;
        }

        /// <summary>
        /// Vytvoří nové místo události, indikuje režim schémat
        /// </summary>
        public MistoUdalosti(MistoAplikace mistoApp, bool bRezimSchemat)
        {
            this.m_mistoAplikace = mistoApp;
            m_bRezimSchemat = bRezimSchemat;
        }

        /// <summary>
        /// Vytvoří nové místo události
        /// </summary>
        public MistoUdalosti(MistoAplikace mistoApp, Uzel uz, Parametr par)
        {
            this.m_mistoAplikace = mistoApp;
            this.m_uzel = uz;
            this.m_parametr = par;
        }

        public MistoUdalosti(MistoAplikace mistoApp, Uzel uz, string nazevVstupParPrirazeni)
        {
            this.m_mistoAplikace = mistoApp;
            this.m_uzel = uz;
            this.m_nazevVstupParamPrirazeni = nazevVstupParPrirazeni;
        }

        /// <summary>
        /// Vytvoří nové místo události
        /// </summary>
        public MistoUdalosti(MistoAplikace mistoApp, Uzel uz, CadSoubor cs)
        {
            this.m_mistoAplikace = mistoApp;
            this.m_uzel = uz;
            this.m_cadsoubor = cs;
            // This dereferences uz.Strom, so uz must not be null here. Only the tree's schema flag
            // is copied; m_strom stays null.
            this.m_bRezimSchemat = uz.Strom.bSchema;
        }

        /// <summary>
        /// Vytvoří nové místo události
        /// </summary>
        public MistoUdalosti(MistoAplikace mistoApp, Uzel uz, CadSoubor cs, Parametr parametrCs)
        {
            this.m_mistoAplikace = mistoApp;
            this.m_uzel = uz;
            this.m_cadsoubor = cs;
            this.m_cadSouborParametr = parametrCs;
            this.m_bRezimSchemat = uz.Strom.bSchema;
        }

        /// <summary>
        /// Vytvoří nové místo události
        /// </summary>
        public MistoUdalosti(MistoAplikace mistoApp, Uzel uz, CadSoubor cs, string promennaCs, string nazevDiluSestavy)
        {
            this.m_mistoAplikace = mistoApp;
            this.m_uzel = uz;
            this.m_cadsoubor = cs;
            this.m_cadsouborPromenna = promennaCs;
            this.m_nazevDiluSestavy = nazevDiluSestavy;
            this.m_bRezimSchemat = uz.Strom.bSchema;
        }

        /// <summary>
        /// Vytvoří nové místo události
        /// </summary>
        public MistoUdalosti(MistoAplikace mistoApp, Uzel uz, Priloha p)
        {
            this.m_mistoAplikace = mistoApp;
            this.m_uzel = uz;
            this.m_priloha = p;
        }

        public MistoUdalosti(MistoAplikace mistoApp, Uzel uz, Entita ent)
        {
            this.m_mistoAplikace = mistoApp;
            this.m_uzel = uz;
            this.m_entita = ent;
            // Entity locations always count as schema mode, and so do the region and layer
            // constructors below.
            m_bRezimSchemat = true;
        }

        public MistoUdalosti(MistoAplikace mistoApp, Uzel uz, Entita ent, Parametr par)
        {
            this.m_mistoAplikace = mistoApp;
            this.m_uzel = uz;
            this.m_entita = ent;
            this.m_parametr = par;
            m_bRezimSchemat = true;
        }

        public MistoUdalosti(MistoAplikace mistoApp, Uzel uz, SchemataRegion reg, Parametr par)
        {
            this.m_mistoAplikace = mistoApp;
            this.m_uzel = uz;
            this.m_region = reg;
            this.m_parametr = par;
            m_bRezimSchemat = true;
        }

        public MistoUdalosti(MistoAplikace mistoApp, Uzel uz, jsHladina hladina)
        {
            this.m_mistoAplikace = mistoApp;
            this.m_uzel = uz;
            this.m_hladina = hladina;
            m_bRezimSchemat = true;
        }

        /// <summary>
        /// Vytvoří nové místo události
        /// </summary>
        public MistoUdalosti(MistoAplikace mistoApp, Strom s)
        {
            this.m_mistoAplikace = mistoApp;
            this.m_strom = s;
        }

        public MistoUdalosti(MistoAplikace mistoApp, Uzel uz)
        {
            this.m_mistoAplikace = mistoApp;
            // Unlike the other node constructors, this one also stores the node's tree.
            // JeStejnymMistem compares m_strom, so this location never equals one built from the
            // same node by another constructor, where m_strom is null.
            m_strom = uz.Strom;
            m_uzel = uz;
        }

        public MistoUdalosti(MistoAplikace mistoApp, string nazevDB, int cislo)
        {
            this.m_mistoAplikace = mistoApp;
            this.m_nazevDB = nazevDB;
            this.m_cislo = cislo;
        }

        public MistoUdalosti(MistoAplikace mistoApp, SkupinaTabulek skupinaTabulek)
        {
            this.m_mistoAplikace = mistoApp;
            // The node is taken from the group's owning object, so skupinaTabulek and its
            // ObjektVsechSkupin must not be null. This lets VratBlizsiUmisteni name the structure
            // and the element for the group.
            m_uzel = skupinaTabulek.ObjektVsechSkupin.Uzel;
            m_skupinaTabulek = skupinaTabulek;
            // A null table means the location is the whole group; the detail text then leaves out
            // the table part.
            m_tabulka = null;
        }

        public MistoUdalosti(MistoAplikace mistoApp, SkupinaTabulek skupinaTabulek, TabulkaVeSkupine tabulka)
        {
            this.m_mistoAplikace = mistoApp;
            m_uzel = skupinaTabulek.ObjektVsechSkupin.Uzel;
            m_skupinaTabulek = skupinaTabulek;
            m_tabulka = tabulka;
        }

        public MistoUdalosti(MistoAplikace mistoApp, Uzel uz, Priloha p, Parametr parametrPriloha)
        {
            this.m_mistoAplikace = mistoApp;
            this.m_uzel = uz;
            this.m_priloha = p;
            this.m_prilohaParametr = parametrPriloha;
        }

        /// <summary>
        /// Vrací název místa vzniku události. Tedy Struktura, Schéma, CAD Soubory, Parametry, ...
        /// </summary>
        public virtual string VratPopisMistaVzniku()
        {
            // Only eStrom has a label that also depends on the node. A node in a schema tree gives
            // "Seznam souborů", and anything else gives "Struktura".
            if (m_mistoAplikace == MistoAplikace.eStrom)
            {
                // m_uzel can be null here because an eStrom location may be built from a Strom
                // alone; it then falls through to "Struktura".
                if (m_uzel != null && m_uzel.Strom.bSchema)
                {
                    return "Seznam souborů";
                }
                return "Struktura";
            }
            else if (m_mistoAplikace == MistoAplikace.eKonfCAD_3D)
            {
                return "CAD Soubory";
            }
            else if (m_mistoAplikace == MistoAplikace.eKonfDXF)
            {
                return "DXF Soubory";
            }
            else if (m_mistoAplikace == MistoAplikace.eKonfNastaveniUzlu)
            {
                return "Nastavení prvku";
            }
            else if (m_mistoAplikace == MistoAplikace.eKonfVypoctyParametry)
            {
                return "Parametry prvku";
            }
            else if (m_mistoAplikace == MistoAplikace.eKonfVypoctyVlastnosti)
            {
                return "Vlastnosti prvku";
            }
            else if (m_mistoAplikace == MistoAplikace.eKonfVazbyVstupniParametry)
            {
                return "Vstupní parametry prvku";
            }
            else if (m_mistoAplikace == MistoAplikace.eKonfVazbyVystupniParametry)
            {
                return "Výstupní parametry prvku";
            }
            else if (m_mistoAplikace == MistoAplikace.eKonfVazbyPropojeniStruktur)
            {
                return "Propojení struktur";
            }
            else if (m_mistoAplikace == MistoAplikace.eDBUnikatnichCisel)
            {
                return "Databáze unikátních čísel";
            }
            else if (m_mistoAplikace == MistoAplikace.eKonfVypoctyTabulky)
            {
                return "Tabulky";
            }
            else if (m_mistoAplikace == MistoAplikace.eGrafy)
            {
                return "Grafy";
            }
            else if (m_mistoAplikace == MistoAplikace.eKonfPrilohy)
            {
                return "Přílohy";
            }
            else if (m_mistoAplikace == MistoAplikace.eKonfSchemataEntity)
            {
                return "Entity";
            }
            else if (m_mistoAplikace == MistoAplikace.eKonfSchemataDefiniceBloku)
            {
                return "Definice bloku";
            }
            else if (m_mistoAplikace == MistoAplikace.eKonfSchemataRegiony)
            {
                return "Regiony";
            }
            else if (m_mistoAplikace == MistoAplikace.eKonfSchemataNastaveni)
            {
                return "Nastavení hladin";
            }

            // Any area not listed above, including the default eNeurceno, gives an empty string.
            return "";
        }

        /// <summary>
        /// Vrací bližší popis umístění události
        /// </summary>
        public virtual string VratBlizsiUmisteni()
        {
            // "-" is returned when no branch below matches, for example for a location made by the
            // parameterless constructor or by the area-only constructors.
            string radek = "-";
            // The branches are tried in a fixed order and the first match wins: layer, entity,
            // region, table group, CAD file, attachment, database, parameter, input-parameter
            // name, node alone, tree alone. For example, a location built from a node, an entity
            // and a parameter matches the entity branch, so the parameter name never appears in
            // the text.
            if (m_uzel!=null && m_hladina!=null)
            {
                radek = "Soubor: " + m_uzel.Strom.NazevStromu(false);
                radek += ", hladina: " + m_hladina.Jmeno;
            }
            else if (m_uzel!=null && m_entita!=null)
            {
                radek = "Soubor: " + m_uzel.Strom.NazevStromu(false);
                radek += ", entita: " + m_entita.Nazev();
            }
            else if (m_uzel!=null && m_region!=null)
            {
                radek = "Soubor: " + m_uzel.Strom.NazevStromu(false);
                radek += ", region: " + m_region.Nazev;
            }
            else if (m_uzel != null && m_skupinaTabulek != null)
            {
                radek = "Struktura: " + m_uzel.Strom.NazevStromu(false);
                radek += ", Prvek: " + m_uzel.VratitBlizsiNazevUzlu();
                radek += ", Skupina tabulek: " + m_skupinaTabulek.Nazev;
                // Example: group "G" with no table gives "Struktura: ..., Prvek: ..., Skupina
                // tabulek: G"; when a table is set, its library path is appended.
                if (m_tabulka != null)
                {
                    radek += ", Tabulka: " + m_tabulka.CestaKTabulceVKnihovne;
                }
            }
            else if (m_uzel != null && m_cadsoubor != null)
            {
                radek = "Struktura: " + m_uzel.Strom.NazevStromu(false);
                radek += ", Prvek: " + m_uzel.VratitBlizsiNazevUzlu();
                // In a schema tree a DXF document is reported as "Blok", otherwise as "DXF
                // dokument". Every other kind of working CAD file is reported as "CAD soubor".
                if (m_cadsoubor.TypPracCadSouboru == TypPracovnihoCadSouboru.eDXFDokument)
                {
                    if (m_uzel.Strom.bSchema)
                    {
                        radek += ", Blok: " + m_cadsoubor.CestaVcADVKnihovne();
                    }
                    else
                    {
                        radek += ", DXF dokument: " + m_cadsoubor.CestaVcADVKnihovne();
                    }
                }
                else
                {
                    radek += ", CAD soubor: " + m_cadsoubor.CestaVcADVKnihovne();
                }
            }
            else if (m_uzel != null && m_priloha != null)
            {
                radek = "Struktura: " + m_uzel.Strom.NazevStromu(false);
                radek += ", Prvek: " + m_uzel.VratitBlizsiNazevUzlu();
                radek += ", příloha: " + m_priloha.CestaVKnihovne();
            }
            else if (m_nazevDB!=null)
            {
                radek = "DB: " + m_nazevDB;
                if (m_cislo != -1) radek += ", Číslo: " + m_cislo;
            }
            else if (m_uzel != null && m_parametr != null)
            {
                // In a schema tree the parameter is reported against the file only, without an
                // element name. VratPopisTypParametru supplies the label for the parameter's type.
                if (m_uzel.Strom.bSchema)
                {
                    radek = "Soubor: " + m_uzel.Strom.NazevStromu(false);
                    radek += ", " + Parametr.VratPopisTypParametru(m_parametr.TypParam) + ": " + m_parametr.Nazev;
                }
                else
                {
                    radek = "Struktura: " + m_uzel.Strom.NazevStromu(false);
                    radek += ", Prvek: " + m_uzel.VratitBlizsiNazevUzlu();
                    radek += ", " + Parametr.VratPopisTypParametru(m_parametr.TypParam) + ": " + m_parametr.Nazev;
                }
            }
            else if (m_uzel != null && m_nazevVstupParamPrirazeni!=null)
            {
                radek = "Struktura: " + m_uzel.Strom.NazevStromu(false);
                radek += ", Prvek: " + m_uzel.VratitBlizsiNazevUzlu();
                radek += ", Vstupní parametr přiřazení: " + m_nazevVstupParamPrirazeni;
            }
            else if (m_uzel != null)
            {
                // A node without any other object gives "Schéma" for a schema tree and "Struktura"
                // with the element otherwise. Note the wording differs from the "Soubor" used by
                // the parameter branch.
                if (m_uzel.Strom.bSchema)
                {
                    radek = "Schéma: " + m_uzel.Strom.NazevStromu(false);
                }
                else
                {
                    radek = "Struktura: " + m_uzel.Strom.NazevStromu(false);
                    radek += ", Prvek: " + m_uzel.VratitBlizsiNazevUzlu();
                }
            }
            else if (m_strom != null)
            {
                // Tree-only locations always use the "Struktura" wording, even for a schema tree.
                radek = "Struktura: " + m_strom.NazevStromu(false);
            }
            return radek;
        }

        /// <summary>
        /// Zjiští, zda se jedná o stejné místo, které může způsobit několik chyb
        /// </summary>
        public static bool JeStejnymMistem(MistoUdalosti misto1, MistoUdalosti misto2)
        {
            // If either side is null, the result is false, so two null locations do not count as
            // the same place.
            if (misto1 == null || misto2 == null) return false;
            // Locations in different application areas are never the same place, even when they
            // point at the same objects.
            if (misto1.m_mistoAplikace != misto2.m_mistoAplikace) return false;
            // Object fields are compared with ==, which for classes means the same instance unless
            // a type overloads the operator. Strings are compared by value. m_cadsouborPromenna,
            // m_cadSouborParametr, m_nazevDiluSestavy and m_bRezimSchemat are not compared, so
            // locations that differ only in these count as the same place.
            if (misto1.m_strom != misto2.m_strom ||
                misto1.m_uzel != misto2.m_uzel ||
                misto1.m_parametr != misto2.m_parametr ||
                misto1.m_cadsoubor != misto2.m_cadsoubor ||
                misto1.m_nazevVstupParamPrirazeni != misto2.m_nazevVstupParamPrirazeni ||
                misto1.m_nazevDB != misto2.m_nazevDB ||
                misto1.m_cislo != misto2.m_cislo ||
                misto1.m_skupinaTabulek != misto2.m_skupinaTabulek ||
                misto1.m_tabulka != misto2.m_tabulka ||
                misto1.m_priloha != misto2.m_priloha ||
                misto1.m_prilohaParametr != misto2.m_prilohaParametr ||
                misto1.m_entita!=misto2.m_entita ||
                misto1.m_region != misto2.m_region ||
                misto1.m_hladina != misto2.m_hladina
                ) 
                return false;
            return true;
        }

        #region Get metody


        public MistoAplikace MistoAplikace
        {
            get
            {
                return m_mistoAplikace;
            }
        }

        public Uzel Uzel
        {
            get
            {
                return m_uzel;
            }
        }

        public Strom Strom
        {
            get
            {
                return m_strom;
            }
        }

        public CadSoubor CadSoubor
        {
            get
            {
                return m_cadsoubor;
            }
        }

        /// <summary>
        /// Název proměnné v markupu
        /// </summary>
        public string CadSouborPromenna
        {
            get
            {
                return m_cadsouborPromenna;
            }
        }

        public Parametr Parametr
        {
            get
            {
                return m_parametr;
            }
        }

        /// <summary>
        ///  Atribut obsahuje název vstupního parametru, na který se našli KNClinky
        /// </summary>
        public string NazevVstupParamPrirazeni
        {
            get
            {
                return m_nazevVstupParamPrirazeni;
            }
        }

        public string DBNazev
        {
            get
            {
                return m_nazevDB;
            }
        }

        /// <summary>
        /// Returns -1 when the location carries no database number.
        /// </summary>
        public int DBCislo
        {
            get
            {
                return m_cislo;
            }
        }

        public SkupinaTabulek SkupinaTabulek
        {
            get
            {
                return m_skupinaTabulek;
            }
        }

        public TabulkaVeSkupine Tabulka
        {
            get
            {
                return m_tabulka;
            }
        }

        public Parametr CADSouborParametr
        {
            get
            {
                return m_cadSouborParametr;
            }
        }

        public string NazevDiluSestavy
        {
            get
            {
                return m_nazevDiluSestavy;
            }
        }

        public Priloha Priloha
        {
            get
            {
                return m_priloha;
            }
        }

        public Parametr PrilohaParametr
        {
            get
            {
                return m_prilohaParametr;
            }
        }

        public Entita Entita
        {
            get
            {
                return m_entita;
            }
        }

        /// <summary>
        /// Read-only: the value is fixed by the constructor, as described at the field.
        /// </summary>
        public bool bRezimSchemat
        {
            get { return m_bRezimSchemat; }
        }

        public SchemataRegion Region
        {
            get
            {
                return m_region;
            }
        }

        public jsHladina Hladina
        {
            get
            {
                return m_hladina;
            }
        }
        #endregion
    }
}
