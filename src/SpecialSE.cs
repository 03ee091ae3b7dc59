/*
 * Component whose Start is empty, so it adds no behaviour.
 */
using UnityEngine;
using ZendaRa;
using ZendaRa.StrategyGameKit;
using DG.Tweening;
public class SpecialSE : MonoBehaviour{
	void Start () {
		
	}
}
