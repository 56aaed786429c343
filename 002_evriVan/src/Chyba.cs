using System;

namespace evriVan {

    /// seznam chyb pro jeden výpočet
    public class Chyby {
        /// <summary>
        /// Raised with the error just added, once per error recorded.
        /// </summary>
        public delegate void ZmenaPoctuChyb(Chyba novaChyba);
        public event ZmenaPoctuChyb UdalostZmenaPoctuChyb;

        private System.Collections.ArrayList m_seznamChyb = new System.Collections.ArrayList();
        private bool m_zapisujChybyStromu = true;
        /** vlastnost, která vypíná, zapíná zapisování chyb
         * Chyby se zapisují do seznamu, je vždy jen jeden
         * seznam chyb pro jeden Uzel, je to daáno potřebou
         * zajistit nezávislost výpočtu Uzlu od ostatních
         * uzlů stromu.
         * Hromadné operace se stromem tím, že zapisování
         * vypnou zajišťují nemazání chyb, ty se ukládají
         * po celé operace ve stromu a mohou být zobrazeny
         * v okně, které to vyžaduje
         */
        public bool ZapisujChybyStromu {
            get { return m_zapisujChybyStromu;  }
            set { m_zapisujChybyStromu = value; }
        }
        /** vrací seznam chyb */
        public System.Collections.ArrayList SeznamChyb {
            get { return m_seznamChyb; }
        }
        /** přidá chybu do seznamu chyb pro tento uzel, pokud je třeba včetně
         * události
         */
        public void ZapisChybu(Chyba ch) {
            // While writing is off, the error is discarded rather than held back, and no event
            // fires.
            if (!m_zapisujChybyStromu) return;
            m_seznamChyb.Add(ch);
            // Fires after the add, so a handler already sees the new error in SeznamChyb.
            if (UdalostZmenaPoctuChyb != null) UdalostZmenaPoctuChyb(ch);
        }
        /** přidá chyby do seznamu chyb pro tento uzel, pokud je třeba včetně
         * události
         */
        public void ZapisChyby(Chyby chyby) {
            if (!m_zapisujChybyStromu) return;
            // Each error goes through ZapisChybu, so the event fires once per error. The same
            // instances are shared, not copied with Kopie.
            foreach (Chyba ch in chyby.SeznamChyb)
                ZapisChybu(ch);
        }
        /** smaže seznam chyb pro tento uzel */
        public void SmazatChyby() {
            // Clears even while writing is off, and raises no event.
            m_seznamChyb.Clear();
        }
        /** zjistí počet chyb */
        public int PocetChyb() {
            int pocet =0;
            foreach (Chyba ch in m_seznamChyb) {
                // Critical errors are counted here too, so this is never less than
                // PocetKritickychChyb.
                if(ch.TypChyby == TypChyby.eChyba ||  ch.TypChyby == TypChyby.eKritickaChyba) {
                    pocet ++;
                }
            }
            return pocet;
        }
        /** zjistí počet varování */
        public int PocetVarovani() {
            int pocet = 0;
            foreach (Chyba ch in m_seznamChyb) {
                if(ch.TypChyby == TypChyby.eVarovani) {
                    pocet ++;
                }
            }
            return pocet;
        }
        /** zjistí počet zpráv */
        public int PocetZprav() {
            int pocet = 0;
            foreach (Chyba ch in m_seznamChyb) {
                if(ch.TypChyby == TypChyby.eInfo) {
                    pocet ++;
                }
            }
            return pocet;
        }
        /** zjistí počet kritickych chyb */
        public int PocetKritickychChyb() {
            int pocet = 0;
            foreach (Chyba ch in m_seznamChyb) {
                if(ch.TypChyby == TypChyby.eKritickaChyba) {
                    pocet ++;
                }
            }
            return pocet;
        }
        /** vrací novou instanci se seznamem chyb, ze kterého jsou odfiltrovány zprávy */
        public Chyby BezZprav() {
            // The new list starts with writing on and no subscribers, so every non-info entry
            // lands in it and nothing is announced. The entries are the same instances, not
            // copies.
            Chyby chyby = new Chyby();
            foreach (Chyba ch in m_seznamChyb) {
                if (ch.TypChyby != TypChyby.eInfo)
                    chyby.ZapisChybu(ch);
            }
            return chyby;
        }
    }

    /** obecný typ <-- POZOR, takovýto typ chyby nepřipisuji do seznamu m-chyby !!! */
    public class ChybaObecna {
        protected TypChyby m_typ;
        /// <summary>
        /// Set when the object is created. Kopie carries it over, so a copy keeps the original
        /// time.
        /// </summary>
        protected DateTime m_casVzniku = DateTime.Now;
        protected string m_popis = "";

        /** konstruktor */
        protected ChybaObecna() {}
        public ChybaObecna (string popis, TypChyby typ) {
            m_popis = popis;
            m_typ = typ;
        }

        /* popis chyby */
        public string Popis {
            get { return m_popis; }
            set {
                m_popis = value;
            }
        }
        /** typ chyby */
        public TypChyby TypChyby {
            get { return m_typ; }
            set {
                m_typ = value;
            }
        }

    }

    /// chyba výpočtu nebo nějaké jiné události, která probíhá běh programu
    public class Chyba : ChybaObecna {
        protected MistoUdalosti m_mistoVzniku;
        protected RezimVystupu m_rezimVystupu;

        /** konstruktor */
        protected Chyba() {}
        public Chyba (RezimVystupu rezimVystupu , string popis, MistoAplikace mistoVzniku, TypChyby typ): base(popis, typ) {
            m_mistoVzniku = new MistoUdalosti(mistoVzniku);
            m_rezimVystupu = rezimVystupu;
        }

        /** místo vzniku */
        public MistoUdalosti MistoVzniku {
            get { return m_mistoVzniku; }
            set { m_mistoVzniku = value; }
        }
        /** popis chyby i s casem */
        public string PopisChybyVcCasu {
            // 24-hour time, then the description, e.g. "14:05:09 Missing value".
            get { return (m_casVzniku.ToString("HH:mm:ss") + " " + m_popis); }
        }
        /** režim, v kterém chyba vznikla - potřeba pro Zálohování */
        public RezimVystupu RezimVystupu {
            get { return m_rezimVystupu; }
        }

        /** metoda virtuální pro emulaci kopirovacího konstruktoru */
        public virtual Chyba Kopie() {
            // Subclasses override this so the copy keeps the runtime type. The location object is
            // shared with the original, not duplicated.
            Chyba novaChyba = new Chyba();
            novaChyba.m_casVzniku = m_casVzniku;
            novaChyba.m_popis = m_popis;
            novaChyba.m_mistoVzniku = m_mistoVzniku;
            novaChyba.m_typ = m_typ;
            novaChyba.m_rezimVystupu = m_rezimVystupu;
            return novaChyba;
        }

    }

    /// chybový stav v Databázi
    public class ChybaDB : Chyba {
        private ChybaDB() {}
        /// <summary>
        /// Fields are set directly here; the base constructor that takes the description and type
        /// is not used.
        /// </summary>
        public ChybaDB (RezimVystupu rezimVystupu, string popis, MistoAplikace mistoVzniku, string nazevDB, TypChyby typ) {
            m_rezimVystupu = rezimVystupu;
            m_popis = popis;
            m_typ = typ;
            // -1 stands for no record number in the database.
            m_mistoVzniku = new MistoUdalosti(mistoVzniku, nazevDB, -1);
        }
        public ChybaDB (RezimVystupu rezimVystupu, string popis, MistoAplikace mistoVzniku, string nazevDB, int cisloVDB, TypChyby typ) {
            m_rezimVystupu = rezimVystupu;
            m_popis = popis;
            m_typ = typ;
            m_mistoVzniku = new MistoUdalosti(mistoVzniku, nazevDB, cisloVDB);
        }

        /* metoda pro emulaci kopirovacího konstruktoru */
        public override Chyba Kopie() {
            ChybaDB novaChyba = new ChybaDB();
            novaChyba.m_casVzniku = m_casVzniku;
            novaChyba.m_popis = m_popis;
            novaChyba.m_mistoVzniku = m_mistoVzniku;
            novaChyba.m_typ = m_typ;
            novaChyba.m_rezimVystupu = m_rezimVystupu;
            return novaChyba;
        }
    }

    /** Chyba, která se vztahuje ke Stromu jako celku
     * jde tedy o chybu navázanou k nějaká akci se stromem
     * projekt
     */
    public class ChybaStrom : Chyba {
        private ChybaStrom() {}
        public ChybaStrom (RezimVystupu rezimVystupu, string popis, MistoAplikace mistoVzniku, Strom strom, TypChyby typ) : base(rezimVystupu, popis, mistoVzniku, typ) {
            m_rezimVystupu = rezimVystupu;
            m_popis = popis;
            m_typ = typ;
            // Replaces the location built by the base constructor with one that also names the
            // tree.
            m_mistoVzniku = new MistoUdalosti(mistoVzniku, strom);
        }
        public ChybaStrom (RezimVystupu rezimVystupu, string popis, MistoAplikace mistoVzniku, Uzel uzel, TypChyby typ) : base(rezimVystupu, popis, mistoVzniku, typ) {
            m_rezimVystupu = rezimVystupu;
            m_popis = popis;
            m_typ = typ;
            // Replaces the location built by the base constructor with one that also names the
            // node.
            m_mistoVzniku = new MistoUdalosti(mistoVzniku, uzel);
        }

        /* metoda pro emulaci kopirovacího konstruktoru */
        public override Chyba Kopie() {
            ChybaStrom novaChyba = new ChybaStrom();
            novaChyba.m_casVzniku = m_casVzniku;
            novaChyba.m_popis = m_popis;
            novaChyba.m_mistoVzniku = m_mistoVzniku;
            novaChyba.m_typ = m_typ;
            novaChyba.m_rezimVystupu = m_rezimVystupu;
            return novaChyba;
        }
    }


    /// chyba spojená s parametrem nějakého uzlu
    public class ChybaParametrUzel : Chyba {
        private ChybaParametrUzel() {}
        /** konstruktor pro chybu v MCadSoubor */
        public ChybaParametrUzel (RezimVystupu rezimVystupu, string popis, TypChyby typ, Uzel uzel, CadSoubor cadsoubor) {
            m_rezimVystupu = rezimVystupu;
            m_popis = popis;
            m_typ = typ;
            // The location is always eKonfCAD_3D, whichever caller creates the error.
            m_mistoVzniku = new MistoUdalosti(MistoAplikace.eKonfCAD_3D, uzel, cadsoubor);
        }
        /** konstruktor pro chybu v MProxyDil */
        public ChybaParametrUzel (RezimVystupu rezimVystupu, string popis, TypChyby typ, Uzel uzel, CadSoubor cadsoubor, string promSoubor, string nazevDilu) {
            m_rezimVystupu = rezimVystupu;
            m_popis = popis;
            m_typ = typ;
            m_mistoVzniku = new MistoUdalosti(MistoAplikace.eKonfCAD_3D, uzel, cadsoubor, promSoubor, nazevDilu);
        }
        /** konstruktor pro chybu způsobenou parametrem */
        public ChybaParametrUzel (RezimVystupu rezimVystupu, string popis, TypChyby typ, Parametr param, Uzel uzel) {
            m_rezimVystupu = rezimVystupu;
            m_popis = popis;
            m_typ = typ;
            MistoAplikace mistoVzniku;
            // Validity-condition parameters are attributed to the node settings rather than to the
            // place derived from their type.
            if (param.TypParam == TypParametru.ePodminkaPlatnosti)
                mistoVzniku = MistoAplikace.eKonfNastaveniUzlu;
            else
                mistoVzniku = Parametr.VratMistoAppPodleTypu(param.TypParam);

            m_mistoVzniku = new MistoUdalosti(mistoVzniku, uzel, param);
        }
        /** konstruktor pro chybu způsobenou chybou v propojení */
        public ChybaParametrUzel (RezimVystupu rezimVystupu, string popis, TypChyby typ, Uzel uzel, string nazevVstupParamPrirazeni) {
            m_rezimVystupu = rezimVystupu;
            m_popis = popis;
            m_typ = typ;
            // For errors in propagation links; the location keeps the input parameter name.
            m_mistoVzniku = new MistoUdalosti(MistoAplikace.eKonfVazbyPropojeniStruktur, uzel, nazevVstupParamPrirazeni);
        }

        /* metoda pro kopirovacího konstruktoru */
        public override Chyba Kopie() {
            ChybaParametrUzel novaChyba = new ChybaParametrUzel();
            novaChyba.m_casVzniku = m_casVzniku;
            novaChyba.m_popis = m_popis;
            novaChyba.m_mistoVzniku = m_mistoVzniku;
            novaChyba.m_typ = m_typ;
            novaChyba.m_rezimVystupu = m_rezimVystupu;
            return novaChyba;
        }
    }

    /// chyba určitém CAD souboru uvnitř uzlu
    public class ChybaCadSoubor : Chyba {
        private ChybaCadSoubor() {}
        /** konstruktor pro chybu v MCadSoubor */
        public ChybaCadSoubor (RezimVystupu rezimVystupu, string popis, TypChyby typ, Uzel uzel, CadSoubor cadsoubor) {
            m_rezimVystupu = rezimVystupu;
            m_popis = popis;
            m_typ = typ;
            m_mistoVzniku = new MistoUdalosti(MistoAplikace.eKonfCAD_3D, uzel, cadsoubor);
        }

        /* metoda pro kopirovacího konstruktoru */
        public override Chyba Kopie() {
            ChybaCadSoubor novaChyba = new ChybaCadSoubor();
            novaChyba.m_casVzniku = m_casVzniku;
            novaChyba.m_popis = m_popis;
            novaChyba.m_mistoVzniku = m_mistoVzniku;
            novaChyba.m_typ = m_typ;
            novaChyba.m_rezimVystupu = m_rezimVystupu;
            return novaChyba;
        }
    }

    /// chybový stav v tabulce závislostí uzlů
    public class ChybaTabulkaUzel : Chyba {
        private ChybaTabulkaUzel() {}
        /// chyba MTabulkaVeSkupine
        public ChybaTabulkaUzel (RezimVystupu rezimVystupu, string popis, TypChyby typ, Uzel uzel, SkupinaTabulek skupinaTabulek, TabulkaVeSkupine tabulka) {
            m_rezimVystupu = rezimVystupu;
            m_popis = popis;
            m_typ = typ;
            // The location records the table group and the table within it.
            m_mistoVzniku = new MistoUdalosti(MistoAplikace.eKonfVypoctyTabulky, skupinaTabulek, tabulka);
        }
        /// chyba MSkupinaTabulek
        public ChybaTabulkaUzel (RezimVystupu rezimVystupu, string popis, TypChyby typ, Uzel uzel, SkupinaTabulek skupinaTabulek) {
            m_rezimVystupu = rezimVystupu;
            m_popis = popis;
            m_typ = typ;
            m_mistoVzniku = new MistoUdalosti(MistoAplikace.eKonfVypoctyTabulky, skupinaTabulek);
        }

        /* metoda pro kopirovacího konstruktoru */
        public override Chyba Kopie() {
            ChybaTabulkaUzel novaChyba = new ChybaTabulkaUzel();
            novaChyba.m_casVzniku = m_casVzniku;
            novaChyba.m_popis = m_popis;
            novaChyba.m_mistoVzniku = m_mistoVzniku;
            novaChyba.m_typ = m_typ;
            novaChyba.m_rezimVystupu = m_rezimVystupu;
            return novaChyba;
        }

    }

}
