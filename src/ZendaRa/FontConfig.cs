/*
 * The font settings of ZendaRaData. The views load their fonts by path themselves, so Init has
 * nothing to prepare.
 */
using System;

namespace ZendaRa
{
    [Serializable]
    public class FontConfig
    {
        public void Init()
        {
        }
    }
}
