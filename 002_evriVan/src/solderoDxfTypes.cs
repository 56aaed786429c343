/*
 * Defines three drawable entities, an arc, a circle and a line, each deriving from jsEntBase and
 * holding model coordinates, a layer name and a side number from a graph. Each entity can draw
 * itself with GDI+ onto a Graphics or append itself to a GraphicsPath. It can also produce a new
 * instance converted to canvas pixels, and write its DXF group-code text either in model units or
 * scaled and shifted. Drawing and conversion share one transform, x * maX + startX and -y * maX +
 * startY, which flips Y because screen Y grows downward. Layer hashtables decide whether an entity
 * is hidden when drawn, and which layer name and colour the DXF export writes.
 */
using System;
using System.Collections;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
namespace evriVan
{
    /// <summary>
    /// Trida jsEntArc
    /// </summary>
    public class jsEntArc : jsEntBase
    {
        /// <summary>
        /// Cislo strany v grafu, ze ktereho byl generovan
        /// </summary>
        public int m_cisloStrany; 

        /// <summary>
        /// X souradnice stredu luku
        /// </summary>
        public double m_xStart; 

        /// <summary>
        /// Y souradnice stredu luku
        /// </summary>
        public double m_yStart; 

        /// <summary>
        /// Radius
        /// </summary>
        public double m_radius;

        /// <summary>
        /// Uhel od kterého vykresluji luk
        /// </summary>
        public double m_startAngle;

        /// <summary>
        /// Uhel, do ktereho vykresluji luk
        /// </summary>
        public double m_endAngle;

        /// <summary>
        /// Priznak vybraneho luku
        /// </summary>
        public bool m_bSelected;

        /// <summary>
        /// Konstruktor luku
        /// </summary>
        /// <param name="cisloStrany">CisloStrany</param>
        /// <param name="xS">Xstart</param>
        /// <param name="yS">Ystart</param>
        /// <param name="radius">Radius</param>
        /// <param name="sUhel">Startangle</param>
        /// <param name="eUhel">Endangle</param>
        /// <param name="layer">Hladina</param>
        public jsEntArc(int cisloStrany, double xS, double yS, double radius,
            double sUhel, double eUhel, string layer)
        {
            // Values are stored exactly as given, with no checks. The angles are in degrees, which
            // is how Kresli and the DXF codes 50 and 51 use them. The layer name is later used as
            // a Hashtable key, so it should not be null.
            m_cisloStrany = cisloStrany;
            m_xStart = xS;
            m_yStart = yS;
            m_radius = radius;
            m_startAngle = sUhel;
            m_endAngle = eUhel;
            m_Layer = layer;
        }

        /// <summary>
        /// Konstruktor luku - kopie
        /// </summary>
        /// <param name="entArc">Instance luku pro kopii</param>
        public jsEntArc(jsEntArc entArc)
        {
            // Copies every geometric field and the layer, but not m_bSelected, so a copied arc
            // starts with the flag at its default of false.
            m_cisloStrany = entArc.m_cisloStrany;
            m_xStart = entArc.m_xStart;
            m_yStart = entArc.m_yStart;
            m_radius = entArc.m_radius;
            m_startAngle = entArc.m_startAngle;
            m_endAngle = entArc.m_endAngle;
            m_Layer = entArc.m_Layer;
        }

        /// <summary>
        /// Metoda Kopie
        /// </summary>
        /// <param name="entArc">Instance luku pro kopii</param>
        public void Kopie(jsEntArc entArc)
        {
            // Overwrites this instance in place with the same fields as the copy constructor,
            // leaving this instance's own m_bSelected untouched.
            m_cisloStrany = entArc.m_cisloStrany;
            m_xStart = entArc.m_xStart;
            m_yStart = entArc.m_yStart;
            m_radius = entArc.m_radius;
            m_startAngle = entArc.m_startAngle;
            m_endAngle = entArc.m_endAngle;
            m_Layer = entArc.m_Layer;
        }

        /// <summary>
        /// Metoda pro vykresleni luku
        /// </summary>
        /// <param name="mapaSkrHladin">HashTable skrytych hladin - hlediska tisku</param>
        /// <param name="pen">Propojka</param>
        /// <param name="dc">DeviceContext (Graphics)</param>
        /// <param name="startX">Start X canvasu</param>
        /// <param name="startY">Start Y canvasu</param>
        /// <param name="maX">Mierka</param>
        public void Kresli(Hashtable mapaSkrHladin, Pen pen, Graphics dc, double startX, double startY, double maX)
        {
            // Arcs on a layer listed in mapaSkrHladin are skipped. A Hashtable throws
            // ArgumentNullException if m_Layer is null.
            if (mapaSkrHladin.Contains(m_Layer)) return;
            // Model to pixel X: with m_xStart 10, maX 2 and startX 100, the centre lands at 120.
            // Convert.ToInt32 rounds half to even, so 2.5 becomes 2, and it throws
            // OverflowException outside the int range.
            int xS = Convert.ToInt32(m_xStart * maX + startX);
            // Y is negated before scaling so that model Y up becomes screen Y down: with m_yStart
            // 10, maX 2 and startY 300, the centre lands at 280.
            int yS = Convert.ToInt32(-m_yStart * maX + startY);
            // Only the radius is scaled, never offset. A radius of 0.2 at maX 1 rounds to 0
            // pixels, and the r > 0 test below then skips the arc.
            int r = Convert.ToInt32(m_radius * maX);     

            // The start angle is rounded to whole degrees, so 45.6 becomes 46 and sub-degree
            // precision is lost on screen.
            int sUhel = Convert.ToInt32(m_startAngle);
            // kUhel is the sweep length, not an end angle. When the start exceeds the end, the arc
            // passes through 0 degrees: start 350 and end 10 give 360 - 350 + 10 = 20. Otherwise
            // start 30 and end 120 give 90. Equal angles give a sweep of 0.
            int kUhel = 0;
            //rozlisit prechod angle az do minusu
            if (m_startAngle > m_endAngle)
                kUhel = Convert.ToInt32(360 - m_startAngle + m_endAngle);
            else
                kUhel = Convert.ToInt32(m_endAngle - m_startAngle);

            // DrawArc takes the bounding square's top-left corner (xS - r, yS - r) and a side of
            // 2r. Both angles are negated because GDI+ measures clockwise on a Y-down surface, so
            // the arc keeps its model counter-clockwise direction on screen.
            if (r > 0)
                dc.DrawArc(pen, xS - r, yS - r, 2 * r, 2 * r, -sUhel, - kUhel);
        }

        /// <summary>
        /// Metoda pro generovani GraphicsPath
        /// </summary>
        /// <param name="gp">Graficky path</param>
        /// <param name="startX">Start X canvasu</param>
        /// <param name="startY">Start Y canvasu</param>
        /// <param name="maX">Mierka</param>
        public void KresliGP(GraphicsPath gp, double startX, double startY, double maX)
        {
            // Same transform and rounding as Kresli, but there is no hidden-layer test, so a path
            // built from these calls also contains arcs on hidden layers.
            int xS = Convert.ToInt32(m_xStart * maX + startX);
            int yS = Convert.ToInt32(-m_yStart * maX + startY);
            int r = Convert.ToInt32(m_radius * maX);

            // Angle rounding and sweep follow Kresli exactly: start 350 and end 10 again give a
            // sweep of 20.
            int sUhel = Convert.ToInt32(m_startAngle);
            int kUhel = 0;
            //rozlisit prechod angle az do minusu
            if (m_startAngle > m_endAngle)
                kUhel = Convert.ToInt32(360 - m_startAngle + m_endAngle);
            else
                kUhel = Convert.ToInt32(m_endAngle - m_startAngle);

            // The same r > 0 guard applies, so arcs that round to a zero radius are simply not
            // added to the path.
            if (r > 0)
                gp.AddArc(xS - r, yS - r, 2 * r, 2 * r, -sUhel, - kUhel);
        }

        /// <summary>
        /// Metoda pro konverzi DXF/DWG entity do cilove instance
        /// </summary>
        /// <param name="startX">Start X canvasu</param>
        /// <param name="startY">Start Y canvasu</param>
        /// <param name="maX">Mierka</param>
        /// <returns></returns>
        public override jsEntBase KonvertovatDoCile(double startX, double startY, double maX)
        {
            // Builds a new arc in pixel space and leaves this instance unchanged. The resulting
            // coordinates are whole numbers stored in double fields.
            int xS = Convert.ToInt32(m_xStart * maX + startX);
            int yS = Convert.ToInt32(-m_yStart * maX + startY);
            int r = Convert.ToInt32(m_radius * maX);

            // The new arc receives the rounded start angle, and its end-angle parameter receives
            // the sweep kUhel computed below. For start 350 and end 10, the converted arc
            // therefore holds 350 and 20.
            int sUhel = Convert.ToInt32(m_startAngle);
            int kUhel = 0;
            //rozlisit prechod angle az do minusu
            if (m_startAngle > m_endAngle)
                kUhel = Convert.ToInt32(360 - m_startAngle + m_endAngle);
            else
                kUhel = Convert.ToInt32(m_endAngle - m_startAngle);

            // Returns null when the radius rounds to zero or less, so callers of KonvertovatDoCile
            // must handle a null result for arcs.
            if (r > 0)
                return new jsEntArc(m_cisloStrany, xS, yS, r, sUhel, kUhel, m_Layer);
            else
                return null;
        }

        /// <summary>
        /// Vraci string pro DXF export 
        /// </summary>
        /// <param name="nextHandle">Handle objektu</param>
        /// <param name="mapaHladin">Hashtable layerů (hladin)</param>
        /// <returns></returns>
        public override string MakeDxfString(string nextHandle, 
            Hashtable mapaHladin)
        {
            // Writes a DXF ARC entity as alternating group-code and value lines, each ending in
            // CRLF. Coordinates here are raw model values with no scale or offset.
            StringBuilder sb = new StringBuilder();
            sb.Append("  0");
            sb.Append("\r\n");
            sb.Append("ARC");
            sb.Append("\r\n");
            // Group code 5 carries the handle supplied by the caller. Nothing here checks that it
            // is unique within the file.
            sb.Append("  5");
            sb.Append("\r\n");
            sb.Append(nextHandle);
            sb.Append("\r\n");
            // Group code 330 is the owner handle, written as the same fixed literal for every
            // entity in this file.
            sb.Append("330");
            sb.Append("\r\n");
            sb.Append("1F");
            sb.Append("\r\n");
            // The AcDbEntity subclass marker must come before the common entity data such as layer
            // and colour.
            sb.Append("100");
            sb.Append("\r\n");
            sb.Append("AcDbEntity");
            sb.Append("\r\n");
            // Group code 8 names the layer.
            sb.Append("  8");
            sb.Append("\r\n");
            // A layer missing from mapaHladin is written as layer "0", and no colour code follows
            // for it.
            if (!mapaHladin.ContainsKey(m_Layer))
            {
                sb.Append("0");
            }
            else 
            {
                sb.Append(m_Layer);
            }
            sb.Append("\r\n");
            // Colour code 62 is written only for layers found in the map, taking hladina.Barva
            // through Global.DXFBarvaFormat. The cast throws InvalidCastException if the map holds
            // something other than jsHladina.
            if (mapaHladin.ContainsKey(m_Layer))
            {
                jsHladina hladina = (jsHladina) mapaHladin[m_Layer];
                sb.Append("  62");
                sb.Append("\r\n");
                sb.Append(Global.DXFBarvaFormat(hladina.Barva));
                sb.Append("\r\n");
            }
            // An ARC reuses the AcDbCircle subclass for its centre and radius, and only then adds
            // AcDbArc for the angles.
            sb.Append("100");
            sb.Append("\r\n");
            sb.Append("AcDbCircle");
            sb.Append("\r\n");
            sb.Append(" 10");
            sb.Append("\r\n");
            // Centre X and Y are formatted by Global.DXFSouradniceFormat, with 8 passed as the
            // second argument.
            sb.Append(Global.DXFSouradniceFormat(m_xStart, 8));
            sb.Append("\r\n");
            sb.Append(" 20");
            sb.Append("\r\n");
            sb.Append(Global.DXFSouradniceFormat(m_yStart, 8));
            sb.Append("\r\n");
            // Group code 30 is centre Z, always written as 0.0, so every exported arc lies in the
            // XY plane.
            sb.Append(" 30");
            sb.Append("\r\n");
            sb.Append("0.0");
            sb.Append("\r\n");
            sb.Append(" 40");
            sb.Append("\r\n");
            sb.Append(Global.DXFSouradniceFormat(m_radius, 8));
            sb.Append("\r\n");
            // Codes 50 and 51 take the stored start and end angles in degrees. They are not the
            // sweep that Kresli computes.
            sb.Append("100");
            sb.Append("\r\n");
            sb.Append("AcDbArc");
            sb.Append("\r\n");
            sb.Append(" 50");
            sb.Append("\r\n");
            sb.Append(Global.DXFSouradniceFormat(m_startAngle, 8));
            sb.Append("\r\n");
            sb.Append(" 51");
            sb.Append("\r\n");
            sb.Append(Global.DXFSouradniceFormat(m_endAngle, 8));
            sb.Append("\r\n");
            return sb.ToString();
        }

        /// <summary>
        /// Vraci string pro DXF export - koncovy format merika 1:1
        /// </summary>
        /// <param name="nextHandle">Handle objektu</param>
        /// <param name="mapaHladin">Hashtable layerů (hladin)</param>
        /// <returns></returns>
        public override string MakeDxfStringVMeritku(string nextHandle, 
            Hashtable mapaHladin, double startX, double startY, double maX)
        {
            // Has the same structure as MakeDxfString, but applies the scale and offset to the
            // centre and radius, and leaves the angles as stored.
            StringBuilder sb = new StringBuilder();
            sb.Append("  0");
            sb.Append("\r\n");
            sb.Append("ARC");
            sb.Append("\r\n");
            sb.Append("  5");
            sb.Append("\r\n");
            sb.Append(nextHandle);
            sb.Append("\r\n");
            sb.Append("330");
            sb.Append("\r\n");
            sb.Append("1F");
            sb.Append("\r\n");
            sb.Append("100");
            sb.Append("\r\n");
            sb.Append("AcDbEntity");
            sb.Append("\r\n");
            sb.Append("  8");
            sb.Append("\r\n");
            if (!mapaHladin.ContainsKey(m_Layer))
            {
                sb.Append("0");
            }
            else
            {
                sb.Append(m_Layer);
            }
            sb.Append("\r\n");
            if (mapaHladin.ContainsKey(m_Layer))
            {
                jsHladina hladina = (jsHladina)mapaHladin[m_Layer];
                sb.Append("  62");
                sb.Append("\r\n");
                sb.Append(Global.DXFBarvaFormat(hladina.Barva));
                sb.Append("\r\n");
            }
            sb.Append("100");
            sb.Append("\r\n");
            sb.Append("AcDbCircle");
            sb.Append("\r\n");
            sb.Append(" 10");
            sb.Append("\r\n");
            // X uses the canvas formula: with m_xStart 10, maX 2 and startX 100, the value written
            // is 120.
            sb.Append(Global.DXFSouradniceFormat(m_xStart * maX + startX, 8));
            sb.Append("\r\n");
            sb.Append(" 20");
            sb.Append("\r\n");
            // Y is scaled and then reduced by startY, without the sign flip used for the canvas:
            // with m_yStart 10, maX 2 and startY 5, the value written is 15.
            sb.Append(Global.DXFSouradniceFormat(m_yStart * maX - startY, 8));
            sb.Append("\r\n");
            sb.Append(" 30");
            sb.Append("\r\n");
            sb.Append("0.0");
            sb.Append("\r\n");
            sb.Append(" 40");
            sb.Append("\r\n");
            // The radius is multiplied by maX and not offset. Scaling does not change angles, so
            // codes 50 and 51 stay unscaled.
            sb.Append(Global.DXFSouradniceFormat(m_radius * maX, 8));
            sb.Append("\r\n");
            sb.Append("100");
            sb.Append("\r\n");
            sb.Append("AcDbArc");
            sb.Append("\r\n");
            sb.Append(" 50");
            sb.Append("\r\n");
            sb.Append(Global.DXFSouradniceFormat(m_startAngle, 8));
            sb.Append("\r\n");
            sb.Append(" 51");
            sb.Append("\r\n");
            sb.Append(Global.DXFSouradniceFormat(m_endAngle, 8));
            sb.Append("\r\n");
            return sb.ToString();
        }

    }

    /// <summary>
    /// Trida jsEntCircle
    /// </summary>
    public class jsEntCircle : jsEntBase
    {
        /// <summary>
        /// Cislo strany v grafu, ze ktereho byl generovan
        /// </summary>
        public int m_cisloStrany;

        /// <summary>
        /// X souradnice stredu kruznice
        /// </summary>
        public double m_xStart;

        /// <summary>
        /// Y souradnice stredu kruznice
        /// </summary>
        public double m_yStart;

        /// <summary>
        /// Polomer
        /// </summary>
        public double m_radius;        

        /// <summary>
        /// Priznak vybrane kruznice
        /// </summary>
        public bool m_bSelected;

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="cisloStrany">Cislo strany</param>
        /// <param name="xS">Xstart</param>
        /// <param name="yS">Ystart</param>
        /// <param name="radius">Radius</param>        
        /// <param name="layer">Layer</param>
        public jsEntCircle(int cisloStrany, double xS, double yS, double radius, string layer)
        {
            // Stores the values as given. As with the arc, the layer name later serves as a
            // Hashtable key.
            m_cisloStrany = cisloStrany;
            m_xStart = xS;
            m_yStart = yS;
            m_radius = radius;            
            m_Layer = layer;
        }

        /// <summary>
        /// Konstruktor kruznice - kopie
        /// </summary>
        /// <param name="entCircle">Kruznice</param>
        public jsEntCircle(jsEntCircle entCircle)
        {
            // Copies the geometry, side number and layer, but not m_bSelected, so the copy starts
            // with the flag at its default.
            m_cisloStrany = entCircle.m_cisloStrany;
            m_xStart = entCircle.m_xStart;
            m_yStart = entCircle.m_yStart;
            m_radius = entCircle.m_radius;            
            m_Layer = entCircle.m_Layer;
        }

        /// <summary>
        /// Metoda pro kopii
        /// </summary>
        /// <param name="entCircle">Kruznice, ktera ma byt kopirovana</param>
        public void Kopie(jsEntCircle entCircle)
        {
            // Overwrites this circle in place and keeps its current m_bSelected value.
            m_cisloStrany = entCircle.m_cisloStrany;
            m_xStart = entCircle.m_xStart;
            m_yStart = entCircle.m_yStart;
            m_radius = entCircle.m_radius;            
            m_Layer = entCircle.m_Layer;
        }

        /// <summary>
        /// Metoda pro konverzi DXF/DWG instance do cilove instance
        /// </summary>
        /// <param name="startX"></param>
        /// <param name="startY"></param>
        /// <param name="maX"></param>
        /// <returns></returns>
        public override jsEntBase KonvertovatDoCile(double startX, double startY, double maX)
        {
            // Uses the same pixel transform as the arc. With no radius guard, a circle whose
            // radius rounds to 0 is still returned, so unlike the arc this conversion never yields
            // null.
            int xS = Convert.ToInt32(m_xStart * maX + startX);
            int yS = Convert.ToInt32(-m_yStart * maX + startY);
            int r = Convert.ToInt32(m_radius * maX);            
            return new jsEntCircle(m_cisloStrany, xS, yS, r, m_Layer);
        }

        /// <summary>
        /// Metoda pro vykresleni kruznice
        /// </summary>
        /// <param name="mapaSkrHladin">HashTable skrytych hladin - hlediska tisku</param>
        /// <param name="pen">Propojka</param>
        /// <param name="dc">DeviceContext (Graphics)</param>
        /// <param name="startX">Start X canvasu</param>
        /// <param name="startY">Start Y canvasu</param>
        /// <param name="maX">Mierka</param>
        public void Kresli(Hashtable mapaSkrHladin, Pen pen, Graphics dc, double startX, double startY, double maX)
        {
            // Circles on a hidden layer are not drawn. A null layer makes the Hashtable lookup
            // throw.
            if (mapaSkrHladin.Contains(m_Layer)) return;
            int xC = Convert.ToInt32(m_xStart * maX + startX);
            int yC = Convert.ToInt32(-m_yStart * maX + startY);
            int r = Convert.ToInt32(m_radius * maX);

            // The ellipse's bounding square is centred on (xC, yC) with a side of 2r. No
            // zero-radius test happens before drawing.
            dc.DrawEllipse(pen, xC - r, yC - r, 2 * r, 2 * r);
        }

        /// <summary>
        /// Metoda pro generovani GraphicsPath
        /// </summary>
        /// <param name="gp">Graficky path</param>
        /// <param name="startX">Start X canvasu</param>
        /// <param name="startY">Start Y canvasu</param>
        /// <param name="maX">Mierka</param>
        public void KresliGP(GraphicsPath gp, double startX, double startY, double maX)
        {
            // Does not consult hidden layers, so every circle is appended to the path whatever its
            // layer.
            int xC = Convert.ToInt32(m_xStart * maX + startX);
            int yC = Convert.ToInt32(-m_yStart * maX + startY);
            int r = Convert.ToInt32(m_radius * maX);
            gp.AddEllipse(xC - r, yC - r, 2 * r, 2 * r);            
        }

        /// <summary>
        /// Vraci string pro DXF export 
        /// </summary>
        /// <param name="nextHandle">Handle objektu</param>
        /// <param name="mapaHladin">Hashtable layerů (hladin)</param>
        /// <returns></returns>
        public override string MakeDxfString(string nextHandle, 
            Hashtable mapaHladin)
        {
            // The CIRCLE entity uses the same header, layer and colour logic as ARC. It ends after
            // radius code 40, with no AcDbArc section.
            StringBuilder sb = new StringBuilder();
            sb.Append("  0");
            sb.Append("\r\n");
            sb.Append("CIRCLE");
            sb.Append("\r\n");
            sb.Append("  5");
            sb.Append("\r\n");
            sb.Append(nextHandle);
            sb.Append("\r\n");
            sb.Append("330");
            sb.Append("\r\n");
            sb.Append("1F");
            sb.Append("\r\n");
            sb.Append("100");
            sb.Append("\r\n");
            sb.Append("AcDbEntity");
            sb.Append("\r\n");
            sb.Append("  8");
            sb.Append("\r\n");
            // An unknown layer falls back to layer "0", and the colour code is omitted.
            if (!mapaHladin.ContainsKey(m_Layer))
            {
                sb.Append("0");
            }
            else
            {
                sb.Append(m_Layer);
            }
            sb.Append("\r\n");
            // Colour code 62 is written only when the layer exists in mapaHladin.
            if (mapaHladin.ContainsKey(m_Layer))
            {
                jsHladina hladina = (jsHladina)mapaHladin[m_Layer];
                sb.Append("  62");
                sb.Append("\r\n");
                sb.Append(Global.DXFBarvaFormat(hladina.Barva));
                sb.Append("\r\n");
            }
            sb.Append("100");
            sb.Append("\r\n");
            sb.Append("AcDbCircle");
            sb.Append("\r\n");
            sb.Append(" 10");
            sb.Append("\r\n");
            sb.Append(Global.DXFSouradniceFormat(m_xStart, 8));
            sb.Append("\r\n");
            sb.Append(" 20");
            sb.Append("\r\n");
            sb.Append(Global.DXFSouradniceFormat(m_yStart, 8));
            sb.Append("\r\n");
            sb.Append(" 30");
            sb.Append("\r\n");
            // Centre Z is fixed at 0.0.
            sb.Append("0.0");
            sb.Append("\r\n");
            sb.Append(" 40");
            sb.Append("\r\n");
            sb.Append(Global.DXFSouradniceFormat(m_radius, 8));
            sb.Append("\r\n");
            return sb.ToString();
        }

        /// <summary>
        /// Vraci string pro DXF export
        /// </summary>
        /// <param name="nextHandle">Handle objektu</param>
        /// <param name="mapaHladin">Hashtable layerů (hladin)</param>
        /// <returns></returns>
        public override string MakeDxfStringVMeritku(string nextHandle, 
            Hashtable mapaHladin, double startX, double startY, double maX)
        {
            // Has the same text as MakeDxfString, with the centre and radius scaled and shifted as
            // in the arc's scaled export.
            StringBuilder sb = new StringBuilder();
            sb.Append("  0");
            sb.Append("\r\n");
            sb.Append("CIRCLE");
            sb.Append("\r\n");
            sb.Append("  5");
            sb.Append("\r\n");
            sb.Append(nextHandle);
            sb.Append("\r\n");
            sb.Append("330");
            sb.Append("\r\n");
            sb.Append("1F");
            sb.Append("\r\n");
            sb.Append("100");
            sb.Append("\r\n");
            sb.Append("AcDbEntity");
            sb.Append("\r\n");
            sb.Append("  8");
            sb.Append("\r\n");
            if (!mapaHladin.ContainsKey(m_Layer))
            {
                sb.Append("0");
            }
            else
            {
                sb.Append(m_Layer);
            }
            sb.Append("\r\n");
            if (mapaHladin.ContainsKey(m_Layer))
            {
                jsHladina hladina = (jsHladina)mapaHladin[m_Layer];
                sb.Append("  62");
                sb.Append("\r\n");
                sb.Append(Global.DXFBarvaFormat(hladina.Barva));
                sb.Append("\r\n");
            }
            sb.Append("100");
            sb.Append("\r\n");
            sb.Append("AcDbCircle");
            sb.Append("\r\n");
            sb.Append(" 10");
            sb.Append("\r\n");
            sb.Append(Global.DXFSouradniceFormat(m_xStart * maX + startX, 8));
            sb.Append("\r\n");
            sb.Append(" 20");
            sb.Append("\r\n");
            // Y is written as m_yStart * maX - startY, with no negation, matching the arc's scaled
            // export.
            sb.Append(Global.DXFSouradniceFormat(m_yStart * maX - startY, 8));
            sb.Append("\r\n");
            sb.Append(" 30");
            sb.Append("\r\n");
            sb.Append("0.0");
            sb.Append("\r\n");
            sb.Append(" 40");
            sb.Append("\r\n");
            // The radius is scaled by maX only, so a radius of 5 at maX 2 is written as 10.
            sb.Append(Global.DXFSouradniceFormat(m_radius * maX, 8));
            sb.Append("\r\n");
            return sb.ToString();
        }


    }

    /// <summary>
    /// Trida jsEntLine
    /// </summary>
    public class jsEntLine : jsEntBase
    {
        /// <summary>
        /// Cislo strany v grafu, ze ktereho byl generovan
        /// </summary>
        public int m_cisloStrany; 

        /// <summary>
        /// X souradnice pocatku cary
        /// </summary>
        public double m_xStart; 

        /// <summary>
        /// X souradnice konce cary
        /// </summary>
        public double m_xEnd; 

        /// <summary>
        /// Y souradnice pocatku cary
        /// </summary>
        public double m_yStart; 

        /// <summary>
        /// Y souradnice konce cary
        /// </summary>
        public double m_yEnd; 

        /// <summary>
        /// Priznak vybrane cary
        /// </summary>
        public bool m_bSelected; 
        
        /// <summary>
        /// Konstruktor pro vytvoreni objektu
        /// </summary>
        /// <param name="cisloStrany">Cislo strany grafu</param>
        /// <param name="xS">X start</param>
        /// <param name="yS">Y start</param>
        /// <param name="xE">X end</param>
        /// <param name="yE">Y end</param>
        /// <param name="layer">Hladina</param>
        public jsEntLine(int cisloStrany, double xS, double yS, double xE, double yE, string layer)
        {
            // The start and end points are kept separate. Their order decides which point is
            // written under codes 10/20 and which under 11/21.
            m_cisloStrany = cisloStrany;
            m_xStart = xS;
            m_yStart = yS;
            m_xEnd = xE;
            m_yEnd = yE;
            m_Layer = layer;                        
        }

        /// <summary>
        /// Konstruktor kopie objektu          
        /// </summary>
        /// <param name="entLine">Kopirovana instance</param>
        public jsEntLine(jsEntLine entLine)
        {
            // Copies both endpoints, the side number and the layer, but not m_bSelected.
            m_cisloStrany = entLine.m_cisloStrany;
            m_xStart = entLine.m_xStart;
            m_yStart = entLine.m_yStart;
            m_xEnd = entLine.m_xEnd;
            m_yEnd = entLine.m_yEnd;            
            m_Layer = entLine.m_Layer;
        }

        /// <summary>
        /// Metoda Kopie
        /// </summary>
        /// <param name="entLine">Kopirovana instance</param>
        public void Kopie(jsEntLine entLine)
        {
            // Overwrites this line in place, leaving its own m_bSelected as it was.
            m_cisloStrany = entLine.m_cisloStrany;
            m_xStart = entLine.m_xStart;
            m_yStart = entLine.m_yStart;
            m_xEnd = entLine.m_xEnd;
            m_yEnd = entLine.m_yEnd;
            m_Layer = entLine.m_Layer;
        }

        /// <summary>
        /// Metoda pro vykresleni cary
        /// </summary>
        /// <param name="mapaSkrHladin">HashTable skrytych hladin - hlediska tisku</param>
        /// <param name="pen">Propojka</param>
        /// <param name="dc">DeviceContext (Graphics)</param>
        /// <param name="startX">Start X canvasu</param>
        /// <param name="startY">Start Y canvasu</param>
        /// <param name="maX">Mierka</param>
        public void Kresli(Hashtable mapaSkrHladin, Pen pen, Graphics dc, double startX, double startY, double maX)
        {
            // Lines on a hidden layer are skipped. A null layer makes the Hashtable lookup throw.
            if (mapaSkrHladin.Contains(m_Layer)) return;
            // Both endpoints use the same transform: an end point of (4, 3) at maX 10, startX 50
            // and startY 200 becomes pixel (90, 170).
            int xB = Convert.ToInt32(m_xEnd * maX + startX);
            int yB = Convert.ToInt32(-m_yEnd * maX + startY);
            int xA = Convert.ToInt32(m_xStart * maX + startX);
            int yA = Convert.ToInt32(-m_yStart * maX + startY);

            // Draws from the start point A to the end point B.
            dc.DrawLine(pen, xA, yA, xB, yB);
        }

        /// <summary>
        /// Metoda pro generovani GraphicsPath
        /// </summary>
        /// <param name="gp">Graficky path</param>
        /// <param name="startX">Start X canvasu</param>
        /// <param name="startY">Start Y canvasu</param>
        /// <param name="maX">Mierka</param>
        public void KresliGP(GraphicsPath gp, double startX, double startY, double maX)
        {
            // Uses the same endpoint transform as Kresli, but there is no hidden-layer test, so
            // the segment is always appended to the path.
            int xB = Convert.ToInt32(m_xEnd * maX + startX);
            int yB = Convert.ToInt32(-m_yEnd * maX + startY);
            int xA = Convert.ToInt32(m_xStart * maX + startX);
            int yA = Convert.ToInt32(-m_yStart * maX + startY);
            gp.AddLine(xA, yA, xB, yB);            
        }
        
        /// <summary>
        /// Metoda pro konverzi entity do cilove instance
        /// </summary>
        /// <param name="startX">Start X canvasu</param>
        /// <param name="startY">Start Y canvasu</param>
        /// <param name="maX">Mierka</param>
        /// <returns></returns>
        public override jsEntBase KonvertovatDoCile(double startX, double startY, double maX)
        {
            // Returns a new line with both endpoints in rounded pixel coordinates. Unlike the arc,
            // this conversion never returns null, even when both points coincide.
            int xB = Convert.ToInt32(m_xEnd * maX + startX);
            int yB = Convert.ToInt32(-m_yEnd * maX + startY);
            int xA = Convert.ToInt32(m_xStart * maX + startX);
            int yA = Convert.ToInt32(-m_yStart * maX + startY);
            return new jsEntLine(m_cisloStrany, xA, yA, xB, yB, m_Layer);
        }

        /// <summary>
        /// Vraci string pro DXF export 
        /// </summary>
        /// <param name="nextHandle">Handle objektu</param>
        /// <param name="mapaHladin">Hashtable layerů (hladin)</param>
        /// <returns></returns>
        public override string MakeDxfString(string nextHandle, 
            Hashtable mapaHladin)
        {
            // The LINE entity shares the header, layer and colour logic of the other entities. It
            // uses the AcDbLine subclass with the start under codes 10/20/30 and the end under
            // codes 11/21/31.
            StringBuilder sb = new StringBuilder();
            sb.Append("  0");
            sb.Append("\r\n");
            sb.Append("LINE");
            sb.Append("\r\n");
            sb.Append("  5");
            sb.Append("\r\n");
            sb.Append(nextHandle);
            sb.Append("\r\n");
            sb.Append("330");
            sb.Append("\r\n");
            sb.Append("1F");
            sb.Append("\r\n");
            sb.Append("100");
            sb.Append("\r\n");
            sb.Append("AcDbEntity");
            sb.Append("\r\n");
            sb.Append("  8");
            sb.Append("\r\n");
            // Layers missing from the map are exported as layer "0".
            if (!mapaHladin.ContainsKey(m_Layer))
            {
                sb.Append("0");
            }
            else
            {
                sb.Append(m_Layer);
            }
            sb.Append("\r\n");
            // The colour code is added only for mapped layers. The map value must be a jsHladina
            // or the cast throws.
            if (mapaHladin.ContainsKey(m_Layer))
            {
                jsHladina hladina = (jsHladina)mapaHladin[m_Layer];
                sb.Append("  62");
                sb.Append("\r\n");
                sb.Append(Global.DXFBarvaFormat(hladina.Barva));
                sb.Append("\r\n");
            }
            sb.Append("100");
            sb.Append("\r\n");
            sb.Append("AcDbLine");
            sb.Append("\r\n");
            sb.Append(" 10");
            sb.Append("\r\n");
            sb.Append(Global.DXFSouradniceFormat(m_xStart, 8));
            sb.Append("\r\n");
            sb.Append(" 20");
            sb.Append("\r\n");
            sb.Append(Global.DXFSouradniceFormat(m_yStart, 8));
            sb.Append("\r\n");
            // Both Z values, codes 30 and 31, are fixed at 0.0.
            sb.Append(" 30");
            sb.Append("\r\n");
            sb.Append("0.0");
            sb.Append("\r\n");
            sb.Append(" 11");
            sb.Append("\r\n");
            sb.Append(Global.DXFSouradniceFormat(m_xEnd, 8));
            sb.Append("\r\n");
            sb.Append(" 21");
            sb.Append("\r\n");
            sb.Append(Global.DXFSouradniceFormat(m_yEnd, 8));
            sb.Append("\r\n");
            sb.Append(" 31");
            sb.Append("\r\n");
            sb.Append("0.0");
            sb.Append("\r\n");
            return sb.ToString();
        }


        /// <summary>
        /// Vraci string pro DXF export - koncovy format merika 1:1
        /// </summary>
        /// <param name="nextHandle">Handle objektu</param>
        /// <param name="mapaHladin">Hashtable layerů (hladin)</param>
        /// <returns></returns>
        public override string MakeDxfStringVMeritku(string nextHandle, 
            Hashtable mapaHladin, double startX, double startY, double maX)
        {
            // Has the same layout as MakeDxfString, with both endpoints scaled by maX and shifted
            // by startX and startY.
            StringBuilder sb = new StringBuilder();
            sb.Append("  0");
            sb.Append("\r\n");
            sb.Append("LINE");
            sb.Append("\r\n");
            sb.Append("  5");
            sb.Append("\r\n");
            sb.Append(nextHandle);
            sb.Append("\r\n");
            sb.Append("330");
            sb.Append("\r\n");
            sb.Append("1F");
            sb.Append("\r\n");
            sb.Append("100");
            sb.Append("\r\n");
            sb.Append("AcDbEntity");
            sb.Append("\r\n");
            sb.Append("  8");
            sb.Append("\r\n");
            if (!mapaHladin.ContainsKey(m_Layer))
            {
                sb.Append("0");
            }
            else
            {
                sb.Append(m_Layer);
            }
            sb.Append("\r\n");
            if (mapaHladin.ContainsKey(m_Layer))
            {
                jsHladina hladina = (jsHladina)mapaHladin[m_Layer];
                sb.Append("  62");
                sb.Append("\r\n");
                sb.Append(Global.DXFBarvaFormat(hladina.Barva));
                sb.Append("\r\n");
            }
            sb.Append("100");
            sb.Append("\r\n");
            sb.Append("AcDbLine");
            sb.Append("\r\n");
            sb.Append(" 10");
            sb.Append("\r\n");
            sb.Append(Global.DXFSouradniceFormat(m_xStart * maX + startX, 8));
            sb.Append("\r\n");
            sb.Append(" 20");
            sb.Append("\r\n");
            // Start Y is m_yStart * maX - startY, with no sign flip, matching the other scaled
            // exports.
            sb.Append(Global.DXFSouradniceFormat(m_yStart * maX - startY, 8));
            sb.Append("\r\n");
            sb.Append(" 30");
            sb.Append("\r\n");
            sb.Append("0.0");
            sb.Append("\r\n");
            sb.Append(" 11");
            sb.Append("\r\n");
            // The end point uses the same scaling as the start point, so the line keeps its
            // direction and its length is multiplied by maX.
            sb.Append(Global.DXFSouradniceFormat(m_xEnd * maX + startX, 8));
            sb.Append("\r\n");
            sb.Append(" 21");
            sb.Append("\r\n");
            sb.Append(Global.DXFSouradniceFormat(m_yEnd * maX - startY, 8));
            sb.Append("\r\n");
            sb.Append(" 31");
            sb.Append("\r\n");
            sb.Append("0.0");
            sb.Append("\r\n");
            return sb.ToString();
        }

    }
}
