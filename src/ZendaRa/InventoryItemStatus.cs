/*
 * Five inventory item statuses, from IN_INVENTORY at 0 to DISABLE at 4.
 */
using System.Security;
using UnityEngine;
using UnityEngine.UI;

namespace ZendaRa
{
	public enum InventoryItemStatus
	{
		IN_INVENTORY,
		OUT_INVENTORY,
		IN_TARGET_GROUP,
		OUT_TARGET_GROUP,
		DISABLE
	}
}
