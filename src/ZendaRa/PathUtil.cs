/*
 * Where the tab-separated data tables lie under Resources.
 */
namespace ZendaRa
{
    public static class PathUtil
    {
        public static string GetTableDataPath()
        {
            return "GameData/Table/";
        }
    }
}
