using System;
using System.Collections;
using System.Linq;

namespace evriVan
{
    /// <summary>
    /// Jednotky elektrického odporu.
    /// </summary>
    public class JednElOdpor : IJednotky
    {
        /// <summary>
        /// Maps Ω keys to ASCII branch codes. "Mohm" (MΩ) and "mohm" (mΩ) differ only in case. Both
        /// the key lookup and the string comparisons are case-sensitive, so the two stay distinct.
        /// </summary>
        private Hashtable m_mapaJednotek = new Hashtable();
        private Hashtable m_mapaPopisu = new Hashtable();

        /// <summary>
        /// Konstruktor objektu jednotky el. odporu
        /// </summary>
        public JednElOdpor()
        {
            m_mapaJednotek.Add("MΩ", "Mohm");
            m_mapaJednotek.Add("kΩ", "kohm");
            m_mapaJednotek.Add("Ω", "ohm");
            m_mapaJednotek.Add("mΩ", "mohm");
            m_mapaJednotek.Add("μΩ", "mikroohm");

            m_mapaPopisu.Add("MΩ", "megaohm");
            m_mapaPopisu.Add("kΩ", "kiloohm");
            m_mapaPopisu.Add("Ω", "ohm");
            m_mapaPopisu.Add("mΩ", "miliohm");
            m_mapaPopisu.Add("μΩ", "mikroohm");
        }
        /// <summary>
        /// Názvy jednotek uložené v tomto objektu jako pole ArrayList
        /// </summary>
        public ArrayList NazvyJednotek
        {
            get
            {
                IDictionaryEnumerator iter = m_mapaJednotek.GetEnumerator();
                ArrayList ar = new ArrayList();
                while (iter.MoveNext())
                {
                    ar.Add(iter.Key.ToString());
                }
                return ar;
            }
        }

        /// <summary>
        /// vrací HashTable popisů
        /// </summary>
        public Hashtable Popisy
        {
            get { return m_mapaPopisu; }
        }

        /// <summary>
        /// jméno hlavní SI jednotky v tomto objektu uložené. Ostatní jednotky se určují podle tohoto objektu
        /// </summary>
        public string JmenoSIjednotky
        {
            // Ω is the unit every conversion pair passes through.
            get { return "Ω"; }
        }

        /// <summary>
        /// Převádí megaohmy do ohmů
        /// </summary>
        /// <param name="Mohm">megaohmy</param>
        /// <returns>ohmy</returns>
        private double Mohmtoohm(double Mohm)
        {
            // 2.2 MΩ gives 2 200 000 Ω.
            return Mohm * 1000000;
        }
        /// <summary>
        /// Převádí ohmy do megaohmů
        /// </summary>
        /// <param name="ohm">ohmy</param>
        /// <returns>megaohmy</returns>
        private double ohmtoMohm(double ohm)
        {
            return ohm / 1000000;
        }

        /// <summary>
        /// Převádí kiloohmy do ohmů
        /// </summary>
        /// <param name="kohm">kiloohmy</param>
        /// <returns>ohmy</returns>
        private double kohmtoohm(double kohm)
        {
            // 4.7 kΩ gives 4700 Ω.
            return kohm * 1000;
        }
        /// <summary>
        /// Převádí ohmy do kiloohmů
        /// </summary>
        /// <param name="ohm">ohmy</param>
        /// <returns>kiloohmy</returns>
        private double ohmtokohm(double ohm)
        {
            return ohm / 1000;
        }

        /// <summary>
        /// Převádí miliohmy do ohmů
        /// </summary>
        /// <param name="mohm">miliohmy</param>
        /// <returns>ohmy</returns>
        private double mohmtoohm(double mohm)
        {
            // Milli divides: 250 mΩ gives 0.25 Ω. Mixing this up with Mohmtoohm, whose code
            // differs only in case, gives a result off by a factor of 10^9.
            return mohm / 1000;
        }
        /// <summary>
        /// Převádí ohmy do miliohmů
        /// </summary>
        /// <param name="ohm">ohmy</param>
        /// <returns>miliohmy</returns>
        private double ohmtomohm(double ohm)
        {
            return ohm * 1000;
        }

        /// <summary>
        /// Převádí mikroohmy do ohmů
        /// </summary>
        /// <param name="mikroohm">mikroohmy</param>
        /// <returns>ohmy</returns>
        private double mikroohmtoohm(double mikroohm)
        {
            // 500 μΩ gives 0.0005 Ω.
            return mikroohm / 1000000;
        }
        /// <summary>
        /// Převádí ohmy do mikroohmů
        /// </summary>
        /// <param name="ohm">ohmy</param>
        /// <returns>mikroohmy</returns>
        private double ohmtomikroohm(double ohm)
        {
            return ohm * 1000000;
        }

        /// <summary>
        /// Převádí hodnotu z jednotky jedné do jednotky druhé
        /// </summary>
        /// <param name="novaJednotka">jednotka do které chceme převést</param>
        /// <param name="puvodniJednotka">jednotka ze které převádíme</param>
        /// <param name="puvodniHodnota">původní hodnota, která se převádí</param>
        /// <returns>převedená hodnota</returns>
        public double VratHodnotu(string novaJednotka, string puvodniJednotka,
            double puvodniHodnota)
        {
            // Returns 0 for every input while jednotky.bO is false.
            if (!jednotky.bO)
                return 0;
            // Equal keys pass the value through, even when the key is not in the map.
            if (puvodniJednotka == novaJednotka)
                return puvodniHodnota;

            // An unknown unit gives -9999. A null key with a non-null other unit makes
            // Hashtable.Contains throw.
            if (!m_mapaJednotek.Contains(puvodniJednotka))
                return -9999;
            if (!m_mapaJednotek.Contains(novaJednotka))
                return -9999;

            string novaJedAPI = (string)m_mapaJednotek[novaJednotka];
            string puvodniJedAPI = (string)m_mapaJednotek[puvodniJednotka];

            // These are the direct pairs to and from Ω. The rest below go through Ω in two steps.
            if (puvodniJedAPI == "Mohm" && novaJedAPI == "ohm")
                return Mohmtoohm(puvodniHodnota);
            if (puvodniJedAPI == "ohm" && novaJedAPI == "Mohm")
                return ohmtoMohm(puvodniHodnota);

            if (puvodniJedAPI == "kohm" && novaJedAPI == "ohm")
                return kohmtoohm(puvodniHodnota);
            if (puvodniJedAPI == "ohm" && novaJedAPI == "kohm")
                return ohmtokohm(puvodniHodnota);

            if (puvodniJedAPI == "mohm" && novaJedAPI == "ohm")
                return mohmtoohm(puvodniHodnota);
            if (puvodniJedAPI == "ohm" && novaJedAPI == "mohm")
                return ohmtomohm(puvodniHodnota);

            if (puvodniJedAPI == "mikroohm" && novaJedAPI == "ohm")
                return mikroohmtoohm(puvodniHodnota);
            if (puvodniJedAPI == "ohm" && novaJedAPI == "mikroohm")
                return ohmtomikroohm(puvodniHodnota);

            if (puvodniJedAPI == "kohm" && novaJedAPI == "Mohm")
            {
                // 4700 kΩ → 4 700 000 Ω → 4.7 MΩ.
                double pom = kohmtoohm(puvodniHodnota);
                return ohmtoMohm(pom);
            }
            if (puvodniJedAPI == "Mohm" && novaJedAPI == "kohm")
            {
                double pom = Mohmtoohm(puvodniHodnota);
                return ohmtokohm(pom);
            }

            if (puvodniJedAPI == "mohm" && novaJedAPI == "Mohm")
            {
                double pom = mohmtoohm(puvodniHodnota);
                return ohmtoMohm(pom);
            }
            if (puvodniJedAPI == "Mohm" && novaJedAPI == "mohm")
            {
                double pom = Mohmtoohm(puvodniHodnota);
                return ohmtomohm(pom);
            }

            if (puvodniJedAPI == "mikroohm" && novaJedAPI == "Mohm")
            {
                double pom = mikroohmtoohm(puvodniHodnota);
                return ohmtoMohm(pom);
            }
            if (puvodniJedAPI == "Mohm" && novaJedAPI == "mikroohm")
            {
                double pom = Mohmtoohm(puvodniHodnota);
                return ohmtomikroohm(pom);
            }

            if (puvodniJedAPI == "mohm" && novaJedAPI == "kohm")
            {
                // 250 mΩ → 0.25 Ω → 0.00025 kΩ.
                double pom = mohmtoohm(puvodniHodnota);
                return ohmtokohm(pom);
            }
            if (puvodniJedAPI == "kohm" && novaJedAPI == "mohm")
            {
                double pom = kohmtoohm(puvodniHodnota);
                return ohmtomohm(pom);
            }

            if (puvodniJedAPI == "mikroohm" && novaJedAPI == "kohm")
            {
                double pom = mikroohmtoohm(puvodniHodnota);
                return ohmtokohm(pom);
            }
            if (puvodniJedAPI == "kohm" && novaJedAPI == "mikroohm")
            {
                double pom = kohmtoohm(puvodniHodnota);
                return ohmtomikroohm(pom);
            }

            if (puvodniJedAPI == "mikroohm" && novaJedAPI == "mohm")
            {
                // 500 μΩ → 0.0005 Ω → 0.5 mΩ.
                double pom = mikroohmtoohm(puvodniHodnota);
                return ohmtomohm(pom);
            }
            if (puvodniJedAPI == "mohm" && novaJedAPI == "mikroohm")
            {
                double pom = mohmtoohm(puvodniHodnota);
                return ohmtomikroohm(pom);
            }

            // All 20 ordered pairs of the five units have a branch. This is reached only for a
            // unit added to the map without one.
            return -9999;
        }

        /// <summary>
        /// Zaokrouhluje zadanou hodnotu v zadaných jednotkách
        /// </summary>
        /// <param name="hodnota">hodnota</param>
        /// <param name="jednotka">jednotka hodnoty</param>
        /// <returns>zaokrouhlená hodnota</returns>
        public double Zaokrouhleni(double hodnota, string jednotka, ZpusobZaokrouhlovaniUzivVstupy zpusob)
        {
            // The unit and the rounding mode are ignored; every value goes through
            // Global.Zaokrouhleni.
            return Global.Zaokrouhleni(hodnota);
        }

        public string Typ
        {
            get { return "ELODPOR"; }
        }
    }
}
