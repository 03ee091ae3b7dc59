/*
 * A Contains extension on MyRaycastType (MyRaycastType.cs) that tests whether
 * all of type's bits are set in container.
 */
namespace ZendaRa.StrategyGameKit
{
    public static class MyRaycastTypeExtensions
    {
        /// <summary>
        /// MyRaycastType类型的类扩展方法Contains
        /// </summary>
        /// <param name="container">容器 射线检测的类型</param>
        /// <param name="type">类型</param>
        /// <returns>容器是否包含该类型</returns>
        public static bool Contains(this MyRaycastType container,MyRaycastType type)
        {
            // NONE has the value 0, so Contains(x, NONE) is true for every x.
            if ((container & type) == type)
            {
                return true;
            }
            return false;
        }
    }
}
