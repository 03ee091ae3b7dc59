/*
 * Exposes the base raycast's layer mask through LayerMask, and holds one shared empty RaycastHit2D
 * that subclasses return when they skip a cast.
 */
using Stores;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 避免给每帧检测资源分配新对象的效率提升
    /// </summary>
    public class NoAllocationRaycast : BasicRaycast
    {
        public override int LayerMask { get => base.layerMask; set => base.layerMask = value; }

       /// <summary>
       /// 空的RayCast
       /// </summary>
       public static RaycastHit2D EmptyRaycastHit = new RaycastHit2D();
    }
}
