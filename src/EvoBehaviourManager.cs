using UnityEngine;
using ZendaRa;
/// <summary>
/// 实现cs框架的Manager
/// </summary>
public class EvoBehaviourManager : MonoBehaviour
{
    void Update()
    {

    }
}
