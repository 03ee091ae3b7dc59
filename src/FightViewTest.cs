/*
 * Debug overlay for fights: an IMGUI button cycles through the parent's children, and while index
 * 0 is selected this view shows its own children, an FPS label, ammo and cooldown per gun, the
 * struggle click count, and a scrolling list of buttons that swap the player's primary weapon.
 * FightTestContext opens the prefab through the context system. InitOnce hides every child and
 * currentUIindex starts at 1, so the overlay begins hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

public class FightTestContext : BaseContext
{
    public FightTestContext()
        : base(new UIType("View/FightScene/FightViewTest"))
    {

    }
}

public class FightViewTest : BaseView
{
    public bool ShowSimpleUI;
    public Slider timeScaleSlider;
    public Text timeScaleText;
    public Text gun1;
    public Text gun2;
    public Text text2;

    private Player player;

    /// <summary>
    /// Index among the parent's children that is selected; 0 means this overlay's content is shown.
    /// </summary>
    private int currentUIindex = 1;


    Rect[] buttonRect;
    Rect switchUIButtonRect;
    Vector2 scrollPosition;
    public GUISkin mySkin;

    private long mFrameCount = 0;          //帧计数
    private static long mLastFps = 60L;    //上一次统计的FPS
    private long mLastFrameTime = 0L;      //上一帧的捕获消逝时间
    /// <summary>
    /// Scratch values written by Fps; only mLastFps is read for display.
    /// </summary>
    private long nCurTime;
    private long fps;

    private Color halfClear = new Color(1, 1, 1, 0.6f);

    void Update()
    {
        // Labels refresh only while index 0 is selected; otherwise all three are cleared every
        // frame.
        if (currentUIindex == 0)
        {
            Fps();
            // Full white marks the selected weapon and 60% alpha the other one.
            if (player.ShootController.CurrentWeaponIndex == 0)
            {
                gun1.color = Color.white;
                gun2.color = halfClear;
            }
            if (player.ShootController.CurrentWeaponIndex == 1)
            {
                gun1.color = halfClear;
                gun2.color = Color.white;
            }
            gun1.text = player.Attacks.CurrentAmmo[0] + "/" + player.Attacks.AmmoMax[0] + "   " + player.Attacks.AttackList[0].CurrentCD.ToString("F1");
            // A second gun line is shown only when profile 0 has more than one weapon id.
            if (GameData.Instance.profileList[0].WeaponId.Length > 1)
            {
                gun2.text = player.Attacks.CurrentAmmo[1] + "/" + player.Attacks.AmmoMax[1] + "   " + player.Attacks.AttackList[1].CurrentCD.ToString("F1");
            }
            else
            {
                gun2.text = string.Empty;
            }
            // During the ammo movement a marker character is appended to each gun whose ammo is
            // zero.
            if (player.CurrentMovement == player.AmmoMovement)
            {
                if (player.Attacks.CurrentAmmo[0] == 0)
                {
                    gun1.text += "装";
                }
                if (GameData.Instance.profileList[0].WeaponId.Length > 1 && player.Attacks.CurrentAmmo[1] == 0)
                {
                    gun2.text += "装";
                }
            }
            if (player.CurrentMovement == player.StruggleMovement)
            {
                // Current and maximum struggle click counts are read through GetPrivateField by
                // field name string.
                text2.text = "纠缠" + "  " + player.StruggleMovement.GetPrivateField("strggleClickCountCurrent").ToString() + "/" + player.StruggleMovement.GetPrivateField("strggleClickCountMax").ToString();
            }
            else
            {
                text2.text = string.Empty;
            }
        }
        else
        {
            gun1.text = string.Empty;
            gun2.text = string.Empty;
            text2.text = string.Empty;
        }
    }

    public override void InitOnce(BaseContext context)
    {
        base.InitOnce(context);
        GunButtonInit();
        SwitchUIButtonInit();
        player = GunBloodGameData.Instance.MainPlayer;
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    public void ChangeTimeScale()
    {
        TimeManager.Instance.SetTimeScale(timeScaleSlider.value);
        // Shows Time.timeScale after the call to one decimal, e.g. 0.5 as "TimeMachine: x0.5".
        timeScaleText.text = "TimeMachine: x" + Time.timeScale.ToString("F1");
    }

    void OnGUI()
    {
        // The switch button is drawn at every index; the skin, FPS label and weapon list only at
        // index 0.
        SwitchUIButton();
        if (currentUIindex != 0) return;
        GUI.skin = mySkin;
        GUIFps();

        GunButton();
    }

    private void GunButtonInit()
    {
        // One rect per weapon entry, 130 by 35 and stacked 40 pixels apart, so entry 3 sits at y =
        // 120.
        buttonRect = new Rect[GameData.Instance.weaponDataList.Count];
        for (int i = 0; i < buttonRect.Length; i++)
        {
            buttonRect[i] = new Rect(0, i * 40, 130, 35);
        }
        scrollPosition = new Vector2(0, 0);
    }

    private void GunButton()
    {
        // Scroll view down the right 150 pixels; content height is count * 40 + 10, e.g. 210
        // pixels for 5 weapons.
        scrollPosition = GUI.BeginScrollView(new Rect(Screen.width - 150, 30, 150, Screen.height - 100), scrollPosition,
         new Rect(0, 0, 135, GameData.Instance.weaponDataList.Count * 40 + 10), false, true);

        for (int i = 0; i < buttonRect.Length; i++)
        {
            if (GUI.Button(buttonRect[i], GameData.Instance.weaponDataList[i].Id + " " + GameData.Instance.weaponDataList[i].gunName))
            {
                // Moves the current primary into slot 1 when a second slot exists, puts the chosen
                // id in slot 0, then reinitialises attacks and shooting and recalculates player
                // properties.
                if (GameData.Instance.profileDictionary["0"].WeaponId.Length > 1)
                    GameData.Instance.profileDictionary["0"].WeaponId[1] = GameData.Instance.profileDictionary["0"].WeaponId[0];
                GameData.Instance.profileDictionary["0"].WeaponId[0] = GameData.Instance.weaponDataList[i].Id;
                player.Attacks.Init(player);
                player.ShootController.Init(player);
                player.CalculateProperty();
            }
        }
        GUI.EndScrollView();
    }

    private void SwitchUIButtonInit()
    {
        // Placed 25 pixels above the bottom-left, using the screen height read once here.
        switchUIButtonRect = new Rect(5, Screen.height - 25, 60, 20);

    }

    private void SwitchUIButton()
    {


        if (GUI.Button(switchUIButtonRect, "切换UI"))
        {
            SwitchUI();
        }
    }

    private void SwitchUI()
    {
        // Wrapping happens when the index reaches the parent's child count; with 3 children
        // presses go 1, 2, 0, 1. Then the selected child is activated and every other child except
        // index 0 deactivated, while child 0 stays active but has this view's children hidden when
        // not selected.
        currentUIindex++;
        if (currentUIindex == transform.parent.childCount)
        {
            currentUIindex = 0;
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.SetActive(true);
            }
        }
        for (int i = 0; i < transform.parent.childCount; i++)
        {
            if (currentUIindex == i)
            {
                transform.parent.GetChild(currentUIindex).gameObject.SetActive(true);
            }
            else if (i != 0)
            {
                transform.parent.GetChild(i).gameObject.SetActive(false);
            }
            else
            {
                for (int k = 0; k < transform.childCount; k++)
                {
                    transform.GetChild(k).gameObject.SetActive(false);
                }
            }
        }
    }

    private void GUIFps()
    {
        // Below 10 fps the label is large and red, below 30 red, from 60 up plain, and from 30 to
        // 59 drawn in #D27F33.
        if (mLastFps < 30L)
        {
            if (mLastFps < 10L)
                GUI.Label(new Rect(10, 0, 130, 100), "<color=red><size=24>" + mLastFps + " fps</size></color>");
            else
                GUI.Label(new Rect(10, 0, 130, 100), "<color=red>" + mLastFps + " fps</color>");
        }
        else if (mLastFps >= 60L)
        {
            GUI.Label(new Rect(10, 0, 130, 100), mLastFps + " fps");
        }
        else
        {
            GUI.Label(new Rect(10, 0, 130, 100), "<color=#D27F33>" + mLastFps + " fps</color>");
        }
    }

    /// <summary>
    /// Counts frames and, once at least 1000 ms have passed since the window start, stores frames
    /// per second; 45 frames over 1500 ms gives 30. Fps runs only at index 0, so the first reading
    /// after switching back averages over the hidden time too.
    /// </summary>
    private void Fps()
    {
        mFrameCount++;
        nCurTime = TickToMilliSec(System.DateTime.Now.Ticks);
        if (mLastFrameTime == 0L)
        {
            mLastFrameTime = TickToMilliSec(System.DateTime.Now.Ticks);
        }
        if ((nCurTime - mLastFrameTime) >= 1000)
        {
            fps = (long)(mFrameCount * 1f / ((nCurTime - mLastFrameTime) / 1000f));
            mLastFps = fps;
            mFrameCount = 0;
            mLastFrameTime = nCurTime;
        }

    }

    public static long TickToMilliSec(long tick)
    {
        // DateTime ticks are 100 ns, so 10000 ticks make one millisecond.
        return tick / 10000;
    }
}
