/*
 * A context whose view loads from the View/HomeScene/StageView path.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ZendaRa
{
    public class StageContext : BaseContext
    {
        public StageContext() : base(new UIType("View/HomeScene/StageView"))
        {
        }
    }
}
