using System.Reflection;
using System.Windows.Forms;

namespace Tests
{
    /// <summary>
    /// Answers to windows that Mono draws itself: its file dialog and its message box.
    /// </summary>
    static class Okna
    {
        const BindingFlags Skryte = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// Mono's file dialog window (its owner field holds the FileDialog): types cesta as the file name and
        /// confirms it. False for any other window.
        /// </summary>
        public static bool Soubor(Form okno, string cesta)
        {
            FieldInfo vlastnik = okno.GetType().GetField("owner", Skryte);
            FileDialog dialog = vlastnik == null ? null : vlastnik.GetValue(okno) as FileDialog;
            if (dialog == null)
                return false;
            ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Skryte).GetValue(dialog)).Text = cesta;
            ((Button)typeof(FileDialog).GetField("openSaveButton", Skryte).GetValue(dialog)).PerformClick();
            return true;
        }

        /// <summary>
        /// Clicks the button with the given text, e.g. a message box's "Yes". False when there is none.
        /// </summary>
        public static bool Stiskni(Control okno, string text)
        {
            foreach (Control c in okno.Controls)
                if (c is Button && c.Text == text)
                {
                    ((Button)c).PerformClick();
                    return true;
                }
            return false;
        }
    }
}
