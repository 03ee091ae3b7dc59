/*
 * A localised label: Reset(id) shows the text of that id on the Text of the same object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ZendaRa
{
    public class XJText : MonoBehaviour
    {
        public void Reset(int key)
        {
            GetComponent<Text>().text = LTLocalization.GetText(key.ToString());
        }
    }
}
