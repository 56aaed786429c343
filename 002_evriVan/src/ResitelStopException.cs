/*
 * Exception used to stop a calculation, carrying the parameter whose expression caused the stop
 * together with the message and an optional inner exception; ChybnyVyraz returns that parameter,
 * or null after the parameterless constructor.
 */
using System;

namespace evriVan
{
    class ResitelStopException : Exception
    {
        private Parametr m_vyraz;

        public ResitelStopException()
            : base()
        {
        }

        public ResitelStopException(String zprava, Parametr vyraz)
            : base(zprava)
        {
            m_vyraz = vyraz;
        }

        public ResitelStopException(String zprava, Parametr vyraz, Exception inner)
            : base(zprava, inner)
        {
            m_vyraz = vyraz;
        }

        public Parametr ChybnyVyraz
        {
            get { return m_vyraz; }
        }
    }
}
