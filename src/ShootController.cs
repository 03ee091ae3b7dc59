/*
 * Turns the attack-button touch into an aim point, keeps it within RotateThreshold degrees of
 * horizontal, flips the player to face it, and places GunIK on a circle of radius r around
 * AimStartPoint, pointing at it. Attacks lift the aim point by a random recoil, which Update
 * lowers again frame by frame. Init or InitForUI must run first, because AimTarget and
 * ClampAimPoint read the player, GunIK and AimStartPoint set there.
 */
using System;
using UnityEngine;
using ZendaRa.StrategyGameKit;
using DG.Tweening;
using UnityEngine.UI;


public class ShootController : MonoBehaviour 
{
    [Header("当前枪支索引")]
    [SerializeField]
    private int currentWeaponIndex;
    public int CurrentWeaponIndex 
    {
        get
        {
            return this.currentWeaponIndex;
        }
        set
        {
            // This also refreshes CurrentWeaponDataId from profile "0"'s WeaponId list, which
            // AimLine watches to rebind its bone. An index outside that list throws.
            currentWeaponIndex = value;
            CurrentWeaponDataId = GameData.Instance.profileDictionary["0"].WeaponId[value];
        }
    }
    [Header("当前枪支ID")]
    public string CurrentWeaponDataId;

    private float r = 0.4f;
    private float rr = 0.16f;

    [Header("胳膊上下移动阈值")]
    [Header("枪左右移动阈值")]
    [Header("枪旋转角度阈值")]
    public float RotateThreshold;
    [Header("手枪枪特效")]
    public string HandGunSE;
    [Header("霰弹枪特效")]
    public string ShotGunSE;

    [Header("狙击枪枪特效")]
    public string AWPSE;
    [Header("机关枪和合成出来的枪特效")]
    public string SMGSE;
    [Header("Output 瞄准的点")]
    public Vector3 AimPoint;
    [Header("瞄准方向")]
    public float WorldDegree;
    [Header("瞄准方向_基于面向方向")]
    public float LocalDegree;
    private Player player;
    public Transform GunIK;
    public Transform AimStartPoint;
    public AimLine AimLine;
    private Quaternion attackMomentRotation;

    private Vector3 lastTimeFigurePosition;
    private float lastTimeFigureToGunDegree;
    private bool ignoreInputWhileCD;//后摇cd期间不接收玩家输入
    public Gun[] Guns;
    private float deltaY;
    
    private Touch attackButtonTouch;
    /// <summary>
    /// Write-only. OnAttacking sets the flag; Init, InitForUI and this setter clear it. While it is
    /// set, Update still recovers recoil but ignores touches.
    /// </summary>
    public bool IgnoreInputWhileCD
    {
        set
        {
            ignoreInputWhileCD = value;
        }
    }
    public float R
    {
        get
        {
            return r;
        }
        set
        {
            r = value;
            // rr stays equal to r squared. r is GunIK's distance from AimStartPoint in AimTarget.
            rr = r * r;
        }
    }

    public void Init(Player player)
    {
        this.player = player;
        GunIK = transform.FindDeepChild("GunIK");
        AimStartPoint = player.PointController.GetPoint("AimStartPoint");
        player.Attacks.AttackEvent += OnAttacking;
        ignoreInputWhileCD = false;
        // This must come before the distance lookup below, which reads the CurrentWeaponDataId
        // this setter fills in.
        CurrentWeaponIndex = 0;
        // One Gun per profile weapon id, in the same order, so CurrentWeaponIndex indexes both.
        Guns = new Gun[GameData.Instance.profileDictionary["0"].WeaponId.Length];
        for (int i = 0; i < Guns.Length; i++)
        {
            Guns[i] = new Gun();
            Guns[i].recoilMin = GameData.Instance.weaponDataDictionary[GameData.Instance.profileDictionary["0"].WeaponId[i]].minimumrecoil;
            Guns[i].recoilMax = GameData.Instance.weaponDataDictionary[GameData.Instance.profileDictionary["0"].WeaponId[i]].maximumrecoil;
            Guns[i].recoilSpeed = GameData.Instance.weaponDataDictionary[GameData.Instance.profileDictionary["0"].WeaponId[i]].recoilspeed;
            Guns[i].replySpeed = GameData.Instance.weaponDataDictionary[GameData.Instance.profileDictionary["0"].WeaponId[i]].replyspeed;
            Guns[i].aimStartPoint = GameData.Instance.weaponDataDictionary[GameData.Instance.profileDictionary["0"].WeaponId[i]].Referencepoint;
            Guns[i].allowContinuousShoot = GameData.Instance.weaponDataDictionary[GameData.Instance.profileDictionary["0"].WeaponId[i]].Burst;
            Guns[i].attackValue = GameData.Instance.weaponDataDictionary[GameData.Instance.profileDictionary["0"].WeaponId[i]].attackValue;
        }
        AimPoint = new Vector3(500, 0, 0);
        AimStartPoint.localPosition = Guns[0].aimStartPoint;
        R = GameData.Instance.weaponDataDictionary[CurrentWeaponDataId].distance;
        attackButtonTouch = ((PlayerInput)player.Input).AttackButtonTouch;
        AimTarget();
    }

    /// <summary>
    /// Setup for a display-only player: the aim start and radius come from gunId, with the radius
    /// doubled. It does not subscribe to attacks or build Guns.
    /// </summary>
    public void InitForUI(Player player, string gunId)
    {
        this.player = player;
        GunIK = transform.FindDeepChild("GunIK");
        AimStartPoint = player.PointController.GetPoint("AimStartPoint");
        ignoreInputWhileCD = false;
        CurrentWeaponIndex = 0;
        AimPoint = new Vector3(50, -1.8f, 0);
        AimStartPoint.localPosition = GameData.Instance.weaponDataDictionary[gunId].Referencepoint;
        R = GameData.Instance.weaponDataDictionary[gunId].distance * 2;
        AimTarget();
    }

    void OnAttacking(object sender, AttackEventArgs e)
    {
        // Recoil applies only when the attack's segment x equals 1. The rise is 1.5 × the
        // horizontal gap between the last touch and GunIK × tan(random recoil in degrees): a gap
        // of 4 and 10 degrees gives 1.5 × 4 × 0.176 ≈ 1.06. Abs makes the rise always upward.
        if (e.currentSegment.x == 1)
        {
            deltaY = (1.5f) * (lastTimeFigurePosition.x - GunIK.position.x) * Mathf.Tan(UnityEngine.Random.Range(Guns[CurrentWeaponIndex].recoilMin, Guns[CurrentWeaponIndex].recoilMax) * Mathf.PI / 180);
            deltaY = Mathf.Abs(deltaY);
            // The base is the raw last touch, not the current AimPoint, so each shot replaces the
            // rise instead of adding to it.
            AimPoint = new Vector3(lastTimeFigurePosition.x, lastTimeFigurePosition.y + deltaY, 0);
            ClampAimPoint();
            AimTarget();
            ignoreInputWhileCD = true;
        }
    }

    void Update()
    {
        // Recovery is per frame, not per second: replySpeed 20 lowers deltaY and AimPoint.y by 0.1
        // each frame, so a 1.06 rise is gone after 11 frames.
        if (deltaY > 0)
        {
            deltaY -= Guns[CurrentWeaponIndex].replySpeed * 0.005f;
            if (deltaY < 0)
            {
                deltaY = 0;
            }
            AimPoint = new Vector3(AimPoint.x, AimPoint.y - Guns[CurrentWeaponIndex].replySpeed * 0.005f, 0);
            AimTarget();
        }
        if (ignoreInputWhileCD) return;
        if (player.CurrentMovement == player.AmmoMovement || player.CurrentMovement == player.StruggleMovement) return;
        attackButtonTouch = ((PlayerInput)player.Input).AttackButtonTouch;
        if (((PlayerInput)player.Input).HasFingerPressAttackButton)
        {
            Debug.Log("*******************"+player.Input.ActionButton);
            if (player.Input.ActionButton == ButtonState.HELD || player.Input.ActionButton == ButtonState.DOWN)
            {
                Debug.Log("///////////////////////////" + attackButtonTouch.position);
                // Remaining recoil is added to the touch point, so dragging during recovery keeps
                // the lift. lastTimeFigurePosition stores the raw touch that OnAttacking builds
                // on.
                AimPoint = Camera.main.ScreenToWorldPoint(attackButtonTouch.position) + new Vector3(0, deltaY, 0);
                ClampAimPoint();
                lastTimeFigurePosition = Camera.main.ScreenToWorldPoint(attackButtonTouch.position);
                lastTimeFigureToGunDegree = (lastTimeFigurePosition - AimStartPoint.position).ToVector2().ChangeToDegree();
                AimTarget();
            }
        }
    }

    public void ResetAimDirection(int direction)
    {
        AimPoint = new Vector3(500 * direction, 0, 0);
        ClampAimPoint();
        AimTarget();
    }

    Vector3 vec;
    public void AimTarget()
    {
        vec = AimPoint - AimStartPoint.position;
        // Atan yields -90 to 90 degrees, so this rotation is the same whether the aim is to the
        // left or to the right.
        GunIK.rotation = Quaternion.Euler(new Vector3(0,0, Mathf.Atan(vec.y / vec.x) * 180 / Mathf.PI));
        //直线的解析式为
        float x1 = AimStartPoint.position.x;
        float y1 = AimStartPoint.position.y;
        float x2 = AimPoint.x;
        float y2 = AimPoint.y;
        var k = (y2 - y1) / (x2 - x1);
        var b = (x2 * y1 - x1 * y2) / (x2 - x1);
        //当我面朝100,0这个方向时,情况如下
        float y_1 = (y2 - y1) * r * Mathf.Sqrt(1 / (1 + ((y2 - y1) / (x2 - x1)) * ((y2 - y1) / (x2 - x1)))) / (x2 - x1) + y1;
        float x_1 = (y_1 - (x2 * y1 - x1 * y2) / (x2 - x1)) / ((y2 - y1) / (x2 - x1));
        float y_2 = 2 * y1 - y_1;
        float x_2 = 2 * x1 - x_1;
        // The side is judged against the player's position here, while ClampAimPoint uses
        // AimStartPoint.
        if (AimPoint.x >= player.transform.position.x)
        {
            GunIK.position = new Vector3(x_1, y_1, 0);
            if (AimPoint.y >= AimStartPoint.position.y)
            {
                // Vector2.Angle is unsigned (0 to 180), so the sign is set by hand: above the
                // start is positive and below is negative.
                WorldDegree = Vector2.Angle(AimPoint - GunIK.position, Vector2.right);
            }
            else
            {
                WorldDegree = -Vector2.Angle(AimPoint - GunIK.position, Vector2.right);
            }
            LocalDegree = WorldDegree;
        }
        else
        {
            GunIK.position = new Vector3(x_2, y_2, 0);
            if (AimPoint.y >= AimStartPoint.position.y)
            {
                WorldDegree = Vector2.Angle(AimPoint - GunIK.position, Vector2.right);
            }
            else
            {
                // On the left, WorldDegree is measured from +x, for example 150 above and 210
                // below. LocalDegree = 180 - WorldDegree turns these into 30 and -30, the
                // elevation relative to the facing direction, just as on the right side.
                WorldDegree = 360 - Vector2.Angle(AimPoint - GunIK.position, Vector2.right);
            }
            LocalDegree = 180 - WorldDegree;
        }
        player.SkeletonController.FollowRotator.FaceTarget(player.PointController.GetPoint("AimStartPoint").position, AimPoint);
    }
    public void ClampAimPoint() 
    {
        if (AimPoint.x >= AimStartPoint.position.x)
        {
            player.SwitchDirection(1);
            // Past the threshold, the aim point is replaced by a point one unit out horizontally
            // and tan(RotateThreshold) up or down, which lies exactly on the limit ray. A
            // RotateThreshold of 30 gives an offset of (1, 0.577).
            if (Vector2.Angle(AimPoint - AimStartPoint.position, Vector2.right) > RotateThreshold)
            {
                if (AimPoint.y > AimStartPoint.position.y)
                {
                    AimPoint = new Vector3(AimStartPoint.position.x + 1, AimStartPoint.position.y + Mathf.Tan(RotateThreshold * Mathf.PI / 180));
                }
            }
            // A point already moved up onto the limit ray is not below the start, so this second
            // check clamps only points below.
            if (Vector2.Angle(AimPoint - AimStartPoint.position, Vector2.right) > RotateThreshold)
            {
                if (AimPoint.y < AimStartPoint.position.y)
                {
                    AimPoint = new Vector3(AimStartPoint.position.x + 1, AimStartPoint.position.y - Mathf.Tan(RotateThreshold * Mathf.PI / 180));
                }
            }
        }
        else
        {
            player.SwitchDirection(-1);
            if (Vector2.Angle(AimPoint - AimStartPoint.position, Vector2.left) > RotateThreshold)
            {
                if (AimPoint.y > AimStartPoint.position.y)
                {
                    AimPoint = new Vector3(AimStartPoint.position.x - 1, AimStartPoint.position.y + Mathf.Tan(RotateThreshold * Mathf.PI / 180));
                }
            }
            if (Vector2.Angle(AimPoint - AimStartPoint.position, Vector2.left) > RotateThreshold)
            {
                if (AimPoint.y < AimStartPoint.position.y)
                {
                    AimPoint = new Vector3(AimStartPoint.position.x - 1, AimStartPoint.position.y - Mathf.Tan(RotateThreshold * Mathf.PI / 180));
                }
            }
        }
    }
}
/// <summary>
/// Per-weapon values copied from the weapon data in Init. The recoil bounds are degrees used by
/// OnAttacking, and replySpeed drives recovery in Update. Guns[0]'s aimStartPoint becomes
/// AimStartPoint's local position.
/// </summary>
public class Gun
{
    public float recoilMin;
    public float recoilMax;
    public float recoilSpeed;
    public float replySpeed;
    public Vector3 aimStartPoint;
    public bool allowContinuousShoot;
    public float attackValue;
}
