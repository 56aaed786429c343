using System;
using System.Collections;
using System.Linq;

namespace evriVan
{
    /// <summary>
    /// Jednotky elektrického náboje.
    /// </summary>
    public class JednElNaboje : IJednotky
    {
        /// <summary>
        /// Maps the displayed key to the branch code; "μC" becomes "mikroC". As and Ah sit beside
        /// the coulomb units and convert through C.
        /// </summary>
        private Hashtable m_mapaJednotek = new Hashtable();
        private Hashtable m_mapaPopisu = new Hashtable();

        /// <summary>
        /// Konstruktor objektu jednotky el. náboje
        /// </summary>
        public JednElNaboje()
        {
            m_mapaJednotek.Add("C", "C");
            m_mapaJednotek.Add("mC", "mC");
            m_mapaJednotek.Add("μC", "mikroC");
            m_mapaJednotek.Add("As", "As");
            m_mapaJednotek.Add("Ah", "Ah");

            m_mapaPopisu.Add("C", "coulomb");
            m_mapaPopisu.Add("mC", "milicoulomb");
            m_mapaPopisu.Add("μC", "mikrocoulomb");
            m_mapaPopisu.Add("As", "ampér sekunda");
            m_mapaPopisu.Add("Ah", "ampér hodina");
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
            // C is the unit every conversion pair passes through.
            get { return "C"; }
        }

        /// <summary>
        /// Převádí milicoulomby do coulombů
        /// </summary>
        /// <param name="mC">milicoulomby</param>
        /// <returns>coulomby</returns>
        private double mCtoC(double mC)
        {
            // 1500 mC gives 1.5 C.
            return mC / 1000;
        }
        /// <summary>
        /// Převádí coulomby do milicoulombů
        /// </summary>
        /// <param name="C">coulomby</param>
        /// <returns>milicoulomby</returns>
        private double CtomC(double C)
        {
            return (double)C * 1000;
        }

        /// <summary>
        /// Převádí mikrocoulomby do coulombů
        /// </summary>
        /// <param name="mikroC">mikrocoulomby</param>
        /// <returns>coulomby</returns>
        private double mikroCtoC(double mikroC)
        {
            // 250 000 μC gives 0.25 C.
            return mikroC / 1000000;
        }
        /// <summary>
        /// Převádí coulomby do  mikrocoulombů
        /// </summary>
        /// <param name="C">coulomby</param>
        /// <returns>mikrocoulomby</returns>
        private double CtomikroC(double C)
        {
            return (double)C * 1000000;
        }

        /// <summary>
        /// Převádí ampér sekundy do coulombů
        /// </summary>
        /// <param name="As">ampér sekundy</param>
        /// <returns>coulomby</returns>
        private double AstoC(double As)
        {
            // 1 A·s equals 1 C, so both directions return the value unchanged. This keeps As pairs
            // in the same two-step pattern as the other units.
            return As;
        }
        /// <summary>
        /// Převádí coulomby do  ampér sekund
        /// </summary>
        /// <param name="C">coulomby</param>
        /// <returns>ampér sekundy</returns>
        private double CtoAs(double C)
        {
            return C;
        }

        /// <summary>
        /// Převádí ampér hodiny do coulombů
        /// </summary>
        /// <param name="Ah">ampér hodiny</param>
        /// <returns>coulomby</returns>
        private double AhtoC(double Ah)
        {
            // An hour has 3600 s, so 2 Ah gives 7200 C.
            return Ah * 3600;
        }
        /// <summary>
        /// Převádí coulomby do  ampér hodin
        /// </summary>
        /// <param name="C">coulomby</param>
        /// <returns>ampér hodiny</returns>
        private double CtoAh(double C)
        {
            // 7200 C gives 2 Ah.
            return C / 3600;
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
            // Returns 0 for every input while jednotky.bO is false, ahead of all unit checks.
            if (!jednotky.bO)
                return 0;
            // Equal keys pass the value through, even when the key is not in the map.
            if (puvodniJednotka == novaJednotka)
                return puvodniHodnota;

            // -9999 marks an unknown unit. A null key with a non-null other unit makes
            // Hashtable.Contains throw ArgumentNullException.
            if (!m_mapaJednotek.Contains(puvodniJednotka))
                return -9999;
            if (!m_mapaJednotek.Contains(novaJednotka))
                return -9999;

            string novaJedAPI = (string)m_mapaJednotek[novaJednotka];
            string puvodniJedAPI = (string)m_mapaJednotek[puvodniJednotka];

            if (puvodniJedAPI == "mC" && novaJedAPI == "C")
                return mCtoC(puvodniHodnota);
            if (puvodniJedAPI == "C" && novaJedAPI == "mC")
                return CtomC(puvodniHodnota);

            if (puvodniJedAPI == "mikroC" && novaJedAPI == "C")
                return mikroCtoC(puvodniHodnota);
            if (puvodniJedAPI == "C" && novaJedAPI == "mikroC")
                return CtomikroC(puvodniHodnota);

            if (puvodniJedAPI == "As" && novaJedAPI == "C")
                return AstoC(puvodniHodnota);
            if (puvodniJedAPI == "C" && novaJedAPI == "As")
                return CtoAs(puvodniHodnota);

            if (puvodniJedAPI == "Ah" && novaJedAPI == "C")
                return AhtoC(puvodniHodnota);
            if (puvodniJedAPI == "C" && novaJedAPI == "Ah")
                return CtoAh(puvodniHodnota);

            // Pairs that do not involve C convert to C first: 2500 μC → 0.0025 C → 2.5 mC.
            if (puvodniJedAPI == "mikroC" && novaJedAPI == "mC")
            {
                double pom = mikroCtoC(puvodniHodnota);
                return CtomC(pom);
            }
            if (puvodniJedAPI == "mC" && novaJedAPI == "mikroC")
            {
                double pom = mCtoC(puvodniHodnota);
                return CtomikroC(pom);
            }

            if (puvodniJedAPI == "As" && novaJedAPI == "mC")
            {
                double pom = AstoC(puvodniHodnota);
                return CtomC(pom);
            }
            if (puvodniJedAPI == "mC" && novaJedAPI == "As")
            {
                double pom = mCtoC(puvodniHodnota);
                return CtoAs(pom);
            }

            if (puvodniJedAPI == "Ah" && novaJedAPI == "mC")
            {
                // 0.5 Ah → 1800 C → 1 800 000 mC.
                double pom = AhtoC(puvodniHodnota);
                return CtomC(pom);
            }
            if (puvodniJedAPI == "mC" && novaJedAPI == "Ah")
            {
                double pom = mCtoC(puvodniHodnota);
                return CtoAh(pom);
            }

            if (puvodniJedAPI == "As" && novaJedAPI == "mikroC")
            {
                double pom = AstoC(puvodniHodnota);
                return CtomikroC(pom);
            }
            if (puvodniJedAPI == "mikroC" && novaJedAPI == "As")
            {
                double pom = mikroCtoC(puvodniHodnota);
                return CtoAs(pom);
            }

            if (puvodniJedAPI == "Ah" && novaJedAPI == "mikroC")
            {
                double pom = AhtoC(puvodniHodnota);
                return CtomikroC(pom);
            }
            if (puvodniJedAPI == "mikroC" && novaJedAPI == "Ah")
            {
                // 3 600 000 μC → 3.6 C → 0.001 Ah.
                double pom = mikroCtoC(puvodniHodnota);
                return CtoAh(pom);
            }

            if (puvodniJedAPI == "Ah" && novaJedAPI == "As")
            {
                // 1 Ah → 3600 C → 3600 As.
                double pom = AhtoC(puvodniHodnota);
                return CtoAs(pom);
            }
            if (puvodniJedAPI == "As" && novaJedAPI == "Ah")
            {
                double pom = AstoC(puvodniHodnota);
                return CtoAh(pom);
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
            // The unit and the rounding mode are ignored.
            return Global.Zaokrouhleni(hodnota);
        }
        public string Typ
        {
            get { return "ELNABOJ"; }
        }
    }
}
