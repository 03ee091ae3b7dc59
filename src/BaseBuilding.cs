using UnityEngine;
using ZendaRa.StrategyGameKit;

/// <summary>
/// 基地（被打的对象）。
/// </summary>
public class BaseBuilding : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
