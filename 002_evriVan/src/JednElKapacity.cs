using System;
using System.Collections;
using System.Linq;

namespace evriVan
{
    /// <summary>
    /// Jednotky elektrické kapacity.
    /// </summary>
    public class JednElKapacity : IJednotky
    {
        /// <summary>
        /// Maps the displayed key to the code the branches test. Only "μF" differs, becoming
        /// "mikroF", so the branches never compare against the micro sign.
        /// </summary>
        private Hashtable m_mapaJednotek = new Hashtable();
        private Hashtable m_mapaPopisu = new Hashtable();

        /// <summary>
        /// Konstruktor objektu jednotky el. kapacity
        /// </summary>
        public JednElKapacity()
        {
            m_mapaJednotek.Add("F", "F");
            m_mapaJednotek.Add("mF", "mF");
            m_mapaJednotek.Add("μF", "mikroF");
            m_mapaJednotek.Add("nF", "nF");
            m_mapaJednotek.Add("pF", "pF");

            m_mapaPopisu.Add("F", "farad");
            m_mapaPopisu.Add("mF", "milifarad");
            m_mapaPopisu.Add("μF", "mikrofarad");
            m_mapaPopisu.Add("nF", "nanofarad");
            m_mapaPopisu.Add("pF", "pikofarad");
        }

        /// <summary>
        /// Názvy jednotek uložené v tomto objektu jako pole ArrayList
        /// </summary>
        public ArrayList NazvyJednotek
        {
            get
            {
                // The names follow Hashtable enumeration order, not the order they were added.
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
            // Returns "μF", the unit every conversion pair passes through, rather than F.
            get { return "μF"; }
        }

        /// <summary>
        /// Převádí farady do mikrofaradů
        /// </summary>
        /// <param name="F">farady</param>
        /// <returns>mikrofarady</returns>
        private double FtomikroF(double F)
        {
            // 1 F = 1 000 000 μF, so 0.002 F gives 2000 μF.
            return (double)F * 1000000;
        }
        /// <summary>
        /// Převádí mikrofarady do faradu
        /// </summary>
        /// <param name="mikroF">mikrofarady</param>
        /// <returns>farady</returns>
        private double mikroFtoF(double mikroF)
        {
            return mikroF / 1000000;
        }

        /// <summary>
        /// Převádí milifarady do mikrofaradů
        /// </summary>
        /// <param name="mF">milifarady</param>
        /// <returns>mikrofarady</returns>
        private double mFtomikroF(double mF)
        {
            // 1 mF = 1000 μF, so 3 mF gives 3000 μF.
            return (double)mF * 1000;
        }
        /// <summary>
        /// Převádí mikrofarady do milifaradů
        /// </summary>
        /// <param name="mikroF">mikrofarady</param>
        /// <returns>milifarady</returns>
        private double mikroFtomF(double mikroF)
        {
            return mikroF / 1000;
        }

        /// <summary>
        /// Převádí nanofarady do mikrofaradů
        /// </summary>
        /// <param name="nF">nanofarady</param>
        /// <returns>mikrofarady</returns>
        private double nFtomikroF(double nF)
        {
            // The source unit is smaller, so this divides: 470 nF gives 0.47 μF.
            return (double)nF / 1000;
        }
        /// <summary>
        /// Převádí mikrofarady do nanofaradů
        /// </summary>
        /// <param name="mikroF">mikrofarady</param>
        /// <returns>nanofarady</returns>
        private double mikroFtonF(double mikroF)
        {
            return (double)mikroF * 1000;
        }

        /// <summary>
        /// Převádí pikofarady do mikrofaradů
        /// </summary>
        /// <param name="pF">pikofarady</param>
        /// <returns>mikrofarady</returns>
        private double pFtomikroF(double pF)
        {
            // 2200 pF gives 0.0022 μF.
            return (double)pF / 1000000;
        }
        /// <summary>
        /// Převádí mikrofarady do pikofaradů
        /// </summary>
        /// <param name="mikroF">mikrofarady</param>
        /// <returns>pikofarady</returns>
        private double mikroFtopF(double mikroF)
        {
            return (double)mikroF * 1000000;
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
            // Returns 0 for any input while jednotky.bO is false.
            if (!jednotky.bO)
                return 0;
            // Equal keys return the value as is, even when the key is not in the map.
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

            // These are the direct pairs to and from μF. Every other pair below converts to μF
            // first and then out of it.
            if (puvodniJedAPI == "F" && novaJedAPI == "mikroF")
                return FtomikroF(puvodniHodnota);
            if (puvodniJedAPI == "mikroF" && novaJedAPI == "F")
                return mikroFtoF(puvodniHodnota);

            if (puvodniJedAPI == "mF" && novaJedAPI == "mikroF")
                return mFtomikroF(puvodniHodnota);
            if (puvodniJedAPI == "mikroF" && novaJedAPI == "mF")
                return mikroFtomF(puvodniHodnota);

            if (puvodniJedAPI == "nF" && novaJedAPI == "mikroF")
                return nFtomikroF(puvodniHodnota);
            if (puvodniJedAPI == "mikroF" && novaJedAPI == "nF")
                return mikroFtonF(puvodniHodnota);

            if (puvodniJedAPI == "pF" && novaJedAPI == "mikroF")
                return pFtomikroF(puvodniHodnota);
            if (puvodniJedAPI == "mikroF" && novaJedAPI == "pF")
                return mikroFtopF(puvodniHodnota);

            if (puvodniJedAPI == "mF" && novaJedAPI == "F")
            {
                // 5 mF → 5000 μF → 0.005 F.
                double pom = mFtomikroF(puvodniHodnota);
                return mikroFtoF(pom);
            }
            if (puvodniJedAPI == "F" && novaJedAPI == "mF")
            {
                double pom = FtomikroF(puvodniHodnota);
                return mikroFtomF(pom);
            }

            if (puvodniJedAPI == "nF" && novaJedAPI == "F")
            {
                // 100 nF → 0.1 μF → 0.0000001 F.
                double pom = nFtomikroF(puvodniHodnota);
                return mikroFtoF(pom);
            }
            if (puvodniJedAPI == "F" && novaJedAPI == "nF")
            {
                double pom = FtomikroF(puvodniHodnota);
                return mikroFtonF(pom);
            }

            if (puvodniJedAPI == "pF" && novaJedAPI == "F")
            {
                double pom = pFtomikroF(puvodniHodnota);
                return mikroFtoF(pom);
            }
            if (puvodniJedAPI == "F" && novaJedAPI == "pF")
            {
                double pom = FtomikroF(puvodniHodnota);
                return mikroFtopF(pom);
            }

            if (puvodniJedAPI == "nF" && novaJedAPI == "mF")
            {
                double pom = nFtomikroF(puvodniHodnota);
                return mikroFtomF(pom);
            }
            if (puvodniJedAPI == "mF" && novaJedAPI == "nF")
            {
                double pom = mFtomikroF(puvodniHodnota);
                return mikroFtonF(pom);
            }

            if (puvodniJedAPI == "pF" && novaJedAPI == "mF")
            {
                double pom = pFtomikroF(puvodniHodnota);
                return mikroFtomF(pom);
            }
            if (puvodniJedAPI == "mF" && novaJedAPI == "pF")
            {
                double pom = mFtomikroF(puvodniHodnota);
                return mikroFtopF(pom);
            }

            if (puvodniJedAPI == "pF" && novaJedAPI == "nF")
            {
                // 2200 pF → 0.0022 μF → 2.2 nF. The two steps can leave a small binary rounding
                // error in the last digits.
                double pom = pFtomikroF(puvodniHodnota);
                return mikroFtonF(pom);
            }
            if (puvodniJedAPI == "nF" && novaJedAPI == "pF")
            {
                double pom = nFtomikroF(puvodniHodnota);
                return mikroFtopF(pom);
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
            // The unit and the rounding mode are ignored here.
            return Global.Zaokrouhleni(hodnota);
        }

        public string Typ
        {
            get { return "ELKAPACITA"; }
        }
    }
}
