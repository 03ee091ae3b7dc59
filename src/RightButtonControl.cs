/*
 * Mirror of the left control for the right side. Entering sets the player's horizontal axis to 1,
 * lifting or leaving sets it to 0, and two enters within 0.3 s press roll.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using ZendaRa.StrategyGameKit;

public class RightButtonControl : ZendaRa.StrategyGameKit.BaseInput, IPointerUpHandler, IPointerExitHandler, IPointerEnterHandler
{
    PlayerInput pi;
    private float delay = 0.1f;
    bool isDown;
    float lastIsDownTime;
    public float pushTimeStamp;
    private LeftButtonControl leftButtonControl;

    // Use this for initialization
    void Start()
    {
        pi = GunBloodGameData.Instance.MainPlayer.GetComponent<PlayerInput>();
        leftButtonControl = FindObjectOfType<LeftButtonControl>();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        ZendaRa.AudioManager.Instance.PlayTone("UI_Click");
        // Setting -0.3 makes the left button's next gap at least 0.3 s, so alternating between
        // sides never triggers a roll.
        leftButtonControl.pushTimeStamp = -0.3f;
        pi.HorizontalAxis = 1;
        // Measured in unscaled real time, so the double-tap window holds even when the game's time
        // scale changes.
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
