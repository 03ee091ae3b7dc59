/*
 * Holds the current input state shared by every input source: analog axes with their digital and
 * state forms, plus the action, jump, roll, three skill, gun switch and add-ammo buttons.
 * Subclasses write through the virtual properties. Each tracked setter raises its event. A button
 * set to DOWN is flagged so that LateUpdate clears it back to NONE at the end of the frame.
 * Readers therefore see DOWN for at most the frame in which it was written, and must read it
 * during Update or earlier.
 */
using System;
using UnityEngine;

namespace ZendaRa.StrategyGameKit {
	
	/// <summary>
	/// Event argument type for the input events; the setters below raise their events with null
	/// arguments, so handlers read the sender's properties to get the state.
	/// </summary>
	public class InputEventArgs : EventArgs
	{
		public ButtonState ButtonState;
	}
	
	/// <summary>
	/// This class should be inherited by all input implementations, whether keyboard, joystick, touchscreen,
	/// AI, voice command recognition or whatever. 
	/// </summary>
	public class BaseInput : MonoBehaviour
	{
		// inside backing fields
		protected float horizontalAxis;
		protected Vector2 axis;
	
		protected ButtonState jumpButton;
		protected ButtonState rollButton;
		protected ButtonState actionButton;
		protected ButtonState skill1Button;
		protected ButtonState skill2Button;
		protected ButtonState skill3Button;
	
		protected ButtonState switchGunButton;
		protected ButtonState addAmmoButton;
		      
		public event EventHandlerEx<InputEventArgs> OnHorizontalAxis;
	
		/// <summary>
		/// The field is stored before the event fires, so handlers reading HorizontalAxis see the
		/// new value; Axis works the same way.
		/// </summary>
		public virtual float HorizontalAxis
		{
			get {return horizontalAxis;}
			set { this.horizontalAxis = value; if(OnHorizontalAxis != null) OnHorizontalAxis(this, null);}
		}
		
		/// <summary>
		/// Plain auto-properties: setting these raises no event, and nothing resets them per frame.
		/// </summary>
		public virtual int HorizontalAxisDigital { get; set; }
		
		public virtual ButtonState HorizontalAxisState { get; set; }
	
		public virtual float VerticalAxis { get; set; }
	
		public virtual int VerticalAxisDigital { get; set; }
		
		public virtual ButtonState VerticalAxisState { get; set; }
	
		public event EventHandlerEx<InputEventArgs> OnAxis;
			
		public virtual Vector2 Axis
		{
			get {return axis;}
			set { this.axis = value; if(OnAxis != null) OnAxis(this, null);}
		}
	
		public virtual ButtonState AxisState { get; set; }
		
		public event EventHandlerEx<InputEventArgs> OnJumpButton;
		/// <summary>
		/// Button setters flag a DOWN write, then raise the event before storing the value, so a
		/// handler reading JumpButton still sees the previous state; the other button properties
		/// follow the same order.
		/// </summary>
		public virtual ButtonState JumpButton
		{
			get {return jumpButton; }
			set { if(value == ButtonState.DOWN) jumpButtonDown = true; if(OnJumpButton != null) OnJumpButton(this, null); jumpButton = value; }
		}
		
		public event EventHandlerEx<InputEventArgs> OnRollButton;
		public virtual ButtonState RollButton
		{
			get {return rollButton; }
			set { if(value == ButtonState.DOWN) rollButtonDown = true; if(OnRollButton != null) OnRollButton(this, null); rollButton = value; }
		}
		
		public event EventHandlerEx<InputEventArgs> OnActionButton;
		private bool actionButtonDown;
		public virtual ButtonState ActionButton
		{
			get {return actionButton; }
			set { if(value == ButtonState.DOWN) actionButtonDown = true; if(OnActionButton != null) OnActionButton(this, null); actionButton = value; }
		}
		
		public event EventHandlerEx<InputEventArgs> OnSkill1Button;
		public virtual ButtonState Skill1Button
		{
			get {return skill1Button; }
			set { if(value == ButtonState.DOWN) skillButton1Down = true; if(OnSkill1Button != null) OnSkill1Button(this, null); skill1Button = value; }
		}
		
		public event EventHandlerEx<InputEventArgs> OnSkill2Button;
		public virtual ButtonState Skill2Button
		{
			get {return skill2Button; }
			set { if(value == ButtonState.DOWN) skillButton2Down = true; if(OnSkill2Button != null) OnSkill2Button(this, null); skill2Button = value; }
		}
		
		public event EventHandlerEx<InputEventArgs> OnSkill3Button;
		public virtual ButtonState Skill3Button
		{
			get {return skill3Button; }
			set { if(value == ButtonState.DOWN) skillButton3Down = true; if(OnSkill3Button != null) OnSkill3Button(this, null); skill3Button = value; }
		}
	
		public event EventHandlerEx<InputEventArgs> OnSwitchGunButton;
		public virtual ButtonState SwitchGunButton
		{
			get {return switchGunButton; }
			set { if(value == ButtonState.DOWN) switchGunButtonDown = true; if(OnSwitchGunButton != null) OnSwitchGunButton(this, null); switchGunButton = value; }
		}
		
		public event EventHandlerEx<InputEventArgs> OnAddAmmoButton;
		public virtual ButtonState AddAmmoButton
		{
			get {return addAmmoButton; }
			set { if(value == ButtonState.DOWN) addAmmoButtonDown = true; if(OnAddAmmoButton != null) OnAddAmmoButton(this, null); addAmmoButton = value; }
		}
		public Touch AttackButtonTouch { get { return ((PlayerInput)this).AttackButtonTouch; } set { ((PlayerInput)this).AttackButtonTouch = value; } }
		public bool HasFingerPressAttackButton { get { return ((PlayerInput)this).HasFingerPressAttackButton; } set { ((PlayerInput)this).HasFingerPressAttackButton = value; } }
	
		/// <summary>
		/// One flag per one-frame button, set when DOWN is written and cleared by LateUpdate; the
		/// axes have no such flag.
		/// </summary>
		bool rollButtonDown, skillButton1Down, skillButton2Down, skillButton3Down, jumpButtonDown, switchGunButtonDown, addAmmoButtonDown;
		
		/// <summary>
		/// Runs after all Update calls. Each flagged button is set to NONE through its backing
		/// field, so no change event fires for the reset, and a HELD written later in the same
		/// frame is overwritten too. Example: JumpButton set to DOWN in Update reads DOWN for that
		/// frame and NONE in the next, unless the source writes again.
		/// </summary>
		void LateUpdate()
		{
			if(actionButtonDown)
			{
				actionButtonDown = false;
				actionButton = ButtonState.NONE;
			}
			
			if(rollButtonDown)
			{
				rollButtonDown = false;
				rollButton = ButtonState.NONE;
			}
			if(skillButton1Down)
			{
				skillButton1Down = false;
				skill1Button = ButtonState.NONE;
			}
			if(skillButton2Down)
			{
				skillButton2Down = false;
				skill2Button = ButtonState.NONE;
			}
			if(skillButton3Down)
			{
				skillButton3Down = false;
				skill3Button = ButtonState.NONE;
			}
			if(jumpButtonDown)
			{
				jumpButtonDown = false;
				jumpButton = ButtonState.NONE;
			}
	
			if(switchGunButtonDown)
			{
				switchGunButtonDown = false;
				switchGunButton = ButtonState.NONE;
			}
			if(addAmmoButtonDown)
			{
				addAmmoButtonDown = false;
				addAmmoButton = ButtonState.NONE;
			}
		}
	}
}
