/*
 * A context that opens the settings view from the View/HomeScene/Setting path.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ZendaRa
{
    public class SettingContext : BaseContext
    {
        public SettingContext() : base(new UIType("View/HomeScene/Setting"))
        {
        }
    }
}
