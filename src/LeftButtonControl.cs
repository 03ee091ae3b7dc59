/*
 * On-screen left button that feeds horizontal input to the main player's PlayerInput. Entering the
 * button sets the axis to -1, and lifting or leaving resets it to 0. Entering again within 0.3 s
 * also presses roll.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using ZendaRa.StrategyGameKit;

public class LeftButtonControl : ZendaRa.StrategyGameKit.BaseInput, IPointerUpHandler, IPointerExitHandler, IPointerEnterHandler
{
    PlayerInput pi;
    private float delay = 0.2f;
    bool isDown;
    float lastIsDownTime;
    public float pushTimeStamp;
    private RightButtonControl rightButtonControl;

    // Use this for initialization
    void Start()
    {
        pi = GunBloodGameData.Instance.MainPlayer.GetComponent<PlayerInput>();
        rightButtonControl = FindObjectOfType<RightButtonControl>();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        ZendaRa.AudioManager.Instance.PlayTone("UI_Click");
        // realtimeSinceStartup is never negative, so after this the right button's next gap is at
        // least 0.3 s, and switching sides never counts as a double tap.
        rightButtonControl.pushTimeStamp = -0.3f;
        pi.HorizontalAxis = -1;
        // Example: enters at 10.0 s and 10.2 s give a gap of 0.2 s, so the second enter rolls.
        if (Time.realtimeSinceStartup - pushTimeStamp < 0.3f)
        {
            pi.RollButton = ButtonState.DOWN;
        }

        pushTimeStamp = Time.realtimeSinceStartup;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isDown = false;
        pi.HorizontalAxis = 0;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        isDown = false;
        pi.HorizontalAxis = 0;
    }

    private void NewLine()
    {
    }
}
