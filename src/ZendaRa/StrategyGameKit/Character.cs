/*
 * Base for game characters: it holds health, attack and defence values, facing, a per-character
 * time scale and references to movements and controllers, and it raises events when these change.
 * InitMovement gathers the Movement components in children, hands each this character and creates
 * the shared event-args objects. LaunchMovement then starts MovementForStart and lets Update run.
 * Each unpaused frame, DoUpdate lets subclasses swap in the queued movement, runs the active one,
 * copies its animation state (notifying the AnimationBridge) and applies any push. Kill raises
 * DeadEvent at once and a frame later queues DeathMovement if health is still zero or below.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa.StrategyGameKit {
    public class Character : PoolObject, IMob, IStrategy, IController, IMovement, ICharacterEvent {
        /// <summary>
        /// AI，设计上通过输入类提供操作指示
        /// </summary>
        public BaseAI ai;
        /// <summary>
        /// 角色输入，代表指示角色行动的信号的来源
        /// </summary>
        protected BaseInput input;
        /// <summary>
        /// 角色的输入类
        /// </summary>
        public BaseInput Input { get { return input; } }
        /// <summary>
        /// 角色对象数据，第2层
        /// </summary>
        public CharacterData CharacterData { get; set; }

        /// <summary>
        /// Value before the latest TimeScale assignment, passed on in the time-scale event.
        /// </summary>
        protected float previousTimeScale;
        /// <summary>
        /// 特定角色的读表ID
        /// </summary>
        public int InstanceId;

        /// <summary>
        /// 方向
        /// </summary>
        [SerializeField]
        protected int facingDirection;

        /// <summary>
        /// 角色时间流逝比例(速度)
        /// </summary>
        [SerializeField]
        protected float timeScale = 1;
        /// <summary>
        /// Raises TimeScaleChangeEvent only when the value actually changes, reusing one args
        /// object; InitMovement must have created it before a different value is assigned. Update
        /// does nothing while this is 0.
        /// </summary>
        public float TimeScale {
            get { return timeScale; }
            set {
                previousTimeScale = timeScale;
                timeScale = value;
                if (timeScale != previousTimeScale) {			//保持事件发送时机
                    timeScaleChangeEventArgs.previousTimeScale = previousTimeScale;
                    OnTimeScaleChanged(timeScaleChangeEventArgs);
                }
            }
        }

        /// <summary>
        /// 出生的时候首先启动的Movement
        /// </summary>
        public Movement MovementForStart;

        public float MovementRunDelay;

        /// <summary>
        /// Set by LaunchMovement; until then Update skips DoUpdate.
        /// </summary>
        protected bool launchMovement;

        protected bool grounded;

        /// <summary>
        /// 当前Movement
        /// </summary>
        [SerializeField, Header("当前Movement")]
        protected Movement activeMovement;

        /// <summary>
        /// 下个Movement
        /// </summary>
        [SerializeField, Header("下个Movement")]
        protected Movement nextMovement;

        /// <summary>
        /// 变化前的HP
        /// </summary>
        protected float previousBlood;
        /// <summary>
        /// 当前HP
        /// </summary>
        [SerializeField]
        protected float blood;

        /// <summary>
        /// 当前HP，只读
        /// </summary>
        public virtual float Blood {
            get { return blood; }
        }

        /// <summary>
        /// 对外提供的设置血量方法
        /// </summary>
        /// <param name="blood"></param>
        /// <param name="showUI"></param>
        public virtual void SetBlood(float blood, bool showUI = true) {
            // Shows the change as a whole number before storing, e.g. going from 100 to 74.6 shows
            // (int)(-25.4) = -25, then raises the HP event with the exact -25.4. No clamping to
            // zero or MaxBlood happens here.
            if (CharacterUIController != null && showUI) {
                CharacterUIController.ThrowText((int)(blood - this.blood));
            }
            previousBlood = this.blood;
            this.blood = blood;
            OnHPChanged(blood - previousBlood);
        }

        /// <summary>
        /// 防御力
        /// </summary>
        public virtual float DefenceValue { get; set; }
        /// <summary>
        /// 攻击力
        /// </summary>
        public virtual float AttackValue { get; set; }

        /// <summary>
        /// 动画播放状态
        /// </summary>
        protected AnimationState animationState;

        public virtual AnimationState AnimationState {
            get { return animationState; }
            // The event fires before the field changes, so handlers reading AnimationState still
            // see the old state while the args carry the new one. Assigning the current state
            // again raises nothing.
            set {
                if (value != animationState) {
                    OnChangeAnimationState(value, animationState);
                    animationState = value;
                }
            }
        }

        /// <summary>
        /// 动画播放状态改变的事件
        /// </summary>
        public event EventHandlerEx<AnimationEventArgs> ChangeAnimationState;

        /// <summary>
        /// 动画播放事件
        /// </summary>
        protected AnimationEventArgs animationEventArgs;

        /// <summary>
        /// Re-sends the last args without updating them.
        /// </summary>
        public virtual void OnChangeAnimationState() {
            if (ChangeAnimationState != null) {
                ChangeAnimationState.Invoke(this, animationEventArgs);
            }
        }
        /// <summary>
        /// The shared args are updated only when something is subscribed.
        /// </summary>
        protected virtual void OnChangeAnimationState(AnimationState state, AnimationState previousState) {
            if (ChangeAnimationState != null) {
                animationEventArgs.UpdateAnimationEventArgs(state, previousState);
                ChangeAnimationState.Invoke(this, animationEventArgs);
            }
        }

        public virtual Vector3 BornPosition { get; set; }
        public virtual TeamType TeamType { get; set; }
        public virtual AnimationBridge AnimationBridge { get; set; }

        public virtual float MaxBlood {
            get; set;
        }

        public virtual List<Buff> BuffList { get; set; }

        /// <summary>
        /// 角色用于碰撞检测受击体
        /// </summary>
        public virtual CharacterHurtBox CharacterHurtBox { get; set; }

        /// <summary>
        /// 角色的SkeletonController
        /// </summary>
        public virtual SkeletonController SkeletonController { get; set; }

        /// <summary>
        /// 角色的ColliderController
        /// </summary>
        public virtual ColliderController ColliderController { get; set; }

        public virtual CharacterUIController CharacterUIController { get; set; }

        public virtual PointController PointController { get; set; }

        public virtual Vector2 CurrentVelocity { get; set; }

        /// <summary>
        /// Subscribers receive the raw HP delta, negative when health drops.
        /// </summary>
        public event EventHandlerEx<float> ChangeHPEvent;
        protected ChangeHPEventArgs changeHPEventArgs;

        public void OnHPChanged(float value) {
            if (ChangeHPEvent != null) {
                changeHPEventArgs.changeValue = value;
                ChangeHPEvent.Invoke(this, value);
            }
        }

        public virtual void OnTranslate() {
            if (TranslateEvent != null) {
                TranslateEvent.Invoke(this);
            }
        }

        /// <summary>
        /// 角色受击事件
        /// </summary>
        public event EventHandlerEx<DamageInfo, Vector2> DamagedEvent;
        public virtual void OnDamage(DamageInfo damageInfo, Vector2 HPChanged) {
            if (DamagedEvent != null) {
                DamagedEvent.Invoke(this, damageInfo, HPChanged);
            }
        }

        public event EventHandlerEx TranslateEvent;

        /// <summary>
        /// Setting the value raises no event; OnSwitchDirection notifies listeners separately.
        /// </summary>
        public int FacingDirection {
            get {
                return facingDirection;
            }
            set {
                facingDirection = value;
            }
        }

        public virtual void OnSwitchDirection() {
            if (SwitchFaceDireciton != null) {
                SwitchFaceDireciton.Invoke(this);
            }
        }

        public Movement[] movements { get; set; }
        public BlastUpMovement BlastUpMovement { get; set; }
        public StandUpMovement StandUpMovement { get; set; }
        public Freezemovement Freezemovement { get; set; }
        public DizzyMovement DizzyMovement { get; set; }
        public GroundMovement GroundMovement { get; set; }
        public IdleMovement IdleMovement { get; set; }
        public DamageMovement DamageMovement { get; set; }
        public DeathMovement DeathMovement { get; set; }
        public DodgeMovement DodgeMovement { get; set; }
        public RollingMovement RollingMovement { get; set; }
        public JumpMovement JumpMovement { get; set; }
        public PoseMovement PoseMovement { get; set; }
        public Attacks_Customized Attacks { get; set; }
        public StruggleMovement StruggleMovement { get; set; }

        public virtual Movement CurrentMovement {
            get { return activeMovement; }
        }

        public virtual Movement NextMovement {
            get { return nextMovement; }
            set { nextMovement = value; }
        }

        public event EventHandlerEx ChangeMovement;

        public virtual void OnMovementChanged() {
            if (ChangeMovement != null) {
                ChangeMovement.Invoke(this);
            }
        }

        public event EventHandlerEx SwitchFaceDireciton;

        public event EventHandlerEx<HitEventArgs> HitEvent;

        protected HitEventArgs hitEventArgs;

        public event EventHandlerEx DeadEvent;

        /// <summary>
        /// 角色出生时播放特效
        /// </summary>
        public event EventHandlerEx BornEvent;

        public virtual void OnHit(HitEventArgs hitEventArgs) {
            if (HitEvent != null) {
                HitEvent.Invoke(this, hitEventArgs);
            }
        }

        public virtual void OnBorn() {
            if (BornEvent != null) {
                BornEvent.Invoke(this);
            }
        }

        public event EventHandlerEx<TimeScaleChangeEventArgs> TimeScaleChangeEvent;

        protected TimeScaleChangeEventArgs timeScaleChangeEventArgs;
        public virtual void OnTimeScaleChanged(TimeScaleChangeEventArgs timeScaleChangeEventArgs) {
            if (TimeScaleChangeEvent != null) {
                TimeScaleChangeEvent.Invoke(this, timeScaleChangeEventArgs);
            }
        }

        public event EventHandlerEx FinishAttackEvent;

        public virtual void OnFinishAttack() {
            if (FinishAttackEvent != null) {
                FinishAttackEvent.Invoke(this);
            }
        }

        #region Unity生命周期

        // Update is called once per frame
        void Update() {

            // Nothing runs while the game or this character is at time scale 0, while pooled, or
            // before LaunchMovement.
            if (UnityEngine.Time.timeScale == 0 || timeScale == 0)
                return;

            if (isPooled == true) return;
            if (launchMovement == true) {
                DoUpdate();
            }
        }

        #endregion


        [System.Obsolete("Character的Init方法下沉到子类中实现", true)]
        public virtual void Init(TeamType teamType, CharacterData characterData) {
        }
        /// <summary>
        /// When several components match one type (a subclass also matches its base), the last one
        /// in hierarchy order wins. The args objects are created only after every movement's Init,
        /// so events that use them must not fire before this finishes.
        /// </summary>
        protected virtual void InitMovement() {
            movements = GetComponentsInChildren<Movement>();
            for (int i = 0; i < movements.Length; i++) {
                if (movements[i] is Attacks_Customized) { Attacks = (Attacks_Customized)movements[i]; }
                if (movements[i] is DeathMovement) { DeathMovement = (DeathMovement)movements[i]; }
                if (movements[i] is GroundMovement) { GroundMovement = (GroundMovement)movements[i]; }
                if (movements[i] is DamageMovement) { DamageMovement = (DamageMovement)movements[i]; }
                if (movements[i] is IdleMovement) { IdleMovement = (IdleMovement)movements[i]; }
                if (movements[i] is BlastUpMovement) { BlastUpMovement = (BlastUpMovement)movements[i]; }
                if (movements[i] is StandUpMovement) { StandUpMovement = (StandUpMovement)movements[i]; }
                if (movements[i] is DodgeMovement) { DodgeMovement = (DodgeMovement)movements[i]; }
                if (movements[i] is RollingMovement) { RollingMovement = (RollingMovement)movements[i]; }
                if (movements[i] is JumpMovement) { JumpMovement = (JumpMovement)movements[i]; }
                if (movements[i] is StruggleMovement) { StruggleMovement = (StruggleMovement)movements[i]; }
                if (movements[i] is PoseMovement) { PoseMovement = (PoseMovement)movements[i]; }
                movements[i].Init(this);
            }
            animationEventArgs = new AnimationEventArgs(AnimationState.NONE, AnimationState.NONE);
            hitEventArgs = new HitEventArgs();
            timeScaleChangeEventArgs = new TimeScaleChangeEventArgs();
            changeHPEventArgs = new ChangeHPEventArgs(0);
        }

        /// <summary>
        /// Gives control to MovementForStart and sets next to the same movement so no transition is
        /// pending on the first frame; MovementForStart must be assigned.
        /// </summary>
        private void LaunchMovement() {
            activeMovement = MovementForStart;
            activeMovement.GainingControl();
            nextMovement = activeMovement;
            launchMovement = true;
        }

        /// <summary>
        /// The transition runs before DoMove so a movement queued last frame runs this frame. The
        /// animation state is read after DoMove so it reflects what the movement chose.
        /// </summary>
        protected virtual void DoUpdate() {
            TransitionMovementControl();
            activeMovement.DoMove();
            AnimationState = activeMovement.AnimationState;

            if (pushDistance > 0)
                DoPush();
        }

        /// <summary>
        /// Empty here; subclasses decide how nextMovement replaces activeMovement.
        /// </summary>
        protected virtual void TransitionMovementControl() {
        }

        public virtual void CalculateProperty() {
        }

        public virtual void SwitchDirection(int direction) {
        }

        /// <summary>
        /// Clears the current and queued movements; launchMovement and health are left as they are.
        /// </summary>
        public virtual void Reset() {
            activeMovement = null;
            nextMovement = null;
        }

        DamageInfo info;
        /// <summary>
        /// The base version only informs the AI; the amount is not applied here.
        /// </summary>
        public virtual void Damage(DamageInfo info, float damageAmount) {
            if (ai != null) {
                ai.Damaged(info);
            }
        }

        /// <summary>
        /// 杀死角色
        /// </summary>
        public virtual void Kill(DamageInfo info = null) {		//当引发角色死亡的情况为技能时，传入该DamageInfo
            // DeadEvent fires immediately, but the death itself is decided a frame later in GoDie.
            // The coroutine is started by name so StopKill can cancel it.
            this.info = info;
            if (DeadEvent != null) {
                DeadEvent.Invoke(this);
            }

            StartCoroutine("GoDie");
        }

        /// <summary>
        /// After one frame, health is checked again. If it has risen above zero, nothing happens;
        /// otherwise the AI is told and DeathMovement is queued for the next transition.
        /// </summary>
        IEnumerator GoDie() {						//引发角色死亡的情况为技能时，角色需要等下一帧才能由IDamgeableController接受传入的DamageInfo并处理死亡相关逻辑
            yield return null;
            if (blood <= 0) {
                if (ai != null) {
                    ai.Killed(info);
                }

                nextMovement = DeathMovement;
            }
        }

        /// <summary>
        /// StopCoroutine with a string stops coroutines started with that same string, which is how
        /// Kill starts GoDie.
        /// </summary>
        public void StopKill() {
            StopCoroutine("GoDie");
        }

        /// <summary>
        /// The isPooled guard makes a second call do nothing. Skeletons return to setup pose and
        /// are flagged as pooled before the object goes to the pool; AnimationBridge must be set,
        /// which the bridge does in its Start.
        /// </summary>
        public virtual void ReturnToPool() {
            if (isPooled == false) {
                for (int i = 0; i < AnimationBridge.SkeletonAnimation.Length; i++) {
                    AnimationBridge.SkeletonAnimation[i].Skeleton.SetToSetupPose();
                }
                for (int i = 0; i < AnimationBridge.SkeletonAnimation.Length; i++) {
                    AnimationBridge.SkeletonAnimation[i].CharacterIsPooled = true;
                }
                ResourceManager.Instance.ReturnObjectToPool(gameObject, false);
            }
        }

        /// <summary>
        /// 判断角色是否存在该类型buff
        /// </summary>
        public bool ContainsBuff(BuffType buffType) {
            // Linear scan by buff type; returns false for a null or empty list.
            if (BuffList == null || BuffList.Count == 0)
                return false;
            for (int i = 0; i < BuffList.Count; i++) {
                if (BuffList[i].buffData.buffType == buffType)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// The base only raises TranslateEvent; moving the object is left to subclasses.
        /// </summary>
        public virtual void Translate(float x, float y) {
            OnTranslate();
        }

        //用来代表角色被控制是后退的距离
        private float pushDistance;
        //后退的速度
        private float pushSpeed;

        /// <summary>
        /// Stores the remaining distance and a signed speed, e.g. distance 2 over time 0.5 toward
        /// direction 1 gives 4 units per second; time must be above zero.
        /// </summary>
        public void PushCharacter(float distance, float time, int direction) {
            pushDistance = distance;
            pushSpeed = direction * distance / time;
        }

        /// <summary>
        /// Each frame moves by the smaller of the remaining distance and speed × frame time, then
        /// subtracts the absolute step. With the example above and 1/60 s frames, each step is
        /// about 0.067, so the push ends after 30 frames.
        /// </summary>
        private void DoPush() {
            float realMove = pushSpeed * TimeManager.FrameTime;
            Translate(Mathf.Clamp(realMove, -pushDistance, pushDistance), 0);
            pushDistance -= Mathf.Abs(realMove);
        }
    }
}
