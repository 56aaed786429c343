/*
 * VystupPolozkaPriloha is the attachment counterpart of VystupPolozka, recording either an
 * attachment written to a target path or a directory created for it. Both "new number" flags are
 * fixed at false. The definition location is always an eKonfPrilohy location built from the node
 * and attachment. The type, result and description getters test the attachment path first and the
 * directory second.
 */
namespace evriVan
{
    using System;

    public class VystupPolozkaPriloha : IVystupPolozka
    {
        private DateTime m_cas;
        private Priloha m_priloha;
        private string m_vytvorenaPrilohaCilCesta;
        private string m_vytvorenyAdresar;
        private Uzel m_uzel;

        public VystupPolozkaPriloha(Priloha vytvorenaPriloha, string vytvorenaPrilohaCilCesta, Uzel uzel)
        {
            this.m_priloha = vytvorenaPriloha;
            this.m_vytvorenaPrilohaCilCesta = vytvorenaPrilohaCilCesta;
            this.m_uzel = uzel;
            this.m_vytvorenyAdresar = null;
            this.m_cas = DateTime.Now;
        }

        /// <summary>
        /// Directory output. The attachment is still stored because MistoDefinice always builds its
        /// location from it.
        /// </summary>
        public VystupPolozkaPriloha(string vytvorenyAdr, Uzel uzel, Priloha p)
        {
            this.m_vytvorenyAdresar = vytvorenyAdr;
            this.m_uzel = uzel;
            this.m_priloha = p;
            this.m_cas = DateTime.Now;
        }

        public bool bCModeluNove =>
            false;

        public bool bCVykresuNove =>
            false;

        public DateTime CasVzniku =>
            this.m_cas;

        /// <summary>
        /// A new MistoUdalosti is created on every read, for both directory and attachment items.
        /// </summary>
        public MistoUdalosti MistoDefinice =>
            new MistoUdalosti(MistoAplikace.eKonfPrilohy, this.m_uzel, this.m_priloha);

        public TypVystupniPolozky TypVystupniPolozky
        {
            get
            {
                if (this.m_vytvorenaPrilohaCilCesta != null)
                {
                    // Attachment types not listed here give eNic. A 2D drawing attachment is
                    // reported as eDXF, not eCad2D.
                    if (this.m_priloha.TypPrilohy == TypPrilohy.eDokument)
                    {
                        return TypVystupniPolozky.eDokument;
                    }
                    if (this.m_priloha.TypPrilohy == TypPrilohy.e2DVykres)
                    {
                        return TypVystupniPolozky.eDXF;
                    }
                    if (this.m_priloha.TypPrilohy == TypPrilohy.e3DModel)
                    {
                        return TypVystupniPolozky.eCad3D;
                    }
                }
                else if (this.m_vytvorenyAdresar != null)
                {
                    return TypVystupniPolozky.eFolder;
                }
                return TypVystupniPolozky.eNic;
            }
        }

        public string Vysledek
        {
            get
            {
                // The attachment path takes priority over the directory. The result is "" when
                // neither was given.
                if (this.m_vytvorenaPrilohaCilCesta != null)
                {
                    return this.m_vytvorenaPrilohaCilCesta;
                }
                if (this.m_vytvorenyAdresar != null)
                {
                    return this.m_vytvorenyAdresar;
                }
                return "";
            }
        }

        public string VystupPolozkaPopis
        {
            get
            {
                if (this.m_vytvorenaPrilohaCilCesta != null)
                {
                    // For a written attachment the text comes from the attachment's own type
                    // description. A directory gets the fixed "Adresář" label.
                    return this.m_priloha.PopisTypuPrilohy;
                }
                if (this.m_vytvorenyAdresar != null)
                {
                    return "Adresář";
                }
                return "";
            }
        }
    }
}
