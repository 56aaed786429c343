using System;
using System.Collections;
using System.Linq;

namespace evriVan
{
    /// <summary>
    /// Jednotky času.
    /// </summary>
    public class JednCasu : IJednotky
    {
        /// <summary>
        /// Maps each unit key that callers pass to the code the conversion branches test. For time
        /// the key and the code are the same. A new unit needs an entry here, an entry in
        /// m_mapaPopisu and a branch in VratHodnotu.
        /// </summary>
        private Hashtable m_mapaJednotek = new Hashtable();
        private Hashtable m_mapaPopisu = new Hashtable();

        /// <summary>
        /// Konstruktor objektu jednotky času
        /// </summary>
        public JednCasu()
        {
            m_mapaJednotek.Add("s", "s");
            m_mapaJednotek.Add("min", "min");
            m_mapaJednotek.Add("h", "h");

            m_mapaPopisu.Add("s", "sekunda");
            m_mapaPopisu.Add("min", "minuta");
            m_mapaPopisu.Add("h", "hodina");
        }

        /// <summary>
        /// Názvy jednotek uložené v tomto objektu jako pole ArrayList
        /// </summary>
        public ArrayList NazvyJednotek
        {
            get
            {
                // Hashtable enumeration order is not defined, so the names need not follow the
                // order they were added. A new list is built on each call.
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
            // Returns the table itself, so changes made by a caller alter this object's
            // descriptions.
            get { return m_mapaPopisu; }
        }
        /// <summary>
        /// jméno hlavní SI jednotky v tomto objektu uložené. Ostatní jednotky se určují podle tohoto objektu
        /// </summary>
        public string JmenoSIjednotky
        {
            // Seconds is the unit that minutes and hours pass through when converted to each
            // other.
            get { return "s"; }
        }

        public string Typ
        {
            get { return "CAS"; }
        }
        /// <summary>
        /// Převádí hodiny do sekund
        /// </summary>
        /// <param name="h">hodiny</param>
        /// <returns>sekundy</returns>
        private double htos(double h)
        {
            return (double)h * 3600;
        }
        /// <summary>
        /// Převádí sekundy na hodiny
        /// </summary>
        /// <param name="s">sekundy</param>
        /// <returns>hodiny</returns>
        private double stoh(double s)
        {
            return s / 3600;
        }
        /// <summary>
        /// Převádí minuty do sekund
        /// </summary>
        /// <param name="min">minuty</param>
        /// <returns>sekundy</returns>
        private double mintos(double min)
        {
            return (double)min * 60;
        }
        /// <summary>
        /// Převádí sekundy na minuty
        /// </summary>
        /// <param name="s">sekundy</param>
        /// <returns>minuty</returns>
        private double stomin(double s)
        {
            return s / 60;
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
            // While jednotky.bO is false, every call returns 0 before any unit check, even for
            // identical units.
            if (!jednotky.bO)
                return 0;
            // Equal units return the value unchanged before the map check. An unlisted unit given
            // on both sides is therefore not reported as -9999.
            if (puvodniJednotka == novaJednotka)
                return puvodniHodnota;

            // -9999 is the result for a unit not in the map, and callers have to test for it.
            // Hashtable.Contains throws ArgumentNullException on a null key, so one null unit with
            // a non-null other unit raises it here.
            if (!m_mapaJednotek.Contains(puvodniJednotka))
                return -9999;
            if (!m_mapaJednotek.Contains(novaJednotka))
                return -9999;

            string novaJedAPI = (string)m_mapaJednotek[novaJednotka];
            string puvodniJedAPI = (string)m_mapaJednotek[puvodniJednotka];

            if (puvodniJedAPI == "h" && novaJedAPI == "s")
                return htos(puvodniHodnota);
            if (puvodniJedAPI == "s" && novaJedAPI == "h")
                return stoh(puvodniHodnota);

            if (puvodniJedAPI == "min" && novaJedAPI == "s")
                return mintos(puvodniHodnota);
            if (puvodniJedAPI == "s" && novaJedAPI == "min")
                return stomin(puvodniHodnota);

            if (puvodniJedAPI == "min" && novaJedAPI == "h")
            {
                // Minutes to hours goes through seconds: 90 min → 5400 s → 1.5 h.
                double hPom = mintos(puvodniHodnota);
                return stoh(hPom);
            }
            if (puvodniJedAPI == "h" && novaJedAPI == "min")
            {
                // 2 h → 7200 s → 120 min.
                double hPom = htos(puvodniHodnota);
                return stomin(hPom);
            }
            // With s, min and h, every distinct pair has a branch above. This is reached only if a
            // unit is added to the map without one.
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
            // The unit and the rounding mode are not used; every value goes through
            // Global.Zaokrouhleni.
            return Global.Zaokrouhleni(hodnota);
        }
    }
}
