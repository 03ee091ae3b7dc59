/*
 * Clicking this object's collider picks the treasure that the TreasureManager on the UIRoot object
 * currently shows an icon for, if there is one.
 */
using UnityEngine;
using ZendaRa;
using ZendaRa.StrategyGameKit;
public class TreasureIconTrigger : MonoBehaviour{
	TreasureManager treasureManager;
	void Start () {
		
	}
	void OnMouseDown() {
		if(treasureManager == null) {
			treasureManager = GameObject.Find("UIRoot").GetComponent<TreasureManager>();
		}
		if(treasureManager.ShowIconTreasure != null) {
			treasureManager.ShowIconTreasure.Pick();
		}
	}
}
