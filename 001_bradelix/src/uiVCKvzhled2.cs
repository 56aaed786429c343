using System;
using System.Windows.Forms;

namespace bradelix
{
    /// <summary>
    /// Pohled konfigurace produktu s MASKA 2: stejné vstupy a náhled jako uiVCKvzhled1, navíc
    /// s přeloženými nadpisy obou částí.
    /// </summary>
    public partial class uiVCKvzhled2 : uiVCKvzhled1
    {
        public uiVCKvzhled2()
        {
            InitializeComponent();
        }

        public void Preklad()
        {
            lblVstupy.Text = aplikace.m_prekladac.PrelozSlovo("uiVCKvzhled2_lblVstupy", aplikace.m_jazykAplikace);
            lblNahled.Text = aplikace.m_prekladac.PrelozSlovo("uiVCKvzhled2_lblNahled", aplikace.m_jazykAplikace);
        }
    }
}
