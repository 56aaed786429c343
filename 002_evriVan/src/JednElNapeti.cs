using System;
using System.Collections;
using System.Linq;

namespace evriVan
{
    /// <summary>
    /// Jednotky elektrického napětí.
    /// </summary>
    public class JednElNapeti : IJednotky
    {
        /// <summary>
        /// Maps the displayed key to the branch code; only "μV" differs, becoming "mikroV".
        /// Zaokrouhleni tests the displayed keys instead.
        /// </summary>
        private Hashtable m_mapaJednotek = new Hashtable();
        private Hashtable m_mapaPopisu = new Hashtable();

        /// <summary>
        /// Konstruktor objektu jednotky el. napětí
        /// </summary>
        public JednElNapeti()
        {
            m_mapaJednotek.Add("MV", "MV");
            m_mapaJednotek.Add("kV", "kV");
            m_mapaJednotek.Add("V", "V");
            m_mapaJednotek.Add("mV", "mV");
            m_mapaJednotek.Add("μV", "mikroV");

            m_mapaPopisu.Add("MV", "megavolt");
            m_mapaPopisu.Add("kV", "kilovolt");
            m_mapaPopisu.Add("V", "volt");
            m_mapaPopisu.Add("mV", "milivolt");
            m_mapaPopisu.Add("μV", "mikrovolt");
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
            // V is the unit every conversion pair passes through.
            get { return "V"; }
        }

        /// <summary>
        /// Převádí megavolty do voltů
        /// </summary>
        /// <param name="MV">megavolty</param>
        /// <returns>volty</returns>
        private double MVtoV(double MV)
        {
            // 1 MV = 1 000 000 V, so 0.5 MV gives 500 000 V.
            return MV * 1000000;
        }
        /// <summary>
        /// Převádí volty do  megavoltů
        /// </summary>
        /// <param name="V">volty</param>
        /// <returns>megavolty</returns>
        private double VtoMV(double V)
        {
            return V / 1000000;
        }

        /// <summary>
        /// Převádí kilovolty do voltů
        /// </summary>
        /// <param name="kV">kilovolty</param>
        /// <returns>volty</returns>
        private double kVtoV(double kV)
        {
            // 11 kV gives 11 000 V.
            return kV * 1000;
        }
        /// <summary>
        /// Převádí volty do kilovoltů
        /// </summary>
        /// <param name="V">volty</param>
        /// <returns>kilovolty</returns>
        private double VtokV(double V)
        {
            return V / 1000;
        }

        /// <summary>
        /// Převádí milivolty do voltů
        /// </summary>
        /// <param name="mV">milivolty</param>
        /// <returns>volty</returns>
        private double mVtoV(double mV)
        {
            // 250 mV gives 0.25 V.
            return mV / 1000;
        }
        /// <summary>
        /// Převádí volty do milivoltů
        /// </summary>
        /// <param name="V">volty</param>
        /// <returns>milivolty</returns>
        private double VtomV(double V)
        {
            return V * 1000;
        }

        /// <summary>
        /// Převádí mikrovolty do voltů
        /// </summary>
        /// <param name="mikroV">mikrovolty</param>
        /// <returns>volty</returns>
        private double mikroVtoV(double mikroV)
        {
            // 1500 μV gives 0.0015 V.
            return mikroV / 1000000;
        }
        /// <summary>
        /// Převádí volty do mikrovoltů
        /// </summary>
        /// <param name="V">volty</param>
        /// <returns>mikrovolty</returns>
        private double VtomikroV(double V)
        {
            return V * 1000000;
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

            // These are the direct pairs to and from V. The remaining pairs below go through V in
            // two steps.
            if (puvodniJedAPI == "MV" && novaJedAPI == "V")
                return MVtoV(puvodniHodnota);
            if (puvodniJedAPI == "V" && novaJedAPI == "MV")
                return VtoMV(puvodniHodnota);

            if (puvodniJedAPI == "kV" && novaJedAPI == "V")
                return kVtoV(puvodniHodnota);
            if (puvodniJedAPI == "V" && novaJedAPI == "kV")
                return VtokV(puvodniHodnota);

            if (puvodniJedAPI == "mV" && novaJedAPI == "V")
                return mVtoV(puvodniHodnota);
            if (puvodniJedAPI == "V" && novaJedAPI == "mV")
                return VtomV(puvodniHodnota);

            if (puvodniJedAPI == "mikroV" && novaJedAPI == "V")
                return mikroVtoV(puvodniHodnota);
            if (puvodniJedAPI == "V" && novaJedAPI == "mikroV")
                return VtomikroV(puvodniHodnota);

            if (puvodniJedAPI == "kV" && novaJedAPI == "MV")
            {
                // 22 kV → 22 000 V → 0.022 MV.
                double pom = kVtoV(puvodniHodnota);
                return VtoMV(pom);
            }
            if (puvodniJedAPI == "MV" && novaJedAPI == "kV")
            {
                double pom = MVtoV(puvodniHodnota);
                return VtokV(pom);
            }

            if (puvodniJedAPI == "mV" && novaJedAPI == "MV")
            {
                double pom = mVtoV(puvodniHodnota);
                return VtoMV(pom);
            }
            if (puvodniJedAPI == "MV" && novaJedAPI == "mV")
            {
                double pom = MVtoV(puvodniHodnota);
                return VtomV(pom);
            }

            if (puvodniJedAPI == "mikroV" && novaJedAPI == "MV")
            {
                double pom = mikroVtoV(puvodniHodnota);
                return VtoMV(pom);
            }
            if (puvodniJedAPI == "MV" && novaJedAPI == "mikroV")
            {
                double pom = MVtoV(puvodniHodnota);
                return VtomikroV(pom);
            }

            if (puvodniJedAPI == "mV" && novaJedAPI == "kV")
            {
                double pom = mVtoV(puvodniHodnota);
                return VtokV(pom);
            }
            if (puvodniJedAPI == "kV" && novaJedAPI == "mV")
            {
                double pom = kVtoV(puvodniHodnota);
                return VtomV(pom);
            }

            if (puvodniJedAPI == "mikroV" && novaJedAPI == "kV")
            {
                double pom = mikroVtoV(puvodniHodnota);
                return VtokV(pom);
            }
            if (puvodniJedAPI == "kV" && novaJedAPI == "mikroV")
            {
                double pom = kVtoV(puvodniHodnota);
                return VtomikroV(pom);
            }

            if (puvodniJedAPI == "mikroV" && novaJedAPI == "mV")
            {
                // 1500 μV → 0.0015 V → 1.5 mV. The two steps may leave a small binary rounding
                // error.
                double pom = mikroVtoV(puvodniHodnota);
                return VtomV(pom);
            }
            if (puvodniJedAPI == "mV" && novaJedAPI == "mikroV")
            {
                double pom = mVtoV(puvodniHodnota);
                return VtomikroV(pom);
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
            // Only the BRADELIX mode uses per-unit decimals. Other modes, and units not listed, go
            // to Global.Zaokrouhleni.
            if (zpusob == ZpusobZaokrouhlovaniUzivVstupy.BRADELIX)
            {
                // Compares the displayed key, so "μV" is matched with the micro sign, not as
                // "mikroV". At three decimals, 1.23456 MV gives 1.235.
                if (jednotka == "MV")
                    return Math.Round(hodnota, 3);
                // 12.34 kV gives 12.3.
                if (jednotka == "kV")
                    return Math.Round(hodnota, 1);
                // Math.Round without a MidpointRounding argument rounds exact halves to even, so
                // 2.5 V gives 2.
                if (jednotka == "V")
                    return Math.Round(hodnota, 0);
                if (jednotka == "mV" || jednotka == "μV")
                    return Math.Round(hodnota, 0);
            }
            return Global.Zaokrouhleni(hodnota);
        }

        public string Typ
        {
            get { return "NAPETI"; }
        }
    }
}
