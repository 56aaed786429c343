/*
 * Pairs an attachment type with its display text, which ToString returns so that a list control
 * shows that text.
 */
namespace evriVan {
    class CmbItemTypPrilohy {
        public string Popis;
        public TypPrilohy TypPrilohy;

        public CmbItemTypPrilohy(TypPrilohy typ, string popis) {
            TypPrilohy = typ;
            Popis = popis;
        }

        public override string ToString() {
            return Popis;
        }
    }
}
