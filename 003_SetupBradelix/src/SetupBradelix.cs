/*
 * Holds the setup program's shared pieces. A combo-box item pairs a code with display text. Static
 * helpers start files, scan the 64-bit uninstall list, touch per-user file-extension keys, and
 * measure or test directories. A settings class stores and reads string values under one registry
 * path in the current-user or local-machine hive, and can delete its parent key tree from every
 * loaded user hive. Main hooks assembly resolution before the first form is created, so the
 * compression library embedded as a resource is served from memory whenever the runtime cannot
 * find it on disk.
 */
using System;
using System.Linq;
using System.IO;
using Microsoft.Win32;
using System.Diagnostics;
using System.Windows.Forms;

namespace SetupBradelix
{
    /// <summary>
    /// Item for a language combo box: Zkratka keeps the code, and ToString returns Popis, which is
    /// the text a WinForms ComboBox shows for each item.
    /// </summary>
    internal class CmbItemJazyk
    {
        public string Zkratka;
        public string Popis;
        public CmbItemJazyk(string zkratka, string popis)
        {
            Zkratka = zkratka;
            Popis = popis;
        }

        public override string ToString()
        {
            return Popis;
        }
    }

    public class Global
    {
        /// <summary>
        /// Never throws: a null obj (its ToString fails), text that is not a whole number, or a
        /// value outside Int32 range all give 0, so 0 also stands for failure. Example: "12" gives
        /// 12, while "1.5" and "abc" give 0.
        /// </summary>
        public static int ToInt(object obj)
        {
            try
            {
                return Convert.ToInt32(obj.ToString());
            }
            catch
            {
                //v pohode
            }
            return 0;
        }

        /// <summary>
        /// Otevre soubor
        /// </summary>
        /// <param name="cesta">Pokud ret. null tak se neco pokazilo</param>
        public static Process OtevriSoubor(String cesta)
        {
            // Starts a process for the given path and hands it to the caller; any failure to start
            // is swallowed and shows only as a null return.
            try
            {
                Process proc = new Process();
                ProcessStartInfo p = new ProcessStartInfo(cesta);
                proc.StartInfo = p;

                proc.Start();

                return proc;
            }
            catch
            {
                //v pohode
            }
            return null;
        }

        /// <summary>
        /// Vrati true pokud je softwarNazev nainstalovan
        /// </summary>
        /// <param name="softwareName">Nazev aplikace k hledání</param>
        public static bool IsSoftwareInstalled(String softwareName)
        {
            // Both sides are upper-cased, so the test is a case-insensitive substring match:
            // "tool" matches a DisplayName of "My Tool 2". The first match ends the scan, and
            // entries without a DisplayName are skipped.
            softwareName = softwareName.ToUpper();

            string softwareListKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
            // Only the machine-wide hive is read, so entries registered under the current user's
            // own uninstall key are not seen.
            using (RegistryKey key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64)) //pozor na RegistryView.Registry64 - hleda jen programy pro 64bit !!!
            {
                using (RegistryKey subkey = key.OpenSubKey(softwareListKey))
                {
                    foreach (String subkeyName in subkey.GetSubKeyNames())
                    {

                        using (RegistryKey ssk = subkey.OpenSubKey(subkeyName))
                        {
                            if ((String)ssk.GetValue("DisplayName") == null)
                                continue;

                            String displayName = ((String)ssk.GetValue("DisplayName")).ToUpper();

                            if (displayName.Contains(softwareName))
                                return true;
                        }
                    }
                }
            }

            return false;
        }

        public static bool OveritAsociaciPripony(String ext)
        {
            // Counts an extension as associated as soon as HKCU\Software\Classes\<ext> exists,
            // whatever values it holds; ext is appended as given, so ".txt" checks
            // Software\Classes\.txt.
            return Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Classes\\" + ext, false) != null;
        }

        public static void AsociacePripony(String ext)
        {

            // Only creates (or opens) the per-user key for ext and writes no values; that is
            // already enough for OveritAsociaciPripony to return true afterwards.
            Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\Classes\\" + ext);
        }

        /// <summary>
        /// Adds up the byte lengths of every file under path, subfolders included. A missing path
        /// or an unreadable subfolder raises an exception to the caller.
        /// </summary>
        public static long GetDirectorySize(string path)
        {
            DirectoryInfo di = new DirectoryInfo(path);
            
            long size = 0;

            foreach (System.IO.FileInfo fi in di.EnumerateFiles("*.*", SearchOption.AllDirectories))
            {
                size += fi.Length;
            }
            return size;
        }
        

        /// <summary>
        /// Recursive: returns false at the first file found at any depth, so a tree made only of
        /// empty folders still counts as empty.
        /// </summary>
        public static bool AdresarPrazdny(DirectoryInfo di)
        {
            
            if (di.GetFiles().Length > 0)
            {
                return false;
            }
            
            DirectoryInfo[] subDirs = di.GetDirectories();

            foreach (DirectoryInfo dirInfo in subDirs)
            {
                if (!AdresarPrazdny(dirInfo))
                {
                    return false;
                }
            }

            return true;
        }
    }

    public class Nastaveni
    {
        public static string[] DEL_ADRESARE = { "Data", "de", "es", "fr", "hu", "it", "ja", "pt", "ru", "sk", "sv", "tr", "zh-CN", "zh-TW" };
        public static string[] DEL_SOUBORY = { "bradelix.exe","ikona_lorberia.ico", "Uninstall.exe", "UninstallBradelix.exe","evriVan.dll", "Microsoft.Office.Interop.Excel.dll", "Microsoft.Vbe.Interop.dll", "office.dll", "uninstall.bat",
            "bradelix.exe.config", "ZedGraph.dll", "SEOvladac.dll", "vklExterniFunkce.dll", "System.Resources.Extensions.dll", "System.Memory.dll", "System.Buffers.dll", "System.Numerics.Vectors.dll",
            "System.Runtime.CompilerServices.Unsafe.dll", "System.Threading.Tasks.Extensions.dll", "System.Text.Encoding.CodePages.dll", "NPOI.Core.dll", "NPOI.OOXML.dll", "NPOI.OpenXml4Net.dll",
            "NPOI.OpenXmlFormats.dll", "BouncyCastle.Cryptography.dll", "Enums.NET.dll", "ExtendedNumerics.BigDecimal.dll", "ICSharpCode.SharpZipLib.dll", "MathNet.Numerics.dll",
            "Microsoft.IO.RecyclableMemoryStream.dll", "SixLabors.Fonts.dll", "SixLabors.ImageSharp.dll" };

        public const String cVerse = "v015.04.25";
        public const String cDatumPublikace = "2025-04-28";

        public const String c_Klic = @"Software\Lorberia\Bradelix";

        /// <summary>
        /// Removes the parent key tree from the current user first, then from every hive listed
        /// under HKEY_USERS. A missing tree is ignored because throwOnMissingSubKey is false, and
        /// any other exception ends silently in the outer catch.
        /// </summary>
        public static void SmazatRegistry()
        {
            try
            {
                // The current user's hive by itself: under Mono HKEY_USERS lists no profile.
                Registry.CurrentUser.DeleteSubKeyTree("Software\\Lorberia", false);
                RegistryKey reg = Microsoft.Win32.Registry.Users;

                foreach (String aaa in reg.GetSubKeyNames())
                {
                    RegistryKey sSubReg = reg.OpenSubKey(aaa, true);
                    if(sSubReg != null)
                    {
                        // A try per hive, so a hive whose tree cannot be deleted does not stop the
                        // loop over the remaining users.
                        try
                        {
                            RegistryKey key = sSubReg.OpenSubKey("Software\\Lorberia", true);
                            if (key != null)
                            {
                                // The probe handle is closed before the delete, so no handle
                                // opened here stays open inside the tree being removed.
                                key.Close();
                                sSubReg.DeleteSubKeyTree("Software\\Lorberia", false);
                            }
                        }
                        catch
                        {
                            //v pohode
                        }
                    }
                    sSubReg.Close();
                }

                reg.Close();
            }
            catch
            {
                //v pohode - poradek
            }
        }

        #region nastaveni do registru

        /// <summary>
        /// Creates the key if needed and stores the value as a string. A null hodnota writes
        /// nothing and leaves any earlier value in place. There is no try here, so a registry
        /// failure reaches the caller.
        /// </summary>
        public static void UlozUdaj(String klic, string hodnota)
        {
            string klicUdaje = String.Format("{0}\\udaje", c_Klic);
            using (RegistryKey reg = Registry.CurrentUser.CreateSubKey(string.Format("{0}", klicUdaje)))
            {
                if (hodnota != null)
                    reg.SetValue(klic, hodnota);
                reg.Close();
            }
        }

        /// <summary>
        /// Returns true with hodnota set to the stored string, or to "" when the key exists but the
        /// value does not. A missing key makes reg null, the call on it throws, and the catch
        /// returns false with hodnota left as passed in. A value of a non-string type fails the
        /// same way.
        /// </summary>
        public static bool NactiUdaj(String klic, ref string hodnota)
        {
            bool bRet = true;
            try
            {
                string klicUdaje = String.Format("{0}\\udaje", c_Klic);
                using (RegistryKey reg = Registry.CurrentUser.OpenSubKey(string.Format("{0}", klicUdaje)))
                {
                    hodnota = (string)reg.GetValue(klic, "");
                    reg.Close();
                }
            }
            catch(Exception exc)
            {
                bRet = false;
                Trace.WriteLine(String.Format("Chyba při načítání údaje '{0}' z registrů. Výjimka: {1}",klic, exc.Message));
                //v pohode - registr nemuze vzniknout
            }
           
            return bRet;
        }

        /// <summary>
        /// Local-machine twin of UlozUdaj. Writing this hive usually needs administrator rights,
        /// and a refusal is thrown to the caller.
        /// </summary>
        public static void UlozUdajLM(String klic, string hodnota)
        {
            string klicUdaje = String.Format("{0}\\udaje", c_Klic);
            using (RegistryKey reg = Registry.LocalMachine.CreateSubKey(string.Format("{0}", klicUdaje)))
            {
                if (hodnota != null)
                    reg.SetValue(klic, hodnota);
                reg.Close();
            }
        }

        /// <summary>
        /// Same results as NactiUdaj, read from the local-machine hive.
        /// </summary>
        public static bool NactiUdajLM(String klic, ref string hodnota)
        {
            bool bRet = true;
            try
            {
                string klicUdaje = String.Format("{0}\\udaje", c_Klic);
                using (RegistryKey reg = Registry.LocalMachine.OpenSubKey(string.Format("{0}", klicUdaje)))
                {
                    hodnota = (string)reg.GetValue(klic, "");
                    reg.Close();
                }
            }
            catch (Exception exc)
            {
                bRet = false;
                Trace.WriteLine(String.Format("Chyba při načítání údaje '{0}' z registrů. Výjimka: {1}", klic, exc.Message));
                //v pohode - registr nemuze vzniknout
            }

            return bRet;
        }

        #endregion
    }



    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            // Registered first, so the resolver is in place for every later assembly load in this
            // domain, including loads made by the form's code.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmAplikace());
        }

        /// <summary>
        /// Load assemblies from resources.
        /// </summary>
        static System.Reflection.Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs a)
        {
            // a.Name is a full name such as "ICSharpCode.SharpZipLib, Version=...,
            // Culture=neutral, PublicKeyToken=...". Only the part before the first comma is
            // compared, so a request for any version of that library gets the resource bytes. Any
            // other name returns null, and the runtime's normal load failure follows.
            if (a.Name.Substring(0, a.Name.IndexOf(",")) == "ICSharpCode.SharpZipLib")
                return System.Reflection.Assembly.Load(SetupBradelix.Properties.Resources.ICSharpCode_SharpZipLib);

            return null;
        }
    }
}
