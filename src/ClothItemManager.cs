/*
 * Pooled list item that shows its lock overlay at bgdown/lock when not unlocked, and hides it
 * otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

public class ClothItemManager : PoolObject
{
    private GameObject lockMark;

    public void Init(bool unlock)
    {
        lockMark = transform.Find("bgdown/lock").gameObject;

        if (unlock)
        {
            lockMark.SetActive(false);
        }
        else
        {
            lockMark.SetActive(true);
        }
    }
}
