/*
 * Converts pressure values between a fixed set of unit names and supplies descriptions and
 * rounding precision for those names. The constructor fills two maps keyed by the accepted
 * spellings. One maps each spelling to the canonical name that the conversion and precision
 * methods compare against; the other maps it to a readable description. VratHodnotu resolves both
 * names to canonical form and converts every pair through pascals, turning the source into Pa and
 * then Pa into the target. Rounding has two entry points: VratPocetMistProZaokrouhleni returns a
 * digit count from canonical names, while Zaokrouhleni rounds directly and looks at raw names.
 */
using System;
using System.Collections;


namespace evriVan
{
    /// <summary>
    /// Třída vypracovaná za účelem automatizace převodu tlaku
    /// </summary>

   
    public class JednTlaku : IJednotky
    {
        // Mapa s jednotkami
        private Hashtable m_mapaJednotek = new Hashtable();

        // Rozšifrování jednotek (popis)
        private Hashtable m_mapaPopisu = new Hashtable();

        /// <summary>
        /// Třída vypracovaná za účelem automatizace převodu tlaku
        /// </summary>
        public JednTlaku()
        {
            //
            // Mapa nejrůznějších jednotek, povolené jednotky
            //
            m_mapaJednotek.Add("Pa", "Pa");
            // Each key is a spelling a caller may pass and each value is the canonical name used
            // below. Only "Torr", "mm H2O" and "kp/m2" change; every other key maps to itself.
            // Hashtable.Add throws ArgumentException on a repeated key, so a spelling can be
            // registered only once.
            m_mapaJednotek.Add("MPa", "MPa");
            m_mapaJednotek.Add("kPa", "kPa");
            m_mapaJednotek.Add("bar", "bar");
            m_mapaJednotek.Add("at", "at");
            m_mapaJednotek.Add("atm", "atm");
            // The lookup is case-sensitive, so callers must pass "Torr", while the branches in
            // this class compare against lowercase "torr". "mmHg" keeps its own canonical name,
            // but every branch that tests for "torr" also accepts "mmHg".
            m_mapaJednotek.Add("Torr", "torr");
            m_mapaJednotek.Add("psi", "psi"); //     psi = libry na čtvereční palec
            // The key keeps the space and the value drops it. The main program stores "mmH2O"
            // (frmAplikace.m_mapaJednTlaku), so that spelling is a key as well.
            m_mapaJednotek.Add("mm H2O", "mmH2O"); // ekvivalent tlaku vodního sloupce
            m_mapaJednotek.Add("mmH2O", "mmH2O");
            m_mapaJednotek.Add("mmHg", "mmHg");
            m_mapaJednotek.Add("mbar", "mbar");
            m_mapaJednotek.Add("inH2O", "inH2O");
            // The canonical "kpm2" is tested only in the last two branch groups of VratHodnotu and
            // in the precision chain.
            m_mapaJednotek.Add("kp/m2", "kpm2");

            //
            // Mapa jmen jednotek, kde najdu jejich popis.
            //
            m_mapaPopisu.Add("Pa", "pascal");
            // This map uses the same 14 keys as the unit map, so each name returned by
            // NazvyJednotek has a description here. Nothing keeps the two maps in step when a unit
            // is added.
            m_mapaPopisu.Add("MPa", "megapascal");
            m_mapaPopisu.Add("kPa", "kilopascal");
            m_mapaPopisu.Add("bar", "bar");
            m_mapaPopisu.Add("at", "technická atmosféra");
            m_mapaPopisu.Add("atm", "fyzikální atmosféra");
            // "Torr" and "mmHg" share one description text, matching the way the converter treats
            // them as equal.
            m_mapaPopisu.Add("Torr", "mm rtuťového sloupce");
            m_mapaPopisu.Add("psi", "libra na čtv. palec");
            // Both spellings of the water column get the same text, just as they share one
            // canonical name.
            m_mapaPopisu.Add("mm H2O", "mm vodního sloupce");
            m_mapaPopisu.Add("mmH2O", "mm vodního sloupce");
            m_mapaPopisu.Add("mmHg", "mm rtuťového sloupce");
            m_mapaPopisu.Add("mbar", "milibar");
            m_mapaPopisu.Add("inH2O", "inch vodního sloupce");
            m_mapaPopisu.Add("kp/m2", "kilopond na metr čtverečný");
        }

        #region IJednotky Members
        /// <summary>
        /// Funkce pro vrácení patřičného počtu míst při zaokrouhlování
        /// </summary>
        /// <param name="jmenoJednotky">Jméno jednotky, pro kterou je potřeba zjistit
        /// maximální počet desetinných míst pro zaokrouhlování.</param>
        /// <returns>Počet pozic, o který nemá smysl se ve výpočtech zaokrouhlováním
        /// obírat dále</returns>
        public int VratPocetMistProZaokrouhleni(string jmenoJednotky)
        {
            // Nejprve si jméno jednotky vracím do její korektní podoby, to jest 
            // z mapy jmen jednotek získám konvenční název jednotky.
            if (m_mapaJednotek.Contains(jmenoJednotky))
                jmenoJednotky = (string)m_mapaJednotek[jmenoJednotky];

            // The default of 8 is returned only for names that are neither map keys nor canonical
            // names. Every canonical value in the map has a branch below, so "xyz" stays "xyz" and
            // gets 8, while "Torr" becomes "torr" and gets 3.
            int retValue = 8;

            if ("Pa" == jmenoJednotky)
            {
                // Whole pascals. The counts below put the last kept digit at about one pascal or
                // less for each unit.
                retValue = 0;
            }
            else if ("MPa" == jmenoJednotky)
            {
                // 0.000001 MPa is 1 Pa.
                retValue = 6;
            }
            else if ("kPa" == jmenoJednotky)
            {
                // 0.001 kPa is 1 Pa.
                retValue = 3;
            }
            else if ("bar" == jmenoJednotky)
            {
                // 0.00001 bar is 1 Pa.
                retValue = 5;
            }
            else if ("torr" == jmenoJednotky || "mmHg" == jmenoJednotky)
            {
                // Both spellings get 3 digits; 0.001 torr is about 0.13 Pa, since torrToPa divides
                // by 0.007500616.
                retValue = 3;
            }
            else if ("psi" == jmenoJednotky)
            {
                // 0.0001 psi is about 0.69 Pa (psiToPa divides by 0.0001450377).
                retValue = 4;
            }
            else if ("at" == jmenoJednotky)
            {
                // 0.00001 at is about 0.98 Pa.
                retValue = 5;
            }
            else if ("atm" == jmenoJednotky)
            {
                // 0.00001 atm is about 1.01 Pa.
                retValue = 5;
            }
            else if ("mmH2O" == jmenoJednotky)
            {
                // This branch is reached from both "mm H2O" and "mmH2O" after canonicalisation;
                // 0.1 mmH2O is about 0.98 Pa.
                retValue = 1;
            }
            else if ("mbar" == jmenoJednotky)
            {
                // 0.01 mbar is 1 Pa.
                retValue = 2;
            }
            else if ("inH2O" == jmenoJednotky)
            {
                // 0.001 inH2O is about 0.25 Pa.
                retValue = 3;
            }
            else if ("kpm2" == jmenoJednotky)
            {
                // Only the raw spelling "kp/m2" arrives here, through its canonical "kpm2"; 0.1
                // kp/m2 is about 0.98 Pa.
                retValue = 1;
            }

            // Only the digit count is returned; the caller does the rounding itself.
            return retValue;
        }

        /// <summary>
        /// Tato funkce je vedle převodu norem druhou nejrozsáhlejší funkcí,
        /// jejíž cílem je z daného vstupu získat výstup v patřičné (korektní) podobě.
        /// </summary>
        /// <param name="novaJednotka">Jednotka, na kterou je potřeba převést hodnotu</param>
        /// <param name="puvodniJednotka">Jednotka, ze které se hodnota převádí</param>
        /// <param name="puvodniHodnota">Hodnota v jednotce,
        /// ze které převádíme</param>
        /// <returns>Korektní hodnotu jako desetinné číslo</returns>
        public double VratHodnotu(string novaJednotka, string puvodniJednotka, double puvodniHodnota)
        {
            // When jednotky.bO is false, the result is 0 for any input. This check runs before the
            // name tests, so even identical units give 0.
            if (!jednotky.bO)
                return 0;

            // Raw names are compared before any map lookup, so identical names pass the value
            // through even if unknown: ("xyz", "xyz", 5) returns 5, not -9999.
            if (puvodniJednotka == novaJednotka)
            {
                return puvodniHodnota;
            }
            // -9999 marks a name that is not a map key. The lookup is case-sensitive, so "torr" or
            // "pa" fail here, and a null name makes Hashtable.Contains throw
            // ArgumentNullException.
            if (!m_mapaJednotek.Contains(puvodniJednotka))
                return -9999;
            if (!m_mapaJednotek.Contains(novaJednotka))
                return -9999;

            // Předchozí dva testy ověřily, že je vůbec smysl se těmto dvěma jménům jednotek dál věnovat.
            // Dále se pracuje s konvenčními jmény jednotek z mapy
            novaJednotka = (string)m_mapaJednotek[novaJednotka];
            // From here on both variables hold canonical names, so raw spellings such as "Torr" or
            // "kp/m2" never reach the branches below. No two branches accept the same canonical
            // pair, so their order does not change any result.
            puvodniJednotka = (string)m_mapaJednotek[puvodniJednotka];
            // "mm H2O" and "mmH2O" share one canonical name.
            if (puvodniJednotka == novaJednotka)
                return puvodniHodnota;

            // PŮVODNÍ JEDNOTKA PASCAL
            if (puvodniJednotka == "Pa" && novaJednotka == "MPa")
            {
                // Pa is the pivot unit, so conversions from Pa need one helper only: 2500000 Pa
                // gives 2.5 MPa.
                return PaTOMPa(puvodniHodnota);
            }
            if (puvodniJednotka == "Pa" && novaJednotka == "kPa")
            {
                return PaTOkPa(puvodniHodnota);
            }
            if (puvodniJednotka == "Pa" && novaJednotka == "bar")
            {
                return PaTObar(puvodniHodnota);
            }
            if (puvodniJednotka == "Pa" && novaJednotka == "mbar")
            {
                return PaTOmbar(puvodniHodnota);
            }
            if (puvodniJednotka == "Pa" && novaJednotka == "at")
            {
                return PaTOat(puvodniHodnota);
            }
            if (puvodniJednotka == "Pa" && novaJednotka == "atm")
            {
                return PaTOatm(puvodniHodnota);
            }
            if (puvodniJednotka == "Pa" && novaJednotka == "mmH2O")
            {
                return PaTOmmH2O(puvodniHodnota);
            }
            // nepřesné převodní poměry ...
            if (puvodniJednotka == "Pa" && (novaJednotka == "torr" || novaJednotka == "mmHg"))
            {
                // torr and mmHg use the same factor: 101325 Pa × 0.007500616 gives about 760.0.
                return PaTOtorr(puvodniHodnota);
            }
            // This is reached only when one side is "torr" and the other "mmHg", because equal
            // canonical names have already returned. The two are treated as the same size, so the
            // value passes through unchanged.
            if ((puvodniJednotka == "torr" || puvodniJednotka == "mmHg") && (novaJednotka == "torr" || novaJednotka == "mmHg"))
            {
                return puvodniHodnota;
            }
            if (puvodniJednotka == "Pa" && novaJednotka == "psi")
            {
                return PaTOpsi(puvodniHodnota);
            }
            if (puvodniJednotka == "Pa" && novaJednotka == "inH2O")
            {
                return PaTOinH2O(puvodniHodnota);
            }

            // NOVÁ JEDNOTKA PASCAL
            if (puvodniJednotka == "MPa" && novaJednotka == "Pa")
            {
                // Conversions into Pa likewise need a single helper, the inverse of the matching
                // PaTO function.
                return MPaToPa(puvodniHodnota);
            }
            if (puvodniJednotka == "kPa" && novaJednotka == "Pa")
            {
                return kPaToPa(puvodniHodnota);
            }
            if (puvodniJednotka == "bar" && novaJednotka == "Pa")
            {
                return barToPa(puvodniHodnota);
            }
            if (puvodniJednotka == "mbar" && novaJednotka == "Pa")
            {
                return mbarToPa(puvodniHodnota);
            }
            if (puvodniJednotka == "at" && novaJednotka == "Pa")
            {
                return atToPa(puvodniHodnota);
            }
            if (puvodniJednotka == "atm" && novaJednotka == "Pa")
            {
                return atmToPa(puvodniHodnota);
            }
            if (puvodniJednotka == "mmH2O" && novaJednotka == "Pa")
            {
                return mmH2OToPa(puvodniHodnota);
            }
            // nepřesné převodní poměry ...
            if ((puvodniJednotka == "torr" || puvodniJednotka == "mmHg") && novaJednotka == "Pa")
            {
                // 760 torr ÷ 0.007500616 gives about 101325 Pa.
                return torrToPa(puvodniHodnota);
            }
            if (puvodniJednotka == "psi" && novaJednotka == "Pa")
            {
                return psiToPa(puvodniHodnota);
            }
            if (puvodniJednotka == "inH2O" && novaJednotka == "Pa")
            {
                return inH2OToPa(puvodniHodnota);
            }

            // NE PASCALOVÉ HODNOTY 

            // MPa
            if (puvodniJednotka == "MPa" && novaJednotka == "kPa")
            {
                // Every pair without Pa takes two steps through a double holding pascals: 0.3 MPa
                // becomes 300000 Pa and then 300 kPa.
                double Pa = MPaToPa(puvodniHodnota);
                return PaTOkPa(Pa);
            }
            if (puvodniJednotka == "MPa" && novaJednotka == "bar")
            {
                double Pa = MPaToPa(puvodniHodnota);
                return PaTObar(Pa);
            }
            if (puvodniJednotka == "MPa" && novaJednotka == "mbar")
            {
                double Pa = MPaToPa(puvodniHodnota);
                return PaTOmbar(Pa);
            }
            if (puvodniJednotka == "MPa" && novaJednotka == "at")
            {
                double Pa = MPaToPa(puvodniHodnota);
                // 1 MPa becomes 1000000 Pa × 0.00001019716, about 10.197 at.
                return PaTOat(Pa);
            }
            if (puvodniJednotka == "MPa" && novaJednotka == "atm")
            {
                double Pa = MPaToPa(puvodniHodnota);
                return PaTOatm(Pa);
            }
            if (puvodniJednotka == "MPa" && novaJednotka == "mmH2O")
            {
                double Pa = MPaToPa(puvodniHodnota);
                // 0.01 MPa becomes 10000 Pa ÷ 9.80665, about 1019.7 mmH2O.
                return PaTOmmH2O(Pa);
            }
            // nepřesné převodní poměry ...
            if (puvodniJednotka == "MPa" && (novaJednotka == "torr" || novaJednotka == "mmHg"))
            {
                double Pa = MPaToPa(puvodniHodnota);
                return PaTOtorr(Pa);
            }
            if (puvodniJednotka == "MPa" && novaJednotka == "psi")
            {
                double Pa = MPaToPa(puvodniHodnota);
                // 1 MPa becomes about 145.04 psi.
                return PaTOpsi(Pa);
            }
            if (puvodniJednotka == "MPa" && novaJednotka == "inH2O")
            {
                double Pa = MPaToPa(puvodniHodnota);
                return PaTOinH2O(Pa);
            }

            // kPa
            if (puvodniJednotka == "kPa" && novaJednotka == "MPa")
            {
                // The kPa group has the same targets as the MPa group, with kPaToPa as the first
                // step.
                double Pa = kPaToPa(puvodniHodnota);
                return PaTOMPa(Pa);
            }
            if (puvodniJednotka == "kPa" && novaJednotka == "bar")
            {
                double Pa = kPaToPa(puvodniHodnota);
                // 100 kPa becomes 100000 Pa and then 1 bar.
                return PaTObar(Pa);
            }
            if (puvodniJednotka == "kPa" && novaJednotka == "mbar")
            {
                double Pa = kPaToPa(puvodniHodnota);
                return PaTOmbar(Pa);
            }
            if (puvodniJednotka == "kPa" && novaJednotka == "at")
            {
                double Pa = kPaToPa(puvodniHodnota);
                return PaTOat(Pa);
            }
            if (puvodniJednotka == "kPa" && novaJednotka == "atm")
            {
                double Pa = kPaToPa(puvodniHodnota);
                // 101.325 kPa becomes 101325 Pa, which is about 1 atm.
                return PaTOatm(Pa);
            }
            if (puvodniJednotka == "kPa" && novaJednotka == "mmH2O")
            {
                double Pa = kPaToPa(puvodniHodnota);
                return PaTOmmH2O(Pa);
            }
            // nepřesné převodní poměry ...
            if (puvodniJednotka == "kPa" && (novaJednotka == "torr" || novaJednotka == "mmHg"))
            {
                double Pa = kPaToPa(puvodniHodnota);
                return PaTOtorr(Pa);
            }
            if (puvodniJednotka == "kPa" && novaJednotka == "psi")
            {
                double Pa = kPaToPa(puvodniHodnota);
                return PaTOpsi(Pa);
            }
            if (puvodniJednotka == "kPa" && novaJednotka == "inH2O")
            {
                double Pa = kPaToPa(puvodniHodnota);
                return PaTOinH2O(Pa);
            }

            // BAR
            if (puvodniJednotka == "bar" && novaJednotka == "MPa")
            {
                // The bar and mbar branches are interleaved; each pair is matched by exactly one
                // condition.
                double Pa = barToPa(puvodniHodnota);
                return PaTOMPa(Pa);
            }
            if (puvodniJednotka == "mbar" && novaJednotka == "MPa")
            {
                double Pa = mbarToPa(puvodniHodnota);
                return PaTOMPa(Pa);
            }
            if (puvodniJednotka == "bar" && novaJednotka == "kPa")
            {
                double Pa = barToPa(puvodniHodnota);
                return PaTOkPa(Pa);
            }
            if (puvodniJednotka == "mbar" && novaJednotka == "kPa")
            {
                double Pa = mbarToPa(puvodniHodnota);
                return PaTOkPa(Pa);
            }
            if (puvodniJednotka == "bar" && novaJednotka == "at")
            {
                double Pa = barToPa(puvodniHodnota);
                return PaTOat(Pa);
            }
            if (puvodniJednotka == "mbar" && novaJednotka == "at")
            {
                double Pa = mbarToPa(puvodniHodnota);
                return PaTOat(Pa);
            }
            if (puvodniJednotka == "bar" && novaJednotka == "atm")
            {
                double Pa = barToPa(puvodniHodnota);
                return PaTOatm(Pa);
            }
            if (puvodniJednotka == "mbar" && novaJednotka == "atm")
            {
                double Pa = mbarToPa(puvodniHodnota);
                return PaTOatm(Pa);
            }
            if (puvodniJednotka == "bar" && novaJednotka == "mmH2O")
            {
                double Pa = barToPa(puvodniHodnota);
                return PaTOmmH2O(Pa);
            }
            if (puvodniJednotka == "mbar" && novaJednotka == "mmH2O")
            {
                double Pa = mbarToPa(puvodniHodnota);
                return PaTOmmH2O(Pa);
            }
            // nepřesné převodní poměry ...
            if ((puvodniJednotka == "bar") && (novaJednotka == "torr" || novaJednotka == "mmHg"))
            {
                double Pa = barToPa(puvodniHodnota);
                return PaTOtorr(Pa);
            }
            if ((puvodniJednotka == "mbar") && (novaJednotka == "torr" || novaJednotka == "mmHg"))
            {
                double Pa = mbarToPa(puvodniHodnota);
                return PaTOtorr(Pa);
            }
            if (puvodniJednotka == "bar" && novaJednotka == "psi")
            {
                double Pa = barToPa(puvodniHodnota);
                return PaTOpsi(Pa);
            }
            if (puvodniJednotka == "bar" && novaJednotka == "inH2O")
            {
                double Pa = barToPa(puvodniHodnota);
                return PaTOinH2O(Pa);
            }
            if (puvodniJednotka == "mbar" && novaJednotka == "psi")
            {
                double Pa = mbarToPa(puvodniHodnota);
                return PaTOpsi(Pa);
            }
            if (puvodniJednotka == "mbar" && novaJednotka == "inH2O")
            {
                double Pa = mbarToPa(puvodniHodnota);
                return PaTOinH2O(Pa);
            }
            if (puvodniJednotka == "bar" && novaJednotka == "mbar")
            {
                double Pa = barToPa(puvodniHodnota);
                // 1.5 bar becomes 150000 Pa and then 1500 mbar.
                return PaTOmbar(Pa);
            }
            if (puvodniJednotka == "mbar" && novaJednotka == "bar")
            {
                double Pa = mbarToPa(puvodniHodnota);
                // 250 mbar becomes 25000 Pa and then 0.25 bar.
                return PaTObar(Pa);
            }

            // at
            if (puvodniJednotka == "at" && novaJednotka == "MPa")
            {
                // 1 at becomes about 98066.5 Pa, which is about 0.0981 MPa.
                double Pa = atToPa(puvodniHodnota);
                return PaTOMPa(Pa);
            }
            if (puvodniJednotka == "at" && novaJednotka == "kPa")
            {
                double Pa = atToPa(puvodniHodnota);
                return PaTOkPa(Pa);
            }
            if (puvodniJednotka == "at" && novaJednotka == "bar")
            {
                double Pa = atToPa(puvodniHodnota);
                return PaTObar(Pa);
            }
            if (puvodniJednotka == "at" && novaJednotka == "mbar")
            {
                double Pa = atToPa(puvodniHodnota);
                return PaTOmbar(Pa);
            }
            if (puvodniJednotka == "at" && novaJednotka == "atm")
            {
                double Pa = atToPa(puvodniHodnota);
                // 1 at becomes about 98066.5 Pa × 0.000009869233, about 0.9678 atm.
                return PaTOatm(Pa);
            }
            if (puvodniJednotka == "at" && novaJednotka == "mmH2O")
            {
                double Pa = atToPa(puvodniHodnota);
                return PaTOmmH2O(Pa);
            }
            // nepřesné převodní poměry ...
            if (puvodniJednotka == "at" && (novaJednotka == "torr" || novaJednotka == "mmHg"))
            {
                double Pa = atToPa(puvodniHodnota);
                return PaTOtorr(Pa);
            }
            if (puvodniJednotka == "at" && novaJednotka == "psi")
            {
                double Pa = atToPa(puvodniHodnota);
                return PaTOpsi(Pa);
            }
            if (puvodniJednotka == "at" && novaJednotka == "inH2O")
            {
                double Pa = atToPa(puvodniHodnota);
                return PaTOinH2O(Pa);
            }

            // atm
            if (puvodniJednotka == "atm" && novaJednotka == "mmH2O")
            {
                // 1 atm becomes about 101325 Pa ÷ 9.80665, about 10332.3 mmH2O.
                double Pa = atmToPa(puvodniHodnota);
                return PaTOmmH2O(Pa);
            }
            if (puvodniJednotka == "atm" && novaJednotka == "MPa")
            {
                double Pa = atmToPa(puvodniHodnota);
                return PaTOMPa(Pa);
            }
            if (puvodniJednotka == "atm" && novaJednotka == "kPa")
            {
                double Pa = atmToPa(puvodniHodnota);
                return PaTOkPa(Pa);
            }
            if (puvodniJednotka == "atm" && novaJednotka == "bar")
            {
                double Pa = atmToPa(puvodniHodnota);
                return PaTObar(Pa);
            }
            if (puvodniJednotka == "atm" && novaJednotka == "mbar")
            {
                double Pa = atmToPa(puvodniHodnota);
                return PaTOmbar(Pa);
            }
            if (puvodniJednotka == "atm" && novaJednotka == "at")
            {
                double Pa = atmToPa(puvodniHodnota);
                // 1 atm becomes about 1.0332 at, the inverse of the at-to-atm case above.
                return PaTOat(Pa);
            }
            // nepřesné převodní poměry ...
            if (puvodniJednotka == "atm" && (novaJednotka == "torr" || novaJednotka == "mmHg"))
            {
                double Pa = atmToPa(puvodniHodnota);
                return PaTOtorr(Pa);
            }
            if (puvodniJednotka == "atm" && novaJednotka == "psi")
            {
                double Pa = atmToPa(puvodniHodnota);
                // 1 atm becomes about 14.696 psi.
                return PaTOpsi(Pa);
            }
            if (puvodniJednotka == "atm" && novaJednotka == "inH2O")
            {
                double Pa = atmToPa(puvodniHodnota);
                return PaTOinH2O(Pa);
            }

            // mmH2O
            if (puvodniJednotka == "mmH2O" && novaJednotka == "atm")
            {
                // About 10332.3 mmH2O comes back to about 1 atm.
                double Pa = mmH2OToPa(puvodniHodnota);
                return PaTOatm(Pa);
            }
            if (puvodniJednotka == "mmH2O" && novaJednotka == "MPa")
            {
                double Pa = mmH2OToPa(puvodniHodnota);
                return PaTOMPa(Pa);
            }
            if (puvodniJednotka == "mmH2O" && novaJednotka == "kPa")
            {
                double Pa = mmH2OToPa(puvodniHodnota);
                return PaTOkPa(Pa);
            }
            if (puvodniJednotka == "mmH2O" && novaJednotka == "bar")
            {
                double Pa = mmH2OToPa(puvodniHodnota);
                return PaTObar(Pa);
            }
            if (puvodniJednotka == "mmH2O" && novaJednotka == "mbar")
            {
                double Pa = mmH2OToPa(puvodniHodnota);
                return PaTOmbar(Pa);
            }
            if (puvodniJednotka == "mmH2O" && novaJednotka == "at")
            {
                double Pa = mmH2OToPa(puvodniHodnota);
                return PaTOat(Pa);
            }
            // nepřesné převodní poměry ...
            if (puvodniJednotka == "mmH2O" && (novaJednotka == "torr" || novaJednotka == "mmHg"))
            {
                double Pa = mmH2OToPa(puvodniHodnota);
                return PaTOtorr(Pa);
            }
            if (puvodniJednotka == "mmH2O" && novaJednotka == "psi")
            {
                double Pa = mmH2OToPa(puvodniHodnota);
                return PaTOpsi(Pa);
            }
            if (puvodniJednotka == "mmH2O" && novaJednotka == "inH2O")
            {
                double Pa = mmH2OToPa(puvodniHodnota);
                // 25.4 mmH2O becomes 249.08891 Pa, which is about 1.0000 inH2O, so with these
                // factors one inch of water equals 25.4 mm of water.
                return PaTOinH2O(Pa);
            }

            // TORR
            if ((puvodniJednotka == "torr" || puvodniJednotka == "mmHg")
                && (novaJednotka == "MPa"))
            {
                // The torr group accepts either "torr" or "mmHg" as the source and always uses
                // torrToPa.
                double Pa = torrToPa(puvodniHodnota);
                return PaTOMPa(Pa);
            }
            if ((puvodniJednotka == "torr" || puvodniJednotka == "mmHg")
                && (novaJednotka == "kPa"))
            {
                double Pa = torrToPa(puvodniHodnota);
                return PaTOkPa(Pa);
            }
            if ((puvodniJednotka == "torr" || puvodniJednotka == "mmHg")
                && (novaJednotka == "bar"))
            {
                double Pa = torrToPa(puvodniHodnota);
                return PaTObar(Pa);
            }
            if ((puvodniJednotka == "torr" || puvodniJednotka == "mmHg")
                && (novaJednotka == "mbar"))
            {
                double Pa = torrToPa(puvodniHodnota);
                return PaTOmbar(Pa);
            }
            if ((puvodniJednotka == "torr" || puvodniJednotka == "mmHg")
                && (novaJednotka == "at"))
            {
                double Pa = torrToPa(puvodniHodnota);
                return PaTOat(Pa);
            }
            if ((puvodniJednotka == "torr" || puvodniJednotka == "mmHg")
                && (novaJednotka == "atm"))
            {
                double Pa = torrToPa(puvodniHodnota);
                return PaTOatm(Pa);
            }
            if ((puvodniJednotka == "torr" || puvodniJednotka == "mmHg")
                && (novaJednotka == "mmH2O"))
            {
                double Pa = torrToPa(puvodniHodnota);
                // 1 torr becomes about 133.322 Pa, which is about 13.595 mmH2O.
                return PaTOmmH2O(Pa);
            }
            if ((puvodniJednotka == "torr" || puvodniJednotka == "mmHg")
                && (novaJednotka == "psi"))
            {
                double Pa = torrToPa(puvodniHodnota);
                return PaTOpsi(Pa);
            }
            if ((puvodniJednotka == "torr" || puvodniJednotka == "mmHg")
                && (novaJednotka == "inH2O"))
            {
                double Pa = torrToPa(puvodniHodnota);
                return PaTOinH2O(Pa);
            }

            // psi
            if (puvodniJednotka == "psi" && novaJednotka == "MPa")
            {
                // The psi and inH2O branches are interleaved for each target.
                double Pa = psiToPa(puvodniHodnota);
                return PaTOMPa(Pa);
            }
            if (puvodniJednotka == "inH2O" && novaJednotka == "MPa")
            {
                double Pa = inH2OToPa(puvodniHodnota);
                return PaTOMPa(Pa);
            }
            if (puvodniJednotka == "psi" && novaJednotka == "kPa")
            {
                double Pa = psiToPa(puvodniHodnota);
                return PaTOkPa(Pa);
            }
            if (puvodniJednotka == "inH2O" && novaJednotka == "kPa")
            {
                double Pa = inH2OToPa(puvodniHodnota);
                return PaTOkPa(Pa);
            }
            if (puvodniJednotka == "psi" && novaJednotka == "bar")
            {
                double Pa = psiToPa(puvodniHodnota);
                return PaTObar(Pa);
            }
            if (puvodniJednotka == "inH2O" && novaJednotka == "bar")
            {
                double Pa = inH2OToPa(puvodniHodnota);
                return PaTObar(Pa);
            }
            if (puvodniJednotka == "psi" && novaJednotka == "mbar")
            {
                double Pa = psiToPa(puvodniHodnota);
                return PaTOmbar(Pa);
            }
            if (puvodniJednotka == "inH2O" && novaJednotka == "mbar")
            {
                double Pa = inH2OToPa(puvodniHodnota);
                return PaTOmbar(Pa);
            }
            if (puvodniJednotka == "psi" && novaJednotka == "at")
            {
                double Pa = psiToPa(puvodniHodnota);
                return PaTOat(Pa);
            }
            if (puvodniJednotka == "inH2O" && novaJednotka == "at")
            {
                double Pa = inH2OToPa(puvodniHodnota);
                return PaTOat(Pa);
            }
            if (puvodniJednotka == "psi" && novaJednotka == "atm")
            {
                double Pa = psiToPa(puvodniHodnota);
                return PaTOatm(Pa);
            }
            if (puvodniJednotka == "inH2O" && novaJednotka == "atm")
            {
                double Pa = inH2OToPa(puvodniHodnota);
                return PaTOatm(Pa);
            }
            if (puvodniJednotka == "psi" && novaJednotka == "mmH2O")
            {
                double Pa = psiToPa(puvodniHodnota);
                return PaTOmmH2O(Pa);
            }
            if (puvodniJednotka == "inH2O" && novaJednotka == "mmH2O")
            {
                double Pa = inH2OToPa(puvodniHodnota);
                return PaTOmmH2O(Pa);
            }
            // nepřesné převodní poměry ...
            if (puvodniJednotka == "psi" && (novaJednotka == "torr" || novaJednotka == "mmHg"))
            {
                double Pa = psiToPa(puvodniHodnota);
                return PaTOtorr(Pa);
            }
            if (puvodniJednotka == "inH2O" && (novaJednotka == "torr" || novaJednotka == "mmHg"))
            {
                double Pa = inH2OToPa(puvodniHodnota);
                return PaTOtorr(Pa);
            }
            if (puvodniJednotka == "psi" && novaJednotka == "inH2O")
            {
                double Pa = psiToPa(puvodniHodnota);
                return PaTOinH2O(Pa);
            }
            if (puvodniJednotka == "inH2O" && novaJednotka == "psi")
            {
                double Pa = inH2OToPa(puvodniHodnota);
                // 1 inH2O becomes 249.0889 Pa × 0.0001450377, about 0.0361 psi.
                return PaTOpsi(Pa);
            }

            // kpm2 
            if ((puvodniJednotka == "Pa") && (novaJednotka == "kpm2"))
            {
                // PaTOkp divides by 9.80665, the same factor as mmH2O: 98.0665 Pa gives 10 kp/m2.
                return PaTOkp(puvodniHodnota);
            }
            if ((puvodniJednotka == "MPa") && (novaJednotka == "kpm2"))
            {
                double Pa = MPaToPa(puvodniHodnota);
                return PaTOkp(Pa);
            }
            if ((puvodniJednotka == "kPa") && (novaJednotka == "kpm2"))
            {
                double Pa = kPaToPa(puvodniHodnota);
                return PaTOkp(Pa);
            }
            if ((puvodniJednotka == "bar") && (novaJednotka == "kpm2"))
            {
                double Pa = barToPa(puvodniHodnota);
                // 1 bar becomes 100000 Pa ÷ 9.80665, about 10197.2 kp/m2.
                return PaTOkp(Pa);
            }
            if ((puvodniJednotka == "at") && (novaJednotka == "kpm2"))
            {
                double Pa = atToPa(puvodniHodnota);
                return PaTOkp(Pa);
            }
            if ((puvodniJednotka == "atm") && (novaJednotka == "kpm2"))
            {
                double Pa = atmToPa(puvodniHodnota);
                return PaTOkp(Pa);
            }
            if ((puvodniJednotka == "torr" || puvodniJednotka == "mmHg") && (novaJednotka == "kpm2"))
            {
                double Pa = torrToPa(puvodniHodnota);
                return PaTOkp(Pa);
            }
            if ((puvodniJednotka == "psi") && (novaJednotka == "kpm2"))
            {
                double Pa = psiToPa(puvodniHodnota);
                return PaTOkp(Pa);
            }
            if ((puvodniJednotka == "mmH2O") && (novaJednotka == "kpm2"))
            {
                double Pa = mmH2OToPa(puvodniHodnota);
                return PaTOkp(Pa);
            }
            if ((puvodniJednotka == "mbar") && (novaJednotka == "kpm2"))
            {
                double Pa = mbarToPa(puvodniHodnota);
                return PaTOkp(Pa);
            }
            if ((puvodniJednotka == "inH2O") && (novaJednotka == "kpm2"))
            {
                double Pa = inH2OToPa(puvodniHodnota);
                return PaTOkp(Pa);
            }

            // kpm2 naopak
            if ((puvodniJednotka == "kpm2") && (novaJednotka == "Pa"))
            {
                // This is the reverse group, with kp/m2 as the source and kpToPa as the first
                // step.
                return kpToPa(puvodniHodnota);
            }
            if ((puvodniJednotka == "kpm2") && (novaJednotka == "MPa"))
            {
                double Pa = kpToPa(puvodniHodnota);
                return PaTOMPa(Pa);
            }
            if ((puvodniJednotka == "kpm2") && (novaJednotka == "kPa"))
            {
                double Pa = kpToPa(puvodniHodnota);
                return PaTOkPa(Pa);
            }
            if ((puvodniJednotka == "kpm2") && (novaJednotka == "bar"))
            {
                double Pa = kpToPa(puvodniHodnota);
                return PaTObar(Pa);
            }
            if ((puvodniJednotka == "kpm2") && (novaJednotka == "at"))
            {
                double Pa = kpToPa(puvodniHodnota);
                return PaTOat(Pa);
            }
            if ((puvodniJednotka == "kpm2") && (novaJednotka == "atm"))
            {
                double Pa = kpToPa(puvodniHodnota);
                return PaTOatm(Pa);
            }
            if ((puvodniJednotka == "kpm2") && (novaJednotka == "torr" || novaJednotka == "mmHg"))
            {
                double Pa = kpToPa(puvodniHodnota);
                return PaTOtorr(Pa);
            }
            if ((puvodniJednotka == "kpm2") && (novaJednotka == "psi"))
            {
                double Pa = kpToPa(puvodniHodnota);
                return PaTOpsi(Pa);
            }
            if ((puvodniJednotka == "kpm2") && (novaJednotka == "mmH2O"))
            {
                double Pa = kpToPa(puvodniHodnota);
                // kp/m2 and mmH2O use the same factor, so 12 kp/m2 comes back as 12 mmH2O, up to
                // floating-point error.
                return PaTOmmH2O(Pa);
            }
            if ((puvodniJednotka == "kpm2") && (novaJednotka == "mbar"))
            {
                double Pa = kpToPa(puvodniHodnota);
                return PaTOmbar(Pa);
            }
            if ((puvodniJednotka == "kpm2") && (novaJednotka == "inH2O"))
            {
                double Pa = kpToPa(puvodniHodnota);
                return PaTOinH2O(Pa);
            }

            // With the current maps every pair of distinct canonical names matches a branch above.
            // This is reached only if a unit is added to the maps without a branch.
            return -9999;
        }

        // =========================================================================

        //
        // Od teď již jen privátní funkce na pomocný slovníček jednotek
        //
        private double barToPa(double bar)
        {
            // 1 bar is 100000 Pa.
            return (bar * 100000);
        }

        private double PaTObar(double Pa)
        {
            // This is the exact inverse of barToPa, so a round trip returns the value up to
            // floating-point error.
            return (Pa / 100000);
        }

        private double mbarToPa(double mbar)
        {
            // 1 mbar is 100 Pa; 1013.25 mbar gives 101325 Pa.
            return (mbar * 100);
        }

        private double PaTOmbar(double Pa)
        {
            return (Pa / 100);
        }

        private double kPaToPa(double kPa)
        {
            // 1 kPa is 1000 Pa.
            return (kPa * 1000);
        }

        private double PaTOkPa(double Pa)
        {
            return (Pa / 1000);
        }

        private double MPaToPa(double MPa)
        {
            // 1 MPa is 1000000 Pa.
            return (MPa * 1000000);
        }

        private double PaTOMPa(double Pa)
        {
            return (Pa / 1000000);
        }

        private double mmH2OToPa(double mmH2O)
        {
            // This multiplies by pascals per millimetre of water: 10 mmH2O is 98.0665 Pa.
            return (mmH2O * 9.80665);
        }

        private double PaTOmmH2O(double Pa)
        {
            return (Pa / 9.80665);
        }

        private double atToPa(double at)
        {
            // The at factors are stored in the Pa-to-unit direction, so conversion to Pa divides:
            // 1 ÷ 0.00001019716 is about 98066.5 Pa.
            return (at / 0.00001019716);
        }

        private double PaTOat(double Pa)
        {
            // Multiplying by the same constant that atToPa divides by keeps the pair inverse.
            return (Pa * 0.00001019716);
        }

        private double atmToPa(double atm)
        {
            // 1 ÷ 0.000009869233 is about 101325 Pa per atm.
            return (atm / 0.000009869233);
        }

        private double PaTOatm(double Pa)
        {
            return (Pa * 0.000009869233);
        }

        private double torrToPa(double torr)
        {
            // 1 ÷ 0.007500616 is about 133.322 Pa per torr; mmHg values use the same helper.
            return (torr / 0.007500616);
        }

        private double PaTOtorr(double Pa)
        {
            return (Pa * 0.007500616);
        }

        private double psiToPa(double psi)
        {
            // 1 ÷ 0.0001450377 is about 6894.76 Pa per psi.
            return (psi / 0.0001450377);
        }

        private double PaTOpsi(double Pa)
        {
            return (Pa * 0.0001450377);
        }

        private double inH2OToPa(double inH2O)
        {
            // Like mmH2O, this factor is pascals per unit, so conversion to Pa multiplies here
            // instead of dividing.
            return (inH2O * 249.08890999999997);
        }

        private double PaTOinH2O(double Pa)
        {
            return (Pa / 249.08890999999997);
        }

        private double kpToPa(double kp)
        {
            // This uses the same factor as mmH2OToPa, so the two units give identical pascal
            // values.
            return (kp * 9.80665);
        }

        private double PaTOkp(double Pa)
        {
            return (Pa / 9.80665);
        }

        /// <summary>
        /// A new ArrayList of the raw map keys is built on each call, with all 14 spellings
        /// including both "mm H2O" and "mmH2O". Hashtable enumeration order is not insertion order,
        /// so callers cannot rely on the list order.
        /// </summary>
        public ArrayList NazvyJednotek
        {
            get
            {
                IDictionaryEnumerator ie = m_mapaJednotek.GetEnumerator();

                ArrayList retValue = new ArrayList();

                while (ie.MoveNext())
                    retValue.Add(ie.Key.ToString());

                return retValue;
            }
        }

        public Hashtable Popisy
        {
            get
            {
                // This returns the field itself, so changes a caller makes to the table affect
                // this instance.
                return m_mapaPopisu;
            }
        }

        public string JmenoSIjednotky
        {
            get
            {
                // Pa is the pivot unit that every two-step conversion in VratHodnotu passes
                // through.
                return "Pa";
            }
        }
        #endregion

        #region IJednotky Members

        /// <summary>
        /// In BRADELIX mode the unit's raw name chooses the decimal places; any other mode goes to
        /// Global.Zaokrouhleni and ignores the unit. Math.Round without a MidpointRounding argument
        /// rounds halves to even, so 2.5 gives 2 and 3.5 gives 4. These counts are separate from
        /// VratPocetMistProZaokrouhleni: "atm" gets 4 here but 5 there, and "mmHg" gets 1 here but
        /// 3 there.
        /// </summary>
        public double Zaokrouhleni(double hodnota, string jednotka, ZpusobZaokrouhlovaniUzivVstupy zpusob)
        {
            //Bar…………………………..5
            //Milibar…………………...2
            //Atmosféra fyzická……...4
            //Atmosféra technická…..4
            //Kilopascal…………………3
            //Torr (mm rtuťového sloupce)...3Libra na čtverečný palec - 3
            //Milimetr vodního sloupce - 1
            //Milimetr rtuťového sloupce - 1
            //Palec vodního sloupce - 3

            if (zpusob == ZpusobZaokrouhlovaniUzivVstupy.BRADELIX)
            {
                // Raw display names are compared here, not canonical ones. "Torr", "mm H2O" and
                // "mmH2O" match, but "torr", "kp/m2" and "Pa" fall through to whole numbers.
                if (jednotka == "MPa")
                {
                    // 6 decimals of MPa keep 1 Pa resolution.
                    return Math.Round(hodnota, 6);
                }
                else if (jednotka == "bar")
                {
                    return Math.Round(hodnota, 5);
                }
                else if (jednotka == "mbar")
                {
                    return Math.Round(hodnota, 2);
                }
                else if (jednotka == "atm" || jednotka == "at")
                {
                    // 0.0001 atm is about 10 Pa, which is coarser than the other branches.
                    return Math.Round(hodnota, 4);
                }
                else if (jednotka == "kPa" || jednotka == "Torr" || jednotka == "psi")
                {
                    return Math.Round(hodnota, 3);
                }
                else if (jednotka == "mm H2O" || jednotka == "mmH2O" || jednotka == "mmHg")
                {
                    // "mmHg" is rounded to 1 decimal here, although "Torr" takes 3 and the
                    // converter treats the two as equal.
                    return Math.Round(hodnota, 1);
                }
                else if (jednotka == "inH2O")
                {
                    return Math.Round(hodnota, 3);
                }
                else
                {
                    // Unmatched names, including "Pa", "kp/m2", "torr" and unknown units, round to
                    // a whole number: 12.7 gives 13.
                    return Math.Round(hodnota);
                }
            }

            return Global.Zaokrouhleni(hodnota);
        }

        public string Typ
        {
            // This constant is the type tag this class reports through IJednotky.
            get { return "TLAK"; }
        }

        #endregion
    }
}
