using System.Collections;
using System.Drawing.Drawing2D;

namespace evriVan {
    /// <summary>
    /// Common base of entities exported to DXF. The two MakeDxf methods differ in whether startX,
    /// startY and maX are applied to the output.
    /// </summary>
    public abstract class jsEntBase {
        public string m_Layer = "";
        public bool m_bScalovat = true;
        public bool m_bVCDEntita = false;
        /// <summary>
        /// Pokud je true, pak se tato entita exportuje do výstupního dxf vždy stejná,
        /// bez zohlednění pozice uzlu v generátoru konstrukce ani v meřítku.
        /// Typicky se používá u entit umisťovaných na layout.
        /// </summary>
        public bool m_bEntitaBezPrepoctu = false;

        public abstract jsEntBase KonvertovatDoCile(double startX, double startY, double maX);
        public abstract string MakeDxfString(string nextHandle, Hashtable mapaHladin);
        public abstract string MakeDxfStringVMeritku(string nextHandle, Hashtable mapaHladin, double startX, double startY, double maX);
    }
}
