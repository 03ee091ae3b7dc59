/*
 * A self-contained toast that registers itself as the static Instance while enabled. On Start it
 * pops in with a scale bounce, holds for two seconds and then destroys its own object. ToastStyle,
 * also declared here, selects the entry animation that the Toast view plays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

public class NewToast : MonoBehaviour
{
    private Text describeText;
    public static NewToast Instance;

    private void OnEnable()
    {
        Instance = this;
    }

    void OnDisable()
    {
        Instance = null;
    }

    // Written when created, so a ToastContext's view entering after it writes its own content over it.
    void Awake()
    {
        describeText = transform.Find("BG/Text").GetComponent<Text>();
        describeText.text = LTLocalization.GetText("116");
    }

    // Use this for initialization
    void Start()
    {
        JumpToast();
    }

    private void JumpToast()
    {
        // Started by name, so this string must match the coroutine method's name.
        StartCoroutine("JumpToastAnim");
    }

    private IEnumerator JumpToastAnim()
    {
        float lerpScale = 0.5f;
        // Each frame closes half the gap to 1.1, giving 0.5, 0.8, 0.95, 1.025 and so on, and ends
        // after about six frames; the speed depends on frame rate, not elapsed time.
        while (Mathf.Abs(lerpScale - 1.1f) > 0.01f)
        {
            lerpScale = Mathf.Lerp(lerpScale, 1.1f, 0.5f);
            transform.localScale = Vector3.one * lerpScale;
            yield return null;
        }

        // Closing 70% of the remaining gap per frame settles the overshoot back toward 1 within a
        // couple of frames, before the snap below.
        while (Mathf.Abs(lerpScale - 1.0f) > 0.01f)
        {
            lerpScale = Mathf.Lerp(lerpScale, 1.0f, 0.7f);
            transform.localScale = Vector3.one * lerpScale;
            yield return null;
        }

        lerpScale = 1.0f;
        transform.localScale = Vector3.one * lerpScale;

        yield return new WaitForSeconds(2f);
        Destroy(gameObject);
    }
}

    /// <summary>
    /// NONE only reveals the tip; every other style animates the background or the scale first.
    /// </summary>
    public enum ToastStyle
    {
        NONE,
        JUMP,
        FADE,
        DIGITAL,
        SCROLL
    }
