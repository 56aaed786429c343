using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace evriVan
{
    class SubTextRenderer
    {
        private Font m_fontVychozi;
        private Font m_font;
        private Font m_fontSubstring;
        /// <summary>
        /// Text between each pair of these marks becomes subscript.
        /// </summary>
        private char m_subMark = '`';
        private Graphics m_graphics;
        private SolidBrush m_brush;
        private int m_xStart;
        StringFormat m_stringFormat;

        public SubTextRenderer(Font font, Graphics g, SolidBrush brush)
        {
            m_fontVychozi = font;
            m_font = new Font(font.FontFamily, font.Size, font.Style, GraphicsUnit.Point, 0);
            // The subscript font is 70% of the base size, so a 10 pt font gives 7 pt.
            m_fontSubstring = new Font(font.FontFamily, font.Size * (float)0.7, font.Style, GraphicsUnit.Point, 0);
            m_graphics = g;
            m_brush = brush;
            // NoWrap, NoClip and MeasureTrailingSpaces make measured widths include trailing
            // spaces. The later HotkeyPrefix assignment (None) is the one in effect.
            m_stringFormat = new StringFormat(StringFormat.GenericTypographic);
            m_stringFormat.Alignment = StringAlignment.Near;
            m_stringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
            m_stringFormat.LineAlignment = StringAlignment.Near;
            m_stringFormat.Trimming = StringTrimming.None;
            m_stringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            m_stringFormat.FormatFlags = StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap | StringFormatFlags.NoClip;
        }

        /// <summary>
        /// Method to measure the width of a single string
        /// </summary>
        private float MeasureDSW(Graphics graphics, string text, Font font, int widthMax)
        {
            graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

            SizeF sizeF = graphics.MeasureString(text, m_font, widthMax, m_stringFormat);

            graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;

            return sizeF.Width;
        }

        public void KreslitText(string text, int x, int y, int width)
        {
            // diff is the width a space adds between two digits in m_font. For example, "1 2" at
            // 14 and "12" at 11 give diff 3. It is added after each subscript to keep a gap before
            // the next normal text.
            float widthColon = m_graphics.MeasureString("1 2", m_font).Width;
            float widthNoColon = m_graphics.MeasureString("12", m_font).Width;

            float diff = widthColon - widthNoColon;

            m_xStart = x;
            
            // split the text by `
            if (!text.Contains("`"))
            {
                m_graphics.DrawString(text, m_fontVychozi, m_brush, x, y);
                return;
            }

            if (!string.IsNullOrEmpty(text))
            {
                float xAct = m_xStart;

                // For example, "H`2`O" splits into ["H","2","O"], and only "2" is drawn as
                // subscript.
                string[] splittedText = text.Split(m_subMark);
                for (int i = 0; i < splittedText.Length; i++)
                {
                    int a = i % 2;

                    string text1 = splittedText[i];

                    if (a > 0)    // text in the `` to be sub text
                    {
                        // The offset is 5 px at 96 DPI, scaled by the actual DPI, so it becomes
                        // 7.5 at 144 DPI.
                        float newY = (y + 5 * m_graphics.DpiY / 96);
                        float w = m_graphics.MeasureString(text1, m_fontSubstring, 0, StringFormat.GenericTypographic).Width;

                        m_graphics.DrawString(text1, m_fontSubstring, m_brush, xAct + 1, newY, StringFormat.GenericTypographic);

                        // The advance is the 1 px left pad, the subscript width, 1 px after it,
                        // and the space gap diff.
                        xAct = xAct + w + 1 + diff;
                    }
                    else
                    {
                        // One leading space of a normal piece is dropped because diff already
                        // provides the gap after a subscript. This applies to the first piece too.
                        if (text1.StartsWith(" "))
                        {
                            text1 = text1.Substring(1);
                        }

                        float w = m_graphics.MeasureString(text1, m_font, 0, StringFormat.GenericTypographic).Width;

                        m_graphics.DrawString(text1, m_font, m_brush, xAct, y, StringFormat.GenericTypographic);

                        xAct = xAct + w;
                    }
                }
            }
        }

        /// <summary>
        /// Draws one split piece word by word, each word followed by a space, except that the final
        /// word of normal text is trimmed. currentX and currentY are passed by ref so the caller
        /// continues where this stopped. Subscript words are drawn lowered in the smaller font but
        /// measured with m_font.
        /// </summary>
        private void DrawText(Graphics graphics, ref float currentX, ref float currentY, string[] splittedText, int i, bool isSubScript,  int width)
        {
            string[] hlp = splittedText[i].Split(' ');


            float[] flHlp = new float[hlp.Length];
            for (int j = 0; j < hlp.Length; j++)
            {
                float sW = this.MeasureDSW(graphics, hlp[j], m_font, width);
                flHlp[j] = sW;
            }


            foreach (string item in hlp)
            {
                string text1 = item + " ";   // mezera kvuli prepisovani deleni v kontrole def

                float sW = this.MeasureDSW(graphics, text1, m_font, width);

                if (item == hlp[hlp.Length - 1] && !isSubScript)
                {
                    text1 = text1.Trim();
                    sW = this.MeasureDSW(graphics, text1, m_font, width);
                }

                // A word wraps only when the line already has content. With m_xStart 10, currentX
                // 90, sW 30 and width 100, 80 + 30 > 100 wraps.
                if ((currentX - m_xStart) + sW > width && currentX != m_xStart)
                {
                    currentY += 20;
                    currentX = m_xStart;
                }

                float y = currentY;

                if (isSubScript)
                {
                    y += 5 * graphics.DpiY / 96;

                    graphics.DrawString(text1, m_fontSubstring, m_brush, currentX, y);
                }
                else
                {
                    graphics.DrawString(text1, m_font, m_brush, currentX, y);
                }

                currentX = currentX + sW;
            }
        }
    }
}
