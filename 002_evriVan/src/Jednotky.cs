/*
 * Converts values between units of seven physical quantities (moment, rotational speed, force,
 * stiffness, angle, power and acceleration), with one class per quantity, each implementing
 * IJednotky in the same way. Each class keeps two Hashtables keyed by the unit name shown to
 * users: one maps that name to a short internal code, the other maps it to a description.
 * VratHodnotu returns 0.0 while jednotky.bO is false, returns the value unchanged when both names
 * are equal, and returns -9999.0 for an unregistered name. Otherwise it turns both names into
 * codes and runs the hard-coded branch for that pair of codes. Classes with three or more units
 * convert through one hub unit, so most of their branches chain a helper into the hub and a helper
 * out of it. Zaokrouhleni either applies decimals per unit in BRADELIX mode or hands the value to
 * Global.Zaokrouhleni.
 */
using System;
using System.Collections;
using System.Windows.Forms;
namespace evriVan
{
    #region zakladni jednotky
    /// <summary>
    /// Converts torque between Nm and Ncm, with a factor of 100 in both directions.
    /// </summary>
    public class JednMomentSily : IJednotky
    {
        /// <summary>
        /// Maps each unit name shown to users to the code that VratHodnotu matches on; here names
        /// and codes are the same. Hashtable.Add throws on a duplicate key, so each name can be
        /// registered only once.
        /// </summary>
        Hashtable m_mapaJednotek = new Hashtable();
        /// <summary>
        /// Maps the same names to descriptions. Popisy returns this same instance rather than a
        /// copy, so a caller that edits it changes this object's descriptions.
        /// </summary>
        Hashtable m_mapaPopisu = new Hashtable();
        public JednMomentSily()
        {
            m_mapaJednotek.Add("Nm", "Nm");
            m_mapaJednotek.Add("Ncm", "Ncm");

            m_mapaPopisu.Add("Nm", "newton metr");
            m_mapaPopisu.Add("Ncm", "newton centimetr");
        }

        #region IJednotky Members

        /// <summary>
        /// Builds a new list of the registered names on every read. The order follows the
        /// Hashtable's internal buckets, not the order of the Add calls, so callers must not rely
        /// on it.
        /// </summary>
        public ArrayList NazvyJednotek
        {
            get
            {
                IDictionaryEnumerator and = m_mapaJednotek.GetEnumerator();
                ArrayList arlNazvy = new ArrayList();
                while (and.MoveNext())
                {
                    arlNazvy.Add(and.Key.ToString());
                }
                return arlNazvy;
            }
        }

        public Hashtable Popisy
        {
            get { return m_mapaPopisu; }
        }

        /// <summary>
        /// Names the unit treated as the SI unit; it is one of the keys of m_mapaJednotek.
        /// </summary>
        public string JmenoSIjednotky
        {
            get { return "Nm"; }
        }

        private double NmtoNcm(double Nm)
        {
            // Example: 0.35 Nm gives 35 Ncm, and NcmtoNm turns 35 Ncm back into 0.35 Nm.
            return Nm * 100.0;
        }
        private double NcmtoNm(double Ncm)
        {
            return Ncm / 100.0;
        }
        /// <summary>
        /// The target unit comes first and the source unit second; swapping them inverts the
        /// conversion without any error.
        /// </summary>
        public double VratHodnotu(string novaJednotka, string puvodniJednotka, double puvodniHodnota)
        {
            // This check runs first, so while jednotky.bO is false every call yields 0.0, even
            // when the two units are identical.
            if (!jednotky.bO) return 0.0;
            // Equal names return the value before any lookup, so even an unregistered name
            // converted to itself passes through. The comparison is case-sensitive, so "nm" does
            // not match "Nm" and later gives -9999.0.
            if (puvodniJednotka == novaJednotka) return puvodniHodnota;
            if (!m_mapaJednotek.Contains(puvodniJednotka)) return -9999.0;
            if (!m_mapaJednotek.Contains(novaJednotka)) return -9999.0;
            // The branches test codes rather than display names, so a unit's displayed name can
            // change in the constructor without touching these branches.
            string strNovaJednotka = (string)m_mapaJednotek[novaJednotka];
            string strPuvodniJednotka = (string)m_mapaJednotek[puvodniJednotka];
            if (strPuvodniJednotka == "Ncm" && strNovaJednotka == "Nm")
            {
                return NcmtoNm(puvodniHodnota);
            }
            if (strPuvodniJednotka == "Nm" && strNovaJednotka == "Ncm")
            {
                return NmtoNcm(puvodniHodnota);
            }
            return -9999.0;
        }

        #endregion iJednotky Members

        #region IJednotky Members


        /// <summary>
        /// In BRADELIX mode, "Nm" keeps one decimal and "Ncm" none. Any other mode, or another unit
        /// name, falls through to Global.Zaokrouhleni. Halves round to even: 12.5 Ncm gives 12.
        /// </summary>
        public double Zaokrouhleni(double hodnota, string jednotka, ZpusobZaokrouhlovaniUzivVstupy zpusob)
        {
            // Outside BRADELIX mode the unit name plays no part in rounding.
            if (zpusob == ZpusobZaokrouhlovaniUzivVstupy.BRADELIX)
            {
                if (jednotka == "Nm")
                {
                    return Math.Round(hodnota, 1);
                }
                if (jednotka == "Ncm")
                {
                    return Math.Round(hodnota, 0);
                }
            }
            return Global.Zaokrouhleni(hodnota);
        }

        /// <summary>
        /// A fixed category string; each class here returns a different one, so it tells the
        /// quantities apart.
        /// </summary>
        public string Typ
        {
            get { return "MOMENT"; }
        }

        #endregion
    }
    /// <summary>
    /// Converts rotational speed between revolutions per minute and per second.
    /// </summary>
    public class JednOtacek : IJednotky
    {
        Hashtable m_mapaJednotek = new Hashtable();
        Hashtable m_mapaPopisu = new Hashtable();
        public JednOtacek()
        {
            // The display names contain a slash, so they are mapped to codes without one, and the
            // branches test those codes.
            m_mapaJednotek.Add("1/min", "otmin");
            m_mapaJednotek.Add("1/s", "ots");

            m_mapaPopisu.Add("1/min", "otáčky za minutu");
            m_mapaPopisu.Add("1/s", "otáčky za sekundu");
        }

        #region IJednotky Members

        public ArrayList NazvyJednotek
        {
            get
            {
                IDictionaryEnumerator and = m_mapaJednotek.GetEnumerator();
                ArrayList arlNazvy = new ArrayList();
                while (and.MoveNext())
                {
                    arlNazvy.Add(and.Key.ToString());
                }
                return arlNazvy;
            }
        }

        public Hashtable Popisy
        {
            get { return m_mapaPopisu; }
        }

        public string JmenoSIjednotky
        {
            get { return "1/min"; }
        }

        private double otstootmin(double ots)
        {
            // Example: 2 1/s gives 120 1/min, and the reverse divides, so 90 1/min gives 1.5 1/s.
            return ots * 60.0;
        }
        private double otmintoots(double otmin)
        {
            return otmin / 60.0;
        }
        public double VratHodnotu(string novaJednotka, string puvodniJednotka, double puvodniHodnota)
        {
            if (!jednotky.bO) return 0.0;
            if (puvodniJednotka == novaJednotka) return puvodniHodnota;
            if (!m_mapaJednotek.Contains(puvodniJednotka)) return -9999.0;
            if (!m_mapaJednotek.Contains(novaJednotka)) return -9999.0;
            string strNovaJednotka = (string)m_mapaJednotek[novaJednotka];
            string strPuvodniJednotka = (string)m_mapaJednotek[puvodniJednotka];
            if (strPuvodniJednotka == "ots" && strNovaJednotka == "otmin")
            {
                return otstootmin(puvodniHodnota);
            }
            if (strPuvodniJednotka == "otmin" && strNovaJednotka == "ots")
            {
                return otmintoots(puvodniHodnota);
            }
            // With two codes, both pairs of differing units are handled above, so this value comes
            // only from a code that has no branch.
            return -9999.0;
        }

        #endregion iJednotky Members

        #region IJednotky Members


        /// <summary>
        /// The mode and unit are ignored, and every value goes to Global.Zaokrouhleni.
        /// </summary>
        public double Zaokrouhleni(double hodnota, string jednotka, ZpusobZaokrouhlovaniUzivVstupy zpusob)
        {
            return Global.Zaokrouhleni(hodnota);
        }

        public string Typ
        {
            get { return "OTACKY"; }
        }

        #endregion
    }
    /// <summary>
    /// Converts force between newton and kilopond using 1 kp = 9.80665 N.
    /// </summary>
    public class JednSily : IJednotky
    {
        Hashtable m_mapaJednotek = new Hashtable();
        Hashtable m_mapaPopisu = new Hashtable();
        public JednSily()
        {
            m_mapaJednotek.Add("N", "N");
            m_mapaJednotek.Add("kp", "kp");

            m_mapaPopisu.Add("N", "newton");
            m_mapaPopisu.Add("kp", "kilopond");
        }

        #region IJednotky Members

        public ArrayList NazvyJednotek
        {
            get
            {
                IDictionaryEnumerator and = m_mapaJednotek.GetEnumerator();
                ArrayList arlNazvy = new ArrayList();
                while (and.MoveNext())
                {
                    arlNazvy.Add(and.Key.ToString());
                }
                return arlNazvy;
            }
        }

        public Hashtable Popisy
        {
            get { return m_mapaPopisu; }
        }

        public string JmenoSIjednotky
        {
            get { return "N"; }
        }

        private double kptoN(double kp)
        {
            // Example: 10 kp gives 98.0665 N, and Ntokp turns 98.0665 N back into 10 kp, apart
            // from floating-point error.
            return kp * 9.80665;
        }
        private double Ntokp(double N)
        {
            return N / 9.80665;
        }
        public double VratHodnotu(string novaJednotka, string puvodniJednotka, double puvodniHodnota)
        {
            if (!jednotky.bO) return 0.0;
            if (puvodniJednotka == novaJednotka) return puvodniHodnota;
            if (!m_mapaJednotek.Contains(puvodniJednotka)) return -9999.0;
            if (!m_mapaJednotek.Contains(novaJednotka)) return -9999.0;
            string strNovaJednotka = (string)m_mapaJednotek[novaJednotka];
            string strPuvodniJednotka = (string)m_mapaJednotek[puvodniJednotka];
            if (strPuvodniJednotka == "kp" && strNovaJednotka == "N")
            {
                return kptoN(puvodniHodnota);
            }
            if (strPuvodniJednotka == "N" && strNovaJednotka == "kp")
            {
                return Ntokp(puvodniHodnota);
            }
            return -9999.0;
        }

        #endregion iJednotky Members

        #region IJednotky Members


        /// <summary>
        /// In BRADELIX mode, "kp" keeps two decimals. Every other unit name, including unknown ones,
        /// is rounded to a whole number, with halves to even, so 2.5 gives 2.
        /// </summary>
        public double Zaokrouhleni(double hodnota, string jednotka, ZpusobZaokrouhlovaniUzivVstupy zpusob)
        {
            if (zpusob == ZpusobZaokrouhlovaniUzivVstupy.BRADELIX)
            {
                if (jednotka == "kp")
                {
                    return Math.Round(hodnota, 2);
                }
                else
                {
                    return Math.Round(hodnota);
                }
            }
            // Outside BRADELIX mode the unit name is not consulted.
            return Global.Zaokrouhleni(hodnota);
        }

        public string Typ
        {
            get { return "SILA"; }
        }

        #endregion
    }
    /// <summary>
    /// Registers a single stiffness unit, N/m, so only the pass-through case of VratHodnotu gives a
    /// real value.
    /// </summary>
    public class JednTuhost : IJednotky
    {
        Hashtable m_mapaJednotek = new Hashtable();
        Hashtable m_mapaPopisu = new Hashtable();
        public JednTuhost()
        {
            m_mapaJednotek.Add("N/m", "NnaM");

            m_mapaPopisu.Add("N/m", "newton na metr");
        }

        #region IJednotky Members

        public ArrayList NazvyJednotek
        {
            get
            {
                IDictionaryEnumerator and = m_mapaJednotek.GetEnumerator();
                ArrayList arlNazvy = new ArrayList();
                while (and.MoveNext())
                {
                    arlNazvy.Add(and.Key.ToString());
                }
                return arlNazvy;
            }
        }

        public Hashtable Popisy
        {
            get { return m_mapaPopisu; }
        }

        public string JmenoSIjednotky
        {
            get { return "N/m"; }
        }

        /// <summary>
        /// With one registered name, two different names can never both pass the Contains checks,
        /// so every call with differing names returns -9999.0.
        /// </summary>
        public double VratHodnotu(string novaJednotka, string puvodniJednotka, double puvodniHodnota)
        {
            if (!jednotky.bO) return 0.0;
            if (puvodniJednotka == novaJednotka) return puvodniHodnota;
            if (!m_mapaJednotek.Contains(puvodniJednotka)) return -9999.0;
            if (!m_mapaJednotek.Contains(novaJednotka)) return -9999.0;
            return -9999.0;
        }

        #endregion iJednotky Members

        #region IJednotky Members


        public double Zaokrouhleni(double hodnota, string jednotka, ZpusobZaokrouhlovaniUzivVstupy zpusob)
        {
            return Global.Zaokrouhleni(hodnota);
        }

        public string Typ
        {
            // Category string for this quantity, distinct from those of the other classes.
            get { return "TUHOST"; }
        }

        #endregion
    }
    /// <summary>
    /// Converts angles between degrees, grads and radians, with degrees (code "st") as the hub. A
    /// second VratHodnotu overload joins or splits degree, minute and second parts.
    /// </summary>
    public class JednUhlu : IJednotky
    {
        Hashtable m_mapaJednotek = new Hashtable();
        Hashtable m_mapaPopisu = new Hashtable();
        public JednUhlu()
        {
            // The degree sign maps to the code "st", and the degree-minute-second overload finds
            // the degree unit by searching for that code among the values.
            m_mapaJednotek.Add("°", "st");
            m_mapaJednotek.Add("gr", "gr");
            m_mapaJednotek.Add("rad", "rad");

            m_mapaPopisu.Add("°", "stupeň");
            m_mapaPopisu.Add("gr", "grad");
            m_mapaPopisu.Add("rad", "radián");
        }
        /// <summary>
        /// Returns true only when the name is registered and its code is "sms". An unregistered
        /// name gives false rather than an exception, because Contains is checked before the
        /// indexer.
        /// </summary>
        public bool JeToJednotkaStupenMinutaSekunda(string jednotka)
        {
            if (m_mapaJednotek.Contains(jednotka))
            {
                if (m_mapaJednotek[jednotka].ToString() == "sms") return true;
            }

            return false;
        }
        #region IJednotky Members

        public ArrayList NazvyJednotek
        {
            get
            {
                IDictionaryEnumerator and = m_mapaJednotek.GetEnumerator();
                ArrayList arlNazvy = new ArrayList();
                while (and.MoveNext())
                {
                    arlNazvy.Add(and.Key.ToString());
                }
                return arlNazvy;
            }
        }

        public Hashtable Popisy
        {
            get { return m_mapaPopisu; }
        }

        public string JmenoSIjednotky
        {
            get { return "°"; }
        }
        //gr
        private double gtost(double g)
        {
            // A grad is 0.9 degrees, so 100 gr gives 90°, and sttog turns 90° back into 100 gr.
            return g * 0.9;
        }
        private double sttog(double st)
        {
            return st / 0.9;
        }
        //min
        private double mintost(double min)
        {
            // One degree is 60 minutes, so 30 min gives 0.5°.
            return min / 60.0;
        }
        private double sttomin(double st)
        {
            return st * 60.0;
        }
        //rad
        private double radtost(double rad)
        {
            // Scales by 180/π, so π/2 rad gives 90°.
            return rad / Math.PI * 180.0;
        }
        private double sttorad(double st)
        {
            return st / 180.0 * Math.PI;
        }
        //sek
        private double sektost(double sek)
        {
            // One degree is 3600 seconds, so 1800 sek gives 0.5°.
            return sek / 3600.0;
        }
        private double sttosek(double st)
        {
            return st * 3600;
        }

        /// <summary>
        /// Pairs that do not involve degrees are chained through degrees. For example, 100 gr to
        /// rad runs gtost, giving 90°, and then sttorad, giving π/2.
        /// </summary>
        public double VratHodnotu(string novaJednotka, string puvodniJednotka, double puvodniHodnota)
        {
            if (!jednotky.bO) return 0.0;
            if (puvodniJednotka == novaJednotka) return puvodniHodnota;
            if (!m_mapaJednotek.Contains(puvodniJednotka)) return -9999.0;
            if (!m_mapaJednotek.Contains(novaJednotka)) return -9999.0;
            string strNovaJednotka = (string)m_mapaJednotek[novaJednotka];
            string strPuvodniJednotka = (string)m_mapaJednotek[puvodniJednotka];
            if (strPuvodniJednotka == "gr" && strNovaJednotka == "st")
            {
                return gtost(puvodniHodnota);
            }
            if (strPuvodniJednotka == "st" && strNovaJednotka == "gr")
            {
                return sttog(puvodniHodnota);
            }
            if (strPuvodniJednotka == "min" && strNovaJednotka == "st")
            {
                return mintost(puvodniHodnota);
            }
            if (strPuvodniJednotka == "st" && strNovaJednotka == "min")
            {
                return sttomin(puvodniHodnota);
            }
            if (strPuvodniJednotka == "rad" && strNovaJednotka == "st")
            {
                return radtost(puvodniHodnota);
            }
            if (strPuvodniJednotka == "st" && strNovaJednotka == "rad")
            {
                return sttorad(puvodniHodnota);
            }
            if (strPuvodniJednotka == "sek" && strNovaJednotka == "st")
            {
                return sektost(puvodniHodnota);
            }
            if (strPuvodniJednotka == "st" && strNovaJednotka == "sek")
            {
                return sttosek(puvodniHodnota);
            }
            //gr
            if (strPuvodniJednotka == "gr" && strNovaJednotka == "min")
            {
                // Example: 10 gr gives 9° and then 540 minutes.
                double dbTemp = gtost(puvodniHodnota);
                return sttomin(dbTemp);
            }
            if (strPuvodniJednotka == "min" && strNovaJednotka == "gr")
            {
                double dbTemp = mintost(puvodniHodnota);
                return sttog(dbTemp);
            }
            if (strPuvodniJednotka == "gr" && strNovaJednotka == "rad")
            {
                double dbTemp = gtost(puvodniHodnota);
                return sttorad(dbTemp);
            }
            if (strPuvodniJednotka == "rad" && strNovaJednotka == "gr")
            {
                double dbTemp = radtost(puvodniHodnota);
                return sttog(dbTemp);
            }
            if (strPuvodniJednotka == "gr" && strNovaJednotka == "sek")
            {
                double dbTemp = gtost(puvodniHodnota);
                return sttosek(dbTemp);
            }
            if (strPuvodniJednotka == "sek" && strNovaJednotka == "gr")
            {
                double dbTemp = sektost(puvodniHodnota);
                return sttog(dbTemp);
            }
            //min
            if (strPuvodniJednotka == "min" && strNovaJednotka == "rad")
            {
                double dbTemp = mintost(puvodniHodnota);
                return sttorad(dbTemp);
            }
            if (strPuvodniJednotka == "rad" && strNovaJednotka == "min")
            {
                double dbTemp = radtost(puvodniHodnota);
                return sttomin(dbTemp);
            }
            if (strPuvodniJednotka == "min" && strNovaJednotka == "sek")
            {
                double dbTemp = mintost(puvodniHodnota);
                return sttosek(dbTemp);
            }
            if (strPuvodniJednotka == "sek" && strNovaJednotka == "min")
            {
                double dbTemp = sektost(puvodniHodnota);
                return sttomin(dbTemp);
            }
            //rad
            if (strPuvodniJednotka == "rad" && strNovaJednotka == "sek")
            {
                double dbTemp = radtost(puvodniHodnota);
                return sttosek(dbTemp);
            }
            if (strPuvodniJednotka == "sek" && strNovaJednotka == "rad")
            {
                double dbTemp = sektost(puvodniHodnota);
                return sttorad(dbTemp);
            }
            return -9999.0;
        }
        /// <summary>
        /// Joins or splits a degree-minute-second triple. When bNaDesetinnouHodnotu is true, it
        /// sums the parts into degrees, converts the sum to dalsiJednotka and writes it to
        /// desetinnaHodnota. Otherwise it converts desetinnaHodnota from dalsiJednotka to degrees
        /// and splits it into stupen, minuta and sekunda.
        /// </summary>
        public void VratHodnotu(string dalsiJednotka, ref double desetinnaHodnota, ref double stupen, ref double minuta, ref double sekunda, bool bNaDesetinnouHodnotu)
        {
            // While jednotky.bO is false, the method returns without changing any ref argument.
            if (!jednotky.bO) return;

            // Finds the display name whose code is "st", which is the degree sign with the current
            // map. If no entry has that code, the name stays empty.
            string puvodniJednotka = "";
            IDictionaryEnumerator enumJednotek = m_mapaJednotek.GetEnumerator();
            while (enumJednotek.MoveNext())
            {
                if ("st" == enumJednotek.Value.ToString())
                {
                    puvodniJednotka = enumJednotek.Key.ToString();
                    break;
                }
            }

            //pokud se zpracovava sms, tak se premeni
            if ((string)m_mapaJednotek[dalsiJednotka] == "sms")
            {
                // For an "sms" unit the parts are joined into decimal degrees and the local flag
                // is cleared, so the split branch below runs with degrees on both sides. That
                // split normalises overflowing parts: 0°90'0" gives 1.5 and then 1°30'0". The flag
                // is a value parameter, so the caller's copy is not changed.
                dalsiJednotka = puvodniJednotka;
                desetinnaHodnota = stupen + mintost(minuta) + sektost(sekunda);
                bNaDesetinnouHodnotu = false;
            }

            if (bNaDesetinnouHodnotu)
            {
                //pokud se ma pocitat na desetinnnou hodnotu
                double hodnotaVst = stupen + mintost(minuta) + sektost(sekunda);
                // The parts are added as given, each converted to degrees, and the sum is then
                // converted. For example, 1°30'36" is 1 + 0.5 + 0.01 = 1.51°, which is about
                // 0.02635 when dalsiJednotka is "rad".
                desetinnaHodnota = VratHodnotu(dalsiJednotka, puvodniJednotka, hodnotaVst);
                return;
            }
            // The sign is removed before splitting, so Math.Floor works on a non-negative value:
            // -10.5 is split as 10.5 and the minus is put back at the end.
            bool bZaporneCislo = false;
            if (desetinnaHodnota < 0.0)
            {
                desetinnaHodnota = -1.0 * desetinnaHodnota;
                bZaporneCislo = true;
            }
            //jinak se vraci hodnota do stupen:minuty:sekundy
            double dbTemp = VratHodnotu(puvodniJednotka, dalsiJednotka, desetinnaHodnota);
            //vrati se zaokrouhleni:
            stupen = Math.Floor(dbTemp);
            //vyzaduje se zbytek:
            double dbZbytek = (dbTemp - stupen) * 60.0;
            // Example: 12.345° gives stupen 12 and dbZbytek 20.7, so minuta is 20 and the seconds
            // round to 42.
            minuta = Math.Floor(dbZbytek);
            double dbSekundy = (dbZbytek - minuta) * 60.0;
            // Seconds are rounded to a whole number, so 59.6 becomes 60, and the check below turns
            // that into an extra minute.
            sekunda = Math.Round(dbSekundy);
            //pouze kosmetika, kdyby se vymyslelo zaokrouhlovat na desetinna cisla
            if (sekunda == 60.0)
            {
                sekunda = 0;
                minuta = minuta + 1;
            }
            // A carried minute can itself reach 60. For example, 0.99999° gives 59' and 59.964",
            // which rounds to 60"; that becomes 60', and finally 1°0'0".
            if (minuta == 60.0)
            {
                minuta = 0;
                stupen = stupen + 1;
            }
            // The minus sign goes only on the first non-zero part, checking degrees, then minutes,
            // then seconds. So -0.5° ends as 0°, -30', 0", and a value that rounds to all zeros
            // keeps no sign.
            if (bZaporneCislo && stupen != 0)
            {
                bZaporneCislo = false;
                stupen = -1.0 * stupen;
            }
            if (bZaporneCislo && minuta != 0)
            {
                bZaporneCislo = false;
                minuta = -1.0 * minuta;
            }
            if (bZaporneCislo && sekunda != 0)
            {
                bZaporneCislo = false;
                sekunda = -1.0 * sekunda;
            }
        }

        /// <summary>
        /// In BRADELIX mode, "gr" and "rad" keep four decimals and "°" two. Any other unit name is
        /// rounded to a whole number.
        /// </summary>
        public double Zaokrouhleni(double hodnota, string jednotka, ZpusobZaokrouhlovaniUzivVstupy zpusob)
        {
            if (zpusob == ZpusobZaokrouhlovaniUzivVstupy.BRADELIX)
            {
                // Rounding matches display names such as "°", not the codes such as "st" that the
                // conversions use.
                if (jednotka == "gr")
                {
                    return Math.Round(hodnota, 4);
                }
                if (jednotka == "rad")
                {
                    return Math.Round(hodnota, 4);
                }
                if (jednotka == "°")
                {
                    return Math.Round(hodnota, 2);
                }
                return Math.Round(hodnota);
            }
            return Global.Zaokrouhleni(hodnota);
        }

        public string Typ
        {
            get { return "UHEL"; }
        }

        #endregion
    }
    /// <summary>
    /// Converts power among seven units with kW as the hub. Every ordered pair of the seven codes
    /// has its own branch, either directly to or from kW or chained through it. The linear units
    /// scale by a factor, while dBm and dBW are logarithmic.
    /// </summary>
    public class JednVykonu : IJednotky
    {
        Hashtable m_mapaJednotek = new Hashtable();
        Hashtable m_mapaPopisu = new Hashtable();
        public JednVykonu()
        {
            // Keys must match exactly as written; for example, "kp.m/s" is the name a caller
            // passes, and it maps to the code "kpms".
            m_mapaJednotek.Add("kW", "kW");
            m_mapaJednotek.Add("W", "W");
            m_mapaJednotek.Add("HP", "HP");
            m_mapaJednotek.Add("kp.m/s", "kpms");
            m_mapaJednotek.Add("mW", "mW");
            m_mapaJednotek.Add("dBm", "dBm");
            m_mapaJednotek.Add("dBW", "dBW");


            m_mapaPopisu.Add("kW", "kilowatt");
            m_mapaPopisu.Add("W", "watt");
            m_mapaPopisu.Add("HP", "koňská síla");
            m_mapaPopisu.Add("kp.m/s", "kilopond metr za sekundu");
            m_mapaPopisu.Add("mW", "miliwatt");
            m_mapaPopisu.Add("dBm", "dBmW");
            m_mapaPopisu.Add("dBW", "dBW");
        }

        #region IJednotky Members

        public ArrayList NazvyJednotek
        {
            get
            {
                IDictionaryEnumerator and = m_mapaJednotek.GetEnumerator();
                ArrayList arlNazvy = new ArrayList();
                while (and.MoveNext())
                {
                    arlNazvy.Add(and.Key.ToString());
                }
                return arlNazvy;
            }
        }

        public Hashtable Popisy
        {
            get { return m_mapaPopisu; }
        }

        public string JmenoSIjednotky
        {
            get { return "kW"; }
        }
        //W
        private double WtokW(double W)
        {
            // Example: 2500 W gives 2.5 kW, and kWtoW multiplies back by 1000.
            return W / 1000.0;
        }
        private double kWtoW(double kW)
        {
            return kW * 1000.0;
        }
        //HP
        private double HPtokW(double HP)
        {
            // 1 HP is taken as 0.7456998715822702 kW, so 100 HP gives about 74.57 kW.
            return HP * 0.7456998715822702;
        }
        private double kWtoHP(double kW)
        {
            return kW / 0.7456998715822702;
        }
        //kpms
        private double kpmstokW(double kpms)
        {
            // The value is multiplied by 9.80665 to give watts and then divided by 1000, so 102
            // kp.m/s gives about 1.0003 kW.
            return kpms * 9.80665 / 1000.0;
        }
        private double kWtokpms(double kW)
        {
            return kW * 1000.0 / 9.80665;
        }
        //mW
        private double mWtokW(double mW)
        {
            // mW is treated as a millionth of a kW, so 1000000 mW gives 1 kW.
            return mW / 1000000.0;
        }
        private double kWtomW(double kW)
        {
            return kW * 1000000.0;
        }
        //dBm
        private double dBmtokW(double dBm)
        {
            // dBm is decibels relative to one milliwatt, so 30 dBm gives 10^3 mW and then 0.001
            // kW; 0 dBm gives 0.000001 kW.
            return Math.Pow(10.0, dBm / 10.0) / 1000000.0;
        }
        private double kWtodBm(double kW)
        {
            // A power of zero gives Math.Log10(0), which is negative infinity, and a negative
            // power gives NaN; both are returned as they are.
            return 10.0 * Math.Log10(kW * 1000000.0);
        }        
        //dBW
        private double dBWtokW(double dBW)
        {
            // dBW is relative to one watt, so 0 dBW gives 1 W, which is 0.001 kW, and 10 dBW gives
            // 0.01 kW.
            return Math.Pow(10.0, dBW / 10.0) / 1000.0;
        }
        private double kWtodBW(double kW)
        {
            return 10.0 * Math.Log10(kW * 1000.0);
        }
        /// <summary>
        /// The branches are grouped by source: first each unit to and from kW, then pairs with W,
        /// HP, kp.m/s, mW and the decibel units, each chained through kW.
        /// </summary>
        public double VratHodnotu(string novaJednotka, string puvodniJednotka, double puvodniHodnota)
        {
            if (!jednotky.bO) return 0.0;
            if (puvodniJednotka == novaJednotka) return puvodniHodnota;
            if (!m_mapaJednotek.Contains(puvodniJednotka)) return -9999.0;
            if (!m_mapaJednotek.Contains(novaJednotka)) return -9999.0;
            string strNovaJednotka = (string)m_mapaJednotek[novaJednotka];
            string strPuvodniJednotka = (string)m_mapaJednotek[puvodniJednotka];
            if (strPuvodniJednotka == "W" && strNovaJednotka == "kW")
            {
                return WtokW(puvodniHodnota);
            }
            if (strPuvodniJednotka == "kW" && strNovaJednotka == "W")
            {
                return kWtoW(puvodniHodnota);
            }
            if (strPuvodniJednotka == "HP" && strNovaJednotka == "kW")
            {
                return HPtokW(puvodniHodnota);
            }
            if (strPuvodniJednotka == "kW" && strNovaJednotka == "HP")
            {
                return kWtoHP(puvodniHodnota);
            }
            if (strPuvodniJednotka == "kpms" && strNovaJednotka == "kW")
            {
                return kpmstokW(puvodniHodnota);
            }
            if (strPuvodniJednotka == "kW" && strNovaJednotka == "kpms")
            {
                return kWtokpms(puvodniHodnota);
            }

            if (strPuvodniJednotka == "mW" && strNovaJednotka == "kW")
            {
                return mWtokW(puvodniHodnota);
            }
            if (strPuvodniJednotka == "kW" && strNovaJednotka == "mW")
            {
                return kWtomW(puvodniHodnota);
            }
            if (strPuvodniJednotka == "dBm" && strNovaJednotka == "kW")
            {
                return dBmtokW(puvodniHodnota);
            }
            if (strPuvodniJednotka == "kW" && strNovaJednotka == "dBm")
            {
                return kWtodBm(puvodniHodnota);
            }
            if (strPuvodniJednotka == "dBW" && strNovaJednotka == "kW")
            {
                return dBWtokW(puvodniHodnota);
            }
            if (strPuvodniJednotka == "kW" && strNovaJednotka == "dBW")
            {
                return kWtodBW(puvodniHodnota);
            }

            // Example: 1 HP gives about 0.7457 kW and then about 745.7 W.
            if (strPuvodniJednotka == "HP" && strNovaJednotka == "W")
            {
                double dbTemp = HPtokW(puvodniHodnota);
                return kWtoW(dbTemp);
            }
            if (strPuvodniJednotka == "W" && strNovaJednotka == "HP")
            {
                double dbTemp = WtokW(puvodniHodnota);
                return kWtoHP(dbTemp);
            }
            if (strPuvodniJednotka == "kpms" && strNovaJednotka == "W")
            {
                double dbTemp = kpmstokW(puvodniHodnota);
                return kWtoW(dbTemp);
            }
            if (strPuvodniJednotka == "W" && strNovaJednotka == "kpms")
            {
                double dbTemp = WtokW(puvodniHodnota);
                return kWtokpms(dbTemp);
            }
            if (strPuvodniJednotka == "mW" && strNovaJednotka == "W")
            {
                double dbTemp = mWtokW(puvodniHodnota);
                return kWtoW(dbTemp);
            }
            if (strPuvodniJednotka == "W" && strNovaJednotka == "mW")
            {
                double dbTemp = WtokW(puvodniHodnota);
                return kWtomW(dbTemp);
            }
            // Example: 30 dBm gives 0.001 kW and then 1 W.
            if (strPuvodniJednotka == "dBm" && strNovaJednotka == "W")
            {
                double dbTemp = dBmtokW(puvodniHodnota);
                return kWtoW(dbTemp);
            }
            if (strPuvodniJednotka == "W" && strNovaJednotka == "dBm")
            {
                double dbTemp = WtokW(puvodniHodnota);
                return kWtodBm(dbTemp);
            }
            if (strPuvodniJednotka == "dBW" && strNovaJednotka == "W")
            {
                double dbTemp = dBWtokW(puvodniHodnota);
                return kWtoW(dbTemp);
            }
            if (strPuvodniJednotka == "W" && strNovaJednotka == "dBW")
            {
                double dbTemp = WtokW(puvodniHodnota);
                return kWtodBW(dbTemp);
            }

            if (strPuvodniJednotka == "kpms" && strNovaJednotka == "HP")
            {
                double dbTemp = kpmstokW(puvodniHodnota);
                return kWtoHP(dbTemp);
            }
            if (strPuvodniJednotka == "HP" && strNovaJednotka == "kpms")
            {
                double dbTemp = HPtokW(puvodniHodnota);
                return kWtokpms(dbTemp);
            }
            if (strPuvodniJednotka == "mW" && strNovaJednotka == "HP")
            {
                double dbTemp = mWtokW(puvodniHodnota);
                return kWtoHP(dbTemp);
            }
            if (strPuvodniJednotka == "HP" && strNovaJednotka == "mW")
            {
                double dbTemp = HPtokW(puvodniHodnota);
                return kWtomW(dbTemp);
            }
            if (strPuvodniJednotka == "dBm" && strNovaJednotka == "HP")
            {
                double dbTemp = dBmtokW(puvodniHodnota);
                return kWtoHP(dbTemp);
            }
            if (strPuvodniJednotka == "HP" && strNovaJednotka == "dBm")
            {
                double dbTemp = HPtokW(puvodniHodnota);
                return kWtodBm(dbTemp);
            }
            if (strPuvodniJednotka == "dBW" && strNovaJednotka == "HP")
            {
                double dbTemp = dBWtokW(puvodniHodnota);
                return kWtoHP(dbTemp);
            }
            if (strPuvodniJednotka == "HP" && strNovaJednotka == "dBW")
            {
                double dbTemp = HPtokW(puvodniHodnota);
                return kWtodBW(dbTemp);
            }

            if (strPuvodniJednotka == "mW" && strNovaJednotka == "kpms")
            {
                double dbTemp = mWtokW(puvodniHodnota);
                return kWtokpms(dbTemp);
            }
            if (strPuvodniJednotka == "kpms" && strNovaJednotka == "mW")
            {
                double dbTemp = kpmstokW(puvodniHodnota);
                return kWtomW(dbTemp);
            }
            if (strPuvodniJednotka == "dBm" && strNovaJednotka == "kpms")
            {
                double dbTemp = dBmtokW(puvodniHodnota);
                return kWtokpms(dbTemp);
            }
            if (strPuvodniJednotka == "kpms" && strNovaJednotka == "dBm")
            {
                double dbTemp = kpmstokW(puvodniHodnota);
                return kWtodBm(dbTemp);
            }
            if (strPuvodniJednotka == "dBW" && strNovaJednotka == "kpms")
            {
                double dbTemp = dBWtokW(puvodniHodnota);
                return kWtokpms(dbTemp);
            }
            if (strPuvodniJednotka == "kpms" && strNovaJednotka == "dBW")
            {
                double dbTemp = kpmstokW(puvodniHodnota);
                return kWtodBW(dbTemp);
            }

            if (strPuvodniJednotka == "dBm" && strNovaJednotka == "mW")
            {
                double dbTemp = dBmtokW(puvodniHodnota);
                return kWtomW(dbTemp);
            }
            if (strPuvodniJednotka == "mW" && strNovaJednotka == "dBm")
            {
                double dbTemp = mWtokW(puvodniHodnota);
                return kWtodBm(dbTemp);
            }
            if (strPuvodniJednotka == "dBW" && strNovaJednotka == "mW")
            {
                double dbTemp = dBWtokW(puvodniHodnota);
                return kWtomW(dbTemp);
            }
            if (strPuvodniJednotka == "mW" && strNovaJednotka == "dBW")
            {
                double dbTemp = mWtokW(puvodniHodnota);
                return kWtodBW(dbTemp);
            }

            // The two decibel scales are also joined through kW rather than by an offset, so 30
            // dBm gives 0.001 kW and then 0 dBW.
            if (strPuvodniJednotka == "dBm" && strNovaJednotka == "dBW")
            {
                double dbTemp = dBmtokW(puvodniHodnota);
                return kWtodBW(dbTemp);
            }
            if (strPuvodniJednotka == "dBW" && strNovaJednotka == "dBm")
            {
                double dbTemp = dBWtokW(puvodniHodnota);
                return kWtodBm(dbTemp);
            }
            // With the current seven codes every pair of differing units returns above, so this
            // value comes only from a code added without a branch.
            return -9999.0;
        }

        #endregion iJednotky Members

        #region IJednotky Members


        /// <summary>
        /// The mode and unit are ignored, and every power value goes to Global.Zaokrouhleni.
        /// </summary>
        public double Zaokrouhleni(double hodnota, string jednotka, ZpusobZaokrouhlovaniUzivVstupy zpusob)
        {
            return Global.Zaokrouhleni(hodnota);
        }

        public string Typ
        {
            get { return "VYKON"; }
        }

        #endregion
    }
    /// <summary>
    /// Converts acceleration between m.s-2, gal and km.h-1.s-1, with m.s-2 (code "ms2") as the hub
    /// for the pair of gal and km.h-1.s-1.
    /// </summary>
    public class JednZrychleni : IJednotky
    {
        Hashtable m_mapaJednotek = new Hashtable();
        Hashtable m_mapaPopisu = new Hashtable();
        public JednZrychleni()
        {
            m_mapaJednotek.Add("m.s-2", "ms2");
            m_mapaJednotek.Add("gal", "gal");
            m_mapaJednotek.Add("km.h-1.s-1", "kmh1s1");

            m_mapaPopisu.Add("m.s-2", "metr za sekundu ^ 2");
            m_mapaPopisu.Add("gal", "gal");
            m_mapaPopisu.Add("km.h-1.s-1", "km za hodinu a za sekundu");
        }

        #region IJednotky Members

        public ArrayList NazvyJednotek
        {
            get
            {
                IDictionaryEnumerator and = m_mapaJednotek.GetEnumerator();
                ArrayList arlNazvy = new ArrayList();
                while (and.MoveNext())
                {
                    arlNazvy.Add(and.Key.ToString());
                }
                return arlNazvy;
            }
        }

        public Hashtable Popisy
        {
            get { return m_mapaPopisu; }
        }

        public string JmenoSIjednotky
        {
            get { return "m.s-2"; }
        }

        //gal
        private double galtoms2(double gal)
        {
            // One gal is taken as 0.01 m.s-2, so 250 gal gives 2.5 m.s-2.
            return gal / 100.0;
        }
        private double ms2togal(double ms2)
        {
            return ms2 * 100.0;
        }
        //km.h-1.s-1
        private double kmh1s1toms2(double kmh1s1)
        {
            // A change of 1 km/h each second is 1000/3600 m.s-2, so 36 km.h-1.s-1 gives 10 m.s-2.
            return kmh1s1 / 3.6;
        }
        private double ms2tokmh1s1(double ms2)
        {
            return ms2 * 3.6;
        }
        public double VratHodnotu(string novaJednotka, string puvodniJednotka, double puvodniHodnota)
        {
            if (!jednotky.bO) return 0.0;
            if (puvodniJednotka == novaJednotka) return puvodniHodnota;
            if (!m_mapaJednotek.Contains(puvodniJednotka)) return -9999.0;
            if (!m_mapaJednotek.Contains(novaJednotka)) return -9999.0;
            string strNovaJednotka = (string)m_mapaJednotek[novaJednotka];
            string strPuvodniJednotka = (string)m_mapaJednotek[puvodniJednotka];
            if (strPuvodniJednotka == "gal" && strNovaJednotka == "ms2")
            {
                return galtoms2(puvodniHodnota);
            }
            if (strPuvodniJednotka == "ms2" && strNovaJednotka == "gal")
            {
                return ms2togal(puvodniHodnota);
            }
            if (strPuvodniJednotka == "kmh1s1" && strNovaJednotka == "ms2")
            {
                return kmh1s1toms2(puvodniHodnota);
            }
            if (strPuvodniJednotka == "ms2" && strNovaJednotka == "kmh1s1")
            {
                return ms2tokmh1s1(puvodniHodnota);
            }
            if (strPuvodniJednotka == "gal" && strNovaJednotka == "kmh1s1")
            {
                // Example: 100 gal gives 1 m.s-2 and then 3.6 km.h-1.s-1.
                double dbTemp = galtoms2(puvodniHodnota);
                return ms2tokmh1s1(dbTemp);
            }
            if (strPuvodniJednotka == "kmh1s1" && strNovaJednotka == "gal")
            {
                double dbTemp = kmh1s1toms2(puvodniHodnota);
                return ms2togal(dbTemp);
            }
            // Every pair of the three codes is handled above, so this value comes only from a code
            // added without a branch.
            return -9999.0;
        }

        #endregion iJednotky Members

        #region IJednotky Members


        /// <summary>
        /// The mode and unit are ignored here, and every value goes to Global.Zaokrouhleni.
        /// </summary>
        public double Zaokrouhleni(double hodnota, string jednotka, ZpusobZaokrouhlovaniUzivVstupy zpusob)
        {
            return Global.Zaokrouhleni(hodnota);
        }

        public string Typ
        {
            get { return "ZRYCHLENI"; }
        }

        #endregion
    }

    #endregion zakladni jednotky
}
