/*
 * Keeps program settings in static fields and stores them as string values in the registry under
 * c_Klic, with window geometry kept in a separate subkey for each form. NacistInitSoubor copies
 * tab-separated lines from a text file beside the assembly into the registry through UlozUdaj.
 * When bUkladatRegDoInit is set, UlozUdaj also mirrors every write back into that file. Reads go
 * through NactiUdaj or NactiUdajLM, which differ only in the root hive. The forms call
 * NactiStavOkna on Load and UlozStavOkna on FormClosing, so geometry saved on close comes back on
 * the next open; most failures are traced rather than thrown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace bradelix
{
    /// <summary>
    /// Nastavení programu v registrech (HKCU, záložně HKLM) pod stejným klíčem jako instalátor.
    /// Init soubor vedle bradelix.exe drží řádky "klic&lt;TAB&gt;hodnota".
    /// </summary>
    public static class Nastaveni
    {
        public const string c_Klic = @"Software\Lorberia\Bradelix";
        const string c_InitSoubor = "bradelix_init.txt";

        /// <summary>
        /// Při "-modinstal" se init soubor nečte a UlozUdaj do něj zapisuje každou hodnotu.
        /// </summary>
        public static bool bUkladatRegDoInit = false;

        // jednotky (kódy z map frmAplikace.m_mapaJedn*)
        public static string m_jednTlak = "";
        public static string m_jednPrutok = "";
        public static string m_jednRychlost = "";
        public static string m_jednPlocha = "";
        public static string m_jednHmotnost = "";

        /// <summary>
        /// Jednotky pod klíči, pod kterými se ukládají; konfigurace je dostává jako veřejné vstupy.
        /// </summary>
        public static Dictionary<string, string> VratJednotky()
        {
            Dictionary<string, string> jednotky = new Dictionary<string, string>();
            jednotky.Add("jednTlak", m_jednTlak);
            jednotky.Add("jednPrutok", m_jednPrutok);
            jednotky.Add("jednRychlost", m_jednRychlost);
            jednotky.Add("jednPlocha", m_jednPlocha);
            jednotky.Add("jednHmotnost", m_jednHmotnost);
            return jednotky;
        }

        // vlastnosti projektu
        public static string m_nazev = "";
        public static string m_projektant = "";
        public static string m_vedProjektu = "";
        public static string m_zakaznik = "";
        public static string m_poznamka = "";

        static string CestaInitSouboru
        {
            // The path resolves next to the assembly holding Nastaveni rather than the working
            // directory, so the file is found whatever the current folder is.
            get { return Path.Combine(Path.GetDirectoryName(typeof(Nastaveni).Assembly.Location), c_InitSoubor); }
        }

        /// <summary>
        /// Přenese hodnoty init souboru do registrů. Licenční údaje (kod, kodreg) se z něj nepřebírají.
        /// </summary>
        public static void NacistInitSoubor()
        {
            try
            {
                if (!File.Exists(CestaInitSouboru))
                    return;
                foreach (string radek in File.ReadAllLines(CestaInitSouboru))
                {
                    // A line with no tab (-1) or with the tab first (0, an empty key) is skipped;
                    // the value is everything after the first tab, so "nazev\tA\tB" stores key
                    // nazev with value "A\tB".
                    int i = radek.IndexOf('\t');
                    if (i <= 0)
                        continue;
                    string klic = radek.Substring(0, i);
                    if (klic == "kod" || klic == "kodreg")
                        continue;
                    UlozUdaj(klic, radek.Substring(i + 1));
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(String.Format("Chyba při načítání init souboru. Výjimka: {0}", e.Message));
            }
        }

        public static void UlozUdaj(string klic, string hodnota)
        {
            if (hodnota == null)
                return;
            // CreateSubKey opens or creates the key, so the first write also works on a fresh
            // profile; exceptions from this registry write are not caught here and reach the
            // caller.
            using (RegistryKey reg = Registry.CurrentUser.CreateSubKey(c_Klic + "\\udaje"))
            {
                reg.SetValue(klic, hodnota);
            }

            if (bUkladatRegDoInit)
            {
                try
                {
                    // The file is rebuilt without earlier lines for this key and the new line is
                    // appended last, so each key occurs once; e.g. lines a\t1, b\t2 plus
                    // UlozUdaj("a","3") give b\t2, a\t3.
                    ArrayList radky = new ArrayList();
                    if (File.Exists(CestaInitSouboru))
                    {
                        foreach (string radek in File.ReadAllLines(CestaInitSouboru))
                            if (!radek.StartsWith(klic + "\t"))
                                radky.Add(radek);
                    }
                    radky.Add(klic + "\t" + hodnota);
                    File.WriteAllLines(CestaInitSouboru, (string[])radky.ToArray(typeof(string)));
                }
                catch (Exception e)
                {
                    System.Diagnostics.Trace.WriteLine(String.Format("Chyba při ukládání '{0}' do init souboru. Výjimka: {1}", klic, e.Message));
                }
            }
        }

        /// <summary>
        /// Chybějící hodnota dává "". Při chybě (např. klíč ještě neexistuje) zůstává hodnota beze změny.
        /// </summary>
        public static bool NactiUdaj(string klic, ref string hodnota)
        {
            return NactiUdaj(Registry.CurrentUser, klic, ref hodnota);
        }

        public static bool NactiUdajLM(string klic, ref string hodnota)
        {
            return NactiUdaj(Registry.LocalMachine, klic, ref hodnota);
        }

        static bool NactiUdaj(RegistryKey koren, string klic, ref string hodnota)
        {
            try
            {
                using (RegistryKey reg = koren.OpenSubKey(c_Klic + "\\udaje"))
                {
                    // A missing subkey makes OpenSubKey return null, and the GetValue call then
                    // throws; a non-string value makes the cast throw. Both cases end in the catch
                    // with false and hodnota untouched, while a missing value name gives "" and
                    // true.
                    hodnota = (string)reg.GetValue(klic, "");
                }
                return true;
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(String.Format("Chyba při načítání údaje '{0}' z registrů. Výjimka: {1}", klic, e.Message));
                return false;
            }
        }

        public static bool UlozStavOkna(Form okno, frmAplikace aplikace)
        {
            try
            {
                using (RegistryKey reg = Registry.CurrentUser.CreateSubKey(c_Klic + "\\Forms\\" + okno.Name))
                {
                    reg.SetValue("WindowState", (int)okno.WindowState);
                    reg.SetValue("frmLeftX", okno.Location.X);
                    reg.SetValue("frmLeftY", okno.Location.Y);
                    reg.SetValue("frmWidth", okno.Size.Width);
                    reg.SetValue("frmHeight", okno.Size.Height);
                }
                return true;
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(String.Format("Chyba při ukládání stavu okna do registrů. Výjimka: {0}", e.Message));
                return false;
            }
        }

        /// <summary>
        /// Bez uloženého stavu zůstává okno vystředěné nad rodičem.
        /// </summary>
        public static bool NactiStavOkna(Form okno, frmAplikace aplikace)
        {
            try
            {
                // This is set before any read, so every early return or exception leaves the form
                // centred over its parent.
                okno.StartPosition = FormStartPosition.CenterParent;
                using (RegistryKey reg = Registry.CurrentUser.OpenSubKey(c_Klic + "\\Forms\\" + okno.Name))
                {
                    if (reg == null)
                        return false;
                    object x = reg.GetValue("frmLeftX"), y = reg.GetValue("frmLeftY");
                    object w = reg.GetValue("frmWidth"), h = reg.GetValue("frmHeight");
                    // WindowState is applied before the coordinate check, so a key holding only
                    // the state still restores it; a missing WindowState value makes the unboxing
                    // throw and the method return false.
                    okno.WindowState = (FormWindowState)reg.GetValue("WindowState");
                    if (x == null || y == null || w == null || h == null)
                        return false;
                    okno.StartPosition = FormStartPosition.Manual;
                    // UlozStavOkna wrote these values as ints, so they unbox to int; any other
                    // stored type throws and lands in the catch.
                    okno.Location = new Point((int)x, (int)y);
                    okno.Size = new Size((int)w, (int)h);
                }
                return true;
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(String.Format("Chyba při načítání stavu okna z registrů. Výjimka: {0}", e.Message));
                return false;
            }
        }
    }
}
