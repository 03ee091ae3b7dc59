/*
 * Plain data pair of an element id and its count.
 */
namespace ZendaRa
{
    public class ComposeElement
    {
        public string composeElementId;
        public int composeElementCount;
    }
}
