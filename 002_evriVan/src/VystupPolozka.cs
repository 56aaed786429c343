/*
 * VystupPolozka records one generated output: a CAD file written to a target path, a created
 * directory, or a mapping file. Which constructor was used decides which of the three string
 * fields is non-null. The getters test those fields in a fixed order to derive the output type,
 * the resulting path, a description and the MistoUdalosti where it was defined. Each item stores
 * the time it was created. The "new number" flags are only computed for CAD file outputs.
 */
namespace evriVan
{
    using System;

    public class VystupPolozka : IVystupPolozka
    {
        private CadSoubor m_cadSoubor;
        private bool m_bCModeluNove;
        private bool m_bCVykresuNove;
        private string m_vytvorenyAdresar;
        private string m_vytvorenyCadSouborCilCesta;
        private string m_vytvorenyMapSouborCilCesta;
        private DateTime m_cas;
        private Uzel m_uzel;

        public VystupPolozka(CadSoubor vytvorenyCs, string vytvorenyCadSouborCilCesta, Uzel uzel)
        {
            this.m_cadSoubor = vytvorenyCs;
            this.m_vytvorenyCadSouborCilCesta = vytvorenyCadSouborCilCesta;
            this.m_uzel = uzel;
            this.m_vytvorenyAdresar = null;
            this.m_cas = DateTime.Now;
            // The two flags are filled only while evriVanView.DostupnostDatabaseCisel is true,
            // otherwise both stay false. A flag is true only when the node has that object and its
            // JeZapsaneVdb is false. Example: UC_vykres present with JeZapsaneVdb false, and
            // UC_model null, gives bCVykresuNove true and bCModeluNove false.
            if (evriVanView.DostupnostDatabaseCisel)
            {
                this.m_bCVykresuNove = (uzel.UC_vykres != null) && !uzel.UC_vykres.JeZapsaneVdb;
                this.m_bCModeluNove = (uzel.UC_model != null) && !uzel.UC_model.JeZapsaneVdb;
            }
        }

        /// <summary>
        /// Directory output. The CadSoubor is kept so MistoDefinice can still decide between DXF
        /// and CAD 3D, and it must be non-null for that getter.
        /// </summary>
        public VystupPolozka(string vytvorenyAdr, Uzel uzel, CadSoubor cs)
        {
            this.m_vytvorenyAdresar = vytvorenyAdr;
            this.m_uzel = uzel;
            this.m_cadSoubor = cs;
            this.m_cas = DateTime.Now;
        }

        /// <summary>
        /// Mapping-file output. m_cadSoubor stays null here, which is why the getters test this
        /// path before touching the CAD file.
        /// </summary>
        public VystupPolozka(string vytvorenyMapSoubor, Uzel uzel)
        {
            this.m_vytvorenyMapSouborCilCesta = vytvorenyMapSoubor;
            this.m_uzel = uzel;
            this.m_cas = DateTime.Now;
        }

        public bool bCModeluNove =>
            this.m_bCModeluNove;

        public bool bCVykresuNove =>
            this.m_bCVykresuNove;

        public DateTime CasVzniku =>
            this.m_cas;

        public MistoUdalosti MistoDefinice
        {
            get
            {
                // Checked first because a mapping-file item has no CadSoubor, and the following
                // lines would dereference null. Both static and dynamic DXF map to eKonfDXF. Every
                // other use, including 2D drawings and XLS tables, maps to eKonfCAD_3D.
                if (this.m_vytvorenyMapSouborCilCesta != null)
                {
                    return new MistoUdalosti(MistoAplikace.eStrom, this.m_uzel);
                }
                if ((this.m_cadSoubor.PouzitiCADSouboru == PouzitiCadSouboru.eDXFStaticky) || (this.m_cadSoubor.PouzitiCADSouboru == PouzitiCadSouboru.eDXFDynamicky))
                {
                    return new MistoUdalosti(MistoAplikace.eKonfDXF, this.m_uzel, this.m_cadSoubor);
                }
                return new MistoUdalosti(MistoAplikace.eKonfCAD_3D, this.m_uzel, this.m_cadSoubor);
            }
        }

        public TypVystupniPolozky TypVystupniPolozky
        {
            get
            {
                // A CAD path combined with a PouzitiCADSouboru value not listed below falls
                // through to eNic. Directory and mapping file are tested only when no CAD path was
                // given.
                if (this.m_vytvorenyCadSouborCilCesta != null)
                {
                    if (this.m_cadSoubor.PouzitiCADSouboru == PouzitiCadSouboru.eXLSridiciTabulka)
                    {
                        return TypVystupniPolozky.eXLS;
                    }
                    if (this.m_cadSoubor.PouzitiCADSouboru == PouzitiCadSouboru.e2Dvykres)
                    {
                        return TypVystupniPolozky.eCad2D;
                    }
                    if ((this.m_cadSoubor.PouzitiCADSouboru == PouzitiCadSouboru.e3Dmodel) || (this.m_cadSoubor.PouzitiCADSouboru == PouzitiCadSouboru.e3Dsestava))
                    {
                        return TypVystupniPolozky.eCad3D;
                    }
                    if ((this.m_cadSoubor.PouzitiCADSouboru == PouzitiCadSouboru.eDXFDynamicky) || (this.m_cadSoubor.PouzitiCADSouboru == PouzitiCadSouboru.eDXFStaticky))
                    {
                        return TypVystupniPolozky.eDXF;
                    }
                }
                else
                {
                    if (this.m_vytvorenyAdresar != null)
                    {
                        return TypVystupniPolozky.eFolder;
                    }
                    if (this.m_vytvorenyMapSouborCilCesta != null)
                    {
                        return TypVystupniPolozky.eMapovaciSoubor;
                    }
                }
                return TypVystupniPolozky.eNic;
            }
        }

        public string Vysledek
        {
            get
            {
                // Returns the first non-null of CAD path, directory and mapping file, in that
                // order. It returns "" when none is set, for example when the CAD constructor got
                // a null path.
                if (this.m_vytvorenyCadSouborCilCesta != null)
                {
                    return this.m_vytvorenyCadSouborCilCesta;
                }
                if (this.m_vytvorenyAdresar != null)
                {
                    return this.m_vytvorenyAdresar;
                }
                if (this.m_vytvorenyMapSouborCilCesta != null)
                {
                    return this.m_vytvorenyMapSouborCilCesta;
                }
                return "";
            }
        }

        public string VystupPolozkaPopis
        {
            get
            {
                if (this.m_vytvorenyCadSouborCilCesta != null)
                {
                    // For CAD outputs the text comes from the CAD file's own type description. The
                    // other two kinds use fixed labels.
                    return this.m_cadSoubor.PopisTypuSouboru;
                }
                if (this.m_vytvorenyAdresar != null)
                {
                    return "Adresář";
                }
                if (this.m_vytvorenyMapSouborCilCesta != null)
                {
                    return "Mapovací soubor";
                }
                return "";
            }
        }
    }
}
