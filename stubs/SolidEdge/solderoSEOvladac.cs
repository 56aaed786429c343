// Plain stand-in for the Solid Edge document controller (CAD automation of .par/.psm/.asm files).
// Solid Edge is not on this machine: opening only checks that the file exists, every call then
// reports "done, nothing to report".
using System.Collections;

namespace solderoSEOvladac
{
    public class SEDokument
    {
        private string m_cestaSouboru;

        public SEDokument(string cestaSouboru)
        {
            m_cestaSouboru = cestaSouboru;
        }

        /// <summary>
        /// Proměnné definované ve vlastnostech souboru: prázdná sada vlastností nemá žádné.
        /// </summary>
        public Hashtable VratPromenneZVlastnosti(ArrayList zpravy)
        {
            Otevrit(zpravy);
            return new Hashtable();
        }

        public bool KonkretizovatVlastnosti(Hashtable mapaPrirazeni, ArrayList zpravy)
        {
            return Otevrit(zpravy);
        }

        private bool Otevrit(ArrayList zpravy)
        {
            return vklSEOvladac.SEAppManager.Otevrit(m_cestaSouboru, zpravy);
        }
    }
}
