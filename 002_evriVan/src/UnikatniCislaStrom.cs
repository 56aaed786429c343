/*
 * Keeps the unique-number settings of part (eDil) and assembly (eSestava) nodes consistent,
 * separately for the Vykres and Model sides, and builds, writes and compares those numbers. Check
 * methods test a proposed mode against the parent assembly and the parts below it, and report into
 * Chyby. ZmenitNastaveniUzluUnikatniCisla then applies the mode to the same-position node of every
 * tree from the same file and recalculates the main tree. Numbers are built children first:
 * SestrojitUnikatniCislo gathers property values, valid CAD file assignments and child
 * contributions for a dbJednaDatabaze. ZapisCisloDoDB writes a number only after the nested
 * database-numbered parts are written.
 */
#define PRISTUP_PRES_XML
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Xml.XPath;

namespace evriVan
{
    /// <summary>
    /// Holds one Strom in m_strom. Instance methods read its CadView settings (default modes,
    /// default databases, property types) and reach the main tree through it. The static helpers
    /// work only on the nodes passed to them. The TypVlastnosti fields are shared by all instances
    /// and are the types of the five parameters that NastavitDefaultniVlastnostiUnikatnihoCisla
    /// creates for each node.
    /// </summary>
    public class UnikatniCislaStrom
    {
        /// <summary>
        /// Standardní počátek kódu vlastnosti základních množinových informací
        /// </summary>
        public const string PREDPONA_VLASTNOST_POZICE = "POZ";
        /// <summary>
        /// MNZ prefixes the quantity parameter. The created parameter names are built from literal
        /// prefixes plus an underscore and the node ID rather than from these constants, for
        /// example "MNZ_" + IDuzlu.
        /// </summary>
        public const string PREDPONA_VLASTNOST_MNOZSTVI = "MNZ";
        public const string PREDPONA_VLASTNOST_MNOSTVI_MJ = "MJ";
        /// <summary>
        /// SestrojitUnikatniCislo tests the CV and CM prefixes with StartsWith to find assignments
        /// that refer to a number parameter. A name such as "CV_17" (made for node ID 17) matches,
        /// and so does any other name that merely begins with these letters.
        /// </summary>
        public const string PREDPONA_VLASTNOST_CISLOVYKR = "CV";
        public const string PREDPONA_VLASTNOST_CISLOMODEL = "CM";

        /// <summary>
        /// Standardní typ vlastnosti parametru pozice
        /// </summary>
        public static readonly TypVlastnosti TYP_VLASTNOSTI_POZ = new TypVlastnosti(
                "POZICE", "Pozice v sestavě", PREDPONA_VLASTNOST_POZICE,
                false, false, false, false, true, true, true, true, false, false, "0");

        /// <summary>
        /// Standardní typ vlastnosti parametru množství
        /// </summary>
        public static readonly TypVlastnosti TYP_VLASTNOSTI_MNZ = new TypVlastnosti(
                "MNOZSTVI", "Množství", PREDPONA_VLASTNOST_MNOZSTVI,
                false, false, false, false, true, true, true, true, false, false, "0");

        /// <summary>
        /// Standardní typ vlastnosti parametru měrné jednotky množství
        /// </summary>
        public static readonly TypVlastnosti TYP_VLASTNOSTI_MJ = new TypVlastnosti(
                "MNOZSTVI_MERNA_JEDN", "Měrná jednotka množství", PREDPONA_VLASTNOST_MNOSTVI_MJ,
                false, false, false, false, true, true, true, true, false, false, "0");

        /// <summary>
        /// The three types above pass true for the fifth to eighth flags; this one passes true only
        /// for the fifth. Its parameters hold the Vykres number and are named "CV_" + node ID.
        /// </summary>
        public static readonly TypVlastnosti TYP_VLASTNOSTI_CV = new TypVlastnosti(
                "CISLO_VYKRESU", "Číslo výkresu", PREDPONA_VLASTNOST_CISLOVYKR,
                false, false, false, false, true, false, false, false, false, false, "0");

        /// <summary>
        /// Passes true only for the sixth flag. Parameters of this type hold the Model number and
        /// are named "CM_" + node ID.
        /// </summary>
        public static readonly TypVlastnosti TYP_VLASTNOSTI_CM = new TypVlastnosti(
                "CISLO_MODELU", "Číslo modelu", PREDPONA_VLASTNOST_CISLOMODEL,
                false, false, false, false, false, true, false, false, false, false, "0");

        /// <summary>
        /// The tree this instance serves. It supplies the CadView settings, the root used by
        /// AktualizovatUnikatniCisla and KontrolaDefiniceUnikatnichCisel, and the way to the main
        /// tree. Several methods use the node's own Strom instead when they recompute parameters.
        /// </summary>
        private Strom m_strom;

        public UnikatniCislaStrom(Strom strom)
        {
            m_strom = strom;
        }

        #region Hledání nadřazených částí sestavy

        /// <summary>
        /// Metoda vrátí první nadřazenou sestavu k uzlu. V případě, že uzel je kořenem podstromu pro 
        /// propojovací uzel, metoda prohledá nadřazený strom
        /// </summary>
        /// <param name="uz">Vyhledávaný uzel</param>
        /// <param name="bPresNadrazeneStromy">Příznak, zda vyhledávat v podřazených a nadřazených stromech podle propojovacích uzlů</param>
        /// <returns>Nadřazaná sestava, nebo null</returns>
        public static Uzel VratNadrazenouSestavu(Uzel uz, bool bPresNadrazeneStromy)
        {
            // At the root of a tree the search can continue only through the PropojovaciUzel that
            // attaches this tree to a parent tree, and only when bPresNadrazeneStromy is true. The
            // link node itself is not tested as an assembly, but its ancestors are. At the root of
            // the main tree the result is null.
            if (uz.Parent == null)
            {
                if (bPresNadrazeneStromy && uz.Strom.PropojovaciUzel != null)
                    return VratNadrazenouSestavu(uz.Strom.PropojovaciUzel, bPresNadrazeneStromy);
                else
                    return null;
            }
            // Recursion skips nodes of other types that lie between the node and its assembly.
            // Example: part P under node X (not an assembly) under assembly A returns A after two
            // steps. If X were an assembly, X would be returned.
            if (uz.Parent.TypUzlu == TypUzlu.eSestava)
                return uz.Parent;

            return VratNadrazenouSestavu(uz.Parent, bPresNadrazeneStromy);
        }
        #endregion

        /// <summary>
        /// Dry run of ZmenitNastaveniUzluUnikatniCisla for the assignment mode; it changes nothing.
        /// It returns false only when the requested mode is eCisloDB and CadView has no database
        /// for that side. Otherwise it writes eVarovani messages announcing the cascades the change
        /// will cause, then returns true. A null argument skips that side, and only uzelVychozi is
        /// inspected, not its copies in other trees.
        /// </summary>
        public bool KontrolaPredZmenouZpusobuDefiniceUnikatnihoCisla(Uzel uzelVychozi, Chyby chyby,
            ZpusobPrirazUnikatnihoCisla? zpusobPrirazeniUCVykres = null, ZpusobPrirazUnikatnihoCisla? zpusobPrirazeniUCModel = null)
        {
            if (zpusobPrirazeniUCVykres != null)
            {
                // Blocking check comes first. Without a database of kind Vykresy, an eCisloDB node
                // could never get a number. The method returns before writing any warning for this
                // side, and the Model side is then not checked at all.
                if (zpusobPrirazeniUCVykres == ZpusobPrirazUnikatnihoCisla.eCisloDB
                    && m_strom.CadView.DatabaseUnikCisel.VratSeznamDatabaziPodleUrceni(UrceniCislaDB.Vykresy).Count == 0)
                {
                    chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1,
                           "Nelze provést změnu definice unikátního čísla na 'Číslo vyhledávané v DB', protože neexistuje žádná databáze pro výkresy."
                           , MistoAplikace.eKonfVypoctyVlastnosti, uzelVychozi, TypChyby.eChyba));
                    return false;
                }

                // An assembly leaving eCisloDB: its direct parts (the nearest part or assembly
                // nodes, links not followed) that are eBezOvlivnujeCSestavy will be switched to
                // eBezNeovlivnujeCSestavy. The loop in ZmenitNastaveniUzluUnikatniCisla makes the
                // same change.
                if (uzelVychozi.TypUzlu == TypUzlu.eSestava
                    && uzelVychozi.UC_ZpusobPrirazeniVykres == ZpusobPrirazUnikatnihoCisla.eCisloDB
                    && zpusobPrirazeniUCVykres != ZpusobPrirazUnikatnihoCisla.eCisloDB)
                {
                    ArrayList casti = NajitVsechnyCastiSestavy(uzelVychozi, false);
                    foreach (Uzel u in casti)
                    {
                        if (u.UC_ZpusobPrirazeniVykres == ZpusobPrirazUnikatnihoCisla.eBezOvlivnujeCSestavy)
                        {
                            chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1,
                                "Na základě změny definice unikátního čísla výkresu v prvku '" + uzelVychozi.VratitBlizsiNazevUzlu()
                                + "' z 'Číslo vyhledávané v DB' dojde ke změně definice také v prvku '" + u.VratitBlizsiNazevUzlu()
                                + "' na 'Nemá číslo výkresu a neovlivňuje číslo nadřazené sestavy', protože je nastavena volba "
                                + "'Není číslo výkresu, ale ovlivňuje číslo nadřízené sestavy'.", MistoAplikace.eKonfVypoctyVlastnosti,
                                u, TypChyby.eVarovani));
                        }

                    }
                }

                // změna závislostí na čísle výkresu
                if (uzelVychozi.UC_ZpusobPrirazeniModel == ZpusobPrirazUnikatnihoCisla.eStejne
                    && zpusobPrirazeniUCVykres != ZpusobPrirazUnikatnihoCisla.eStaleCislo
                    && zpusobPrirazeniUCVykres != ZpusobPrirazUnikatnihoCisla.eCisloDB)
                {
                    // Reached when the Model side is eStejne and the new Vykres mode is neither
                    // eStaleCislo nor eCisloDB. Example: switching Vykres to
                    // eBezNeovlivnujeCSestavy leaves nothing for the Model to copy, so the Model
                    // will become eBezNeovlivnujeCSestavy.
                    chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1, "Na základě změny definice unikátního čísla výkresu v prvku '" +
                        uzelVychozi.VratitBlizsiNazevUzlu() + "' dojde ke změně definice také u modelu na 'Nemá číslo modelu a neovlivňuje" +
                        " číslo nadřazené sestavy', protože je nastavena volba 'Stejné jako číslo výkresu'.", MistoAplikace.eKonfVypoctyVlastnosti,
                        uzelVychozi, TypChyby.eVarovani));
                }
            }
            // Model side, mirroring the Vykres block. A database of kind Modely is required for
            // eCisloDB. An assembly leaving eCisloDB demotes its eBezOvlivnujeCSestavy parts. A
            // Vykres side set to eStejne is announced to become eBezNeovlivnujeCSestavy.
            if (zpusobPrirazeniUCModel != null)
            {
                if (zpusobPrirazeniUCModel == ZpusobPrirazUnikatnihoCisla.eCisloDB
                    && m_strom.CadView.DatabaseUnikCisel.VratSeznamDatabaziPodleUrceni(UrceniCislaDB.Modely).Count == 0)
                {
                    chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1,
                           "Nelze provést změnu definice unikátního čísla na 'Číslo vyhledávané v DB', protože neexistuje žádná databáze pro modely."
                           , MistoAplikace.eKonfVypoctyVlastnosti, uzelVychozi, TypChyby.eChyba));
                    return false;
                }

                if (uzelVychozi.TypUzlu == TypUzlu.eSestava
                    && uzelVychozi.UC_ZpusobPrirazeniModel == ZpusobPrirazUnikatnihoCisla.eCisloDB
                    && zpusobPrirazeniUCModel != ZpusobPrirazUnikatnihoCisla.eCisloDB)
                {
                    ArrayList casti = NajitVsechnyCastiSestavy(uzelVychozi, false);
                    foreach (Uzel u in casti)
                    {
                        if (u.UC_ZpusobPrirazeniModel == ZpusobPrirazUnikatnihoCisla.eBezOvlivnujeCSestavy)
                        {
                            chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1,
                                "Na základě změny definice unikátního čísla modelu v prvku '" + uzelVychozi.VratitBlizsiNazevUzlu()
                                + "' z 'Číslo vyhledávané v DB' dojde ke změně definice také v prvku '" + u.VratitBlizsiNazevUzlu()
                                + "' na 'Nemá číslo modelu a neovlivňuje číslo nadřazené sestavy', protože je nastavena volba "
                                + "'Není číslo modelu, ale ovlivňuje číslo nadřízené sestavy'.", MistoAplikace.eKonfVypoctyVlastnosti,
                                u, TypChyby.eVarovani));
                        }

                    }
                }

                // změna závislostí na čísle modelu
                if (uzelVychozi.UC_ZpusobPrirazeniVykres == ZpusobPrirazUnikatnihoCisla.eStejne
                    && zpusobPrirazeniUCModel != ZpusobPrirazUnikatnihoCisla.eStaleCislo
                    && zpusobPrirazeniUCModel != ZpusobPrirazUnikatnihoCisla.eCisloDB)
                {
                    chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1, "Na základě změny definice unikátního čísla modelu v prvku '" +
                        uzelVychozi.VratitBlizsiNazevUzlu() + "' dojde ke změně definice také u výkresu na 'Nemá číslo výkresu a neovlivňuje" +
                        " číslo nadřazené sestavy', protože je nastavena volba 'Stejné jako číslo modelu'.", MistoAplikace.eKonfVypoctyVlastnosti,
                        uzelVychozi, TypChyby.eVarovani));
                }
            }
            // No blocking condition was met; any warnings are already in chyby for the caller to
            // show.
            return true;
        }

        /// <summary>
        /// Checks a proposed calculation mode for the eCisloDB numbers of uzelVychozi. It compares
        /// against the parent assembly (found across link nodes) and, for an assembly, against
        /// every nested part found across links. Each non-null argument runs one block. All blocks
        /// collect errors instead of stopping, and the result is false if any error was written.
        /// </summary>
        public bool KontrolaRezimuVypoctuUnikatnihoCisla(Uzel uzelVychozi, Chyby chyby,
            bool? bCisloDBGlobalNastaveniVykres = null, RezimVypoctuUnikCisla? cisloDBRezimVykres = null,
            bool? bCisloDBGlobalNastaveniModel = null, RezimVypoctuUnikCisla? cisloDBRezimModel = null
            )
        {
            bool bCHyba = false;
            // Only a true global flag is checked; false or null skips the block. A parent assembly
            // that is eCisloDB and has its own mode other than eVzdyNove forbids the global
            // setting in the child.
            if (bCisloDBGlobalNastaveniVykres != null && (bool)bCisloDBGlobalNastaveniVykres)
            {
                // The parent is found across link nodes, so the root of a linked subtree is
                // checked against the assembly above its link.
                Uzel uzelSestava = VratNadrazenouSestavu(uzelVychozi, true);
                if (uzelSestava != null
                    && uzelSestava.UC_ZpusobPrirazeniVykres == ZpusobPrirazUnikatnihoCisla.eCisloDB
                    && !uzelSestava.bUC_RezimZGlobNastaveniVykres
                    && uzelSestava.UC_CisloDB_RezimVykres != RezimVypoctuUnikCisla.eVzdyNove)
                {
                    chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1, "Režim výpočtu čísla výkresu nesmí být v prvku '" +
                        uzelVychozi.VratitBlizsiNazevUzlu() + "' nastaven na 'Respektovat globální nastavení', protože nadřazená sestava '" +
                        uzelSestava.VratitBlizsiNazevUzlu() + "' má režim nastavený na 'Kontrola opakovanosti'.", MistoAplikace.eKonfVypoctyVlastnosti,
                        uzelVychozi, TypChyby.eChyba));
                    bCHyba = true;
                }
                // For an assembly taking the global setting, each nested eCisloDB part with its
                // own mode must use eKontrolaOpakovatelnosti. Parts that themselves take the
                // global setting pass.
                if (uzelVychozi.TypUzlu == TypUzlu.eSestava)
                {
                    ArrayList casti = NajitVsechnyCastiSestavy(uzelVychozi, true);
                    foreach (Uzel u in casti)
                    {
                        if (u.UC_ZpusobPrirazeniVykres == ZpusobPrirazUnikatnihoCisla.eCisloDB
                            && !u.bUC_RezimZGlobNastaveniVykres
                            && u.UC_CisloDB_RezimVykres != RezimVypoctuUnikCisla.eKontrolaOpakovatelnosti)
                        {
                            chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1, "Režim výpočtu čísla výkresu nesmí být v prvku '" +
                                uzelVychozi.VratitBlizsiNazevUzlu() + "' nastaven na 'Respektovat globální nastavení', protože díl '" +
                                u.VratitBlizsiNazevUzlu() + "' má režim nastavený na 'Vždy nové'.", MistoAplikace.eKonfVypoctyVlastnosti,
                                uzelVychozi, TypChyby.eChyba));
                            bCHyba = true;
                        }
                    }
                }
            }
            // Explicit mode. Example: parent A is eCisloDB with its own mode
            // eKontrolaOpakovatelnosti, and cisloDBRezimVykres is eVzdyNove. The condition holds
            // because A's mode is not eVzdyNove, so an error is written. eVzdyNove in the child
            // passes only if the parent has its own eVzdyNove and does not take the global
            // setting.
            if (cisloDBRezimVykres != null)
            {
                Uzel uzelSestava = VratNadrazenouSestavu(uzelVychozi, true);
                if (uzelSestava != null
                    && uzelSestava.UC_ZpusobPrirazeniVykres == ZpusobPrirazUnikatnihoCisla.eCisloDB
                    && cisloDBRezimVykres == RezimVypoctuUnikCisla.eVzdyNove
                    && (uzelSestava.bUC_RezimZGlobNastaveniVykres || uzelSestava.UC_CisloDB_RezimVykres != RezimVypoctuUnikCisla.eVzdyNove))
                {
                    chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1, "Režim výpočtu čísla výkresu nesmí být v prvku '" +
                        uzelVychozi.VratitBlizsiNazevUzlu() + "' nastaven na 'Vždy nové', protože nadřazená sestava '" +
                        uzelSestava.VratitBlizsiNazevUzlu() + "' nemá režim nastavený na 'Vždy nové'.", MistoAplikace.eKonfVypoctyVlastnosti,
                        uzelVychozi, TypChyby.eChyba));
                    bCHyba = true;
                }
                if (uzelVychozi.TypUzlu == TypUzlu.eSestava)
                {
                    ArrayList casti = NajitVsechnyCastiSestavy(uzelVychozi, true);
                    foreach (Uzel u in casti)
                    {
                        // The opposite direction. An assembly may use eKontrolaOpakovatelnosti
                        // only if no nested eCisloDB part takes the global setting or has its own
                        // eVzdyNove.
                        if (u.UC_ZpusobPrirazeniVykres == ZpusobPrirazUnikatnihoCisla.eCisloDB
                            && cisloDBRezimVykres == RezimVypoctuUnikCisla.eKontrolaOpakovatelnosti
                            && (u.bUC_RezimZGlobNastaveniVykres || u.UC_CisloDB_RezimVykres == RezimVypoctuUnikCisla.eVzdyNove))
                        {
                            chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1, "Režim výpočtu čísla výkresu nesmí být v prvku '" +
                                uzelVychozi.VratitBlizsiNazevUzlu() + "' nastaven na 'Kontrola opakovanosti', protože díl '" +
                                u.VratitBlizsiNazevUzlu() + "' nemá režim nastavený na 'Kontrola opakovanosti'.", MistoAplikace.eKonfVypoctyVlastnosti,
                                uzelVychozi, TypChyby.eChyba));
                            bCHyba = true;
                        }
                    }
                }
            }
            // The Model-side blocks repeat the Vykres rules, using the Model fields and
            // UC_CisloDB_RezimModel.
            if (bCisloDBGlobalNastaveniModel != null && (bool)bCisloDBGlobalNastaveniModel)
            {
                Uzel uzelSestava = VratNadrazenouSestavu(uzelVychozi, true);
                if (uzelSestava != null
                    && uzelSestava.UC_ZpusobPrirazeniModel == ZpusobPrirazUnikatnihoCisla.eCisloDB
                    && !uzelSestava.bUC_RezimZGlobNastaveniModel
                    && uzelSestava.UC_CisloDB_RezimModel != RezimVypoctuUnikCisla.eVzdyNove)
                {
                    chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1, "Režim výpočtu čísla modelu nesmí být v prvku '" +
                        uzelVychozi.VratitBlizsiNazevUzlu() + "' nastaven na 'Respektovat globální nastavení', protože nadřazená sestava '" +
                        uzelSestava.VratitBlizsiNazevUzlu() + "' má režim nastavený na 'Kontrola opakovanosti'.", MistoAplikace.eKonfVypoctyVlastnosti,
                        uzelVychozi, TypChyby.eChyba));
                    bCHyba = true;
                }
                if (uzelVychozi.TypUzlu == TypUzlu.eSestava)
                {
                    ArrayList casti = NajitVsechnyCastiSestavy(uzelVychozi, true);
                    foreach (Uzel u in casti)
                    {
                        if (u.UC_ZpusobPrirazeniModel == ZpusobPrirazUnikatnihoCisla.eCisloDB
                            && !u.bUC_RezimZGlobNastaveniModel
                            && u.UC_CisloDB_RezimModel != RezimVypoctuUnikCisla.eKontrolaOpakovatelnosti)
                        {
                            chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1, "Režim výpočtu čísla modelu nesmí být v prvku '" +
                                uzelVychozi.VratitBlizsiNazevUzlu() + "' nastaven na 'Respektovat globální nastavení', protože díl '" +
                                u.VratitBlizsiNazevUzlu() + "' má režim nastavený na 'Vždy nové'.", MistoAplikace.eKonfVypoctyVlastnosti,
                                uzelVychozi, TypChyby.eChyba));
                            bCHyba = true;
                        }
                    }
                }
            }
            if (cisloDBRezimModel != null)
            {
                Uzel uzelSestava = VratNadrazenouSestavu(uzelVychozi, true);
                if (uzelSestava != null
                    && uzelSestava.UC_ZpusobPrirazeniModel == ZpusobPrirazUnikatnihoCisla.eCisloDB
                    && cisloDBRezimModel == RezimVypoctuUnikCisla.eVzdyNove
                    && (uzelSestava.bUC_RezimZGlobNastaveniModel || uzelSestava.UC_CisloDB_RezimModel != RezimVypoctuUnikCisla.eVzdyNove))
                {
                    chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1, "Režim výpočtu čísla modelu nesmí být v prvku '" +
                        uzelVychozi.VratitBlizsiNazevUzlu() + "' nastaven na 'Vždy nové', protože nadřazená sestava '" +
                        uzelSestava.VratitBlizsiNazevUzlu() + "' nemá režim nastavený na 'Vždy nové'.", MistoAplikace.eKonfVypoctyVlastnosti,
                        uzelVychozi, TypChyby.eChyba));
                    bCHyba = true;
                }
                if (uzelVychozi.TypUzlu == TypUzlu.eSestava)
                {
                    ArrayList casti = NajitVsechnyCastiSestavy(uzelVychozi, true);
                    foreach (Uzel u in casti)
                    {
                        if (u.UC_ZpusobPrirazeniModel == ZpusobPrirazUnikatnihoCisla.eCisloDB
                            && cisloDBRezimModel == RezimVypoctuUnikCisla.eKontrolaOpakovatelnosti
                            && (u.bUC_RezimZGlobNastaveniModel || u.UC_CisloDB_RezimModel == RezimVypoctuUnikCisla.eVzdyNove))
                        {
                            chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1, "Režim výpočtu čísla modelu nesmí být v prvku '" +
                                uzelVychozi.VratitBlizsiNazevUzlu() + "' nastaven na 'Kontrola opakovanosti', protože díl '" +
                                u.VratitBlizsiNazevUzlu() + "' nemá režim nastavený na 'Kontrola opakovanosti'.", MistoAplikace.eKonfVypoctyVlastnosti,
                                uzelVychozi, TypChyby.eChyba));
                            bCHyba = true;
                        }
                    }
                }
            }
            // Negated flag: true means no block reported an error.
            return !bCHyba;
        }

        /// <summary>
        /// Applies any combination of unique-number settings; each null argument leaves that
        /// setting unchanged. The first part derives dependent values from uzelVychozi: a change of
        /// mode resets formulas, database name and global flag. The loop then writes all non-null
        /// values into the node at the same position in every returned tree, cascading to parts and
        /// to the eStejne partner side with warnings. Any real change ends in a recalculation of
        /// the main tree.
        /// </summary>
        public void ZmenitNastaveniUzluUnikatniCisla(Uzel uzelVychozi, Chyby chyby,
            ZpusobPrirazUnikatnihoCisla? zpusobPrirazeniUCVykres = null, string nazevDBUCVykres = null,
            RezimVypoctuUnikCisla? cisloDBRezimVykres = null, bool? bCisloDBGlobalNastaveniVykres = null,
            string vzorecStaleCisloVykres = null, ZpusobPrirazUnikatnihoCisla? zpusobPrirazeniUCModel = null,
            string nazevDBUCModel = null, RezimVypoctuUnikCisla? cisloDBRezimModel = null, bool? bCisloDBGlobalNastaveniModel = null,
            string vzorecStaleCisloModel = null, ZpusobZadaniPozice? poziceZpusobZadani = null, string vzorecPozice = null,
            string vzorecMnozstvi = null, MernaJednotka mnozstviMernaJednotka = null)
        {
            // Trees from the same file as the node's tree. Each has a node at the same position
            // path, which VratUzelNaPozici resolves inside the loop, so one edit reaches every
            // copy.
            ArrayList uzliVPodstromu = m_strom.NajdiPoleStromuZeStejnehoSouboru(uzelVychozi.Strom, true);
            ArrayList pozice = uzelVychozi.Strom.VratPoziciUzluVeStromuPodleID(uzelVychozi);
            bool bZmenaNastaveni = false;
            // The original modes are captured before the loop can overwrite the corresponding
            // nodes' modes. They later decide whether position entry returns to eAutomaticky.
            ZpusobPrirazUnikatnihoCisla zpusobUCVykresVychoziAkt = uzelVychozi.UC_ZpusobPrirazeniVykres;
            ZpusobPrirazUnikatnihoCisla zpusobUCModelVychoziAkt = uzelVychozi.UC_ZpusobPrirazeniModel;

            // Derived values are computed only when the mode of uzelVychozi really changes. The
            // loop still compares against each copy's own mode. Once set here, these locals
            // override what the caller passed.
            if (zpusobPrirazeniUCVykres != null && zpusobPrirazeniUCVykres != uzelVychozi.UC_ZpusobPrirazeniVykres)
            {
                // performance
                vzorecStaleCisloVykres = "\"\"";

                // A mode other than eCisloDB needs no database, so the name is cleared and the
                // calculation mode reverts to the global setting. With eStejne the formula is
                // taken from the Model number parameter, so both sides show the same value.
                if (zpusobPrirazeniUCVykres != ZpusobPrirazUnikatnihoCisla.eCisloDB)
                {
                    nazevDBUCVykres = "";
                    bCisloDBGlobalNastaveniVykres = true;
                    if (zpusobPrirazeniUCVykres == ZpusobPrirazUnikatnihoCisla.eStejne)
                        vzorecStaleCisloVykres = uzelVychozi.UC_VlastnostCisloModel.Vzorec;
                }
                else
                {
                    // Switching to eCisloDB: if the parent assembly (found across links) has its
                    // own eKontrolaOpakovatelnosti, the child gets the same mode, replacing
                    // cisloDBRezimVykres. The check against that parent accepts this mode. The
                    // database name is the Vykres default from CadView.
                    Uzel uzelSestava = VratNadrazenouSestavu(uzelVychozi, true);
                    if (uzelSestava != null && !uzelSestava.bUC_RezimZGlobNastaveniVykres
                        && uzelSestava.UC_VratRezimVypoctuUnikCislaVykres() == RezimVypoctuUnikCisla.eKontrolaOpakovatelnosti)
                        cisloDBRezimVykres = RezimVypoctuUnikCisla.eKontrolaOpakovatelnosti;
                    nazevDBUCVykres = m_strom.CadView.UC_prefDBDefaultVykres;
                }
            }
            // Model-side mirror of the block above. It uses the Vykres number formula for eStejne
            // and the Model default database.
            if (zpusobPrirazeniUCModel != null && zpusobPrirazeniUCModel != uzelVychozi.UC_ZpusobPrirazeniModel)
            {
                // performance
                vzorecStaleCisloModel = "\"\"";

                if (zpusobPrirazeniUCModel != ZpusobPrirazUnikatnihoCisla.eCisloDB)
                {
                    nazevDBUCModel = "";
                    bCisloDBGlobalNastaveniModel = true;

                    if (zpusobPrirazeniUCModel == ZpusobPrirazUnikatnihoCisla.eStejne)
                        vzorecStaleCisloModel = uzelVychozi.UC_VlastnostCisloVykres.Vzorec;
                }
                else
                {
                    Uzel uzelSestava = VratNadrazenouSestavu(uzelVychozi, true);
                    if (uzelSestava != null && !uzelSestava.bUC_RezimZGlobNastaveniModel
                        && uzelSestava.UC_VratRezimVypoctuUnikCislaModel() == RezimVypoctuUnikCisla.eKontrolaOpakovatelnosti)
                        cisloDBRezimModel = RezimVypoctuUnikCisla.eKontrolaOpakovatelnosti;
                    nazevDBUCModel = m_strom.CadView.UC_prefDBDefaultModel;
                }

                // Position entry depends on both sides lacking a number. If Vykres is
                // eBezNeovlivnujeCSestavy and the Model also becomes eBezNeovlivnujeCSestavy,
                // position is set to eBez with an empty formula. If the Model leaves
                // eBezNeovlivnujeCSestavy, position returns to eAutomaticky.
                if (uzelVychozi.UC_ZpusobPrirazeniVykres == ZpusobPrirazUnikatnihoCisla.eBezNeovlivnujeCSestavy)
                {
                    if (zpusobPrirazeniUCModel == ZpusobPrirazUnikatnihoCisla.eBezNeovlivnujeCSestavy)
                    {
                        poziceZpusobZadani = ZpusobZadaniPozice.eBez;
                        vzorecPozice = "\"\"";
                    }
                    else if (uzelVychozi.UC_ZpusobPrirazeniModel == ZpusobPrirazUnikatnihoCisla.eBezNeovlivnujeCSestavy)
                    {
                        poziceZpusobZadani = ZpusobZadaniPozice.eAutomaticky;
                    }
                }
            }

            // performance
            if (vzorecStaleCisloVykres != null && uzelVychozi.UC_ZpusobPrirazeniModel == ZpusobPrirazUnikatnihoCisla.eStejne)
                vzorecStaleCisloModel = vzorecStaleCisloVykres;
            // Together with the check just above, keeps an eStejne side's formula equal to the
            // other side's new formula. Example: Model is eStejne and the caller passes Vykres
            // formula "X". The Model formula also becomes "X", and the loop updates both
            // parameters.
            if (vzorecStaleCisloModel != null && uzelVychozi.UC_ZpusobPrirazeniVykres == ZpusobPrirazUnikatnihoCisla.eStejne)
                vzorecStaleCisloVykres = vzorecStaleCisloModel;

            // Each copy is updated independently. poziceZpusobZadani and vzorecPozice are shared
            // locals, so a value set while handling one copy also applies to every copy handled
            // after it.
            foreach (Strom s in uzliVPodstromu)
            {
                Uzel u = s.VratUzelNaPozici(pozice);
                // Compared with the copy's mode, not uzelVychozi's. A copy already in the
                // requested mode skips the cascade and the mode assignment, but still gets the
                // name, calculation modes and formulas below.
                if (zpusobPrirazeniUCVykres != null && zpusobPrirazeniUCVykres != u.UC_ZpusobPrirazeniVykres)
                {
                    // An assembly leaving eCisloDB demotes its direct parts with
                    // eBezOvlivnujeCSestavy to eBezNeovlivnujeCSestavy, with a warning. This
                    // happens before the assembly's own mode is written.
                    if (u.TypUzlu == TypUzlu.eSestava && u.UC_ZpusobPrirazeniVykres == ZpusobPrirazUnikatnihoCisla.eCisloDB
                        && zpusobPrirazeniUCVykres != ZpusobPrirazUnikatnihoCisla.eCisloDB)
                    {
                        ArrayList casti = NajitVsechnyCastiSestavy(u, false);
                        foreach (Uzel uc in casti)
                        {
                            if (uc.UC_ZpusobPrirazeniVykres == ZpusobPrirazUnikatnihoCisla.eBezOvlivnujeCSestavy)
                            {
                                uc.UC_ZpusobPrirazeniVykres = ZpusobPrirazUnikatnihoCisla.eBezNeovlivnujeCSestavy;
                                chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1,
                                    "Na základě změny definice unikátního čísla výkresu v prvku '" + u.VratitBlizsiNazevUzlu()
                                    + "' z 'Číslo vyhledávané v DB' došlo ke změně definice také v prvku '" + uc.VratitBlizsiNazevUzlu()
                                    + "' na 'Nemá číslo výkresu a neovlivňuje číslo nadřazené sestavy', protože byla nastavena volba "
                                    + "'Není číslo výkresu, ale ovlivňuje číslo nadřízené sestavy'.", MistoAplikace.eKonfVypoctyVlastnosti,
                                    uc, TypChyby.eVarovani));
                            }
                        }
                    }

                    u.UC_ZpusobPrirazeniVykres = (ZpusobPrirazUnikatnihoCisla)zpusobPrirazeniUCVykres;
                    bZmenaNastaveni = true;

                    // An eStejne Model side has nothing to copy unless the new mode is eStaleCislo
                    // or eCisloDB, so it is demoted to eBezNeovlivnujeCSestavy and a warning is
                    // logged on this copy.
                    if (u.UC_ZpusobPrirazeniModel == ZpusobPrirazUnikatnihoCisla.eStejne
                        && zpusobPrirazeniUCVykres != ZpusobPrirazUnikatnihoCisla.eStaleCislo
                        && zpusobPrirazeniUCVykres != ZpusobPrirazUnikatnihoCisla.eCisloDB)
                    {
                        u.UC_ZpusobPrirazeniModel = ZpusobPrirazUnikatnihoCisla.eBezNeovlivnujeCSestavy;
                        chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1, "Na základě změny definice unikátního čísla výkresu v prvku '" +
                            u.VratitBlizsiNazevUzlu() + "' došlo ke změně definice také u modelu na 'Nemá číslo modelu a neovlivňuje" +
                            " číslo nadřazené sestavy', protože byla nastavena volba 'Stejné jako číslo výkresu'.",
                            MistoAplikace.eKonfVypoctyVlastnosti, u, TypChyby.eVarovani));
                    }

                    // Without eCisloDB the stored number object is dropped and the parameter
                    // formula becomes an empty string literal.
                    if (u.UC_ZpusobPrirazeniVykres != ZpusobPrirazUnikatnihoCisla.eCisloDB)
                    {
                        u.UC_vykres = null;
                        s.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(u.UC_VlastnostCisloVykres, "\"\"", chyby);
                    }

                    // Same position rule as above, now per copy. Both sides
                    // eBezNeovlivnujeCSestavy give eBez. A Vykres side that was
                    // eBezNeovlivnujeCSestavy before the call brings back eAutomaticky.
                    if (u.UC_ZpusobPrirazeniModel == ZpusobPrirazUnikatnihoCisla.eBezNeovlivnujeCSestavy)
                    {
                        if (u.UC_ZpusobPrirazeniVykres == ZpusobPrirazUnikatnihoCisla.eBezNeovlivnujeCSestavy)
                        {
                            poziceZpusobZadani = ZpusobZadaniPozice.eBez;
                            vzorecPozice = "\"\"";
                        }
                        else if (zpusobUCVykresVychoziAkt == ZpusobPrirazUnikatnihoCisla.eBezNeovlivnujeCSestavy)
                        {
                            poziceZpusobZadani = ZpusobZadaniPozice.eAutomaticky;
                        }
                    }
                }
                // The name is stored in every case, but it counts as a change only when the copy
                // uses eCisloDB. Clearing the name on a non-database node therefore does not, by
                // itself, trigger the recalculation.
                if (nazevDBUCVykres != null)
                {
                    u.UC_NazevDBUnikCiselVykres = nazevDBUCVykres;
                    if (u.UC_ZpusobPrirazeniVykres == ZpusobPrirazUnikatnihoCisla.eCisloDB)
                        bZmenaNastaveni = true;
                }
                // An explicit mode turns off the global setting. The global flag is applied
                // afterwards, so when both are passed the flag wins. Example: eVzdyNove plus true
                // stores eVzdyNove, but the global flag ends up true.
                if (cisloDBRezimVykres != null)
                {
                    u.UC_CisloDB_RezimVykres = (RezimVypoctuUnikCisla)cisloDBRezimVykres;
                    u.bUC_RezimZGlobNastaveniVykres = false;
                    bZmenaNastaveni = true;
                }
                if (bCisloDBGlobalNastaveniVykres != null)
                {
                    u.bUC_RezimZGlobNastaveniVykres = (bool)bCisloDBGlobalNastaveniVykres;
                    bZmenaNastaveni = true;
                }
                // The formula is written only when it differs from the copy's current formula, so
                // an unchanged value causes no parameter update and no change mark.
                if (vzorecStaleCisloVykres != null && vzorecStaleCisloVykres != u.UC_VlastnostCisloVykres.Vzorec)
                {
                    s.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(u.UC_VlastnostCisloVykres, vzorecStaleCisloVykres, chyby);
                    bZmenaNastaveni = true;
                }

                // The Model block mirrors the Vykres block: demote direct parts, write the mode,
                // and demote an eStejne Vykres side. It also drops a number no longer coming from
                // a database and applies the position rules.
                if (zpusobPrirazeniUCModel != null && zpusobPrirazeniUCModel != u.UC_ZpusobPrirazeniModel)
                {
                    if (u.TypUzlu == TypUzlu.eSestava && u.UC_ZpusobPrirazeniModel == ZpusobPrirazUnikatnihoCisla.eCisloDB
                        && zpusobPrirazeniUCModel != ZpusobPrirazUnikatnihoCisla.eCisloDB)
                    {
                        ArrayList casti = NajitVsechnyCastiSestavy(u, false);
                        foreach (Uzel uc in casti)
                        {
                            if (uc.UC_ZpusobPrirazeniModel == ZpusobPrirazUnikatnihoCisla.eBezOvlivnujeCSestavy)
                            {
                                uc.UC_ZpusobPrirazeniModel = ZpusobPrirazUnikatnihoCisla.eBezNeovlivnujeCSestavy;
                                chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1,
                                    "Na základě změny definice unikátního čísla modelu v prvku '" + u.VratitBlizsiNazevUzlu()
                                    + "' z 'Číslo vyhledávané v DB' došlo ke změně definice také v prvku '" + uc.VratitBlizsiNazevUzlu()
                                    + "' na 'Nemá číslo modelu a neovlivňuje číslo nadřazené sestavy', protože byla nastavena volba "
                                    + "'Není číslo modelu, ale ovlivňuje číslo nadřízené sestavy'.", MistoAplikace.eKonfVypoctyVlastnosti,
                                    uc, TypChyby.eVarovani));
                            }

                        }
                    }

                    u.UC_ZpusobPrirazeniModel = (ZpusobPrirazUnikatnihoCisla)zpusobPrirazeniUCModel;
                    bZmenaNastaveni = true;

                    if (u.UC_ZpusobPrirazeniVykres == ZpusobPrirazUnikatnihoCisla.eStejne
                        && zpusobPrirazeniUCModel != ZpusobPrirazUnikatnihoCisla.eStaleCislo
                        && zpusobPrirazeniUCModel != ZpusobPrirazUnikatnihoCisla.eCisloDB)
                    {
                        u.UC_ZpusobPrirazeniVykres = ZpusobPrirazUnikatnihoCisla.eBezNeovlivnujeCSestavy;
                        chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1, "Na základě změny definice unikátního čísla modelu v prvku '" +
                            u.VratitBlizsiNazevUzlu() + "' došlo ke změně definice také u výkresu na 'Nemá číslo výkresu a neovlivňuje" +
                            " číslo nadřazené sestavy', protože byla nastavena volba 'Stejné jako číslo modelu'.",
                            MistoAplikace.eKonfVypoctyVlastnosti, u, TypChyby.eVarovani));
                    }

                    if (u.UC_ZpusobPrirazeniModel != ZpusobPrirazUnikatnihoCisla.eCisloDB)
                    {
                        u.UC_model = null;
                        s.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(u.UC_VlastnostCisloModel, "\"\"", chyby);
                    }

                    if (u.UC_ZpusobPrirazeniVykres == ZpusobPrirazUnikatnihoCisla.eBezNeovlivnujeCSestavy)
                    {
                        if (u.UC_ZpusobPrirazeniModel == ZpusobPrirazUnikatnihoCisla.eBezNeovlivnujeCSestavy)
                        {
                            poziceZpusobZadani = ZpusobZadaniPozice.eBez;
                            vzorecPozice = "\"\"";
                        }
                        else if (zpusobUCModelVychoziAkt == ZpusobPrirazUnikatnihoCisla.eBezNeovlivnujeCSestavy)
                        {
                            poziceZpusobZadani = ZpusobZadaniPozice.eAutomaticky;
                        }

                    }
                }
                if (nazevDBUCModel != null)
                {
                    u.UC_NazevDBUnikCiselModel = nazevDBUCModel;
                    if (u.UC_ZpusobPrirazeniModel == ZpusobPrirazUnikatnihoCisla.eCisloDB)
                        bZmenaNastaveni = true;
                }
                if (cisloDBRezimModel != null)
                {
                    u.UC_CisloDB_RezimModel = (RezimVypoctuUnikCisla)cisloDBRezimModel;
                    u.bUC_RezimZGlobNastaveniModel = false;
                    bZmenaNastaveni = true;
                }
                if (bCisloDBGlobalNastaveniModel != null)
                {
                    u.bUC_RezimZGlobNastaveniModel = (bool)bCisloDBGlobalNastaveniModel;
                    bZmenaNastaveni = true;
                }

                if (vzorecStaleCisloModel != null && vzorecStaleCisloModel != u.UC_VlastnostCisloModel.Vzorec)
                {
                    s.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(u.UC_VlastnostCisloModel, vzorecStaleCisloModel, chyby);
                    bZmenaNastaveni = true;
                }

                // eAutomaticky and eBez force the position formula to an empty string literal,
                // overriding any vzorecPozice passed by the caller.
                if (poziceZpusobZadani != null)
                {
                    u.UC_VlastnostPozice.ZpusobZadani = (ZpusobZadaniPozice)poziceZpusobZadani;
                    if (poziceZpusobZadani == ZpusobZadaniPozice.eAutomaticky || poziceZpusobZadani == ZpusobZadaniPozice.eBez)
                        vzorecPozice = "\"\"";
                    bZmenaNastaveni = true;
                }
                if (vzorecPozice != null && vzorecPozice != u.UC_VlastnostPozice.Vzorec)
                {
                    // Position, quantity and unit formulas go through
                    // AktualizatVzorecParametruBezPrepoctu. The number parameters above use
                    // AktualizovatPouzeJedenZarazenyParametr instead.
                    s.VypocetParametru.AktualizatVzorecParametruBezPrepoctu(u.UC_VlastnostPozice, vzorecPozice);
                    bZmenaNastaveni = true;
                }

                if (vzorecMnozstvi != null && vzorecMnozstvi != u.UC_VlastnostMnozstvi.Vzorec)
                {
                    s.VypocetParametru.AktualizatVzorecParametruBezPrepoctu(u.UC_VlastnostMnozstvi, vzorecMnozstvi);
                    bZmenaNastaveni = true;
                }
                // The unit is compared with the current result text and written as a quoted
                // literal. Example: a unit whose Nazev is U gives the formula "U" including the
                // quotes.
                if (mnozstviMernaJednotka != null && mnozstviMernaJednotka.Nazev != u.UC_VlastnostMnozstviMernaJedn.VratitVysledekJakoRetezec())
                {
                    s.VypocetParametru.AktualizatVzorecParametruBezPrepoctu(u.UC_VlastnostMnozstviMernaJedn, "\"" + mnozstviMernaJednotka.Nazev + "\"");
                    bZmenaNastaveni = true;
                }
            }

            // The tree is marked as edited even when no setting changed.
            uzelVychozi.Strom.StromEditovanOdPoslednihoUlozeni = true;
            // The recalculation runs on the main tree with an empty assignment dictionary. Its
            // messages first go into a separate Chyby and are then appended to the caller's
            // collection.
            if (bZmenaNastaveni)
            {
                Strom stromHlavni = m_strom.NajdiHlavniStrom();
                Chyby chybyVypocetUCSestav = new Chyby();
                stromHlavni.VypocetParametru.ZahajitNovyPrepocetNaZakladeZmenyPar(new Dictionary<string, Prirazeni>(), null,
                    null, chybyVypocetUCSestav, null, false);
                chyby.ZapisChyby(chybyVypocetUCSestav);
            }
        }

        /// <summary>
        /// Handles an assembly that is about to be removed, and its direct parts whose
        /// eBezOvlivnujeCSestavy relies on the assembly's eCisloDB number. Per the messages, those
        /// parts come under the next assembly up; if that one is not eCisloDB, they must become
        /// eBezNeovlivnujeCSestavy. With bProvestAkci false only warnings are written; with true
        /// the modes change. Returns true on every path.
        /// </summary>
        public bool MazaniUzluBezPotomku(Uzel uzel, bool bProvestAkci, Chyby chyby)
        {
            // Nothing to do for a non-assembly, or when neither side uses eCisloDB.
            if (uzel.TypUzlu != TypUzlu.eSestava || (uzel.UC_ZpusobPrirazeniVykres != ZpusobPrirazUnikatnihoCisla.eCisloDB
                && uzel.UC_ZpusobPrirazeniModel != ZpusobPrirazUnikatnihoCisla.eCisloDB))
                return true;

            // The parent is searched without crossing links. When there is none, no part is
            // changed on either side.
            Uzel nadrazenaSestava = VratNadrazenouSestavu(uzel, false);
            ArrayList casti = NajitVsechnyCastiSestavy(uzel, false);
            if (uzel.UC_ZpusobPrirazeniVykres == ZpusobPrirazUnikatnihoCisla.eCisloDB
                && nadrazenaSestava != null && nadrazenaSestava.UC_ZpusobPrirazeniVykres != ZpusobPrirazUnikatnihoCisla.eCisloDB)
            {
                foreach (Uzel u in casti)
                {
                    if (u.UC_ZpusobPrirazeniVykres == ZpusobPrirazUnikatnihoCisla.eBezOvlivnujeCSestavy)
                    {
                        if (bProvestAkci)
                        {
                            u.UC_ZpusobPrirazeniVykres = ZpusobPrirazUnikatnihoCisla.eBezNeovlivnujeCSestavy;
                            chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1,
                                "Odstraněním prvku '" + uzel.VratitBlizsiNazevUzlu()
                                + "' došlo ke změně nadřazené sestavy pro prvek '" + u.VratitBlizsiNazevUzlu()
                                + "' a byl u něj změněn způsob přiřazení čísla výkresu na 'Nemá číslo výkresu a neovlivňuje číslo nadřazené sestavy'."
                                , MistoAplikace.eKonfVypoctyVlastnosti, u, TypChyby.eVarovani));
                        }
                        else
                        {
                            chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1,
                                "Odstraněním prvku '" + uzel.VratitBlizsiNazevUzlu()
                                + "' dojde ke změně nadřazené sestavy pro prvek '" + u.VratitBlizsiNazevUzlu()
                                + "' a musí být u něj změněn způsob přiřazení čísla výkresu na 'Nemá číslo výkresu a neovlivňuje číslo nadřazené sestavy'."
                                , MistoAplikace.eKonfVypoctyVlastnosti, u, TypChyby.eVarovani));
                        }
                    }
                }
            }

            // The Model side is independent of the Vykres side, and both can apply to the same
            // part.
            if (uzel.UC_ZpusobPrirazeniModel == ZpusobPrirazUnikatnihoCisla.eCisloDB
                && nadrazenaSestava != null && nadrazenaSestava.UC_ZpusobPrirazeniModel != ZpusobPrirazUnikatnihoCisla.eCisloDB)
            {
                foreach (Uzel u in casti)
                {
                    if (u.UC_ZpusobPrirazeniModel == ZpusobPrirazUnikatnihoCisla.eBezOvlivnujeCSestavy)
                    {
                        if (bProvestAkci)
                        {
                            u.UC_ZpusobPrirazeniModel = ZpusobPrirazUnikatnihoCisla.eBezNeovlivnujeCSestavy;
                            chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1,
                                "Odstraněním prvku '" + uzel.VratitBlizsiNazevUzlu()
                                + "' došlo ke změně nadřazené sestavy pro prvek '" + u.VratitBlizsiNazevUzlu()
                                + "' a byl u něj změněn způsob přiřazení čísla modelu na 'Nemá číslo modelu a neovlivňuje číslo nadřazené sestavy'."
                                , MistoAplikace.eKonfVypoctyVlastnosti, u, TypChyby.eVarovani));
                        }
                        else
                        {
                            chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1,
                                "Odstraněním prvku '" + uzel.VratitBlizsiNazevUzlu()
                                + "' dojde ke změně nadřazené sestavy pro prvek '" + u.VratitBlizsiNazevUzlu()
                                + "' a musí být u něj změněn způsob přiřazení čísla modelu na 'Nemá číslo modelu a neovlivňuje číslo nadřazené sestavy'."
                                , MistoAplikace.eKonfVypoctyVlastnosti, u, TypChyby.eVarovani));
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Creates the five parameters of a node, named prefix + "_" + IDuzlu (ID 17 gives CV_17,
        /// CM_17, MNZ_17, MJ_17), with starting formulas 0, 0, 1 and empty. It then takes default
        /// modes and databases from CadView by node type. Nodes other than eSestava and eDil keep
        /// their modes.
        /// </summary>
        internal void NastavitDefaultniVlastnostiUnikatnihoCisla(Uzel uzel)
        {
            uzel.UC_VlastnostCisloVykres = new Parametr(TYP_VLASTNOSTI_CV, "CV_" + uzel.IDuzlu, "0", "", false, false);
            uzel.UC_VlastnostCisloModel = new Parametr(TYP_VLASTNOSTI_CM, "CM_" + uzel.IDuzlu, "0", "", false, false);
            uzel.UC_VlastnostMnozstvi = new Parametr(TYP_VLASTNOSTI_MNZ, "MNZ_" + uzel.IDuzlu, "1", "", false, false);
            uzel.UC_VlastnostMnozstviMernaJedn = new Parametr(TYP_VLASTNOSTI_MJ, "MJ_" + uzel.IDuzlu, "", "", false, false);
            uzel.UC_VlastnostPozice = ParametrPozice.VytvorParametrPozice(uzel);

            if (uzel.TypUzlu == TypUzlu.eSestava)
            {
                uzel.UC_ZpusobPrirazeniModel = m_strom.CadView.UC_zpusobPrirazeniUnikCislaSestavaModel;
                if (uzel.UC_ZpusobPrirazeniModel == ZpusobPrirazUnikatnihoCisla.eCisloDB)
                    uzel.UC_NazevDBUnikCiselModel = m_strom.CadView.UC_prefDBDefaultModel;

                // The Vykres mode is set only when the tree has bCADvc2DVykresu; otherwise it
                // keeps its previous value.
                if (m_strom.bCADvc2DVykresu)
                {
                    uzel.UC_ZpusobPrirazeniVykres = m_strom.CadView.UC_zpusobPrirazeniUnikCislaSestavaVykres;
                    if (uzel.UC_ZpusobPrirazeniVykres == ZpusobPrirazUnikatnihoCisla.eCisloDB)
                        uzel.UC_NazevDBUnikCiselVykres = m_strom.CadView.UC_prefDBDefaultVykres;
                }

                // The default unit name is written as a quoted string-literal formula.
                uzel.UC_VlastnostMnozstviMernaJedn.Vzorec = "\"" + evriVanView.MerneJednotky.VychoziJednotkaSestava.Nazev + "\"";
            }
            else if (uzel.TypUzlu == TypUzlu.eDil)
            {
                uzel.UC_ZpusobPrirazeniModel = m_strom.CadView.UC_zpusobPrirazeniUnikCislaDilModel;
                if (uzel.UC_ZpusobPrirazeniModel == ZpusobPrirazUnikatnihoCisla.eCisloDB)
                    uzel.UC_NazevDBUnikCiselModel = m_strom.CadView.UC_prefDBDefaultModel;
                else if (uzel.UC_ZpusobPrirazeniModel == ZpusobPrirazUnikatnihoCisla.eBezOvlivnujeCSestavy)
                {
                    // A part may influence its assembly without its own number only under a parent
                    // that gets its number from a database. Under any other parent the default is
                    // demoted to eBezNeovlivnujeCSestavy. With no parent assembly the default
                    // stays.
                    Uzel uzelSestava = VratNadrazenouSestavu(uzel, false);
                    if (uzelSestava != null && uzelSestava.UC_ZpusobPrirazeniModel != ZpusobPrirazUnikatnihoCisla.eCisloDB)
                        uzel.UC_ZpusobPrirazeniModel = ZpusobPrirazUnikatnihoCisla.eBezNeovlivnujeCSestavy;
                }

                if (m_strom.bCADvc2DVykresu)
                {
                    uzel.UC_ZpusobPrirazeniVykres = m_strom.CadView.UC_zpusobPrirazeniUnikCislaDilVykres;
                    if (uzel.UC_ZpusobPrirazeniVykres == ZpusobPrirazUnikatnihoCisla.eCisloDB)
                        uzel.UC_NazevDBUnikCiselVykres = m_strom.CadView.UC_prefDBDefaultVykres;
                    else if (uzel.UC_ZpusobPrirazeniVykres == ZpusobPrirazUnikatnihoCisla.eBezOvlivnujeCSestavy)
                    {
                        Uzel uzelSestava = VratNadrazenouSestavu(uzel, false);
                        if (uzelSestava != null && uzelSestava.UC_ZpusobPrirazeniVykres != ZpusobPrirazUnikatnihoCisla.eCisloDB)
                            uzel.UC_ZpusobPrirazeniVykres = ZpusobPrirazUnikatnihoCisla.eBezNeovlivnujeCSestavy;
                    }
                }

                uzel.UC_VlastnostMnozstviMernaJedn.Vzorec = "\"" + evriVanView.MerneJednotky.VychoziJednotkaDil.Nazev + "\"";
            }
        }

        /// <summary>
        /// Returns the nearest part and assembly nodes below an assembly. The search stops at each
        /// one found, so parts of a nested assembly are excluded, while nodes of other types are
        /// passed through. Example: A with children X (another type, holding part P1) and assembly
        /// B (holding P2) gives [P1, B]. A non-assembly yields an empty list.
        /// </summary>
        internal static ArrayList NajitVsechnyCastiSestavy(Uzel uzelSestava, bool bVcetnePodstromu)
        {
            ArrayList casti = new ArrayList();
            if (uzelSestava.TypUzlu != TypUzlu.eSestava)
                return casti;
            else
            {
                foreach (Uzel u in uzelSestava.Nodes)
                    NajitCastSestavy(u, bVcetnePodstromu, ref casti);

                return casti;
            }
        }

        private static void NajitCastSestavy(Uzel uzelProhledavany, bool bVcetnePodstromu, ref ArrayList casti)
        {
            // A part or assembly is collected, and its subtree is not entered.
            if (uzelProhledavany.TypUzlu == TypUzlu.eDil || uzelProhledavany.TypUzlu == TypUzlu.eSestava)
            {
                casti.Add(uzelProhledavany);
                return;
            }

            // With bVcetnePodstromu, a link node's attached tree is searched from its root. A root
            // that is itself a part or assembly is collected directly.
            if (bVcetnePodstromu && uzelProhledavany.TypUzlu == TypUzlu.ePropojeni && uzelProhledavany.PripojenyStrom != null)
                NajitCastSestavy(uzelProhledavany.PripojenyStrom.Koren, bVcetnePodstromu, ref casti);

            foreach (Uzel u in uzelProhledavany.Nodes)
                NajitCastSestavy(u, bVcetnePodstromu, ref casti);
        }

        /// <summary>
        /// Sets the Vykres mode of every part and assembly in this subtree to
        /// eBezNeovlivnujeCSestavy, parent before children, discarding the messages. Each call goes
        /// through ZmenitNastaveniUzluUnikatniCisla, so it reaches the node's same-file copies and
        /// may run a main-tree recalculation per node. Only Nodes is walked, so attached trees are
        /// not entered.
        /// </summary>
        internal void VymazatNastaveniVykresu(Uzel uzel)
        {
            if (uzel.TypUzlu == TypUzlu.eSestava || uzel.TypUzlu == TypUzlu.eDil)
            {
                ZmenitNastaveniUzluUnikatniCisla(uzel, new Chyby(),
                    zpusobPrirazeniUCVykres: ZpusobPrirazUnikatnihoCisla.eBezNeovlivnujeCSestavy, cisloDBRezimVykres: null,
                    bCisloDBGlobalNastaveniVykres: null, vzorecStaleCisloVykres: null,
                    zpusobPrirazeniUCModel: null, nazevDBUCModel: null, cisloDBRezimModel: null, bCisloDBGlobalNastaveniModel: null, vzorecStaleCisloModel: null, 
                    poziceZpusobZadani: null, vzorecPozice: null, vzorecMnozstvi: null, mnozstviMernaJednotka: null);
            }
            foreach (Uzel u in uzel.Nodes)
                VymazatNastaveniVykresu(u);
        }

        /// <summary>
        /// Metoda vrátí seznam vlastností prvku, které ovlivňují unikátní číslo nadřazené sestavy.
        /// </summary>
        public OvlivnujiciVlastnosti SeznamVlastnostiOvlivnujiciCisloNadrazeneSestavy(Uzel uzel, bool bVykres)
        {
            // Builds what a child contributes to its parent assembly's number on one side.
            // Position, quantity and unit are added for any part or assembly before the mode is
            // checked. An eBezNeovlivnujeCSestavy node therefore returns just those three, and
            // SestrojitUnikatniCislo skips such nodes.
            OvlivnujiciVlastnosti seznam = new OvlivnujiciVlastnosti();
            if (uzel.TypUzlu != TypUzlu.eDil && uzel.TypUzlu != TypUzlu.eSestava)
                return seznam;

            seznam.PridatOvlivnujiciVlastnost(new OvlivnujiciVlastnost(uzel, uzel.UC_VlastnostPozice));
            seznam.PridatOvlivnujiciVlastnost(new OvlivnujiciVlastnost(uzel, uzel.UC_VlastnostMnozstvi));
            seznam.PridatOvlivnujiciVlastnost(new OvlivnujiciVlastnost(uzel, uzel.UC_VlastnostMnozstviMernaJedn));

            if (bVykres)
            {
                if (uzel.UC_ZpusobPrirazeniVykres == ZpusobPrirazUnikatnihoCisla.eBezNeovlivnujeCSestavy)
                    return seznam;

                // eBezOvlivnujeCSestavy means the node has no number of its own. Its number
                // property is left out, and property types are chosen by the VnorenyBezCisla flag
                // instead of VnorenyScislem.
                bool bBezCisla = uzel.UC_ZpusobPrirazeniVykres == ZpusobPrirazUnikatnihoCisla.eBezOvlivnujeCSestavy;
                if (!bBezCisla)
                    seznam.PridatOvlivnujiciVlastnost(new OvlivnujiciVlastnost(uzel, uzel.UC_VlastnostCisloVykres));

                foreach (TypVlastnosti typ in m_strom.CadView.TypyVlastnosti.VratVlastnosti())
                {
                    if ((bBezCisla && typ.VnorenyBezCislaOvlivnujeCisloVykresu)
                        || (!bBezCisla && typ.VnorenyScislemOvlivnujeCisloVykresu))
                        seznam.PridatOvlivnujiciVlastnost(new OvlivnujiciVlastnost(uzel, typ, NajitParametrTypuVlastnosti(uzel, typ)));
                }
            }
            else
            {
                if (uzel.UC_ZpusobPrirazeniModel == ZpusobPrirazUnikatnihoCisla.eBezNeovlivnujeCSestavy)
                    return seznam;

                bool bBezCisla = uzel.UC_ZpusobPrirazeniModel == ZpusobPrirazUnikatnihoCisla.eBezOvlivnujeCSestavy;
                if (!bBezCisla)
                    seznam.PridatOvlivnujiciVlastnost(new OvlivnujiciVlastnost(uzel, uzel.UC_VlastnostCisloModel));

                foreach (TypVlastnosti typ in m_strom.CadView.TypyVlastnosti.VratVlastnosti())
                {
                    if ((bBezCisla && typ.VnorenyBezCislaOvlivnujeCisloModelu)
                        || (!bBezCisla && typ.VnorenyScislemOvlivnujeCisloModelu))
                        seznam.PridatOvlivnujiciVlastnost(new OvlivnujiciVlastnost(uzel, typ, NajitParametrTypuVlastnosti(uzel, typ)));
                }
            }
            return seznam;
        }

        /// <summary>
        /// Metoda vrátí seznam vlastností prvku, které ovlivňují jeho vlastní unikátní číslo.
        /// </summary>
        public OvlivnujiciVlastnosti SeznamVlastnostiOvlivnujiciCisloPrvku(Uzel uzel, bool bVykres)
        {
            // Builds what feeds a node's own number. The list is empty unless that side is
            // eCisloDB. Otherwise it holds every CadView property type whose Sestava or Dil flag
            // for this side is set, paired with the node's parameter of that type.
            OvlivnujiciVlastnosti seznam = new OvlivnujiciVlastnosti();
            if (uzel.TypUzlu != TypUzlu.eDil && uzel.TypUzlu != TypUzlu.eSestava)
                return seznam;

            if ((bVykres ? uzel.UC_ZpusobPrirazeniVykres : uzel.UC_ZpusobPrirazeniModel) != ZpusobPrirazUnikatnihoCisla.eCisloDB)
                return seznam;

            bool bSestava = uzel.TypUzlu == TypUzlu.eSestava;
            foreach (TypVlastnosti typ in m_strom.CadView.TypyVlastnosti.VratVlastnosti())
            {
                bool bOvlivnuje;
                if (bVykres)
                    bOvlivnuje = bSestava ? typ.SestavaOvlivnujeCisloVykresu : typ.DilOvlivnujeCisloVykresu;
                else
                    bOvlivnuje = bSestava ? typ.SestavaOvlivnujeCisloModelu : typ.DilOvlivnujeCisloModelu;

                if (bOvlivnuje)
                    seznam.PridatOvlivnujiciVlastnost(new OvlivnujiciVlastnost(uzel, typ, NajitParametrTypuVlastnosti(uzel, typ)));
            }
            return seznam;
        }

        /// <summary>
        /// Finds the node's parameter by reference identity of its type object, not by code.
        /// Returns the first match, or null when the node has none; OvlivnujiciVlastnost receives
        /// that null as is.
        /// </summary>
        private static Parametr NajitParametrTypuVlastnosti(Uzel uzel, TypVlastnosti typ)
        {
            foreach (Parametr p in uzel.Vlastnosti.Parametry)
            {
                if (object.ReferenceEquals(p.VlastnostTyp, typ))
                    return p;
            }
            return null;
        }

        #region Záznamy do databáze

        /// <summary>
        /// Metoda smaže hodnoty unikátních čísel modelu a výkresu ve všech uzlech stromu i připojených podstromů,
        /// odstraní dočasná čísla z databází a nastaví, že unikátní čísla nejsou určena.
        /// </summary>
        internal void VymazatUnikatniCisla()
        {
            // Starts from the main tree root, so every linked tree is cleared. It then records
            // that the numbers are not determined and has the database collection remove its
            // temporary numbers.
            Strom stromHlavni = m_strom.NajdiHlavniStrom();
            VymazatUnikatniCislaUzel(stromHlavni.Koren);

            stromHlavni.CadView.bUCJsouUrcena = false;
            stromHlavni.CadView.DatabaseUnikCisel.VymazataDocasnaCislaZDatabazi();
        }

        /// <summary>
        /// Post-order over linked trees and children. A database number is replaced by a marker
        /// string formula. The eStejne partner side gets the matching marker, because it mirrors a
        /// number that is no longer known.
        /// </summary>
        private void VymazatUnikatniCislaUzel(Uzel uz)
        {
            if (uz.TypUzlu == TypUzlu.ePropojeni && uz.PripojenyStrom != null)
                VymazatUnikatniCislaUzel(uz.PripojenyStrom.Koren);
            foreach (Uzel uzelPodrazeny in uz.Nodes)
                VymazatUnikatniCislaUzel(uzelPodrazeny);

            if (uz.UC_ZpusobPrirazeniVykres == ZpusobPrirazUnikatnihoCisla.eCisloDB)
            {
                uz.UC_vykres = null;
                uz.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(uz.UC_VlastnostCisloVykres, "\"#CV_NESPOCTENO!\"", new Chyby());
                if (uz.UC_ZpusobPrirazeniModel == ZpusobPrirazUnikatnihoCisla.eStejne)
                    uz.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(uz.UC_VlastnostCisloModel, "\"#CM_NESPOCTENO!\"", new Chyby());
            }
            if (uz.UC_ZpusobPrirazeniModel == ZpusobPrirazUnikatnihoCisla.eCisloDB)
            {
                uz.UC_model = null;
                uz.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(uz.UC_VlastnostCisloModel, "\"#CM_NESPOCTENO!\"", new Chyby());
                if (uz.UC_ZpusobPrirazeniVykres == ZpusobPrirazUnikatnihoCisla.eStejne)
                    uz.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(uz.UC_VlastnostCisloVykres, "\"#CV_NESPOCTENO!\"", new Chyby());
            }
        }

        /// <summary>
        /// Recomputes numbers from this tree's root. Only Nodes is walked, so trees attached
        /// through link nodes are not visited here.
        /// </summary>
        public void AktualizovatUnikatniCisla(Chyby chyby)
        {
            AktualizovatUnikatniCislaUzel(m_strom.Koren, chyby);
        }

        /// <summary>
        /// Children come first because an assembly's number is built from its parts' property
        /// results, including their number parameters, which must already hold new values. Example:
        /// A over P1 and P2 computes P1, then P2, then A.
        /// </summary>
        private void AktualizovatUnikatniCislaUzel(Uzel uz, Chyby chyby)
        {
            foreach (Uzel uzelPodrazeny in uz.Nodes)
                AktualizovatUnikatniCislaUzel(uzelPodrazeny, chyby);

            // Both stored numbers are cleared on every node, including non-database ones, before
            // the eCisloDB sides are rebuilt.
            uz.UC_vykres = null;
            uz.UC_model = null;
            if (uz.UC_ZpusobPrirazeniVykres == ZpusobPrirazUnikatnihoCisla.eCisloDB)
                AktualizovatUnikatniCislo(uz, true, chyby);
            if (uz.UC_ZpusobPrirazeniModel == ZpusobPrirazUnikatnihoCisla.eCisloDB)
                AktualizovatUnikatniCislo(uz, false, chyby);
        }

        /// <summary>
        /// Refreshes one side's number for a node and its eStejne partner. For eCisloDB it
        /// validates the named database, builds a number with SestrojitUnikatniCislo and writes its
        /// CeleCislo as a quoted formula. For eStejne it copies the other side's result. Returns
        /// false on a missing or wrong-kind database or a failed build, and true otherwise.
        /// </summary>
        private bool AktualizovatUnikatniCislo(Uzel uzel, bool bVykres, Chyby chyby)
        {
            if (bVykres)
            {
                if (uzel.UC_ZpusobPrirazeniVykres == ZpusobPrirazUnikatnihoCisla.eCisloDB)
                {
                    // An invalid node gets an empty number and still counts as success.
                    // ZapisCisloDoDB then reports that no number is set.
                    if (!uzel.JePlatny)
                    {
                        uzel.UC_vykres = null;
                        uzel.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(uzel.UC_VlastnostCisloVykres, "\"\"", chyby);
                        return true;
                    }

                    dbJednaDatabaze db = uzel.Strom.CadView.DatabaseUnikCisel.VratDatabazi(uzel.UC_NazevDBUnikCiselVykres);

                    if (db == null)
                    {
                        chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1,
                            "V prvku '" + uzel.VratitBlizsiNazevUzlu() + "' je použita neexistující databáze '" +
                            uzel.UC_NazevDBUnikCiselVykres + "'.", MistoAplikace.eKonfVypoctyVlastnosti, uzel, TypChyby.eChyba));
                        return false;
                    }

                    // The database must be of kind Vykresy for the Vykres number; any other kind
                    // gives an error.
                    if (db.UrceniCisla != UrceniCislaDB.Vykresy)
                    {
                        chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1,
                            "V prvku '" + uzel.VratitBlizsiNazevUzlu() + "' je pro unikátní číslo výkresu použita databáze '" +
                            uzel.UC_NazevDBUnikCiselVykres + "', kterou nelze u čísla výkresu použít."
                            , MistoAplikace.eKonfVypoctyVlastnosti, uzel, TypChyby.eChyba));
                        return false;
                    }

                    UnikatniCislo uc = SestrojitUnikatniCislo(uzel, bVykres, db, chyby);
                    // The result is stored even when null, so a failed build leaves no stale
                    // number on the node.
                    uzel.UC_vykres = uc;
                    if (uc == null)
                    {
                        uzel.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(uzel.UC_VlastnostCisloVykres, "\"\"", chyby);
                        return false;
                    }
                    uzel.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(uzel.UC_VlastnostCisloVykres, "\"" + uc.CeleCislo + "\"", chyby);
                }
                else if (uzel.UC_ZpusobPrirazeniVykres == ZpusobPrirazUnikatnihoCisla.eStejne)
                    uzel.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(uzel.UC_VlastnostCisloVykres, "\"" + uzel.UC_VlastnostCisloModel.VratitVysledekJakoRetezec() + "\"", chyby);
                // Runs after any Vykres outcome that did not return early: an eStejne Model side
                // takes the Vykres result.
                if (uzel.UC_ZpusobPrirazeniModel == ZpusobPrirazUnikatnihoCisla.eStejne)
                    uzel.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(uzel.UC_VlastnostCisloModel, "\"" + uzel.UC_VlastnostCisloVykres.VratitVysledekJakoRetezec() + "\"", chyby);
            }
            else
            {
                if (uzel.UC_ZpusobPrirazeniModel == ZpusobPrirazUnikatnihoCisla.eCisloDB)
                {
                    if (!uzel.JePlatny)
                    {
                        uzel.UC_model = null;
                        uzel.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(uzel.UC_VlastnostCisloModel, "\"\"", chyby);
                        return true;
                    }

                    dbJednaDatabaze db = uzel.Strom.CadView.DatabaseUnikCisel.VratDatabazi(uzel.UC_NazevDBUnikCiselModel);
                    if (db == null)
                    {
                        chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1,
                            "V prvku '" + uzel.VratitBlizsiNazevUzlu() + "' je použita neexistující databáze '" +
                            uzel.UC_NazevDBUnikCiselModel + "'.", MistoAplikace.eKonfVypoctyVlastnosti, uzel, TypChyby.eChyba));
                        return false;
                    }

                    if (db.UrceniCisla != UrceniCislaDB.Modely)
                    {
                        chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1,
                            "V prvku '" + uzel.VratitBlizsiNazevUzlu() + "' je pro unikátní číslo modelu použita databáze '" +
                            uzel.UC_NazevDBUnikCiselModel + "', kterou nelze u čísla modelu použít."
                            , MistoAplikace.eKonfVypoctyVlastnosti, uzel, TypChyby.eChyba));
                        return false;
                    }

                    UnikatniCislo uc = SestrojitUnikatniCislo(uzel, bVykres, db, chyby);
                    uzel.UC_model = uc;
                    if (uc == null)
                    {
                        uzel.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(uzel.UC_VlastnostCisloModel, "\"\"", chyby);
                        return false;
                    }
                    uzel.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(uzel.UC_VlastnostCisloModel, "\"" + uc.CeleCislo + "\"", chyby);
                }
                else if (uzel.UC_ZpusobPrirazeniModel == ZpusobPrirazUnikatnihoCisla.eStejne)
                    m_strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(uzel.UC_VlastnostCisloModel, "\"" + uzel.UC_VlastnostCisloVykres.VratitVysledekJakoRetezec() + "\"", chyby);
                if (uzel.UC_ZpusobPrirazeniVykres == ZpusobPrirazUnikatnihoCisla.eStejne)
                    m_strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(uzel.UC_VlastnostCisloVykres, "\"" + uzel.UC_VlastnostCisloModel.VratitVysledekJakoRetezec() + "\"", chyby);
            }
            return true;

        }

        /// <summary>
        /// Writes the node's current number for one side under the first free number. It first
        /// recomputes the number. It then requires every nested eCisloDB part (links followed) to
        /// have its number already written, reporting each offending part before returning false. A
        /// missing number, or one already written, also returns false with an error.
        /// </summary>
        public bool ZapisCisloDoDB(Uzel uzel, bool bVykres, Chyby chyby)
        {
            dbJednaDatabaze db = null;
            UnikatniCislo uc = null;
            bool bCVypoctu1Hodnoty = false;
            // nejprve dopočítat unikátní čísla
            if (!AktualizovatUnikatniCislo(uzel, bVykres, chyby))
                bCVypoctu1Hodnoty = true;
            // kontrola, zda podřazené díly mají již spočtená unikátní čísla
            foreach (Uzel ud in NajitVsechnyCastiSestavy(uzel, true))
            {
                // Bottom-up rule: a part's number must be in the database before its assembly's
                // number can be written. A non-assembly has no parts, so for it the loop does
                // nothing.
                if (bVykres && ud.UC_ZpusobPrirazeniVykres == ZpusobPrirazUnikatnihoCisla.eCisloDB)
                {
                    if (ud.UC_vykres == null || !ud.UC_vykres.JeZapsaneVdb)
                    {
                        chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1, "Unikátní číslo výkresu nelze v prvku '" +
                            uzel.VratitBlizsiNazevUzlu() + "' určit, protože unikátní číslo z dílu  '" +
                             ud.VratitBlizsiNazevUzlu() + "' není zapsáno v databázi."
                            , MistoAplikace.eKonfVypoctyVlastnosti, ud, TypChyby.eChyba));
                        bCVypoctu1Hodnoty = true;
                    }
                }
                if (!bVykres && ud.UC_ZpusobPrirazeniModel == ZpusobPrirazUnikatnihoCisla.eCisloDB)
                {
                    if (ud.UC_model == null || !ud.UC_model.JeZapsaneVdb)
                    {
                        chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1, "Unikátní číslo modelu nelze v prvku '" +
                            uzel.VratitBlizsiNazevUzlu() + "' určit, protože unikátní číslo z dílu  '" +
                             ud.VratitBlizsiNazevUzlu() + "' není zapsáno v databázi."
                            , MistoAplikace.eKonfVypoctyVlastnosti, ud, TypChyby.eChyba));
                        bCVypoctu1Hodnoty = true;
                    }
                }
            }
            if (bCVypoctu1Hodnoty)
                return false;

            if (bVykres)
            {
                // The number written is the one built by AktualizovatUnikatniCislo at the start of
                // this method.
                uc = uzel.UC_vykres;
                if (uc == null)
                {
                    chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1, "Výkres u prvku '" +
                        uzel.VratitBlizsiNazevUzlu() + "' nemá nastavené unikátní číslo pro zápis do databáze."
                        , MistoAplikace.eKonfVypoctyVlastnosti, uzel, TypChyby.eChyba));
                    return false;
                }
                if (uc.JeZapsaneVdb)
                {
                    chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1, "Unikátní číslo výkresu u prvku '" +
                        uzel.VratitBlizsiNazevUzlu() + "' je již zapsáno v příslušné databázi."
                        , MistoAplikace.eKonfVypoctyVlastnosti, uzel, TypChyby.eChyba));
                    return false;
                }
                db = uzel.Strom.CadView.DatabaseUnikCisel.VratDatabazi(uzel.UC_NazevDBUnikCiselVykres);

            }
            else
            {
                uc = uzel.UC_model;
                if (uc == null)
                {
                    chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1, "Model u prvku '" +
                        uzel.VratitBlizsiNazevUzlu() + "' nemá nastavené unikátní číslo pro zápis do databáze."
                        , MistoAplikace.eKonfVypoctyVlastnosti, uzel, TypChyby.eChyba));
                    return false;
                }
                if (uc.JeZapsaneVdb)
                {
                    chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1, "Unikátní číslo modelu u prvku '" +
                        uzel.VratitBlizsiNazevUzlu() + "' je již zapsáno v příslušné databázi."
                        , MistoAplikace.eKonfVypoctyVlastnosti, uzel, TypChyby.eChyba));
                    return false;
                }
                db = uzel.Strom.CadView.DatabaseUnikCisel.VratDatabazi(uzel.UC_NazevDBUnikCiselModel);
            }
            // Passes the CadView user, the number object and CadView.TypyVypoctuCiselVdb; chyby is
            // passed by ref.
            return db.ZapisJednoCisloDoDatabazePodPrvnimVolnymCislem(uzel.Strom.CadView.Uzivatel, uc, m_strom.CadView.TypyVypoctuCiselVdb, ref chyby);
        }

        /// <summary>
        /// Collects the inputs for one side's number and asks the database to find or create a
        /// temporary number. The inputs are the node's own influencing property values, the valid
        /// CAD file assignments and, for assemblies, the contributions of all nested valid parts.
        /// An input not fully computed, a repeated CAD file or no valid CAD file writes an error
        /// and returns null.
        /// </summary>
        private UnikatniCislo SestrojitUnikatniCislo(Uzel uzel, bool bVykres, dbJednaDatabaze db, Chyby chyby)
        {
            OvlivnujiciVlastnosti seznamVlastnostiOvlivnujiciPrvek = SeznamVlastnostiOvlivnujiciCisloPrvku(uzel, bVykres);
            Hashtable vlastnostiOvlivnujiciPrv = new Hashtable();
            // Table of property type Kod to result string. A property that is not fully computed
            // stops the build.
            foreach (OvlivnujiciVlastnost ovp in seznamVlastnostiOvlivnujiciPrvek.VyplneneVlastnosti)
            {
                if (!ovp.Vlastnost.JeParametrKompletneSpocten())
                {
                    chyby.ZapisChybu(new ChybaParametrUzel(RezimVystupu.eRezim1, "Unikátní číslo nelze v prvku '" + uzel.VratitBlizsiNazevUzlu() +
                        "' nastavit, protože není spočtena vlastnost '" + ovp.Vlastnost.Nazev + "'.", TypChyby.eChyba, ovp.Vlastnost, uzel));
                    return null;
                }
                vlastnostiOvlivnujiciPrv.Add(ovp.Vlastnost.VlastnostTyp.Kod, ovp.Vlastnost.VratitVysledekJakoRetezec());
            }

            Hashtable caPlatnePrirazeniProRef = new Hashtable();
            foreach (CadSoubor cs in uzel.CADsoubory.PoleCadSouboru)
            {
                // Only CAD files whose validity condition is true and that are marked as
                // influencing this side count.
                if (cs.PodminkaPlatnosti.HodnotaJakoBoolean() &&
                    (bVykres ? cs.OvlivnujeCisloVykresu : cs.OvlivnujeCisloModelu))
                {
                    // Library paths are compared in lower case. Two valid files pointing to the
                    // same library file with different letter case are reported as duplicates.
                    if (caPlatnePrirazeniProRef.ContainsKey(cs.CestaVcADVKnihovne().ToLower()))
                    {
                        chyby.ZapisChybu(new ChybaCadSoubor(RezimVystupu.eRezim1, "V prvku '" + uzel.VratitBlizsiNazevUzlu() +
                            "' je nadefinováno více platných CAD souborů, které používají z knihovny stejný soubor '" +
                            cs.CestaVcADVKnihovne() + "'.", TypChyby.eChyba, uzel, cs));
                        return null;
                    }
                    ArrayList parametryJednohoSouboru = new ArrayList();
                    // Each file maps to a list of single-entry tables, one per assignment key and
                    // its result.
                    caPlatnePrirazeniProRef.Add(cs.CestaVcADVKnihovne().ToLower(), parametryJednohoSouboru);

                    foreach (string nazevKlice in cs.Prirazeni.Keys)
                    {
                        Parametr par = (Parametr)cs.Prirazeni[nazevKlice];
                        // Assignments that use the node's own number parameters are left out,
                        // since they would depend on the number being built.
                        if (par.PouzivaParametr(uzel.UC_VlastnostCisloVykres.Nazev) == false
                            && par.PouzivaParametr(uzel.UC_VlastnostCisloModel.Nazev) == false)
                        {
                            if (!par.JeParametrKompletneSpocten())
                            {
                                chyby.ZapisChybu(new ChybaCadSoubor(RezimVystupu.eRezim1, "Přiřazení v CAD souboru '" + cs.VyslednaCesta() +
                                    "' v parametru souboru '" + nazevKlice + "' není spočteno.", TypChyby.eChyba, uzel, cs));
                                return null;
                            }
                            // An assignment referring to any parameter whose name starts with CV
                            // or CM is recomputed from its formula before its result is read. It
                            // then reflects number parameters already refreshed by the bottom-up
                            // pass.
                            foreach (string nazevVlastnosti in par.NazvyPouzitychParametru.Keys)
                            {
                                if (nazevVlastnosti.StartsWith(PREDPONA_VLASTNOST_CISLOVYKR) || nazevVlastnosti.StartsWith(PREDPONA_VLASTNOST_CISLOMODEL))
                                {
                                    uzel.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(par, par.Vzorec, chyby);
                                    break;
                                }
                            }
                            Hashtable k = new Hashtable();
                            k.Add(nazevKlice, par.VratitVysledekJakoRetezec());
                            parametryJednohoSouboru.Add(k);
                        }
                    }
                }
            }
            // Without at least one valid influencing CAD file no number is built; the message
            // points to eKonfCAD_3D.
            if (caPlatnePrirazeniProRef.Count == 0)
            {
                chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1, "V prvku '" +
                    uzel.VratitBlizsiNazevUzlu() + "' není žádný platný CAD soubor pro určení unikatního čísla " +
                    (bVykres ? " výkresu" : " modelu") + ".",
                    MistoAplikace.eKonfCAD_3D, uzel, TypChyby.eChyba));
                return null;
            }

            ArrayList vlastnostiOvlivnujiciCAS = new ArrayList();
            ArrayList vlastnostiOvlivnujiciCASBez = new ArrayList();
            // For an assembly, each valid nested part (links followed) adds one table of Kod to
            // result. eBezNeovlivnujeCSestavy parts add nothing. eBezOvlivnujeCSestavy parts go to
            // the Bez list and the rest to the other, keeping the two kinds apart for the
            // database.
            if (uzel.TypUzlu == TypUzlu.eSestava)
            {
                foreach (Uzel us in NajitVsechnyCastiSestavy(uzel, true))
                {
                    if (us.JePlatny)
                    {
                        if (bVykres && us.UC_ZpusobPrirazeniVykres == ZpusobPrirazUnikatnihoCisla.eBezNeovlivnujeCSestavy)
                            continue;
                        if (!bVykres && us.UC_ZpusobPrirazeniModel == ZpusobPrirazUnikatnihoCisla.eBezNeovlivnujeCSestavy)
                            continue;
                        OvlivnujiciVlastnosti seznamVlastnostiOvlivnujiciSestavu = SeznamVlastnostiOvlivnujiciCisloNadrazeneSestavy(us, bVykres);
                        Hashtable vlastnostiProOvlivneniSestavy = new Hashtable();
                        foreach (OvlivnujiciVlastnost ovs in seznamVlastnostiOvlivnujiciSestavu.VyplneneVlastnosti)
                        {
                            if (!ovs.Vlastnost.JeParametrKompletneSpocten())
                            {
                                chyby.ZapisChybu(new ChybaParametrUzel(RezimVystupu.eRezim1, "Unikátní číslo nelze v prvku '" + uzel.VratitBlizsiNazevUzlu() +
                                    "' nastavit, protože není spočtena vlastnost '" + ovs.Vlastnost.Nazev + "'.", TypChyby.eChyba, ovs.Vlastnost, uzel));
                                return null;
                            }
                            vlastnostiProOvlivneniSestavy.Add(ovs.Vlastnost.VlastnostTyp.Kod, ovs.Vlastnost.VratitVysledekJakoRetezec());
                        }
                        if ((bVykres && us.UC_ZpusobPrirazeniVykres == ZpusobPrirazUnikatnihoCisla.eBezOvlivnujeCSestavy)
                            || (!bVykres && us.UC_ZpusobPrirazeniModel == ZpusobPrirazUnikatnihoCisla.eBezOvlivnujeCSestavy))
                        {
                            vlastnostiOvlivnujiciCASBez.Add(vlastnostiProOvlivneniSestavy);
                        }
                        else
                            vlastnostiOvlivnujiciCAS.Add(vlastnostiProOvlivneniSestavy);
                    }
                }
            }

            // eVzdyNove, as returned by UC_VratRezimVypoctuUnikCislaVykres or its Model
            // counterpart, sets bZadejNoveCislo; with any other mode the flag stays false.
            bool bZadejNoveCislo = false;
            if ((bVykres && uzel.UC_VratRezimVypoctuUnikCislaVykres() == RezimVypoctuUnikCisla.eVzdyNove)
                || (!bVykres && uzel.UC_VratRezimVypoctuUnikCislaModel() == RezimVypoctuUnikCisla.eVzdyNove))
                bZadejNoveCislo = true;

            // The database receives the node type, the new-number flag, the node's own values, the
            // per-file assignments, both child lists and CadView.TypyVypoctuCiselVdb.
            return db.NajitNeboVytvoritDalsiDocasneCislo(uzel.TypUzlu, bZadejNoveCislo, vlastnostiOvlivnujiciPrv,
                caPlatnePrirazeniProRef, vlastnostiOvlivnujiciCAS, vlastnostiOvlivnujiciCASBez,
                m_strom.CadView.TypyVypoctuCiselVdb, ref chyby);
        }
        #endregion
        #region Metody pro kontroly unikátních čísel

        /// <summary>
        /// Checks every node below this tree's root (links not followed) and writes the findings to
        /// chyby.
        /// </summary>
        internal void KontrolaDefiniceUnikatnichCisel(Chyby chyby)
        {
            KontrolaDefiniceUnikatnichCiselUzel(m_strom.Koren, true, chyby);
        }

        private void KontrolaDefiniceUnikatnichCiselUzel(Uzel uzel, bool bRekuzivne, Chyby chyby)
        {
            if (uzel.TypUzlu == TypUzlu.eDil || uzel.TypUzlu == TypUzlu.eSestava)
            {
                // Quantity is validated against its unit only for valid nodes. A failed check is a
                // warning attached to the unit parameter.
                if (uzel.JePlatny)
                {                    
                    MernaJednotka mj = evriVanView.MerneJednotky.NajitMernouJednotku(uzel.UC_VlastnostMnozstviMernaJedn.VratitVysledekJakoRetezec());
                    var mnozstvi = uzel.UC_VlastnostMnozstvi.Vysledek;

                    if (!MnostviMerneJednotky.ValidovatHodnotu(mj, mnozstvi))
                    {
                        chyby.ZapisChybu(new ChybaParametrUzel(RezimVystupu.eRezim1, string.Format(
                                "Hodnota množství '{0}' prvku '{1}' není validní podle nastavené měrné jednotky '{2}'.", 
                                mnozstvi, uzel.VratitBlizsiNazevUzlu(), mj.Nazev), TypChyby.eVarovani, uzel.UC_VlastnostMnozstviMernaJedn, uzel));
                    }
                }

                // Passes only the argument matching the stored setting, so exactly one block of
                // KontrolaRezimuVypoctuUnikatnihoCisla runs per eCisloDB side. Its return value is
                // not used; only the errors it writes matter.
                if (uzel.UC_ZpusobPrirazeniVykres == ZpusobPrirazUnikatnihoCisla.eCisloDB)
                {
                    if (uzel.bUC_RezimZGlobNastaveniVykres)
                        KontrolaRezimuVypoctuUnikatnihoCisla(uzel, chyby, bCisloDBGlobalNastaveniVykres: uzel.bUC_RezimZGlobNastaveniVykres);
                    else
                        KontrolaRezimuVypoctuUnikatnihoCisla(uzel, chyby, cisloDBRezimVykres: uzel.UC_CisloDB_RezimVykres);
                }
                if (uzel.UC_ZpusobPrirazeniModel == ZpusobPrirazUnikatnihoCisla.eCisloDB)
                {
                    if (uzel.bUC_RezimZGlobNastaveniModel)
                        KontrolaRezimuVypoctuUnikatnihoCisla(uzel, chyby, bCisloDBGlobalNastaveniModel: uzel.bUC_RezimZGlobNastaveniModel);
                    else
                        KontrolaRezimuVypoctuUnikatnihoCisla(uzel, chyby, cisloDBRezimModel: uzel.UC_CisloDB_RezimModel);
                }

                
            }

            if (!bRekuzivne)
                return;
            foreach (Uzel uzelPodrazeny in uzel.Nodes)
                KontrolaDefiniceUnikatnichCiselUzel(uzelPodrazeny, bRekuzivne, chyby);
        }

        /// <summary>
        /// Returns the valid parts and assemblies of the main tree, following links, with
        /// number-identical duplicates left out. The comparisons also write consistency errors to
        /// chyby.
        /// </summary>
        internal ArrayList ZiskatPoleDiluPlatneSestavy(Chyby chyby)
        {
            Strom stromHlavni = m_strom.NajdiHlavniStrom();
            ArrayList unikatnostDilu = new ArrayList();
            ZiskatPoleDiluPlatneSestavyBezKopii(stromHlavni.Koren, ref unikatnostDilu, chyby);
            return unikatnostDilu;
        }


        private void ZiskatPoleDiluPlatneSestavyBezKopii(Uzel uzel, ref ArrayList poleDiluSestavy, Chyby chyby)
        {
            // An invalid node ends the walk for its whole subtree, including any attached tree
            // below it.
            if (!uzel.JePlatny)
                return;

            if (uzel.TypUzlu == TypUzlu.eSestava || uzel.TypUzlu == TypUzlu.eDil)
            {
                // A node without its own number (either eBez mode) but with valid CAD files for
                // that side gets a warning. The Vykres check applies only in trees with
                // bCADvc2DVykresu.
                if (uzel.Strom.bCADvc2DVykresu)
                {
                    if ((uzel.UC_ZpusobPrirazeniVykres == ZpusobPrirazUnikatnihoCisla.eBezNeovlivnujeCSestavy
                        || uzel.UC_ZpusobPrirazeniVykres == ZpusobPrirazUnikatnihoCisla.eBezOvlivnujeCSestavy)
                        && uzel.CADsoubory.VratPolePlatnychCADSouboru(true).Count > 0)
                        chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1, "Prvek '" + uzel.VratitBlizsiNazevUzlu() +
                            "'  nemá nastavené unikátní číslo výkresu, ale obsahuje platné CAD soubory, které toto číslo ovlivňují.",
                            MistoAplikace.eKonfCAD_3D, uzel, TypChyby.eVarovani));
                }
                if ((uzel.UC_ZpusobPrirazeniModel == ZpusobPrirazUnikatnihoCisla.eBezNeovlivnujeCSestavy
                    || uzel.UC_ZpusobPrirazeniModel == ZpusobPrirazUnikatnihoCisla.eBezOvlivnujeCSestavy)
                    && uzel.CADsoubory.VratPolePlatnychCADSouboru(false).Count > 0)
                    chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1, "Prvek '" + uzel.VratitBlizsiNazevUzlu() +
                        "'  nemá nastavené unikátní číslo modelu, ale obsahuje platné CAD soubory, které toto číslo ovlivňují.",
                        MistoAplikace.eKonfCAD_3D, uzel, TypChyby.eVarovani));
                // Linear search over the collected list that stops at the first match, so n
                // distinct nodes cost up to n·(n−1)/2 comparisons. The first node of each group
                // stays as the reference.
                bool bShodnyDil = false;
                foreach (Uzel uzelRef in poleDiluSestavy)
                {
                    if (TestShodnostiDiluPodleCisel(uzel, uzelRef, chyby))
                    {
                        bShodnyDil = true;
                        break;
                    }
                }
                if (!bShodnyDil)
                    poleDiluSestavy.Add(uzel);

            }
            // A link node continues the walk in its attached tree before the node's own children
            // are visited.
            if (uzel.TypUzlu == TypUzlu.ePropojeni && uzel.PripojenyStrom != null)
                ZiskatPoleDiluPlatneSestavyBezKopii(uzel.PripojenyStrom.Koren, ref poleDiluSestavy, chyby);
            foreach (Uzel uzelPodrazeny in uzel.Nodes)
                ZiskatPoleDiluPlatneSestavyBezKopii(uzelPodrazeny, ref poleDiluSestavy, chyby);
        }

        /// <summary>
        /// Metoda testuje shodnost zadaného CAD souboru v prvku referenčního uzlu k druhému uzlu. 
        /// </summary>
        internal static bool TestShodnostiCADSouboruDilu(CadSoubor csRef, Uzel vlastnikCsRef, CadSoubor cs2, Uzel vlastnikCs2)
        {
            /// načtu přiřazení do cs
            /// projdu seznam celého přiřazení
            /// 	odeberu všechny, které mají parametry cv a cm
            /// načtu přiřazení do cs2
            /// projdu seznam celého přiřazení
            /// 	odeberu všechny, které mají parametry cv a cm
            /// pokud se liší délky, nejsou shodné
            /// projdou se přiřazení
            /// 	najde se stejný název parametru v druhým parametru
            /// 	zkontroluje se shodnost výsledku
            Hashtable csref = VratNaplnenaPrirazeniBezPrirazeniCVCMVlastnika(vlastnikCsRef, csRef);
            Hashtable cs2_prirazeni = VratNaplnenaPrirazeniBezPrirazeniCVCMVlastnika(vlastnikCs2, cs2);
            // Equal counts plus every reference key present in the other table means both tables
            // have the same key set. Each pair of results must then match per VysledekJeShodny.
            if (csref.Count != cs2_prirazeni.Count)
                return false;
            foreach (string k in csref.Keys)
            {
                Parametr p1 = csref[k] as Parametr;
                if (!cs2_prirazeni.ContainsKey(k))
                    return false;
                Parametr p2 = cs2_prirazeni[k] as Parametr;
                if (!p1.VysledekJeShodny(p2.Vysledek))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Metoda slouží pro ověření shodnosti platných CAD souborů v jednom obou diluch
        /// </summary>
        internal static bool TestShodnostiDiluPodlePlatnychCAD(Uzel dilReferencni, Uzel dil2, bool bVykres, Chyby chyby)
        {
            // Counts must match first. Each reference file then needs a partner with the same
            // library path (exact, case-sensitive string compare here) and the same assignments.
            ArrayList platneCADSouboryReference = dilReferencni.CADsoubory.VratPolePlatnychCADSouboru(bVykres);
            ArrayList platneCADSouboryDil2 = dil2.CADsoubory.VratPolePlatnychCADSouboru(bVykres);

            if (platneCADSouboryReference.Count != platneCADSouboryDil2.Count)
            {
                chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1, "Prvky '" + dilReferencni.VratitBlizsiNazevUzlu() + "' a '" +
                    dil2.VratitBlizsiNazevUzlu() + "' mají stejná unikátní čísla " + (bVykres ? "výkresu" : "modelu") +
                    ", ale liší se v počtu platných CAD souborů.",
                    MistoAplikace.eKonfCAD_3D, dilReferencni, TypChyby.eChyba));
                return false;
            }
            foreach (CadSoubor csRef in platneCADSouboryReference)
            {
                CadSoubor odpovidajiciCSdilu2 = null;
                foreach (CadSoubor csD2 in platneCADSouboryDil2)
                {
                    //  krom testu soborů v knihovně provedeme i shodnost rozšiřujících informací CAV a CAM
                    if (csRef.CestaVcADVKnihovne() == csD2.CestaVcADVKnihovne()
                        && TestShodnostiCADSouboruDilu(csRef, dilReferencni, csD2, dil2))
                    {
                        odpovidajiciCSdilu2 = csD2;
                        break;
                    }
                }
                // A matched file is removed from the second list so it cannot pair with another
                // reference file. Example: two reference files with one path need two distinct
                // partners.
                if (odpovidajiciCSdilu2 == null)
                {
                    chyby.ZapisChybu(new ChybaCadSoubor(RezimVystupu.eRezim1, "Prvky '" + dilReferencni.VratitBlizsiNazevUzlu() + "' a '" +
                        dil2.VratitBlizsiNazevUzlu() + "' mají stejná unikátní čísla, ale liší se v platných CAD souborech.", TypChyby.eChyba,
                        dilReferencni, csRef));
                    return false;
                }
                else
                    platneCADSouboryDil2.Remove(odpovidajiciCSdilu2);
            }
            return true;
        }

        /// <summary>
        /// Metoda slouží pro ověření shodnosti hodnot unikátních čísel jednoho dílu vůči jinému - metoda by se měla využít až v případě, že
        /// se jedná o shodu odpovídajících režimů výpočtu unikátních čísel na úrovni výkresu i modelu
        /// </summary>
        internal static bool TestShodnostiDiluPodleCisel(Uzel dil, Uzel dilRef, Chyby chyby)
        {
            // A side has a number unless its mode is one of the two eBez modes.
            bool bDil_vykres = dil.UC_ZpusobPrirazeniVykres != ZpusobPrirazUnikatnihoCisla.eBezNeovlivnujeCSestavy
                    && dil.UC_ZpusobPrirazeniVykres != ZpusobPrirazUnikatnihoCisla.eBezOvlivnujeCSestavy;
            bool bDilRef_vykres = dilRef.UC_ZpusobPrirazeniVykres != ZpusobPrirazUnikatnihoCisla.eBezNeovlivnujeCSestavy
                    && dilRef.UC_ZpusobPrirazeniVykres != ZpusobPrirazUnikatnihoCisla.eBezOvlivnujeCSestavy;
            bool bDil_model = dil.UC_ZpusobPrirazeniModel != ZpusobPrirazUnikatnihoCisla.eBezNeovlivnujeCSestavy
                    && dil.UC_ZpusobPrirazeniModel != ZpusobPrirazUnikatnihoCisla.eBezOvlivnujeCSestavy;
            bool bDilRef_model = dilRef.UC_ZpusobPrirazeniModel != ZpusobPrirazUnikatnihoCisla.eBezNeovlivnujeCSestavy
                    && dilRef.UC_ZpusobPrirazeniModel != ZpusobPrirazUnikatnihoCisla.eBezOvlivnujeCSestavy;

            // Nodes with no number on either side are never treated as identical.
            if (!bDil_vykres && !bDilRef_vykres && !bDil_model && !bDilRef_model)
                return false;

            // If the nodes have numbers on different sides they are not identical. An error is
            // written only if their Model numbers nevertheless match.
            if (bDil_vykres != bDilRef_vykres)
            {
                if (bDil_model && bDilRef_model && dil.UC_VlastnostCisloModel.VysledekJeShodny(dilRef.UC_VlastnostCisloModel.Vysledek))
                    chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1, "Díly '" + dil.VratitBlizsiNazevUzlu() + "' a '" +
                        dilRef.VratitBlizsiNazevUzlu() + "' mají shodná čísla modelů, ale čísla výkresů se liší.",
                        MistoAplikace.eKonfVypoctyVlastnosti, dil, TypChyby.eChyba));
                return false;
            }
            if (bDil_model != bDilRef_model)
            {
                if (bDil_vykres && bDilRef_vykres && dil.UC_VlastnostCisloVykres.VysledekJeShodny(dilRef.UC_VlastnostCisloVykres.Vysledek))
                    chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1, "Díly '" + dil.VratitBlizsiNazevUzlu() + "' a '" +
                        dilRef.VratitBlizsiNazevUzlu() + "' mají shodná čísla výkresů, ale čísla modelů se liší.",
                        MistoAplikace.eKonfVypoctyVlastnosti, dil, TypChyby.eChyba));
                return false;
            }
            // From here both nodes have numbers on the same sides. With only a Model number, they
            // are identical when the Model results match; the model CAD files are then compared,
            // which may add errors.
            if (!bDil_vykres)
            {
                if (!dil.UC_VlastnostCisloModel.VysledekJeShodny(dilRef.UC_VlastnostCisloModel.Vysledek))
                    return false;
                TestShodnostiDiluPodlePlatnychCAD(dil, dilRef, false, chyby);
            }
            else if (!bDil_model)
            {
                if (!dil.UC_VlastnostCisloVykres.VysledekJeShodny(dilRef.UC_VlastnostCisloVykres.Vysledek))
                    return false;
                TestShodnostiDiluPodlePlatnychCAD(dil, dilRef, true, chyby);
            }
            else
            {
                // Both sides have numbers. Equal Vykres with different Model is an error, unless
                // dil's Vykres is an empty eCisloDB result, as written when no number was built;
                // the reverse case is handled the same way. Only when both are equal does the code
                // reach both CAD checks and return true.
                if (dil.UC_VlastnostCisloVykres.VysledekJeShodny(dilRef.UC_VlastnostCisloVykres.Vysledek))
                {
                    if (!dil.UC_VlastnostCisloModel.VysledekJeShodny(dilRef.UC_VlastnostCisloModel.Vysledek))
                    {
                        if (dil.UC_VlastnostCisloVykres.VratitVysledekJakoRetezec() == "" && 
                            dil.UC_ZpusobPrirazeniVykres == ZpusobPrirazUnikatnihoCisla.eCisloDB)
                            return false;

                        chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1, "Díly '" + dil.VratitBlizsiNazevUzlu() + "' a '" +
                            dilRef.VratitBlizsiNazevUzlu() + "' mají shodná čísla výkresů, ale čísla modelů se liší.",
                            MistoAplikace.eKonfVypoctyVlastnosti, dil, TypChyby.eChyba));
                        return false;
                    }
                }
                else
                {
                    if (dil.UC_VlastnostCisloModel.VysledekJeShodny(dilRef.UC_VlastnostCisloModel.Vysledek))
                    {
                        if (dil.UC_VlastnostCisloModel.VratitVysledekJakoRetezec() == "" && 
                            dil.UC_ZpusobPrirazeniModel == ZpusobPrirazUnikatnihoCisla.eCisloDB)
                            return false;

                        chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1, "Díly '" + dil.VratitBlizsiNazevUzlu() + "' a '" +
                            dilRef.VratitBlizsiNazevUzlu() + "' mají shodná čísla modelů, ale čísla výkresů se liší.",
                            MistoAplikace.eKonfVypoctyVlastnosti, dil, TypChyby.eChyba));
                        return false;
                    }
                    else
                        return false;
                }
                TestShodnostiDiluPodlePlatnychCAD(dil, dilRef, true, chyby);
                TestShodnostiDiluPodlePlatnychCAD(dil, dilRef, false, chyby);
            }
            return true;
        }
        #endregion

        #region Ostatní

        /// <summary>
        /// Metoda vrátí vlastnosti unikátních čísel uzlu a jeho podřazených prvků, které mohou použít CAD soubory pod uzlem.
        /// </summary>
        public ArrayList VratSeznamDostupnychVlastnostiUCProCadSouboryUzlu(Uzel uzel)
        {
            // Lists the number parameters that CAD files under a node may use. These are the
            // node's own Vykres parameter (only when m_strom has bCADvc2DVykresu) and Model
            // parameter, plus those of descendants reached through assemblies and eVypocetni
            // nodes. Children of parts and link nodes are not entered.
            ArrayList seznam = new ArrayList();
            if (uzel.TypUzlu == TypUzlu.eDil || uzel.TypUzlu == TypUzlu.eSestava)
            {
                if (m_strom.bCADvc2DVykresu)
                    seznam.Add(uzel.UC_VlastnostCisloVykres);
                seznam.Add(uzel.UC_VlastnostCisloModel);
            }

            if (uzel.TypUzlu == TypUzlu.eSestava || uzel.TypUzlu == TypUzlu.eVypocetni)
            {
                foreach (Uzel u in uzel.Nodes)
                    seznam.AddRange(VratSeznamDostupnychVlastnostiUCProCadSouboryUzlu(u));
            }

            return seznam;
        }

        /// <summary>
        /// Maps assignment keys to their Parametr, leaving out any assignment whose used parameter
        /// names include the owner's own Vykres or Model number parameter name.
        /// </summary>
        private static Hashtable VratNaplnenaPrirazeniBezPrirazeniCVCMVlastnika(Uzel uzelVlastnik, CadSoubor cs)
        {
            Hashtable tabulka = new Hashtable();
            foreach (string c in cs.Prirazeni.Keys)
            {
                Parametr v = (Parametr)cs.Prirazeni[c];
                if (v.NazvyPouzitychParametru.ContainsKey(uzelVlastnik.UC_VlastnostCisloVykres.Nazev) == false
                    && v.NazvyPouzitychParametru.ContainsKey(uzelVlastnik.UC_VlastnostCisloModel.Nazev) == false)
                    tabulka.Add(c, v);
            }
            return tabulka;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Read-only access to the tree given to the constructor.
        /// </summary>
        public Strom Strom
        {
            get { return m_strom; }
        }

        #endregion
    }
}
