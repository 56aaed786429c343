/*
 * Builds the program's fixed set of drawing layers in two groups, VZT and FLG, each with a hidden
 * helper layer and twelve styled layers with the same suffixes and styling. The constructor fills
 * both public lists directly, so a new instance is the only step needed to get them. poleHladin
 * holds jsHladina objects, while poleSkrytychHladin holds only layer names as strings.
 */
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using ZedGraph;

namespace evriVan
{
    /// <summary>
    /// Seznam standardních hladin.
    /// </summary>
    public class Hladiny
    {
        /// <summary>
        /// Holds 25 jsHladina objects in insertion order: "default", then the twelve VZT layers,
        /// then the twelve FLG layers. It is an untyped ArrayList, so readers must cast its items
        /// back to jsHladina.
        /// </summary>
        public ArrayList poleHladin = new ArrayList();
        /// <summary>
        /// Pole skrytých hladin
        /// </summary>
        public ArrayList poleSkrytychHladin = new ArrayList();

        /// <summary>
        /// Each layer's index in poleHladin follows the order of the Add calls below, so reordering
        /// or inserting calls shifts every later index. The hidden names are never added to
        /// poleHladin.
        /// </summary>
        public Hladiny()
        {
            #region "VZT"

            poleSkrytychHladin.Add("VZT_HELP");

            // hPom is reused only as a temporary. Each Add receives a freshly constructed
            // jsHladina. The second argument is 2 for SILNA, ZN1–ZN5, RU and RUCIN, and 1 for the
            // others.
            jsHladina hPom = new jsHladina("default", 1, Color.Black, DashStyle.Solid, true, false);
            poleHladin.Add(hPom);
            hPom = new jsHladina("VZT_SILNA", 2, Color.Black, DashStyle.Solid, true, false);
            poleHladin.Add(hPom);
            hPom = new jsHladina("VZT_SLABA", 1, Color.Black, DashStyle.Solid, true, false);
            poleHladin.Add(hPom);
            hPom = new jsHladina("VZT_OSY", 1, Color.Blue, DashStyle.DashDot, true, false);
            poleHladin.Add(hPom);
            hPom = new jsHladina("VZT_NEVID", 1, Color.Magenta, System.Drawing.Drawing2D.DashStyle.Dash, true, false);
            poleHladin.Add(hPom);
            hPom = new jsHladina("VZT_KOTY", 1, Color.Red, DashStyle.Solid, true, false);
            poleHladin.Add(hPom);
            hPom = new jsHladina("VZT_ZN1", 2, Color.Blue, DashStyle.Solid, true, false);
            poleHladin.Add(hPom);
            hPom = new jsHladina("VZT_ZN2", 2, Color.Green, DashStyle.Solid, true, false);
            poleHladin.Add(hPom);
            hPom = new jsHladina("VZT_ZN3", 2, Color.Red, DashStyle.Solid, true, false);
            poleHladin.Add(hPom);
            hPom = new jsHladina("VZT_ZN4", 2, Color.Magenta, DashStyle.Solid, true, false);
            poleHladin.Add(hPom);
            hPom = new jsHladina("VZT_ZN5", 2, Color.Yellow, DashStyle.Solid, true, false);
            poleHladin.Add(hPom);
            hPom = new jsHladina("VZT_RU", 2, Color.Black, DashStyle.Solid, true, false);
            poleHladin.Add(hPom);
            hPom = new jsHladina("VZT_RUCIN", 2, Color.Brown, DashStyle.Solid, true, false);
            poleHladin.Add(hPom);

            #endregion

            #region "FLG"

            // This is the second and last hidden name added, so poleSkrytychHladin ends with two
            // entries: "VZT_HELP" and "FLG_HELP".
            poleSkrytychHladin.Add("FLG_HELP");

            // The FLG entries repeat the VZT ones suffix for suffix, with identical arguments.
            // There is no FLG counterpart of "default".
            hPom = new jsHladina("FLG_SILNA", 2, Color.Black, DashStyle.Solid, true, false);
            poleHladin.Add(hPom);
            hPom = new jsHladina("FLG_SLABA", 1, Color.Black, DashStyle.Solid, true, false);
            poleHladin.Add(hPom);
            hPom = new jsHladina("FLG_OSY", 1, Color.Blue, DashStyle.DashDot, true, false);
            poleHladin.Add(hPom);
            hPom = new jsHladina("FLG_NEVID", 1, Color.Magenta, System.Drawing.Drawing2D.DashStyle.Dash, true, false);
            poleHladin.Add(hPom);
            hPom = new jsHladina("FLG_KOTY", 1, Color.Red, DashStyle.Solid, true, false);
            poleHladin.Add(hPom);
            hPom = new jsHladina("FLG_ZN1", 2, Color.Blue, DashStyle.Solid, true, false);
            poleHladin.Add(hPom);
            hPom = new jsHladina("FLG_ZN2", 2, Color.Green, DashStyle.Solid, true, false);
            poleHladin.Add(hPom);
            hPom = new jsHladina("FLG_ZN3", 2, Color.Red, DashStyle.Solid, true, false);
            poleHladin.Add(hPom);
            hPom = new jsHladina("FLG_ZN4", 2, Color.Magenta, DashStyle.Solid, true, false);
            poleHladin.Add(hPom);
            hPom = new jsHladina("FLG_ZN5", 2, Color.Yellow, DashStyle.Solid, true, false);
            poleHladin.Add(hPom);
            hPom = new jsHladina("FLG_RU", 2, Color.Black, DashStyle.Solid, true, false);
            poleHladin.Add(hPom);
            hPom = new jsHladina("FLG_RUCIN", 2, Color.Brown, DashStyle.Solid, true, false);
            poleHladin.Add(hPom);

            #endregion
        }
    }
}
