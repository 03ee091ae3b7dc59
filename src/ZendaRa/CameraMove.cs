/*
 * Drives an orthographic 2D camera through modes chosen mainly by SetCameraMode: point follow,
 * area follow, shake, two-point zoom, scene zoom and tweening to a point. Awake records the camera
 * depth and the screen size in world units. Each LateUpdate then applies the current mode unless
 * paused, easing position and orthographic size toward targets with Lerp. Shake and zoom end
 * through coroutines that switch to point follow, while the tween methods restore the previous
 * mode by Invoke once the move time has passed. Every Update also passes a zoom ratio and the
 * camera x to the background manager.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using ZendaRa;

namespace ZendaRa
{
    /// <summary>
    /// Tuning for the two-fighter zoom. sideLength is the margin kept beyond each fighter.
    /// orthogMin/orthogMax set the size range that is mapped linearly onto the height range
    /// positionMin..positionMax.
    /// </summary>
    [System.Serializable]
    public class ZoomConfig
    {
        public float zoomSpeed = 0.2f;
        public float zoomTime = 1.0f;
        public float timeScale = 0.5f;
        public float orthogMin = 5.0f;
        public float orthogMax = 20.0f;
        public float positionMin = 1.0f;
        public float positionMax = 10.0f;
        public float sideLength = 7.0f;
    }

    /// <summary>
    /// Same lerp fields as ZoomConfig, with a narrower orthographic size range.
    /// </summary>
    [System.Serializable]
    public class ZoomSceneConfig
    {
        public float zoomSpeed = 0.2f;
        public float zoomTime = 1.0f;
        public float timeScale = 0.5f;
        public float orthogMin = 3.9f;
        public float orthogMax = 4.9f;
    }

    /// <summary>
    /// shakeTime is both the coroutine's wait in seconds and the starting value of the counter that
    /// LateUpdate drains. decreaseFactor scales how fast that counter drops, and shakeAmount is the
    /// radius of each random offset.
    /// </summary>
    [System.Serializable]
    public class CameraShakeConfig
    {
        public float shakeTime;
        public float shakeAmount;
        public float decreaseFactor;
    }
}


namespace ZendaRa
{
    //摄像机移动类
    public class CameraMove : MonoBehaviour 
    {
        /// <summary>
        /// Set in Awake and cleared in OnDestroy, so the most recently awakened camera is the one
        /// reached.
        /// </summary>
        public static CameraMove Instance;
        public FollowTarget_AreaConfig followTarget_AreaConfig;
        public CameraMoveToPlayerConfig moveToPlayerConfig;
        public CameraShakeConfig smallCameraShakeConfig;
        public CameraShakeConfig bigCameraShakeConfig;
        public ZoomConfig zoomConfig;

        private bool pause;
        private CameraMode cameraMode;								//摄像机一开始跟踪模式：跟随人物
        private Vector2 screenLimitation;							//屏幕内中心两侧可活动的范围
        private Transform targetTransform;							//跟随的人物的位置
        private Transform opponentTransform;						//对手的位置
        private Vector3 cameraPosition;								//地图到摄像机下方位置

        /// <summary>
        /// Target position in screen pixels, recomputed every area-follow frame to test it against
        /// the dead-zone percentages.
        /// </summary>
        private Vector3 targetScreenPosition;

        /// <summary>
        /// Offsets from camera centre to the dead-zone edges in world units, computed when area
        /// follow is entered.
        /// </summary>
        private float leftDelta;
        private float rightDelta;
        private float upDelta;
        private float downDelta;
        private float positionCache;

        private Camera mainCamera;
        private float cameraPositionZ;
        /// <summary>
        /// Target orthographic size that LateUpdate eases toward in point-follow and zoom modes.
        /// </summary>
        private float orthSize;
        /// <summary>
        /// Half the pixel height/width ratio. Multiplying a horizontal world span by it gives the
        /// orthographic size (half-height) that fits that span across the screen.
        /// </summary>
        private float orthFractor;
        private Vector3 shakeStartPosition;
        /// <summary>
        /// Remaining shake counter. It is only drained in Shake mode.
        /// </summary>
        private float shakeTime;
        private Vector3 shakeShift;
        private CameraShakeConfig cameraShakeConfig;
        /// <summary>
        /// Mode saved by the tween methods and restored by ReturnToPreviousMode.
        /// </summary>
        private CameraMode previousMode;

        private float screenWidthInWorld;
        private float screenHeightInWorld;

        /// <summary>
        /// Horizontal offset added to the target's x in point follow, so the camera sits 1.5 units
        /// to its right.
        /// </summary>
        private float goldDividingLine;		//人物出生的点
        public CameraMode CameraMode
        {
            get
            {
                return this.cameraMode;
            }
        }
        public Vector2 ScreenLimitation
        {
            get
            {
                return this.screenLimitation;
            }
        }

        public float ScreenWidthInWorld
        {
            get
            {
                return this.screenWidthInWorld;
            }
        }

        public float ScreenHeightInWorld
        {
            get
            {
                return this.screenHeightInWorld;
            }
        }

        public float GoldDividingLine
        {
            get
            {
                return this.goldDividingLine;
            }
        }
        /// <summary>
        /// Runs one second after Awake through Invoke; both handlers it registers are empty.
        /// </summary>
        void OnLateEnable()
        {
            Singleton<EventCenter>.Instance.AddListener("GAME_FAIL", OnGameFail);
            Singleton<EventCenter>.Instance.AddListener("GAME_WIN", OnGameWin);
        }

        private void OnDisable()
        {
        }

        private void OnGameFail(object sender, System.EventArgs e)
        {
        }

        private void OnGameWin(object sender, System.EventArgs e)
        {
        }

        //unity生命周期awake函数,在这里初始化摄像机
        void Awake() 
        {
            Instance = this;
            // find camera
            this.mainCamera = this.GetComponent<Camera>();
            // The depth is captured once and reused as the Z of every follow and zoom destination,
            // so easing never changes depth.
            this.cameraPositionZ = this.transform.localPosition.z;

            // reset Z position
            this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y, this.cameraPositionZ);

            // Example: 1920x1080 gives 1080/1920*0.5 = 0.28125.
            this.orthFractor = Screen.height / (float)Screen.width * 0.5f;
            // orthographicSize is half the view height, hence the doubling. These world sizes come
            // from the size at Awake and are not refreshed when zoom changes it.
            screenHeightInWorld = 2 * mainCamera.orthographicSize;			        //游戏可视界面
            screenWidthInWorld = screenHeightInWorld * mainCamera.aspect;		        //游戏可是界面左右长度

            goldDividingLine = 1.5f;		//人物出生的点


            // Horizontal span visible at Awake, inset 0.5 on each side. Example: camera x 0 with
            // width 17.78 gives (-8.39, 8.39).
            screenLimitation = new Vector2(transform.position.x - screenWidthInWorld / 2 + 0.5f, transform.position.x + screenWidthInWorld / 2 - 0.5f);

            // Invoke by name, so the listeners start one second after Awake.
            Invoke("OnLateEnable", 1);
            pause = false;
        }

        private void OnDestroy()
        {
            Instance = null;
            Singleton<EventCenter>.Instance.RemoveListener("GAME_FAIL", OnGameFail);
            Singleton<EventCenter>.Instance.RemoveListener("GAME_WIN", OnGameWin);
        }

        void Update()
        {
            // The ratio is 0 at orthogMin and 1 at orthogMax. Example: min 4, max 8, size 6 gives
            // 0.5. Sizes outside the range give values outside 0..1.
            float ratio = (this.mainCamera.orthographicSize - this.moveToPlayerConfig.orthogMin) / (this.moveToPlayerConfig.orthogMax - this.moveToPlayerConfig.orthogMin);
            if (null != BackGroundManager.Instance)
            {
                BackGroundManager.Instance.LayerScaleAndMove(ratio, transform.position.x, Direction.Right);
            }
        }

        void LateUpdate()
        {
            // A pause freezes every mode, including the shake counter and the zoom's time-scale
            // easing.
            if (pause)
            {
                return;
            }

            switch (cameraMode)
            {
                //点线跟随模式
                case CameraMode.FollowTarget_Point:
                    {
                        // Point follow reads targetTransform without a null check, so a null
                        // target throws here.
                        float target = targetTransform.position.x;
                        float targetY = Mathf.Clamp(targetTransform.position.y, moveToPlayerConfig.yMin, moveToPlayerConfig.yMax);

                        //摄像机位置和人物的位置差一个屏幕长度的水平位置
                        transform.position = Vector3.Lerp(transform.localPosition, new Vector3(target + goldDividingLine, targetY, this.cameraPositionZ), moveToPlayerConfig.speedLerp);

                        //摄像机的比例大小也根据比例插值计算
                        this.mainCamera.orthographicSize = Mathf.Lerp(this.mainCamera.orthographicSize, this.orthSize, moveToPlayerConfig.speedLerp);
                        break;
                    }
                case CameraMode.FollowTarget_Area:
                    {
                        if (targetTransform != null)
                        {
                            targetScreenPosition = this.mainCamera.WorldToScreenPoint(targetTransform.position);

                            // leftDelta = halfWidth*(1-2p), so the camera lands halfWidth*(1-2p)
                            // right of the target, putting the target exactly on the p line.
                            // Example: p 0.3 and halfWidth 8 give 3.2. Clamping the target to
                            // worldArea minus delta keeps the camera centre inside worldArea's x
                            // range.
                            if (targetScreenPosition.x < mainCamera.pixelWidth * followTarget_AreaConfig.limitArea_XminPercent)
                            {
                                positionCache = targetTransform.position.x;
                                positionCache = Mathf.Clamp(positionCache, followTarget_AreaConfig.worldArea.x - leftDelta, followTarget_AreaConfig.worldArea.x + followTarget_AreaConfig.worldArea.width - leftDelta);
                                transform.position = Vector3.Lerp(transform.position, new Vector3(positionCache + leftDelta, transform.position.y, transform.position.z), followTarget_AreaConfig.speedLerp);
                            }
                            // With a max percent above 0.5 the delta is negative. Example: 0.7
                            // gives -3.2, so the camera moves left of the target and holds it on
                            // the 70% line.
                            if (targetScreenPosition.x > mainCamera.pixelWidth * followTarget_AreaConfig.limitArea_XmaxPercent)
                            {
                                positionCache = targetTransform.position.x;
                                positionCache = Mathf.Clamp(positionCache, followTarget_AreaConfig.worldArea.x - rightDelta, followTarget_AreaConfig.worldArea.x + followTarget_AreaConfig.worldArea.width - rightDelta);
                                transform.position = Vector3.Lerp(transform.position, new Vector3(positionCache + rightDelta, transform.position.y, transform.position.z), followTarget_AreaConfig.speedLerp);
                            }
                            // Vertical counterpart of the horizontal checks. The delta keeps the
                            // target on the Ymin line, and the clamp keeps the camera centre
                            // inside worldArea's y range.
                            if (targetScreenPosition.y < mainCamera.pixelHeight * followTarget_AreaConfig.limitArea_YminPercent)
                            {
                                positionCache = targetTransform.position.y;
                                positionCache = Mathf.Clamp(positionCache, followTarget_AreaConfig.worldArea.y - downDelta, followTarget_AreaConfig.worldArea.y + followTarget_AreaConfig.worldArea.height - downDelta);
                                transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, positionCache + downDelta, transform.position.z), followTarget_AreaConfig.speedLerp);
                            }
                            if (targetScreenPosition.y > mainCamera.pixelHeight * followTarget_AreaConfig.limitArea_YmaxPercent)
                            {
                                positionCache = targetTransform.position.y;
                                positionCache = Mathf.Clamp(positionCache, followTarget_AreaConfig.worldArea.y - upDelta, followTarget_AreaConfig.worldArea.y + followTarget_AreaConfig.worldArea.height - upDelta);
                                transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, positionCache + upDelta, transform.position.z), followTarget_AreaConfig.speedLerp);
                            }
                        }
                        else
                        {
                            // A missing target only logs, and the camera stays where it is.
                            Debugx.LogWarning("CameraMove - CameraMode.FollowTarget_Area - targetTransform = null");
                        }
                        break;
                    }
                //抖动模式
                case CameraMode.Shake:
                    {
                        if (shakeTime > 0)
                        {
                            // The offset is added to the current position, not to
                            // shakeStartPosition, so successive frames add up as random steps
                            // without being undone.
                            shakeShift = Random.insideUnitCircle * cameraShakeConfig.shakeAmount;
                            transform.position += shakeShift;
                            // Example: shakeTime 0.5 and decreaseFactor 2 stop the offsets after
                            // about 0.25 s, while the coroutine still waits the full 0.5 s.
                            shakeTime -= Time.deltaTime * cameraShakeConfig.decreaseFactor;
                        }
                        else
                        {
                            shakeTime = 0f;
                            shakeShift = Vector3.zero;
                        }
                        break;
                    }
                case CameraMode.Zoom:
                    {
                        // vs camera swings depending on the phases of the fight
                        if (null != targetTransform)
                        {
                            // cameraPosition is the destination computed in SetSceneZoom.
                            float x = cameraPosition.x;
                            float y = cameraPosition.y;
                            transform.position = Vector3.Lerp(transform.localPosition, new Vector3(x, y, this.cameraPositionZ), this.zoomConfig.zoomSpeed);
                        }

                        this.mainCamera.orthographicSize = Mathf.Lerp(this.mainCamera.orthographicSize, this.orthSize, this.zoomConfig.zoomSpeed);
                        // Slows the game toward zoomConfig.timeScale. StartZoom later resets the
                        // scale to 1 through TimeManager.
                        Time.timeScale = Mathf.Lerp(Time.timeScale, this.zoomConfig.timeScale, this.zoomConfig.zoomSpeed);
                    }

                    break;
                case CameraMode.ZoomScene:
                    {
                        // Scene zoom only eases size, at a fixed factor of 0.2 per frame, and
                        // leaves position alone.
                        this.mainCamera.orthographicSize = Mathf.Lerp(this.mainCamera.orthographicSize, this.orthSize, 0.2f);
                    }
                    break;

                default:
                    break;
            }
        }
        /// <summary>
        /// 暂停摄像机移动
        /// </summary>
        public void PauseMove()
        {
            this.pause = true;
        }
        /// <summary>
        /// 开启摄像机移动
        /// </summary>
        public void UnPauseMove()
        {
            this.pause = false;
        }

        /// <summary>
        /// 两点镜头
        /// </summary>
        /// <param name="player"></param>
        /// <param name="opponent"></param>
        public void SetSceneZoom(Vector3 player, Vector3 opponent)
        {
            // Sets the mode directly, so unlike SetCameraMode(Zoom) it neither assigns
            // targetTransform nor starts the StartZoom timer. Position easing in LateUpdate needs
            // a target set earlier.
            this.cameraMode = CameraMode.Zoom;
            // Example: sideLength 7 with fighters at x 2 and 8 gives distance 20 and, at
            // 1920x1080, orthSize 5.625. x = 2+10-7 = 5, the midpoint. The midpoint only results
            // when player is left of opponent: player 8 and opponent 2 give 11.
            float distance = 2 * this.zoomConfig.sideLength + Mathf.Abs(player.x - opponent.x);
            orthSize = distance * this.orthFractor;
            float x = player.x + distance * 0.5f - this.zoomConfig.sideLength;
            // Maps orthSize linearly onto the height range, without clamping. Example: 5.625 in
            // 5..20 onto 1..10 gives 1 + 0.625/15*9 = 1.375.
            float y = this.zoomConfig.positionMin + (this.orthSize - this.zoomConfig.orthogMin) / (this.zoomConfig.orthogMax - this.zoomConfig.orthogMin) * (this.zoomConfig.positionMax - this.zoomConfig.positionMin);

            // Only x and y are replaced, so the current camera Z is kept.
            cameraPosition = transform.position;
            cameraPosition = new Vector3(x, y, cameraPosition.z);
        }

        public void SetCameraSmallShake()
        {
            // The config must be chosen before the coroutine starts, because SetCameraMode(Shake)
            // reads its shakeTime.
            cameraShakeConfig = smallCameraShakeConfig;
            StartCoroutine(SetCameraShake());
        }

        public void setCameraBigShake()
        {
            cameraShakeConfig = bigCameraShakeConfig;
            StartCoroutine(SetCameraShake());
        }


        /// <summary>
        /// WaitForSeconds uses scaled time. Afterwards the camera always returns to point follow
        /// with the current target, whatever mode preceded the shake. With overlapping shakes, the
        /// first to finish switches back.
        /// </summary>
        IEnumerator SetCameraShake()
        {
            SetCameraMode(CameraMode.Shake);
            yield return new WaitForSeconds(cameraShakeConfig.shakeTime);
            SetCameraMode(CameraMode.FollowTarget_Point, targetTransform);
        }

        /// <summary>
        /// Point and area follow assign target even when it is null, which clears the previous one.
        /// Shake keeps the existing target.
        /// </summary>
        public void  SetCameraMode(CameraMode mode, Transform target = null)
        {
            this.cameraMode = mode;
            switch (mode)
            {
                case CameraMode.FollowTarget_Point:
                    orthSize = moveToPlayerConfig.orthogMin;
                    this.targetTransform = target;
                    break;
                case CameraMode.FollowTarget_Area:
                    orthSize = moveToPlayerConfig.orthogMin;
                    this.targetTransform = target;
                    // Computed from the size at this moment, so a later change of size leaves the
                    // dead zone stale until this mode is set again. Example: size 5, aspect 1.6
                    // and Xmax 0.7 give 8*(1-1.4) = -3.2.
                    rightDelta = mainCamera.orthographicSize * mainCamera.aspect * (1 - followTarget_AreaConfig.limitArea_XmaxPercent * 2);
                    leftDelta = mainCamera.orthographicSize * mainCamera.aspect * (1 - followTarget_AreaConfig.limitArea_XminPercent * 2);
                    upDelta = mainCamera.orthographicSize * (1 - followTarget_AreaConfig.limitArea_YmaxPercent * 2);
                    downDelta = mainCamera.orthographicSize * (1 - followTarget_AreaConfig.limitArea_YminPercent * 2);

                    // Area follow starts by snapping to the current scene's camera start position.
                    transform.position = SceneInfomation.GetCurrentSceneInfomation().cameraInitPosition;
                    break;
                case CameraMode.Shake:
                    shakeStartPosition = transform.position;
                    shakeTime = cameraShakeConfig.shakeTime;
                    break;
                case CameraMode.Zoom:
                    this.targetTransform = target;
                    StartCoroutine(this.StartZoom());
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// size is a fraction of orthogMax. Example: with min 4 and max 8, 0.75 gives 6 and 0.25
        /// gives 2, clamped to 4. Calls in any other mode are ignored.
        /// </summary>
        public void SetOrthSize(float size)
        {
            if (this.cameraMode == CameraMode.FollowTarget_Point)
            {
                orthSize = Mathf.Clamp(size * moveToPlayerConfig.orthogMax, moveToPlayerConfig.orthogMin, moveToPlayerConfig.orthogMax);
            }
        }

        IEnumerator StartZoom()
        {
            // Scaled time, and Zoom mode lowers timeScale, so the real wait exceeds zoomTime.
            yield return new WaitForSeconds(this.zoomConfig.zoomTime);

            TimeManager.Instance.SetTimeScale(1);
            // Switches without SetCameraMode, so orthSize keeps the zoom value and point follow
            // keeps that framing.
            this.cameraMode = CameraMode.FollowTarget_Point;
        }

        private void FollowArea_Init()
        {
            transform.position = new Vector3(3.75f * mainCamera.aspect - 6.2f, transform.position.y, -10);
        }

        public void MoveCameraToPosition(Vector3 position, float moveTime)
        {
            this.previousMode = this.cameraMode;
            this.cameraMode = CameraMode.TweenToPoint;
            // LateUpdate has no TweenToPoint case, so nothing else moves the camera while the
            // tween runs.
            DOTween.To(() => this.transform.position, x => this.transform.position = x, position, moveTime);
            // Restores the saved mode after moveTime. A second call during a tween saves
            // TweenToPoint as the previous mode, so the camera stays in TweenToPoint.
            Invoke("ReturnToPreviousMode", moveTime);
        }

        void ReturnToPreviousMode()
        {
            this.cameraMode = this.previousMode;
        }

        Vector2 tweenPosition2D;
        public void MoveCameraToPosition2D(Vector2 position, float moveTime = 0)
        {
            this.previousMode = this.cameraMode;
            this.cameraMode = CameraMode.TweenToPoint;
            // Tweens a 2D copy of the position. OnUpdate writes it back each tween step, and
            // moveTime defaults to 0.
            tweenPosition2D = transform.position.ToVector2();
            DOTween.To(() => tweenPosition2D, x => tweenPosition2D = x, position, moveTime).onUpdate = OnUpdate;

            Invoke("ReturnToPreviousMode", moveTime);
        }

        void OnUpdate()
        {
            // The depth comes from the -2f passed to ToVector3, not from cameraPositionZ.
            this.transform.position = tweenPosition2D.ToVector3(-2f);
        }
    }
}
