/*
 * BaseInput subclass that adds only an empty public constructor.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public class AIBasicInput : BaseInput
    {
        public AIBasicInput()
        {
        }
    }
}
