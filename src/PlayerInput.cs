/*
 * Turns the player's button and axis states into movement requests and actions on the sibling
 * Player each frame. Horizontal input asks for ground or idle movement, and the action button
 * prepares an attack with the current weapon. The switch-gun and add-ammo buttons start those
 * movements when the current movement allows it. InputTestModule fills the same states from
 * keyboard and mouse: double-tapping A or D within 0.3 s rolls, holding them moves, Q reloads and
 * W switches guns.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;
using ZendaRa;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PlayerInput : BaseInput
{
	Player player;

	RaycastHit[] raycastHit;

	public Touch AttackButtonTouch;
	public bool HasFingerPressAttackButton;

	public void UpdateInput ()
	{
		// Rolling and struggling block movement changes; with no axis input, damage also keeps its
		// movement instead of returning to idle.
		if (HorizontalAxis != 0f) {
			//现在在做翻滚、回旋动作，无法进行移动动作
			if (player.CurrentMovement != player.RollingMovement && player.CurrentMovement != player.StruggleMovement) {
				player.NextMovement = player.GroundMovement;
			}
		} else if (player.CurrentMovement != player.RollingMovement && player.CurrentMovement != player.DamageMovement) {
			if (player.CurrentMovement != player.StruggleMovement) {
				player.NextMovement = player.IdleMovement;
			}
		}

		// Fires when the action button is pressed. The weapon data id is taken from profile "0" at
		// the current weapon index before the attack data is prepared.
		if (ActionButton == ButtonState.DOWN
			//换弹、攻击、翻滚过程中无法进行攻击
			&& !(player.CurrentMovement == player.AmmoMovement || player.CurrentMovement == player.Attacks || player.CurrentMovement == player.RollingMovement || player.CurrentMovement == player.StruggleMovement || player.CurrentMovement == player.SwitchGunMovement)) {
			
			//开始攻击，取得当前武器伤害信息
			player.ShootController.CurrentWeaponDataId = GameData.Instance.profileDictionary ["0"].WeaponId [player.ShootController.CurrentWeaponIndex];
			((Attacks_Player)player.Attacks).PrepareAttackData (player.ShootController.AimPoint, player.ShootController.CurrentWeaponIndex);
		}

		// Holding the button fires again only for guns with allowContinuousShoot, under the same
		// movement limits.
		if (ActionButton == ButtonState.HELD
			//Held状态之下，只有机关枪允许连续射击
			&& player.ShootController.Guns [player.ShootController.CurrentWeaponIndex].allowContinuousShoot
			//换弹、攻击、翻滚过程中无法进行攻击
			&& !(player.CurrentMovement == player.AmmoMovement || player.CurrentMovement == player.Attacks || player.CurrentMovement == player.RollingMovement || player.CurrentMovement == player.StruggleMovement || player.CurrentMovement == player.SwitchGunMovement)) {
			
			//开始攻击，取得当前武器伤害信息
			player.ShootController.CurrentWeaponDataId = GameData.Instance.profileDictionary ["0"].WeaponId [player.ShootController.CurrentWeaponIndex];
			((Attacks_Player)player.Attacks).PrepareAttackData (player.ShootController.AimPoint, player.ShootController.CurrentWeaponIndex);
		}

		// The returns in this block also skip the add-ammo check for the rest of this frame.
		if (SwitchGunButton == ButtonState.DOWN) {

			if (player.CurrentMovement == player.StruggleMovement) {
				return;
			}

			// With a single gun there is nothing to switch to.
			if (player.ShootController.Guns.Length == 1) {
				return;
			}

			//如果正在添加子弹，则强行结束换弹，更换枪支
			if (player.CurrentMovement == player.AmmoMovement) {
				// A reload in progress is broken off so the gun switch can take over.
				player.AmmoMovement.BreakControl ();
			}
			player.NextMovement = player.SwitchGunMovement;
		}

		if (AddAmmoButton == ButtonState.DOWN) {

			if (player.CurrentMovement == player.StruggleMovement) {
				return;
			}

			if (player.CurrentMovement == player.AmmoMovement) {
				return;
			}

			// A full magazine, where current ammo equals this weapon's maximum, needs no reload.
			if (((Attacks_Player)player.Attacks).CurrentAmmo [player.ShootController.CurrentWeaponIndex] == ((Attacks_Player)player.Attacks).AmmoMax [player.ShootController.CurrentWeaponIndex]) {
				return;
			}

			player.AmmoMovement.AddAmmo (player.ShootController.CurrentWeaponIndex);
		}
	}

	void Start()
	{
		player = GetComponent<Player> ();

		HorizontalAxis = 0;

		raycastHit = new RaycastHit[5];
	}

	void Update()
	{
		UpdateInput ();
	}

	float A_pushTimeStamp;
	float D_pushTimeStamp;

	void InputTestModule()
	{
		if (Input.GetKeyDown (KeyCode.A)) {
			// Two presses of A within 0.3 s of real time count as a roll; realtimeSinceStartup is
			// unaffected by Time.timeScale.
			if (Time.realtimeSinceStartup - A_pushTimeStamp < 0.3f) {
				RollButton = ButtonState.DOWN;
            }
			A_pushTimeStamp = Time.realtimeSinceStartup;
        }

		if (Input.GetKey (KeyCode.A))
			HorizontalAxis = -1f;

		if (Input.GetKeyUp (KeyCode.A))
			HorizontalAxis = 0f;


		if (Input.GetKeyDown (KeyCode.D)) {
			if (Time.realtimeSinceStartup - D_pushTimeStamp < 0.3f) {
				RollButton = ButtonState.DOWN;
            }
			D_pushTimeStamp = Time.realtimeSinceStartup;
        }

		if (Input.GetKey (KeyCode.D))
			HorizontalAxis = 1f;

		if (Input.GetKeyUp (KeyCode.D))
			HorizontalAxis = 0f;


		if (Input.GetMouseButtonDown (0)) {
			// 判断点击点与枪口位置以及枪口当前朝向方向是否在同侧，并且点击点与玩家的距离足够远（在射击过程中修改）
			if ((Camera.main.ScreenToWorldPoint(Input.mousePosition).x - player.ShootController.AimStartPoint.position.x) * (Camera.main.ScreenToWorldPoint(Input.mousePosition).x - player.ShootController.GunIK.position.x) < 0) {
				// 两者不同侧
				return;
			}

			if (Mathf.Abs (transform.position.x - Camera.main.ScreenToWorldPoint (Input.mousePosition).x) < 1f) {
				// 距离不够远
				return;
			}

			// 判断当前手指是否正在操作暂停面板或开关枪面板
			if(EventSystem.current.currentSelectedGameObject != null && 
				EventSystem.current.currentSelectedGameObject.CompareTag("ForbiddenShoot")){
				return;
			}
			// These early returns also skip the Q and W checks below for this frame.
			player.Input.ActionButton = ButtonState.DOWN;
		}
		if (Input.GetMouseButton (0)) {
			// 判断点击点与枪口位置以及枪口当前朝向方向是否在同侧，并且点击点与玩家的距离足够远（在射击过程中修改）
			if ((Camera.main.ScreenToWorldPoint(Input.mousePosition).x - player.ShootController.AimStartPoint.position.x) * (Camera.main.ScreenToWorldPoint(Input.mousePosition).x - player.ShootController.GunIK.position.x) < 0) {
				// 两者不同侧
				return;
			}

			if (Mathf.Abs (transform.position.x - Camera.main.ScreenToWorldPoint (Input.mousePosition).x) < 1f) {
				// 距离不够远
				return;
			}

			// 判断当前手指是否正在操作暂停面板或开关枪面板
			if(EventSystem.current.currentSelectedGameObject != null && 
                EventSystem.current.currentSelectedGameObject.CompareTag("ForbiddenShoot")){
				return;
			}

			player.Input.ActionButton = ButtonState.HELD;
		}
		if (Input.GetMouseButtonUp (0)) {
			// Releasing always clears the action, even when the press was rejected.
			player.Input.ActionButton = ButtonState.NONE;
		}

		if(Input.GetKeyDown(KeyCode.Q)){
			AddAmmoButton = ButtonState.DOWN;
		}

		if(Input.GetKeyDown(KeyCode.W)){
			SwitchGunButton = ButtonState.DOWN;
		}
	}
}
