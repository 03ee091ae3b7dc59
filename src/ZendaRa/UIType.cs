/*
 * Names a view prefab by its Resources path. Name is the last path segment, which the view's
 * instance is called under the UIRoot canvas.
 */
namespace ZendaRa
{
    public class UIType
    {
        public string Path { get; private set; }
        public string Name { get; private set; }

        public UIType(string path)
        {
            Path = path;
            Name = path.Substring(path.LastIndexOf('/') + 1);
        }
    }
}
