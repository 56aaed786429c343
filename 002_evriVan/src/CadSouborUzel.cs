namespace evriVan {
    /// dvojice CAD soubor a uzel, ve kterém se soubor nachází
    internal class CadSouborUzel {
        public CadSoubor cs;
        public Uzel uzel;

        /// <summary>
        /// Both references are stored as given, without a null check.
        /// </summary>
        public CadSouborUzel(CadSoubor cs, Uzel uzel) {
            this.cs = cs;
            this.uzel = uzel;
        }
    }
}
