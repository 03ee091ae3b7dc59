/*
 * Drives a character's health bar and floating numbers. Init finds the bar under HPBarDown and
 * starts a coroutine that waits for the character's hurt box before subscribing to its HP change
 * event. Each change, and each Reset, sets the bar's fill to Blood divided by MaxBlood. ThrowText
 * shows positive values with a plus sign, negative values as they are, and nothing for zero.
 */
using System.Collections;
using UnityEngine;
using ZendaRa.StrategyGameKit;
using UnityEngine.UI;

/// <summary>
/// 角色UIController.
/// </summary>
public class CharacterUIController : MonoBehaviour
{
    /// <summary>角色.</summary>
    private Character character;
    private Image bloodBar;
    private Transform bloodBarRoot;

    // Use this for initialization
    public void Init(Character character)
    {
        this.character = character;
        bloodBarRoot = transform.Find("HPBarDown");
        bloodBar = transform.Find("HPBarDown/HPBarUp").GetComponent<Image>();
        StartCoroutine(AddListener());
    }

    public void Reset()
    {
        // The fill is a ratio, so 30 of 120 gives 0.25. Reset must come after Init, which sets
        // bloodBar.
        bloodBar.fillAmount = character.Blood / character.MaxBlood;
    }
    public void EnableHpBar(bool enabled)
    {
        bloodBarRoot.gameObject.SetActive(enabled);
    }

    private IEnumerator AddListener()
    {
        // Checks once per frame until the hurt box exists, and only then subscribes.
        while (character.CharacterHurtBox == null)
        {
            yield return null;
        }
        character.ChangeHPEvent += OnHpChanged;
    }

    private void OnHpChanged(object sender, float value)
    {
        bloodBar.fillAmount = character.Blood / character.MaxBlood;
    }

    public void ThrowText(int value)
    {
        if (value > 0)
        {
            HUDTextPlus.CreateText(this.character.PointController.GetPoint("BloodTextPoint", true))
           .Play("+" + value, 0, 1, 30);
        }
        if (value < 0)
        {
            HUDTextPlus.CreateText(this.character.PointController.GetPoint("BloodTextPoint", true))
           .Play(string.Empty + value, 0, 0, 30);
        }
    }
}
