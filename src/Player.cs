/*
 * Sets up and drives the player-controlled character. The first Init call looks up its components
 * and child controllers and computes stats from the saved profile's equipment. Every Init,
 * including reuse of the same object, resets team, health, buffs, layers, skins and movements.
 * Each frame the movement switcher lets a wanted attack interrupt ground or idle movement, then
 * hands control to the requested next movement. Translation is scaled by the character's time
 * scale and clamped to the scene's move range, and death sends a CHARACTER_DEAD notification.
 */
using UnityEngine;

using System.Collections.Generic;
using ZendaRa;
using ZendaRa.StrategyGameKit;

using System;
using UnityEngine.UI;

using LitJson;

public class Player : Character
{
	public float height;
	public AmmoMovement AmmoMovement;
	public SwitchGunMovement SwitchGunMovement;
	public SpriteRenderer Shadow;
	public ShootController ShootController;
	public TimeController TimeController;
	// 钻石奖励动画
	public GameObject DiamondAnim;
	// 金币奖励动画
	public GameObject GoldAnim;
	// 血包奖励动画
	public GameObject BloodPackAnim;
	Transform shadowTransform;

	bool hasInitOnce;

	public virtual Transform Skeleton { get; set; }

	public virtual MeshRenderer[] SkeletonMeshRender{ get; set; }

	public virtual Canvas Canvas{ get; set; }

	public virtual int SortingOrder{ get; set; }

	public BaseAI AI{ get; set; }

	public float SlowDownRate{ get; set; }

	public bool JustBorn{ get; set; }

	/// <summary>
	/// Hit buffers for the side rays; RaycastNonAlloc fills at most four hits per side and drops
	/// the rest.
	/// </summary>
	RaycastHit2D[] leftRaycastHit2D = new RaycastHit2D[4];
	RaycastHit2D[] rightRaycastHit2D = new RaycastHit2D[4];

	float YDistance_Total;
	float YDistance_Mine;
	float scaleDelta;
	float currentScale;
	float localScale;

	int leftHitCount,rightHitCount;

	/// <summary>
	/// World Y where the latest blast-up began, set by StartBlastUp.
	/// </summary>
	public float BlastUp_baseY;

	/// <summary>
	/// Move-range bounds cached from the scene's point config; EdgeDetection rereads them on every
	/// call.
	/// </summary>
	float edge_leftX;
	float edge_rightX;
	float edge_topY;
	float groundYMax;
	float groundYMin;
	float skyYMax;
	float skyYMin;
    
    /// <summary>
    /// Init me only at the first time.
    /// </summary>
    void InitOnlyOnce()
	{
		// Component lookups and controller Init calls run only on the first Init. Each controller
		// is handed this player before Init uses it, so the children named Canvas, Skeleton,
		// Collider and Point must exist or setup throws here.
		InitMovement ();

		AI = GetComponent<BaseAI> ();

		BlastUpMovement = GetComponent<BlastUpMovement> ();
		StandUpMovement = GetComponent<StandUpMovement> ();
		DizzyMovement = GetComponent<DizzyMovement> ();
		Freezemovement = GetComponent<Freezemovement> ();

		AmmoMovement = GetComponent<AmmoMovement> ();
		SwitchGunMovement = GetComponent<SwitchGunMovement> ();

		Canvas = transform.Find ("Canvas").GetComponent<Canvas> ();

		Skeleton = transform.Find ("Skeleton");

		SkeletonMeshRender = Skeleton.GetComponentsInChildren<MeshRenderer> ();
		
		// Every skeleton mesh is put on the Character sorting layer, so the sorting orders set
		// later compare within one layer.
		for (int i = 0; i < SkeletonMeshRender.Length; i++)
			SkeletonMeshRender [i].sortingLayerName = "Character";
		
		TimeController = GetComponent<TimeController> ();

		CharacterHurtBox = transform.Find ("Collider").GetComponent<CharacterHurtBox> ();

		input = GetComponent<BaseInput>();

		ai = GetComponent<BaseAI>();

		if (ai != null)
			ai.Init(this);

		SkeletonController = transform.Find ("Skeleton").GetComponent<SkeletonController>();
		SkeletonController.Init (this);

		ColliderController = transform.Find ("Collider").GetComponent<ColliderController> ();
		ColliderController.Init (this);

		CharacterUIController = transform.Find ("Canvas").GetComponent<CharacterUIController>();
		CharacterUIController.Init (this);
		
		PointController = transform.Find ("Point").GetComponent<PointController>();
		PointController.Init (this);

		ShootController = GetComponent<ShootController> ();
		ShootController.Init (this);

		BuffList = new List<Buff> ();

		shadowTransform = transform.FindDeepChild ("Shadow");

		// The spawn position is applied only on the first Init; on later calls the object keeps
		// wherever it was left.
		transform.position = FightSceneManager.Instance.PointConfig.MainPlayerPosition;

		// Stats are computed here and Init does not call this again, so Init's SetBlood later
		// reads the MaxBlood produced at first setup.
		CalculateProperty ();

		edge_leftX = FightSceneManager.Instance.PointConfig.MoveRangeX_Min;
		edge_rightX = FightSceneManager.Instance.PointConfig.MoveRangeX_Max;
		edge_topY = FightSceneManager.Instance.PointConfig.FlyRangeY_Max;

		GroundSortingOrderMax = CharacterLoader.Instance.GroundSortingOrderMax;
		GroundSortingOrderMin = CharacterLoader.Instance.GroundSortingOrderMin;
		SkySortingOrderMax = CharacterLoader.Instance.SkySortingOrderMax;
		SkySortingOrderMin = CharacterLoader.Instance.SkySortingOrderMin;
    }

	int GroundSortingOrderMax;
	int GroundSortingOrderMin;
	int SkySortingOrderMax;
	int SkySortingOrderMin;
	float calculatedOrder;

	/// <summary>
	/// Scratch reference reused by CalculateProperty for the equipment entry being read.
	/// </summary>
	EquipData e;

	public override void CalculateProperty ()
	{
		// Totals start from zero so repeated calls don't stack. Each equipped id in profile "0"
		// that has an equipment entry adds both of its property slots to health or defence, and
		// ids without an entry are skipped. Example: a helmet with Health 100 and a cloth with
		// Defence 20 and Health 50 give MaxBlood 150 and DefenceValue 20 before the global
		// additions.
		MaxBlood = 0;
		DefenceValue = 0;

		for (int i=0; i<GameData.Instance.profileDictionary["0"].EquipId.Length; i++) 
		{
			if (GameData.Instance.equipDataDictionary.ContainsKey (GameData.Instance.profileDictionary ["0"].EquipId [i])) {
				e = GameData.Instance.equipDataDictionary [GameData.Instance.profileDictionary ["0"].EquipId [i]];

				if (e.propertyType1 == EquipPropertyType.Health) {
					MaxBlood += e.property1;
				}

				if (e.propertyType1 == EquipPropertyType.Defence) {
					DefenceValue += e.property1;
				}

				if (e.propertyType2 == EquipPropertyType.Health) {
					MaxBlood += e.property2;
				}

				if (e.propertyType2 == EquipPropertyType.Defence) {
					DefenceValue += e.property2;
				}
			}
		}

		MaxBlood += GameData.Instance.globalDataDictionary["14"].value;
		DefenceValue += GameData.Instance.globalDataDictionary["15"].value;

		// Attack comes from the first weapon id in the profile, not from the currently selected
		// weapon.
		AttackValue = GameData.Instance.weaponDataDictionary [GameData.Instance.profileDictionary ["0"].WeaponId [0]].attackValue;
	}
    
    /// <summary>
    /// Init this instance.
    /// </summary>
    public void Init(TeamType teamType, CharacterData characterData)
	{
		TeamType = teamType;
		CharacterData = characterData;
        
        // JustBorn stays true for 0.1 s after each Init, until JustBornEnd runs.
        JustBorn = true;
		Invoke ("JustBornEnd", 0.1f);

		// InitOnlyOnce must run before the code below, which uses the controllers it assigns. On
		// reuse the time scale goes back to 1, and any pending ReturnToPool invoke is cancelled so
		// it cannot fire on the revived object.
		if (!hasInitOnce)
		{
			InitOnlyOnce();
		}
		else
		{
			timeScale = 1f;
			
			CancelInvoke("ReturnToPool");
        }
        
		if (ai != null)
			ai.Reset ();

		for(int i = 0 ; i < SkeletonController.SkeletonAnimation.Length; i++)
			SkeletonController.SkeletonAnimation [i].CharacterIsPooled = false;

		CharacterHurtBox.Init (this);

		ColliderController.ColliderEnabled = true;

		SlowDownRate = 0f;

		if (shadowTransform != null)
		{
			Shadow = shadowTransform.GetComponent<SpriteRenderer>();
			Shadow.enabled = true;
		}
		
		// Opponents go on the Enemy layer and face left (-1); any other team is put on the Player
		// layer.
		if(teamType == TeamType.Opponent)
		{
			ColliderController.SetAllLayerMask(LayerMask.NameToLayer("Enemy"));
			SwitchDirection(-1);
		}
		else
		{
			ColliderController.SetAllLayerMask(LayerMask.NameToLayer("Player"));
		}
        
        
		SkeletonController.SortingLayerName= "Character";
		// Sorting order grows as the character goes lower on screen, truncated to tenths of a
		// unit: y = -1.5 gives 15, then 1.5, then order 1500. Lower characters therefore draw in
		// front.
		SkeletonController.SortingOrder = (int)((int)(-transform.position.y * 10f) * 1f / 10f * 1000f);

		// Registers this instance as the game's main player on each Init.
		GunBloodGameData.Instance.MainPlayer = this;

        // Health is filled to the MaxBlood from CalculateProperty, and previousBlood is set equal
        // so both start at full.
        blood = MaxBlood;
		SetBlood (MaxBlood, false);
        previousBlood = blood;
            
      
        // Buffs and movement state from any earlier life are cleared, and movements restart
        // through LaunchMovement after MovementRunDelay.
        BuffSystem.GetInstance().ForceRemoveAllBuff(this);
        
        activeMovement = null;
		nextMovement = null;

        Invoke("LaunchMovement", MovementRunDelay);

		// Equipment slots 0, 1 and 2 map to helmet, cloth and shoe skins; an id of "-1" leaves
		// that slot's skin unchanged.
		if (!GameData.Instance.profileDictionary ["0"].EquipId [0].Equals ("-1")) {
			SkeletonController.GetComponent<SkinChanger> ().ChangeSlotTexture (ItemType.Helmet, GameData.Instance.profileDictionary ["0"].EquipId [0]);
		}
		if (!GameData.Instance.profileDictionary ["0"].EquipId [1].Equals ("-1")) {
			SkeletonController.GetComponent<SkinChanger> ().ChangeSlotTexture (ItemType.Cloth, GameData.Instance.profileDictionary ["0"].EquipId [1]);
		}
		if (!GameData.Instance.profileDictionary ["0"].EquipId [2].Equals ("-1")) {
			SkeletonController.GetComponent<SkinChanger> ().ChangeSlotTexture (ItemType.Shoe, GameData.Instance.profileDictionary ["0"].EquipId [2]);
		}

		// Marked only at the end, so the next Init takes the reuse branch.
		hasInitOnce = true;
	}
	
	protected override void DoUpdate()
	{
		base.DoUpdate ();


		// Attack cooldowns tick once per update, after the base update.
		if (Attacks != null)
			Attacks.RunCD ();
    }
    
    
    
    
    /// <summary>
    /// This will be toggled at controlling the movement
    /// </summary>
    protected override void TransitionMovementControl()
	{

        // A dead character never changes movement.
        if (activeMovement == DeathMovement) 
			return;
        
		// Check the attacks
		for (int i = 0; i < movements.Length; i++)
		{
			// The first enabled Attacks component that wants to attack fires, and only from
			// ground, idle or attack movement. Control passes to it unless the character is
			// rolling or it already has control, and the loop stops after that one attack.
			if ( movements[i].enabled && movements[i] is Attacks )
			{
				if ( activeMovement == GroundMovement || activeMovement == IdleMovement || activeMovement == Attacks )
				{
					if ( ((Attacks)movements[i]).WantsAttack() )
					{
						((Attacks)movements[i]).Attack();
                       
                        if (activeMovement != RollingMovement && activeMovement != movements[i])
                        {
                            activeMovement.LosingControl();
						    movements[i].GainingControl();
                       
						    activeMovement = movements[i];
                            
                            OnMovementChanged();
						}

						break;
					}
				}
			}
		}
        
        // A movement that insists on keeping control blocks the hand-over below, except death,
        // blast-up, dizzy and rolling, which a requested movement can still replace.
        if (activeMovement != null && activeMovement.enabled && activeMovement.ForceMaintainControl()&&activeMovement!=DeathMovement
            &&activeMovement!=BlastUpMovement&&activeMovement!=DizzyMovement&&activeMovement!=RollingMovement)
            return;
        
		// Go through the movements and find the one that is supposed to be active
		for (int i = 0; i < movements.Length; i++)
		{
			// Hands control to the requested movement when it is one of this character's movements
			// and not an attack, calling LosingControl and GainingControl around the switch.
			if (nextMovement == movements[i] && !(movements[i] is Attacks) )
			{
				if ( activeMovement != movements[i] )
				{
					activeMovement.LosingControl();
					nextMovement.GainingControl();
                       
					activeMovement = movements[i];
                      
                    OnMovementChanged();
				}
				
			}
		}
        
		// Any non-null request then becomes active directly, including attacks and movements
		// outside the list, without those control callbacks.
		if ( nextMovement != null )       
			activeMovement = nextMovement;
    }
    
    /// <summary>
    /// Translate the character by the velocity specified,take into the consideration of time scale.
    /// </summary>
    public override void Translate(float x, float y)
    {
		// Distances are scaled by timeScale: with timeScale 0.5, Translate(0.2, 0) moves 0.1 and
		// stores (0.1, 0) as CurrentVelocity. The result is then clamped to the move range.
		transform.Translate(x*timeScale,y*timeScale,0f,Space.Self);

		CurrentVelocity = new Vector2(x*timeScale, y*timeScale);

        EdgeDetection();
    }
    /// <summary>
    /// Checks the left and right collisions.
    /// </summary>
    public void ApplyMySideCollisions()
    {

		// Rays start 0.5 above the pivot and reach 0.5 to each side; a hit on another character is
		// only logged and does not stop movement.
		leftHitCount = Physics2D.RaycastNonAlloc(new Vector2(transform.position.x,transform.position.y+0.5f),Vector2.left,leftRaycastHit2D,0.5f);
		rightHitCount = Physics2D.RaycastNonAlloc(new Vector2(transform.position.x,transform.position.y+0.5f),Vector2.right,rightRaycastHit2D,0.5f);

		for (int i = 0; i < leftHitCount; i++)
		{
			if(leftRaycastHit2D[i].GetCharacter()!=null && leftRaycastHit2D[i].GetCharacter()!=this)
			{
                Debugx.Log("发现左侧有人挡着");
			}
		}

		for (int i = 0; i < rightHitCount; i++)
		{
			if(rightRaycastHit2D[i].GetCharacter()!=null && rightRaycastHit2D[i].GetCharacter()!=this)
            {
                Debugx.Log("发现右侧有人挡着");
            }
		}
    
		leftHitCount=0;
		rightHitCount=0;
    }

	public override void SwitchDirection(int direction)
	{
		base.SwitchDirection (direction);

		// The skeleton's X scale is flipped only when the facing really changes, and the point and
		// collider roots copy that scale so their children mirror with the skeleton.
		if (this.FacingDirection != direction)
		{
			this.FacingDirection = direction;

			Skeleton.localScale = new Vector3 (Skeleton.localScale.x*-1,Skeleton.localScale.y,1);

			PointController.transform.localScale = Skeleton.localScale;
			ColliderController.transform.localScale = Skeleton.localScale;

			this.OnSwitchDirection ();
		}
	}
	
	public void FaceOpponentBase()
	{
        // Faces toward the opposing side's base: left (-1) when standing to its right, otherwise
        // right.
        if (this.TeamType == TeamType.Opponent)
        {
            if (this.transform.position.x > FightSceneManager.Instance.PlayerBase.transform.position.x)
                this.SwitchDirection(-1);
            else
                this.SwitchDirection(1);
        }
        else
        {
            if (this.transform.position.x > FightSceneManager.Instance.EnemyBase.transform.position.x)
                this.SwitchDirection(-1);
            else
                this.SwitchDirection(1);
        }
    }
    
    public void StartBlastUp()
	{
        //close the grounding
		grounded = false;
        
        // Grounding is cleared first, then the launch height is recorded for the blast-up.
        BlastUp_baseY = this.transform.position.y;
    }
    
    public void FinishBlastUp()
	{
		// Sets the active movement straight to idle, without LosingControl or GainingControl
		// calls.
		activeMovement = IdleMovement;
    }

	public void EdgeDetection()
	{
		// Bounds are reread on every call, so config changes apply at once. X is clamped at both
		// ends and Y only from above; for example, x = -12 with MoveRangeX_Min -10 becomes -10.
		// Each correction also sets Z to 0.
		edge_leftX = FightSceneManager.Instance.PointConfig.MoveRangeX_Min;

		if (transform.position.x < edge_leftX)
		{
			transform.position = new Vector3(edge_leftX,transform.position.y,0);
		}

		edge_rightX = FightSceneManager.Instance.PointConfig.MoveRangeX_Max;

		if (transform.position.x > edge_rightX)
		{
			transform.position = new Vector3(edge_rightX,transform.position.y,0);
		}

		edge_topY = FightSceneManager.Instance.PointConfig.FlyRangeY_Max;
		
		if (transform.position.y > edge_topY)
		{
			transform.position = new Vector3(transform.position.x,edge_topY,0);
		}
	}

	public override void Kill (DamageInfo info)
	{
        base.Kill(info);

		// The death notification is sent after the base kill logic has run.
		Singleton<EventCenter>.Instance.PostNotification ("CHARACTER_DEAD", this, new DeathEventArgs(this, this.TeamType));

		// In Endless mode any reward animation still showing is hidden when the player dies.
		if (GunBloodGameData.Instance.currentGameMode == GameMode.Endless) {
			if (GoldAnim != null && GoldAnim.activeSelf) {
				GoldAnim.SetActive (false);
			}
			if (DiamondAnim != null && DiamondAnim.activeSelf) {
				DiamondAnim.SetActive (false);
			}
			if (BloodPackAnim != null && BloodPackAnim.activeSelf) {
				BloodPackAnim.SetActive (false);
			}
		}	
	}

	/// <summary>
	/// Runs through Invoke 0.1 s after each Init.
	/// </summary>
	void JustBornEnd()
    {
        JustBorn = false;
    } 
}
