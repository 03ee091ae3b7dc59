/*
 * Buff whose DoBuff override does nothing.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;


namespace ZendaRa.StrategyGameKit
{
    public class Buff_Recover : Buff
    {
        protected override void DoBuff()
        {
            //do nothing
        }
    }
}
