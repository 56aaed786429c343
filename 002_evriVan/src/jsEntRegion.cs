/*
 * Turns the line, circle and arc outlines of its RegionEntityKresleni into one GDI+ Region and
 * fills it with the region's colour, with the background or not at all. The built Region goes back
 * to the caller through rg. DXF output is empty for this entity and KonvertovatDoCile yields null.
 */
using System.Collections;
using System.Text;
using System.Drawing.Drawing2D;
using System.Drawing;

namespace evriVan
{
    /// <summary>
    /// Objekt vykresleni Region
    /// </summary>
    public class jsEntRegion : jsEntBase
    {
        public int m_cisloStrany;
        public RegionEntityKresleni m_regionEntityKresleni;
        /// <summary>
        /// Starts unselected.
        /// </summary>
        public bool m_bSelected=false;

        public jsEntRegion(int cisloStrany, RegionEntityKresleni region)
        {
            m_cisloStrany = cisloStrany;
            m_regionEntityKresleni = region;
        }       

        public Region SestavitRegion(double startX, double startY, double maX)
        {
            GraphicsPath gp = new GraphicsPath();

            // Other entity types in EntityKresleni are skipped, so only lines, circles and arcs
            // shape the region; each adds its figure to the same path with the same offset and
            // scale.
            foreach (jsEntBase ent in this.m_regionEntityKresleni.EntityKresleni)
            {
                if (ent is jsEntLine)
                {
                    jsEntLine line = (jsEntLine)ent;
                    line.KresliGP(gp, startX, startY, maX);
                }
                else if (ent is jsEntCircle)
                {
                    jsEntCircle circle = (jsEntCircle)ent;
                    circle.KresliGP(gp, startX, startY, maX);
                }
                else if (ent is jsEntArc)
                {
                    jsEntArc arc = (jsEntArc)ent;
                    arc.KresliGP(gp, startX, startY, maX);
                }                
            }

            return new Region(gp);
        }

        public void Kresli(Hashtable mapaSkrHladin, Pen pen, Graphics dc, double startX, double startY, double maX,
            Color colorBackground, out Region rg)
        {
            // The Region is rebuilt on every call and returned even when nothing is filled.
            rg = this.SestavitRegion(startX,startY,maX);

            // bObarvit takes priority and fills with the colour code resolved against the
            // background; otherwise the background colour is used only when bMazaniPozadi is set,
            // and with neither flag nothing is painted.
            if (this.m_regionEntityKresleni.bObarvit)
            {

                SolidBrush backgroundBrush = new SolidBrush(
    Global.SestavitBarvu(m_regionEntityKresleni.BarvaKod,colorBackground));
                dc.FillRegion(backgroundBrush, rg);
            }
            else
            {
                if (m_regionEntityKresleni.bMazaniPozadi)
                {
                    SolidBrush backgroundBrush = new SolidBrush(colorBackground);
                    dc.FillRegion(backgroundBrush, rg);
                }
            }
                       
        }

        public override jsEntBase KonvertovatDoCile(double startX, double startY, double maX)
        {
            // Regions have no converted form, so callers receive null.
            return null;
        }

        public override string MakeDxfString(string nextHandle, Hashtable mapaHladin)
        {
            // Regions add nothing to DXF output, scaled or not.
            return (new StringBuilder()).ToString();
        }

        public override string MakeDxfStringVMeritku(string nextHandle, Hashtable mapaHladin, double startX, double startY, double maX)
        {
            return (new StringBuilder()).ToString();
        }
    }
}
