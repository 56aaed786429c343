using System.Collections.Generic;

namespace evriVan
{
    /// <summary>
    /// Slouzi k tomu aby si funkce spocital chyby vznikne a pak je vsechny hromadne exportoval.
    /// na to se pouzivaji classy Chyby - s jeho metodou ZapisChybu
    /// </summary>
    public class ChybyBlok
    {
        private System.Collections.ArrayList m_seznamChyb = new System.Collections.ArrayList();

        
        /// <summary>
        /// defaultni chybovy konstruktor - vytvori ChybyBlok bez chyb
        /// </summary>
        public ChybyBlok()
        {
        }

        /// <summary>
        /// Konstruktor - pokud uz ma hotove pole chyb, ktere chce nakopirovat a pole jsou Stringy popisu chyby.
        /// - vykopiruje pole chyby a da tam typ chyby TypChyby.eChyba
        /// </summary>
        /// <param name="chyby">Pole popisu chyb</param>
        public ChybyBlok(System.Collections.ArrayList chyby)
        {
            // Every element must be a string or the cast throws. Each one becomes eChyba, so any
            // non-empty list makes ObsahujeKritickouChybu true.
            foreach (string chyba in chyby)
            {
                m_seznamChyb.Add(new ChybaObecna(chyba, TypChyby.eChyba));
            }
        }

        /// <summary>
        /// Zapise chybu do ChybyBlok s jeho popisem.
        /// </summary>
        /// <param name="popis">Chybovy popis</param>
        /// <param name="typ">Typ Chyby (enum TypChyby)</param>
        public void ZapisChybu(string popis, TypChyby typ)
        {
            m_seznamChyb.Add(new ChybaObecna(popis, typ));
        }

        /// <summary>
        /// Zapise chybu do ChybyBlok
        /// </summary>
        /// <param name="ch">Chyba</param>
        public void ZapisChybu(Chyba ch)
        {
           m_seznamChyb.Add(ch);
        }

        /// <summary>
        /// Prida chyby z jineho ChybyBlok do tohoto bloku
        /// </summary>
        /// <param name="blok">Vyplnny blok chyb</param>
        public void PridatChyby(ChybyBlok blok)
        {
            // Entries are added by reference, and the source block keeps its own list.
            m_seznamChyb.AddRange(blok.SeznamChyb);
        }

        /// <summary>
        /// Prida chyby z Chyby
        /// </summary>
        /// <param name="chyby">Chybove hlaseni</param>
        public void PridatChyby(Chyby chyby)
        {
            m_seznamChyb.AddRange(chyby.SeznamChyb);
        }

        /// <summary>
        /// Exportuje chyby do Chyby, obecne chyby doplni podle sablony
        /// </summary>
        /// <param name="chyby">Chyby hlaseni</param>
        /// <param name="sablonaProObecne">Sablona pro obecne chyby</param>
        public void ExportovatChyby(Chyby chyby, Chyba sablonaProObecne)
        {
            // Entries leave in the order they were recorded. Each element is cast to ChybaObecna,
            // so anything else put into SeznamChyb throws InvalidCastException here.
            foreach (ChybaObecna chyba in m_seznamChyb)
            {
                if (chyba is Chyba)
                {
                    chyby.ZapisChybu((Chyba)chyba);
                }
                else
                {
                    // Only Popis and TypChyby are overwritten, so every other value of an exported
                    // plain message comes from the template.
                    Chyba novaChyba = sablonaProObecne.Kopie();
                    novaChyba.Popis = chyba.Popis;
                    novaChyba.TypChyby = chyba.TypChyby;
                    chyby.ZapisChybu(novaChyba);
                }
            }
        }

        /// <summary>
        /// Vymaze vsechny zapsane chyby
        /// </summary>
        public void SmazatChyby()
        {
            // Entries already merged into another block or exported to Chyby stay there.
            m_seznamChyb.Clear();
        }

        /// <summary>
        /// Chyby v ChybyBlok
        /// </summary>
        public System.Collections.ArrayList SeznamChyb { get { return m_seznamChyb; } }

        /// <summary>
        /// True kdyz v ChybyBlok nejsou chyby
        /// </summary>
        public bool JePrazdny { get { return m_seznamChyb.Count == 0; } }

        /// <summary>
        /// Only TypChyby.eChyba counts as critical, and an empty block gives false.
        /// </summary>
        public bool ObsahujeKritickouChybu
        {
            get
            {
                foreach (ChybaObecna ch in m_seznamChyb)
                {
                    if (ch.TypChyby == TypChyby.eChyba)
                    {
                        return true;
                    }
                }

                return false;
            }
        }


    }
}
