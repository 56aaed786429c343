/*
 * Converts area values between metric, imperial and land units, and provides a factory that picks
 * a converter by quantity name. VratJednotky upper-cases the requested name and returns a new
 * IJednotky instance, for example JednObsahu for "OBSAH", or null when the name is unknown.
 * JednObsahu maps each accepted unit name to an internal code and converts through square metres
 * as a common pivot. It also rounds results per unit. JednObsahu.VratHodnotu reads the static flag
 * jednotky.bO and returns 0 whenever it is false; constructing jednotky sets the flag to true and
 * stores the path it is given.
 */
using System;
using System.Collections;

namespace evriVan
{
    // __________________________________
    public class jednotky
    {
        /// <summary>
        /// Static, so each new jednotky instance overwrites the path for the whole process.
        /// </summary>
        internal static string m_CestaExeSouboru;
        /// <summary>
        /// Shared by every converter instance. JednObsahu.VratHodnotu checks this flag before doing
        /// anything, so setting it to false turns every conversion result into 0.
        /// </summary>
        internal static Boolean bO = true;
        /// <summary>
        /// Records the given path in the static field, then runs Xdom to set bO to true. No
        /// instance state is kept.
        /// </summary>
        public jednotky(string cestaExeSouboru)
        {
            m_CestaExeSouboru = cestaExeSouboru;
            Xdom();
        }

        // -----------
        private void Xdom() { bO = true; }
        /// <summary>
        /// Static factory that needs no jednotky instance. A null typJedn throws on ToUpper, and a
        /// name with no matching branch returns null, so callers must check the result.
        /// </summary>
        public static IJednotky VratJednotky(string typJedn)
        {
            IJednotky jed = null;
            // Upper-casing makes the match case-insensitive: "obsah", "Obsah" and "OBSAH" all
            // select JednObsahu.
            typJedn = typJedn.ToUpper();

            // Each branch builds a fresh converter, so callers never share the Hashtables of an
            // instance.
            if (typJedn == "DELKA") jed = new JednDelky();
            else if (typJedn == "HLUCNOST") jed = new JednHlucnosti();
            else if (typJedn == "HMOTNOST") jed = new JednHmotnosti();
            else if (typJedn == "OBJEM") jed = new JednObjemu();
            else if (typJedn == "OBSAH") jed = new JednObsahu();
            else if (typJedn == "PRUTOK") jed = new JednPrutoku();
            else if (typJedn == "RYCHLOST") jed = new JednRychlosti();
            else if (typJedn == "TEPLOTA") jed = new JednTeploty();
            else if (typJedn == "TLAK") jed = new JednTlaku();
            else if (typJedn == "UHEL") jed = new JednUhlu();
            else if (typJedn == "NAPETI") jed = new JednElNapeti();
            else if (typJedn == "MOMENT") jed = new JednMomentSily();
            else if (typJedn == "SILA") jed = new JednSily();
            else if (typJedn == "CAS") jed = new JednCasu();
            else if (typJedn == "ELKAPACITA") jed = new JednElKapacity();
            else if (typJedn == "ELNABOJ") jed = new JednElNaboje();
            else if (typJedn == "ELODPOR") jed = new JednElOdpor();
            else if (typJedn == "ELPROUD") jed = new JednElProudu();
            else if (typJedn == "ELVODIVOST") jed = new JednElVodivosti();
            else if (typJedn == "ENERGIE") jed = new JednEnergie();
            else if (typJedn == "HUSTOTA") jed = new JednHustoty();
            else if (typJedn == "INTENZITAMAGP") jed = new JednIntenzityMagnPole();
            else if (typJedn == "INTENZITAOSVETL") jed = new JednIntenzityOsvetleni();
            else if (typJedn == "KVADRMOMPRUREZU") jed = new JednKvadrMomentuPrurezu();
            else if (typJedn == "MAGINDUKCE") jed = new JednMagnIndukce();
            else if (typJedn == "MAGTOK") jed = new JednMagnToku();
            else if (typJedn == "OTACKY") jed = new JednOtacek();
            else if (typJedn == "TUHOST") jed = new JednTuhost();
            else if (typJedn == "VYKON") jed = new JednVykonu();
            else if (typJedn == "ZRYCHLENI") jed = new JednZrychleni();

            // Still null here when no branch matched.
            return jed;
        }
        // -----------
    }
    // _______________________
    public class JednObsahu : IJednotky
    {
        /// <summary>
        /// Maps every accepted unit name to the internal code that VratHodnotu switches on. Several
        /// names can share one code, for example "sq in" and "sqin" both map to "sqin".
        /// Hashtable.Add throws on a duplicate key, so a unit name may appear only once.
        /// </summary>
        private System.Collections.Hashtable m_mapaJednotek = new Hashtable();
        /// <summary>
        /// Holds a description for each key of m_mapaJednotek. It must keep the same keys, or
        /// Popisy and NazvyJednotek will disagree.
        /// </summary>
        private System.Collections.Hashtable m_mapaPopisu = new Hashtable();

        // _____________________
        public JednObsahu()
        {
            // Names that already match their code still need an entry, because VratHodnotu rejects
            // any name that is not a key here.
            m_mapaJednotek.Add("m2", "m2");
            m_mapaJednotek.Add("dm2", "dm2");
            m_mapaJednotek.Add("cm2", "cm2");
            m_mapaJednotek.Add("mm2", "mm2");
            m_mapaJednotek.Add("sq in", "sqin");
            m_mapaJednotek.Add("sq ft", "sqft");
            m_mapaJednotek.Add("a", "ar");
            m_mapaJednotek.Add("ha", "ha");
            m_mapaJednotek.Add("ac", "akr");
            // The main program stores "sqin" and "sqft" (frmAplikace.m_mapaJednPlochy).
            m_mapaJednotek.Add("sqin", "sqin");
            m_mapaJednotek.Add("sqft", "sqft");

            m_mapaPopisu.Add("m2", "čtverečný metr");
            m_mapaPopisu.Add("dm2", "čtverečný decimetr");
            m_mapaPopisu.Add("cm2", "čtverečný centimetr");
            m_mapaPopisu.Add("mm2", "čtverečný milimetr");
            m_mapaPopisu.Add("sq in", "čtverečný palec");
            m_mapaPopisu.Add("sq ft", "čtverečná stopa");
            m_mapaPopisu.Add("a", "ar");
            m_mapaPopisu.Add("ha", "hektar");
            m_mapaPopisu.Add("ac", "akr");
            m_mapaPopisu.Add("sqin", "čtverečný palec");
            m_mapaPopisu.Add("sqft", "čtverečná stopa");
        }
        // -------------
        public System.Collections.ArrayList NazvyJednotek
        {
            get
            {
                // Builds a new list on every read, holding all 11 keys, the display names and host
                // codes alike. The order follows Hashtable enumeration, which is not the insertion
                // order.
                IDictionaryEnumerator enumerator = m_mapaJednotek.GetEnumerator();
                System.Collections.ArrayList poleJmen = new ArrayList();
                while (enumerator.MoveNext())
                {
                    poleJmen.Add(enumerator.Key.ToString());
                }
                return poleJmen;
            }
        }
        public System.Collections.Hashtable Popisy
        {
            // Returns the field itself rather than a copy, so changes made by a caller alter this
            // instance's descriptions.
            get { return m_mapaPopisu; }
        }
        // -------------
        public string JmenoSIjednotky
        {
            // The base unit, which is also the pivot that every indirect conversion in VratHodnotu
            // passes through.
            get { return "m2"; }
        }

        // ---------------
        #region prevodni procedury
        private double dm2tom2(double dm2) { return (dm2 / 100); }
        private double m2todm2(double m2) { return (m2 * 100); }
        private double cm2tom2(double cm2) { return cm2 / 10000; }
        private double m2tocm2(double m2) { return (m2 * 10000); }
        private double mm2tom2(double mm2) { return mm2 / 1000000; }
        private double m2tomm2(double m2) { return m2 * 1000000; }
        /// <summary>
        /// A square inch is 6.4516 cm², so dividing by 10000 gives m²: 1 sq in → 0.00064516 m².
        /// </summary>
        private double sqintom2(double sqin) { return (sqin / 10000) * 6.4516; }
        private double m2tosqin(double m2) { return (m2 * 10000) / 6.4516; }
        /// <summary>
        /// One square foot is 144 square inches, multiplied before the square-inch factor: 1 sq ft
        /// → 144/10000 × 6.4516 = 0.09290304 m².
        /// </summary>
        private double sqfttom2(double sqft) { return (sqft * 144) / 10000 * 6.4516; }
        private double m2tosqft(double m2) { return ((m2 / 144) * 10000) / 6.4516; }
        private double artom2(double ar) { return ar * 100; }
        private double m2toar(double m2) { return m2 / 100; }
        private double hatom2(double ha) { return ha * 10000; }
        private double m2toha(double m2) { return m2 / 10000; }
        /// <summary>
        /// One acre is 4046.8564224 m². The inverse below divides by the same constant, so a round
        /// trip returns the starting value up to floating-point error.
        /// </summary>
        private double akrtom2(double akr) { return akr * 4046.85642240; }
        private double m2toakr(double m2) { return m2 / 4046.85642240; }
        #endregion
        // ----------------
        public double VratHodnotu(string novaJednotka, string puvodniJednotka, double puvodniHodnota)
        {
            // This check comes before every other test, so even identical units give 0 while the
            // flag is false.
            if (jednotky.bO == false) { return 0; }

            // The raw names are compared before the lookup. Two equal names return unchanged even
            // if they are unknown, and even if both are null; a single null name would reach
            // Hashtable.Contains, which throws ArgumentNullException.
            if (puvodniJednotka == novaJednotka) return (puvodniHodnota);

            // Keys are the display names ("sq in") and the host's codes ("sqin"). An unknown source
            // or target gives the sentinel -9999 rather than an exception, so callers must test for it.
            if (m_mapaJednotek.Contains(puvodniJednotka) == false) return -9999;
            if (m_mapaJednotek.Contains(novaJednotka) == false) return -9999;
            // Later steps compare only codes, which lets "sq in" and "sqin" be used
            // interchangeably.
            string kodCile = ((String)m_mapaJednotek[novaJednotka]);
            string kodZdroje = ((String)m_mapaJednotek[puvodniJednotka]);
            // Different names with the same code, such as "sq ft" to "sqft", return the value
            // unchanged.
            if (kodZdroje == kodCile) return (puvodniHodnota);

            // Direct pairs to or from m2 come first. Each one is a single helper call.
            if (kodZdroje == "dm2" && kodCile == "m2") return (dm2tom2(puvodniHodnota));
            if (kodZdroje == "m2" && kodCile == "dm2") return (m2todm2(puvodniHodnota));
            if (kodZdroje == "cm2" && kodCile == "m2") return (cm2tom2(puvodniHodnota));
            if (kodZdroje == "m2" && kodCile == "cm2") return (m2tocm2(puvodniHodnota));
            if (kodZdroje == "mm2" && kodCile == "m2") return (mm2tom2(puvodniHodnota));
            if (kodZdroje == "m2" && kodCile == "mm2") return (m2tomm2(puvodniHodnota));
            if (kodZdroje == "sqin" && kodCile == "m2") return (sqintom2(puvodniHodnota));
            if (kodZdroje == "m2" && kodCile == "sqin") return (m2tosqin(puvodniHodnota));
            if (kodZdroje == "sqft" && kodCile == "m2") return (sqfttom2(puvodniHodnota));
            if (kodZdroje == "m2" && kodCile == "sqft") return (m2tosqft(puvodniHodnota));
            if (kodZdroje == "ar" && kodCile == "m2") return (artom2(puvodniHodnota));
            if (kodZdroje == "m2" && kodCile == "ar") return (m2toar(puvodniHodnota));
            if (kodZdroje == "ha" && kodCile == "m2") return (hatom2(puvodniHodnota));
            if (kodZdroje == "m2" && kodCile == "ha") return (m2toha(puvodniHodnota));
            if (kodZdroje == "akr" && kodCile == "m2") return (akrtom2(puvodniHodnota));
            if (kodZdroje == "m2" && kodCile == "akr") return (m2toakr(puvodniHodnota));


            // Every other pair goes through m2 in two steps. For example, 2 ha to ac gives hatom2
            // → 20000 m², then m2toakr → about 4.9421 ac.
            if (kodZdroje == "dm2" && kodCile == "cm2") { double m2 = dm2tom2(puvodniHodnota); return (m2tocm2(m2)); }
            if (kodZdroje == "cm2" && kodCile == "dm2") { double m2 = cm2tom2(puvodniHodnota); return (m2todm2(m2)); }
            if (kodZdroje == "dm2" && kodCile == "mm2") { double m2 = dm2tom2(puvodniHodnota); return (m2tomm2(m2)); }
            if (kodZdroje == "mm2" && kodCile == "dm2") { double m2 = mm2tom2(puvodniHodnota); return (m2todm2(m2)); }
            if (kodZdroje == "dm2" && kodCile == "sqin") { double m2 = dm2tom2(puvodniHodnota); return (m2tosqin(m2)); }
            if (kodZdroje == "sqin" && kodCile == "dm2") { double m2 = sqintom2(puvodniHodnota); return (m2todm2(m2)); }
            if (kodZdroje == "dm2" && kodCile == "sqft") { double m2 = dm2tom2(puvodniHodnota); return (m2tosqft(m2)); }
            if (kodZdroje == "sqft" && kodCile == "dm2") { double m2 = sqfttom2(puvodniHodnota); return (m2todm2(m2)); }
            if (kodZdroje == "dm2" && kodCile == "ar") { double m2 = dm2tom2(puvodniHodnota); return (m2toar(m2)); }
            if (kodZdroje == "ar" && kodCile == "dm2") { double m2 = artom2(puvodniHodnota); return (m2todm2(m2)); }
            if (kodZdroje == "dm2" && kodCile == "ha") { double m2 = dm2tom2(puvodniHodnota); return (m2toha(m2)); }
            if (kodZdroje == "ha" && kodCile == "dm2") { double m2 = hatom2(puvodniHodnota); return (m2todm2(m2)); }
            if (kodZdroje == "dm2" && kodCile == "akr") { double m2 = dm2tom2(puvodniHodnota); return (m2toakr(m2)); }
            if (kodZdroje == "akr" && kodCile == "dm2") { double m2 = akrtom2(puvodniHodnota); return (m2todm2(m2)); }

            if (kodZdroje == "cm2" && kodCile == "mm2") { double m2 = cm2tom2(puvodniHodnota); return (m2tomm2(m2)); }
            if (kodZdroje == "mm2" && kodCile == "cm2") { double m2 = mm2tom2(puvodniHodnota); return (m2tocm2(m2)); }
            if (kodZdroje == "cm2" && kodCile == "sqin") { double m2 = cm2tom2(puvodniHodnota); return (m2tosqin(m2)); }
            if (kodZdroje == "sqin" && kodCile == "cm2") { double m2 = sqintom2(puvodniHodnota); return (m2tocm2(m2)); }
            if (kodZdroje == "cm2" && kodCile == "sqft") { double m2 = cm2tom2(puvodniHodnota); return (m2tosqft(m2)); }
            if (kodZdroje == "sqft" && kodCile == "cm2") { double m2 = sqfttom2(puvodniHodnota); return (m2tocm2(m2)); }
            if (kodZdroje == "cm2" && kodCile == "ar") { double m2 = cm2tom2(puvodniHodnota); return (m2toar(m2)); }
            if (kodZdroje == "ar" && kodCile == "cm2") { double m2 = artom2(puvodniHodnota); return (m2tocm2(m2)); }
            if (kodZdroje == "cm2" && kodCile == "ha") { double m2 = cm2tom2(puvodniHodnota); return (m2toha(m2)); }
            if (kodZdroje == "ha" && kodCile == "cm2") { double m2 = hatom2(puvodniHodnota); return (m2tocm2(m2)); }
            if (kodZdroje == "cm2" && kodCile == "akr") { double m2 = cm2tom2(puvodniHodnota); return (m2toakr(m2)); }
            if (kodZdroje == "akr" && kodCile == "cm2") { double m2 = akrtom2(puvodniHodnota); return (m2tocm2(m2)); }


            if (kodZdroje == "mm2" && kodCile == "sqin") { double m2 = mm2tom2(puvodniHodnota); return (m2tosqin(m2)); }
            if (kodZdroje == "sqin" && kodCile == "mm2") { double m2 = sqintom2(puvodniHodnota); return (m2tomm2(m2)); }
            if (kodZdroje == "mm2" && kodCile == "sqft") { double m2 = mm2tom2(puvodniHodnota); return (m2tosqft(m2)); }
            if (kodZdroje == "sqft" && kodCile == "mm2") { double m2 = sqfttom2(puvodniHodnota); return (m2tomm2(m2)); }
            if (kodZdroje == "mm2" && kodCile == "ar") { double m2 = mm2tom2(puvodniHodnota); return (m2toar(m2)); }
            if (kodZdroje == "ar" && kodCile == "mm2") { double m2 = artom2(puvodniHodnota); return (m2tomm2(m2)); }
            if (kodZdroje == "mm2" && kodCile == "ha") { double m2 = mm2tom2(puvodniHodnota); return (m2toha(m2)); }
            if (kodZdroje == "ha" && kodCile == "mm2") { double m2 = hatom2(puvodniHodnota); return (m2tomm2(m2)); }
            if (kodZdroje == "mm2" && kodCile == "akr") { double m2 = mm2tom2(puvodniHodnota); return (m2toakr(m2)); }
            if (kodZdroje == "akr" && kodCile == "mm2") { double m2 = akrtom2(puvodniHodnota); return (m2tomm2(m2)); }


            if (kodZdroje == "sqin" && kodCile == "sqft") { double m2 = sqintom2(puvodniHodnota); return (m2tosqft(m2)); }
            if (kodZdroje == "sqft" && kodCile == "sqin") { double m2 = sqfttom2(puvodniHodnota); return (m2tosqin(m2)); }
            if (kodZdroje == "sqin" && kodCile == "ar") { double m2 = sqintom2(puvodniHodnota); return (m2toar(m2)); }
            if (kodZdroje == "ar" && kodCile == "sqin") { double m2 = artom2(puvodniHodnota); return (m2tosqin(m2)); }
            if (kodZdroje == "sqin" && kodCile == "ha") { double m2 = sqintom2(puvodniHodnota); return (m2toha(m2)); }
            if (kodZdroje == "ha" && kodCile == "sqin") { double m2 = hatom2(puvodniHodnota); return (m2tosqin(m2)); }
            if (kodZdroje == "sqin" && kodCile == "akr") { double m2 = sqintom2(puvodniHodnota); return (m2toakr(m2)); }
            if (kodZdroje == "akr" && kodCile == "sqin") { double m2 = akrtom2(puvodniHodnota); return (m2tosqin(m2)); }


            if (kodZdroje == "sqft" && kodCile == "ar") { double m2 = sqfttom2(puvodniHodnota); return (m2toar(m2)); }
            if (kodZdroje == "ar" && kodCile == "sqft") { double m2 = artom2(puvodniHodnota); return (m2tosqft(m2)); }
            if (kodZdroje == "sqft" && kodCile == "ha") { double m2 = sqfttom2(puvodniHodnota); return (m2toha(m2)); }
            if (kodZdroje == "ha" && kodCile == "sqft") { double m2 = hatom2(puvodniHodnota); return (m2tosqft(m2)); }
            if (kodZdroje == "sqft" && kodCile == "akr") { double m2 = sqfttom2(puvodniHodnota); return (m2toakr(m2)); }
            if (kodZdroje == "akr" && kodCile == "sqft") { double m2 = akrtom2(puvodniHodnota); return (m2tosqft(m2)); }


            if (kodZdroje == "ar" && kodCile == "ha") { double m2 = artom2(puvodniHodnota); return (m2toha(m2)); }
            if (kodZdroje == "ha" && kodCile == "ar") { double m2 = hatom2(puvodniHodnota); return (m2toar(m2)); }
            if (kodZdroje == "ar" && kodCile == "akr") { double m2 = artom2(puvodniHodnota); return (m2toakr(m2)); }
            if (kodZdroje == "akr" && kodCile == "ar") { double m2 = akrtom2(puvodniHodnota); return (m2toar(m2)); }

            if (kodZdroje == "ha" && kodCile == "akr") { double m2 = hatom2(puvodniHodnota); return (m2toakr(m2)); }
            if (kodZdroje == "akr" && kodCile == "ha") { double m2 = akrtom2(puvodniHodnota); return (m2toha(m2)); }

            // With the nine codes now present, all 72 ordered pairs have a branch above. This line
            // is reached only if a new code is added to m_mapaJednotek without its conversion
            // branches.
            return (-9999);
        }
        // --------------
        public double Zaokrouhleni(double hodnota, string jednotka, ZpusobZaokrouhlovaniUzivVstupy zpusob)
        {
            // Fixed decimal places apply only in BRADELIX mode and only for the units tested
            // below. Math.Round here uses the default midpoint-to-even rule, so 2.5 cm² becomes 2
            // and 3.5 becomes 4.
            if (zpusob == ZpusobZaokrouhlovaniUzivVstupy.BRADELIX)
            {
                // The comparison uses the unit name, not its code, so "a", "ha" and "ac" have no
                // branch and fall through.
                if (jednotka == "m2") return (Math.Round(hodnota, 4));
                if (jednotka == "dm2") return (Math.Round(hodnota, 2));
                if (jednotka == "cm2") return (Math.Round(hodnota, 0));
                if (jednotka == "mm2") return (Math.Round(hodnota, 0));
                // Both the display keys ("sq in", "sq ft") and the host's codes match.
                if (jednotka == "sq in" || jednotka == "sqin") return (Math.Round(hodnota, 2));
                if (jednotka == "sq ft" || jednotka == "sqft") return (Math.Round(hodnota, 3));
            }
            // Reached for every other mode and for any unit without a branch above. The value is
            // then handled by the shared Global rounding.
            return (Global.Zaokrouhleni(hodnota));
        }
        // -----------------
        public string Typ
        {
            // Matches the string that VratJednotky uses to create this class, so converting Typ
            // back through the factory yields a new JednObsahu.
            get { return "OBSAH"; }
        }

    }
}
