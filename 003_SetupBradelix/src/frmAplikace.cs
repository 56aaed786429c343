/*
 * The setup window loads the translation table from the slovnikApp resource, lists the available
 * languages in the combo and preselects one. Each change of the combo sets m_jazyk and
 * retranslates the form through Preklad. Install and uninstall take the folder from the text box
 * and hand it to the static Instaluj and Odinstaluj, which do the file and registry work without
 * touching the form and are reachable from the Tests assembly. The click handlers check their
 * input first, then report success or the exception message through Zprava, which uses the
 * translated text of a key as a format string for one value.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using SetupBradelix.Properties;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

namespace SetupBradelix
{
    /// <summary>
    /// The setup's window: installs bradelix.zip, which lies beside SetupBradelix.exe, into the chosen folder,
    /// or uninstalls it from there. Texts come from the dictionary slovnikApp under the keys "control.Text".
    /// </summary>
    public partial class frmAplikace : Form
    {
        private Slovnik m_slovnik;
        private string m_jazyk = "AJ";

        public frmAplikace()
        {
            InitializeComponent();

            m_slovnik = new Slovnik();
            ArrayList chyby;
            // If opening fails or problems are reported, the collected messages are shown in one
            // box, but the constructor still goes on with whatever was loaded.
            if (!m_slovnik.OtevriSlovnik(Resources.slovnikApp, out chyby) || chyby.Count > 0)
                MessageBox.Show(String.Join(Environment.NewLine, (string[])chyby.ToArray(typeof(string))), Text);

            // DostupneJazyky follows the Hashtable order, so the combo takes the order of the header (second line).
            string[] radky = Resources.slovnikApp.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            // Empty lines are dropped by the split, so the header is the second non-empty line,
            // and its column 0 is skipped by the loop below. For example, the header
            // "klic\tCJ\tAJ" gives CJ, then AJ. With fewer than two lines the combo stays empty.
            string[] zahlavi = radky.Length > 1 ? radky[1].Split('\t') : new string[0];
            ArrayList dostupne = m_slovnik.DostupneJazyky();
            for (int i = 1; i < zahlavi.Length; i++)
            {
                // Header languages that the dictionary does not report as available are left out.
                // Each item shows nazevJazyka translated into its own language.
                if (dostupne.Contains(zahlavi[i]))
                    cmbJazyk.Items.Add(new CmbItemJazyk(zahlavi[i], m_slovnik.PrelozSlovo("nazevJazyka", zahlavi[i])));
            }

            // The language of an earlier install comes first, then AJ, the main program's default.
            string jazyk = "";
            Nastaveni.NactiUdajLM("jazyk", ref jazyk);
            // Setting SelectedItem or SelectedIndex raises cmbJazyk_SelectedIndexChanged, which
            // sets m_jazyk and translates the form. If the combo is empty, nothing is raised, so
            // m_jazyk stays "AJ" and the designer texts remain.
            if (!VyberJazyk(jazyk) && !VyberJazyk("AJ") && cmbJazyk.Items.Count > 0)
                cmbJazyk.SelectedIndex = 0;
        }

        /// <summary>
        /// Returns false for an empty or unlisted code, so the caller can fall through to the next
        /// choice.
        /// </summary>
        private bool VyberJazyk(string zkratka)
        {
            foreach (CmbItemJazyk polozka in cmbJazyk.Items)
            {
                if (polozka.Zkratka == zkratka)
                {
                    cmbJazyk.SelectedItem = polozka;
                    return true;
                }
            }
            return false;
        }

        private void Preklad()
        {
            Text = m_slovnik.PrelozSlovo("FrmAplikace.Text", m_jazyk);
            // Only the form's direct controls are visited, and a control without a Name.Text key
            // keeps its current text. lblVerze is then overwritten with the version and
            // publication date appended.
            foreach (Control ovladac in Controls)
            {
                if (m_slovnik.ExistujePreklad(ovladac.Name + ".Text", m_jazyk))
                    ovladac.Text = m_slovnik.PrelozSlovo(ovladac.Name + ".Text", m_jazyk);
            }
            lblVerze.Text = String.Format("{0} {1} ({2})", m_slovnik.PrelozSlovo("lblVerze.Text", m_jazyk), Nastaveni.cVerse, Nastaveni.cDatumPublikace);
        }

        private void Zprava(string klic, string hodnota)
        {
            MessageBox.Show(this, String.Format(m_slovnik.PrelozSlovo(klic, m_jazyk), hodnota), Text);
        }

        /// <summary>
        /// Unpacks the program archive into adresar, writes the uninstaller there, associates .mns and stores
        /// the language as "jazyk" in HKLM, where the main program looks when HKCU has none.
        /// </summary>
        internal static void Instaluj(string archiv, string adresar, string jazyk)
        {
            Directory.CreateDirectory(adresar);
            // The null filter extracts every entry. CreateDirectory above does nothing for an
            // existing folder, so reinstalling unpacks into the same place.
            new FastZip().ExtractZip(archiv, adresar, null);
            File.WriteAllBytes(Path.Combine(adresar, "Uninstall.exe"), Resources.Uninstall);

            // The association is written only when the check says .mns is not yet associated.
            if (!Global.OveritAsociaciPripony(".mns"))
                Global.AsociacePripony(".mns");

            Nastaveni.UlozUdajLM("jazyk", jazyk);
        }

        /// <summary>
        /// Deletes the installed files and folders and the settings; the folder itself goes only when nothing is left in it.
        /// </summary>
        internal static void Odinstaluj(string adresar)
        {
            // Only names listed in DEL_SOUBORY and DEL_ADRESARE are removed, so anything else left
            // in the folder keeps it from being deleted below.
            foreach (string soubor in Nastaveni.DEL_SOUBORY)
            {
                if (File.Exists(Path.Combine(adresar, soubor)))
                    File.Delete(Path.Combine(adresar, soubor));
            }
            foreach (string slozka in Nastaveni.DEL_ADRESARE)
            {
                if (Directory.Exists(Path.Combine(adresar, slozka)))
                    Directory.Delete(Path.Combine(adresar, slozka), true);
            }

            Nastaveni.SmazatRegistry();

            DirectoryInfo di = new DirectoryInfo(adresar);
            if (Global.AdresarPrazdny(di))
                di.Delete(true);
        }

        private void cmbJazyk_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The cast relies on every combo item being a CmbItemJazyk.
            m_jazyk = ((CmbItemJazyk)cmbJazyk.SelectedItem).Zkratka;
            Preklad();
        }

        private void btnProchazet_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dlg = new FolderBrowserDialog())
            {
                // The dialog opens at the typed path; on cancel the text box keeps its value.
                dlg.SelectedPath = txtAdresar.Text;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    txtAdresar.Text = dlg.SelectedPath;
            }
        }

        private void btnInstalovat_Click(object sender, EventArgs e)
        {
            string adresar = txtAdresar.Text.Trim();
            // The archive is looked up beside the running executable, not in the working
            // directory.
            string archiv = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "bradelix.zip");
            if (adresar == "")
            {
                Zprava("zpravaVyberteAdresar", "");
                return;
            }
            if (!File.Exists(archiv))
            {
                Zprava("zpravaChybiArchiv", archiv);
                return;
            }

            // Any exception, even one in the middle of extraction, is only reported, and files
            // already written stay in place.
            try
            {
                Instaluj(archiv, adresar, m_jazyk);
                Zprava("zpravaNainstalovano", adresar);
            }
            catch (Exception exc)
            {
                Zprava("zpravaChyba", exc.Message);
            }
        }

        private void btnOdinstalovat_Click(object sender, EventArgs e)
        {
            string adresar = txtAdresar.Text.Trim();
            if (adresar == "")
            {
                Zprava("zpravaVyberteAdresar", "");
                return;
            }

            try
            {
                Odinstaluj(adresar);
                Zprava("zpravaOdinstalovano", adresar);
            }
            catch (Exception exc)
            {
                Zprava("zpravaChyba", exc.Message);
            }
        }

        private void btnZrusit_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
