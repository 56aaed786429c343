/*
 * Unit families that convert through their main SI unit. Each concrete class registers its units
 * in its constructor through Pridat (and, for flow and speed, PridatKod), and the shared base
 * answers name lists, descriptions, conversions and rounding from three hashtables. Every lookup
 * goes key → code → conversion array, so several keys that share one code also share one array.
 * VratHodnotu converts into SI and back out with the inverse formula, and Zaokrouhleni reads the
 * digit count stored in the same array. All registration happens in constructors, so the tables
 * are complete before any query.
 */
using System;
using System.Collections;

namespace evriVan
{
    /// <summary>
    /// Společný základ rodin jednotek, které se převádějí přes hlavní SI jednotku lineárním
    /// vztahem: SI = hodnota * koeficient + posun. Posun je nenulový jen u teploty.
    /// Klíč (jméno, které volající předává) → kód jednotky, kód → {koeficient, posun, počet míst}.
    /// </summary>
    public abstract class JednPrevodPresSI : IJednotky
    {
        /// <summary>
        /// Key (the name callers pass) → unit code. It also holds each code added by PridatKod
        /// mapped to itself, which is how both forms become accepted names.
        /// </summary>
        private Hashtable m_mapaJednotek = new Hashtable();
        /// <summary>
        /// Key → description text. Popisy hands out this same Hashtable object, so changes made
        /// through it affect the family.
        /// </summary>
        private Hashtable m_mapaPopisu = new Hashtable();
        /// <summary>
        /// Code → double[3] {coefficient to SI, offset to SI, decimal places}. The digit count is
        /// stored as a double and cast back to int when rounding.
        /// </summary>
        private Hashtable m_mapaPrevodu = new Hashtable();
        private string m_jmenoSI;
        private string m_typ;

        /// <summary>
        /// typ is the family name returned by Typ (for example DELKA), and jmenoSI is the name
        /// returned by JmenoSIjednotky. Neither is checked against the registered keys.
        /// </summary>
        protected JednPrevodPresSI(string typ, string jmenoSI)
        {
            m_typ = typ;
            m_jmenoSI = jmenoSI;
        }

        /// <summary>
        /// Přidá jednotku: klíč, kód, popis, koeficient do SI, počet desetinných míst pro
        /// zaokrouhlení BRADELIX a posun do SI.
        /// </summary>
        protected void Pridat(string klic, string kod, string popis, double koeficient, int mist, double posun = 0)
        {
            // Hashtable.Add throws ArgumentException on a key already present, so each key and
            // each code can be registered only once per family. A code whose key equals it cannot
            // also be passed to PridatKod.
            m_mapaJednotek.Add(klic, kod);
            m_mapaPopisu.Add(klic, popis);
            m_mapaPrevodu.Add(kod, new double[] { koeficient, posun, mist });
        }

        /// <summary>
        /// Kód jednotky použitý i jako klíč. Hlavní program ukládá kódy (m3h, kmh …), zobrazuje
        /// klíče (m3/h, km/h …), takže se převádí obojí. NazvyJednotek pak vrací obě podoby.
        /// </summary>
        protected void PridatKod(string kod, string popis)
        {
            // Only registers the name. Conversion and rounding look up m_mapaPrevodu by this code,
            // so the same code must also be registered through Pridat; the order of the two calls
            // does not matter.
            m_mapaJednotek.Add(kod, kod);
            m_mapaPopisu.Add(kod, popis);
        }

        public ArrayList NazvyJednotek
        {
            get
            {
                // Hashtable enumeration order is not defined, so the list has no fixed order. It
                // contains every key, including the codes added by PridatKod.
                IDictionaryEnumerator iter = m_mapaJednotek.GetEnumerator();
                ArrayList ar = new ArrayList();
                while (iter.MoveNext())
                {
                    ar.Add(iter.Key.ToString());
                }
                return ar;
            }
        }

        public Hashtable Popisy
        {
            get { return m_mapaPopisu; }
        }

        public string JmenoSIjednotky
        {
            get { return m_jmenoSI; }
        }

        public string Typ
        {
            get { return m_typ; }
        }

        /// <summary>
        /// Převádí hodnotu z jednotky puvodniJednotka do novaJednotka přes SI jednotku.
        /// </summary>
        public double VratHodnotu(string novaJednotka, string puvodniJednotka, double puvodniHodnota)
        {
            // When jednotky.bO is false, every conversion yields 0, even before the identity
            // check.
            if (!jednotky.bO)
                return 0;
            // Identical names return the value unchanged, even when this family does not know the
            // name.
            if (puvodniJednotka == novaJednotka)
                return puvodniHodnota;
            // An unknown source or target name gives -9999 instead of an exception.
            if (!m_mapaJednotek.Contains(puvodniJednotka))
                return -9999;
            if (!m_mapaJednotek.Contains(novaJednotka))
                return -9999;

            double[] puv = (double[])m_mapaPrevodu[m_mapaJednotek[puvodniJednotka]];
            double[] nova = (double[])m_mapaPrevodu[m_mapaJednotek[novaJednotka]];
            // This is a reference comparison. A key and its PridatKod code (m3/h and m3h) resolve
            // to the same array, so the value is returned without arithmetic.
            if (puv == nova)
                return puvodniHodnota;

            // Into SI forward, then out of SI inversely. For example, 212 °F gives si = 212·5/9 +
            // (273.15 − 17.777…) = 373.15, and °C gives (373.15 − 273.15) / 1 = 100.
            double si = puvodniHodnota * puv[0] + puv[1];
            return (si - nova[1]) / nova[0];
        }

        /// <summary>
        /// V režimu BRADELIX zaokrouhlí na počet míst dané jednotky, jinak a u neznámé jednotky
        /// přes Global.Zaokrouhleni.
        /// </summary>
        public double Zaokrouhleni(double hodnota, string jednotka, ZpusobZaokrouhlovaniUzivVstupy zpusob)
        {
            // jednotka may be a key or a PridatKod code. A null or unknown name takes the
            // Global.Zaokrouhleni path, just as any other mode does.
            if (zpusob == ZpusobZaokrouhlovaniUzivVstupy.BRADELIX && jednotka != null && m_mapaJednotek.Contains(jednotka))
            {
                double[] prevod = (double[])m_mapaPrevodu[m_mapaJednotek[jednotka]];
                // Math.Round uses the unit's digit count with its default midpoint-to-even rule:
                // 1.23456 in "m" (4 places) gives 1.2346.
                return Math.Round(hodnota, (int)prevod[2]);
            }
            return Global.Zaokrouhleni(hodnota);
        }
    }

    /// <summary>
    /// Jednotky délky.
    /// </summary>
    public class JednDelky : JednPrevodPresSI
    {
        public JednDelky() : base("DELKA", "m")
        {
            // The last argument is the BRADELIX digit count for the unit. It plays no part in the
            // conversion itself.
            Pridat("mm", "mm", "milimetr", 0.001, 1);
            Pridat("cm", "cm", "centimetr", 0.01, 2);
            Pridat("dm", "dm", "decimetr", 0.1, 3);
            Pridat("m", "m", "metr", 1, 4);
            Pridat("km", "km", "kilometr", 1000, 7);
            Pridat("in", "in", "palec", 0.0254, 3);
            Pridat("ft", "ft", "stopa", 0.3048, 4);
            Pridat("yd", "yd", "yard", 0.9144, 4);
            Pridat("mi", "mi", "míle", 1609.344, 7);
        }
    }

    /// <summary>
    /// Jednotky hmotnosti.
    /// </summary>
    public class JednHmotnosti : JednPrevodPresSI
    {
        public JednHmotnosti() : base("HMOTNOST", "kg")
        {
            Pridat("g", "g", "gram", 0.001, 0);
            Pridat("kg", "kg", "kilogram", 1, 3);
            Pridat("t", "t", "tuna", 1000, 6);
            Pridat("lb", "lb", "libra", 0.45359237, 3);
            Pridat("oz", "oz", "unce", 0.028349523125, 2);
        }
    }

    /// <summary>
    /// Jednotky objemu.
    /// </summary>
    public class JednObjemu : JednPrevodPresSI
    {
        public JednObjemu() : base("OBJEM", "m3")
        {
            Pridat("mm3", "mm3", "krychlový milimetr", 1E-9, 0);
            Pridat("cm3", "cm3", "krychlový centimetr", 1E-6, 0);
            Pridat("dm3", "dm3", "krychlový decimetr", 0.001, 3);
            Pridat("m3", "m3", "krychlový metr", 1, 6);
            Pridat("ml", "ml", "mililitr", 1E-6, 0);
            Pridat("l", "l", "litr", 0.001, 3);
            // Key and code differ ("cu ft" vs "cf") and no PridatKod follows, so only "cu ft" is
            // accepted as a name here.
            Pridat("cu ft", "cf", "krychlová stopa", 0.028316846592, 4);
            Pridat("gal", "gal", "americký galon", 0.003785411784, 3);
        }
    }

    /// <summary>
    /// Jednotky objemového průtoku. Klíče jsou zobrazované texty hlavního programu, jeho kódy
    /// (frmAplikace.m_mapaJednPrutoku) platí také.
    /// </summary>
    public class JednPrutoku : JednPrevodPresSI
    {
        public JednPrutoku() : base("PRUTOK", "m3/s")
        {
            // Cubic foot in m³. The per-minute and per-hour entries divide it by 60 and 3600.
            const double cf = 0.028316846592;
            Pridat("m3/s", "m3s", "krychlový metr za sekundu", 1, 4);
            Pridat("m3/min", "m3min", "krychlový metr za minutu", 1.0 / 60, 3);
            Pridat("m3/h", "m3h", "krychlový metr za hodinu", 1.0 / 3600, 1);
            Pridat("l/s", "ls", "litr za sekundu", 0.001, 2);
            Pridat("l/min", "lmin", "litr za minutu", 0.001 / 60, 1);
            Pridat("l/h", "lh", "litr za hodinu", 0.001 / 3600, 0);
            Pridat("cf/s", "cfs", "krychlová stopa za sekundu", cf, 3);
            Pridat("cf/min", "cfmin", "krychlová stopa za minutu", cf / 60, 1);
            Pridat("cf/h", "cfh", "krychlová stopa za hodinu", cf / 3600, 0);

            // Each code becomes a name of its own, so both "m3/h" and "m3h" convert. Converting
            // between the two returns the input through the shared array.
            PridatKod("m3s", "krychlový metr za sekundu");
            PridatKod("m3min", "krychlový metr za minutu");
            PridatKod("m3h", "krychlový metr za hodinu");
            PridatKod("ls", "litr za sekundu");
            PridatKod("lmin", "litr za minutu");
            PridatKod("lh", "litr za hodinu");
            PridatKod("cfs", "krychlová stopa za sekundu");
            PridatKod("cfmin", "krychlová stopa za minutu");
            PridatKod("cfh", "krychlová stopa za hodinu");
        }
    }

    /// <summary>
    /// Jednotky rychlosti. Kódy hlavního programu (frmAplikace.m_mapaJednRychlosti) platí také.
    /// </summary>
    public class JednRychlosti : JednPrevodPresSI
    {
        public JednRychlosti() : base("RYCHLOST", "m/s")
        {
            // Key and code differ for all units except MPH. Only ms, kmh and mmin are added below
            // as extra names, so "fts" and "ftmin" are not accepted.
            Pridat("m/s", "ms", "metr za sekundu", 1, 2);
            Pridat("km/h", "kmh", "kilometr za hodinu", 1 / 3.6, 1);
            Pridat("m/min", "mmin", "metr za minutu", 1.0 / 60, 1);
            Pridat("MPH", "MPH", "míle za hodinu", 0.44704, 1);
            Pridat("ft/s", "fts", "stopa za sekundu", 0.3048, 2);
            Pridat("ft/min", "ftmin", "stopa za minutu", 0.00508, 0);

            PridatKod("ms", "metr za sekundu");
            PridatKod("kmh", "kilometr za hodinu");
            PridatKod("mmin", "metr za minutu");
        }
    }

    /// <summary>
    /// Jednotky teploty: převod posunem a koeficientem přes kelvin.
    /// </summary>
    public class JednTeploty : JednPrevodPresSI
    {
        public JednTeploty() : base("TEPLOTA", "K")
        {
            Pridat("K", "K", "kelvin", 1, 1);
            // °C uses coefficient 1 and offset 273.15: 20 °C → 293.15 K.
            Pridat("°C", "C", "stupeň Celsia", 1, 1, 273.15);
            // °F: K = (F - 32) * 5/9 + 273.15
            Pridat("°F", "F", "stupeň Fahrenheita", 5.0 / 9, 1, 273.15 - 32 * 5.0 / 9);
        }
    }

    /// <summary>
    /// Jednotky elektrického proudu.
    /// </summary>
    public class JednElProudu : JednPrevodPresSI
    {
        public JednElProudu() : base("ELPROUD", "A")
        {
            Pridat("kA", "kA", "kiloampér", 1000, 3);
            Pridat("A", "A", "ampér", 1, 2);
            Pridat("mA", "mA", "miliampér", 0.001, 0);
            Pridat("μA", "mikroA", "mikroampér", 1E-6, 0);
        }
    }

    /// <summary>
    /// Jednotky elektrické vodivosti.
    /// </summary>
    public class JednElVodivosti : JednPrevodPresSI
    {
        public JednElVodivosti() : base("ELVODIVOST", "S")
        {
            Pridat("S", "S", "siemens", 1, 3);
            Pridat("mS", "mS", "milisiemens", 0.001, 1);
            Pridat("μS", "mikroS", "mikrosiemens", 1E-6, 0);
        }
    }

    /// <summary>
    /// Jednotky energie.
    /// </summary>
    public class JednEnergie : JednPrevodPresSI
    {
        public JednEnergie() : base("ENERGIE", "J")
        {
            Pridat("J", "J", "joule", 1, 0);
            Pridat("kJ", "kJ", "kilojoule", 1000, 3);
            Pridat("MJ", "MJ", "megajoule", 1E6, 6);
            Pridat("Wh", "Wh", "watthodina", 3600, 2);
            Pridat("kWh", "kWh", "kilowatthodina", 3.6E6, 5);
            Pridat("cal", "cal", "kalorie", 4.1868, 0);
            Pridat("kcal", "kcal", "kilokalorie", 4186.8, 3);
            Pridat("BTU", "BTU", "britská tepelná jednotka", 1055.05585262, 2);
        }
    }

    /// <summary>
    /// Jednotky hustoty.
    /// </summary>
    public class JednHustoty : JednPrevodPresSI
    {
        public JednHustoty() : base("HUSTOTA", "kg/m3")
        {
            Pridat("kg/m3", "kgm3", "kilogram na krychlový metr", 1, 2);
            Pridat("g/cm3", "gcm3", "gram na krychlový centimetr", 1000, 5);
            // g/l has the same coefficient as kg/m3 but its own array. A conversion between them
            // therefore runs the arithmetic (v·1 + 0) / 1 instead of the shortcut.
            Pridat("g/l", "gl", "gram na litr", 1, 2);
            // Pound in kg divided by cubic foot in m³, about 16.018 kg/m3 per lb/cu ft.
            Pridat("lb/cu ft", "lbcf", "libra na krychlovou stopu", 0.45359237 / 0.028316846592, 3);
        }
    }

    /// <summary>
    /// Jednotky intenzity magnetického pole.
    /// </summary>
    public class JednIntenzityMagnPole : JednPrevodPresSI
    {
        public JednIntenzityMagnPole() : base("INTENZITAMAGP", "A/m")
        {
            Pridat("A/m", "Am", "ampér na metr", 1, 1);
            Pridat("kA/m", "kAm", "kiloampér na metr", 1000, 4);
            Pridat("A/cm", "Acm", "ampér na centimetr", 100, 3);
            // 1 Oe = 1000 / (4π) A/m
            Pridat("Oe", "Oe", "oersted", 1000 / (4 * Math.PI), 3);
        }
    }

    /// <summary>
    /// Jednotky intenzity osvětlení.
    /// </summary>
    public class JednIntenzityOsvetleni : JednPrevodPresSI
    {
        public JednIntenzityOsvetleni() : base("INTENZITAOSVETL", "lx")
        {
            Pridat("lx", "lx", "lux", 1, 0);
            Pridat("klx", "klx", "kilolux", 1000, 3);
            // 1 fc = 1 lm/sq ft = 1 / 0.09290304 lx
            Pridat("fc", "fc", "footcandle", 1 / 0.09290304, 1);
        }
    }

    /// <summary>
    /// Jednotky kvadratického momentu průřezu.
    /// </summary>
    public class JednKvadrMomentuPrurezu : JednPrevodPresSI
    {
        public JednKvadrMomentuPrurezu() : base("KVADRMOMPRUREZU", "m4")
        {
            Pridat("m4", "m4", "metr na čtvrtou", 1, 10);
            Pridat("cm4", "cm4", "centimetr na čtvrtou", 1E-8, 2);
            Pridat("mm4", "mm4", "milimetr na čtvrtou", 1E-12, 0);
            Pridat("in4", "in4", "palec na čtvrtou", 0.0254 * 0.0254 * 0.0254 * 0.0254, 3);
        }
    }

    /// <summary>
    /// Jednotky magnetické indukce.
    /// </summary>
    public class JednMagnIndukce : JednPrevodPresSI
    {
        public JednMagnIndukce() : base("MAGINDUKCE", "T")
        {
            Pridat("T", "T", "tesla", 1, 4);
            Pridat("mT", "mT", "militesla", 0.001, 2);
            Pridat("μT", "mikroT", "mikrotesla", 1E-6, 0);
            Pridat("G", "G", "gauss", 1E-4, 1);
        }
    }

    /// <summary>
    /// Jednotky magnetického toku.
    /// </summary>
    public class JednMagnToku : JednPrevodPresSI
    {
        public JednMagnToku() : base("MAGTOK", "Wb")
        {
            Pridat("Wb", "Wb", "weber", 1, 6);
            Pridat("mWb", "mWb", "miliweber", 0.001, 3);
            Pridat("μWb", "mikroWb", "mikroweber", 1E-6, 0);
            Pridat("Mx", "Mx", "maxwell", 1E-8, 0);
        }
    }
}
