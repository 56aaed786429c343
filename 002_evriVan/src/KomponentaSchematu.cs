using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;


namespace evriVan
{
    /// <summary>
    /// Komponenta schématu (samotný blok)
    /// </summary>
    class KomponentaSchematu
    {
        /// <summary>
        /// Konstruktor, kde je uložena vzdálenost levého okraje od počátku bloku
        /// vzdálenost pravého okraje od počátku bloku
        /// vzdálenost horního okraje od počátku bloku
        /// vzdálenost dolního okraje od počátku bloku
        /// souřadnice X středu bloku
        /// souřadnice Y středu bloku
        /// rotace bloku
        /// CADView
        /// uzel (pro témata)
        /// objekt (pro témata)
        /// </summary>        
        public KomponentaSchematu(evriVanView CADView, Uzel uzel, float x1, float y1, float x2, float y2, float Px, float Py, float rotace, object objekt, Entita entitaSel)
        {
            // x1, y1, x2 and y2 are distances from the centre Px, Py to the left, top, right and
            // bottom edges, not corner coordinates. rotace is in degrees about that centre.
            m_x1 = x1;
            m_y1 = y1;
            m_x2 = x2;
            m_y2 = y2;
            m_Px = Px;
            m_Py = Py;
            m_rotace = rotace;

            m_CADView = CADView;
            m_uzel = uzel;
            m_objekt = objekt;
            m_entitaSel = entitaSel;
        }

        public float Px
        {
            get
            {
                return m_Px;
            }
        }

        public float Py
        {
            get
            {
                return m_Py;
            }
        }

        public float Rotace
        {
            get
            {
                return m_rotace;
            }
        }

        /// <summary>
        /// Vrací čtyři rohové body vůči středu bloku PX, PY
        /// </summary>
        /// <returns></returns>
        public PointF[] VratHranicniBody()
        {
            // Example: Px 10, x1 2 and x2 3 give x0 8 and x1 13.
            float x0 = m_Px - m_x1;
            float y0 = m_Py - m_y1;

            float x1 = m_Px + m_x2;
            float y1 = m_Py + m_y2;

            // Corners are returned as (x0,y0), (x1,y0), (x0,y1), (x1,y1), not in outline order, so
            // joining them in sequence crosses the box.
            PointF bod00 = new PointF(x0, y0);
            PointF bod01 = new PointF(x1, y0);
            PointF bod10 = new PointF(x0, y1);
            PointF bod11 = new PointF(x1, y1);
            
            if (m_rotace != 0)
            {
                // Matrix.RotateAt takes degrees and turns all four corners about the block centre.
                Matrix maticeTransformace = new Matrix();
                //najdu si střed mého bloku
                maticeTransformace.RotateAt(m_rotace, new PointF(m_Px, m_Py));                
                PointF[] body = { bod00, bod01, bod10, bod11 };
                maticeTransformace.TransformPoints(body);
                return body;
            }
            else
            {
                return new PointF[] { bod00, bod01, bod10, bod11 };
            }            
        }

        public float x1
        {
            get
            {
                return m_x1;
            }
        }

        public float x2
        {
            get
            {
                return m_x2;
            }
        }

        public float y1
        {
            get
            {
                return m_y1;
            }
        }

        public float y2
        {
            get
            {
                return m_y2;
            }
        }

        public object Objekt
        {
            get
            {
                return m_objekt;
            }
        }

        /// <summary>
        /// Vrací bool, zda daný bod je v obalce
        /// </summary>
        /// <param name="x">x souřadnice bodu testu</param>
        /// <param name="y">y souřadnice bodu testu</param>
        public bool BodVObalce(int x, int y)
        {                        
            // RectangleF.Contains includes the left and top edges but not the right and bottom
            // ones.
            RectangleF rectangle = new RectangleF(Px - x1, Py - y1, x1 + x2, y1 + y2);
            if (m_rotace != 0)
            {
                // Instead of rotating the box, the test point is turned back by -rotace about the
                // centre and checked against the unrotated box.
                Matrix transMatice = new Matrix();
                transMatice.Rotate(-m_rotace);
                PointF[] bodyTest = { new PointF(x - m_Px, y - m_Py) };
                transMatice.TransformPoints(bodyTest);
                return rectangle.Contains(bodyTest[0].X + m_Px, bodyTest[0].Y + m_Py);
            }
            else
            {
                return rectangle.Contains(x, y);
            }            
        }

        public evriVanView CADView
        {
            get
            {
                return m_CADView;
            }
        }

        public Uzel Uzel        
        {
            get
            {
                return m_uzel;
            }
        }

        public Entita EntitaSel        
        {
            get
            {
                return m_entitaSel;
            }
        }

        float m_x1;
        float m_y1;
        float m_x2;
        float m_y2;
        float m_Px;
        float m_Py;
        float m_rotace;
        evriVanView m_CADView;
        Uzel m_uzel;
        //entita dxf schéma
        object m_objekt;
        Entita m_entitaSel;       
    }
}
