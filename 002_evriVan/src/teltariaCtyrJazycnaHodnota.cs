/*
 * Holds one text value in four variants as plain get/set properties, all null until set. When the
 * variable map's values are of this type, the DXF text substitution picks RjValue, NjValue,
 * AjValue or CjValue by the marker after the variable sign, and uses CjValue for any other case.
 */
namespace evriVan
{
    //Trida ukladajici prekladany text pro vsechny 4 jazyky.

    public class teltariaCtyrJazycnaHodnota
    {
        private string m_CjValue;

        public string CjValue
        {
            set { m_CjValue = value; }
            get { return m_CjValue; }
        }

        private string m_AjValue;

        public string AjValue
        {
            set { m_AjValue = value; }
            get { return m_AjValue; }
        }

        private string m_NjValue;

        public string NjValue
        {
            set { m_NjValue = value; }
            get { return m_NjValue; }
        }

        private string m_RjValue;

        public string RjValue
        {
            set { m_RjValue = value; }
            get { return m_RjValue; }
        }

        public teltariaCtyrJazycnaHodnota()
        {
            m_CjValue = null;
            m_AjValue = null;
            m_NjValue = null;
            m_RjValue = null;
        }
        /// <summary>
        /// Arguments map in order to CjValue, AjValue, NjValue and RjValue, and none is checked for
        /// null.
        /// </summary>
        public teltariaCtyrJazycnaHodnota(string cjValue, string ajValue, string njValue, string rjValue)
        {
            m_CjValue = cjValue;
            m_AjValue = ajValue;
            m_NjValue = njValue;
            m_RjValue = rjValue;
        }
    }
}
