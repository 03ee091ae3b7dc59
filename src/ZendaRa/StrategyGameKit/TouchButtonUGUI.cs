/*
 * Tracks one on-screen button from UI pointer events: a press inside bgImage's rectangle gives
 * DOWN, Update then promotes DOWN to HELD, and lifting the pointer gives UP, which stays until the
 * next press.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace ZendaRa.StrategyGameKit
{
	public class TouchButtonUGUI : MonoBehaviour, ITouchButton, IPointerDownHandler, IPointerUpHandler 
	{
		public Image bgImage;
		
		protected ButtonState buttonState;
		public virtual ButtonState ButtonState
		{
			get {return buttonState; }
		}
		
		/// <summary>
		/// The state becomes DOWN only when the pointer lies inside bgImage's rect; any other press
		/// leaves NONE.
		/// </summary>
		protected virtual void UpdateFingerState(PointerEventData ped)
		{
			buttonState = ButtonState.NONE;
			if (RectTransformUtility.RectangleContainsScreenPoint(bgImage.rectTransform, ped.position))
				buttonState = ButtonState.DOWN;
		}
		
		protected virtual void Released()
		{
			
		}
		
		bool gangGangDown;	
		public virtual void OnPointerDown(PointerEventData ped)
		{
			UpdateFingerState(ped);			
			gangGangDown = true;
		}
	
		public virtual void OnPointerUp(PointerEventData ped)
		{
			buttonState = ButtonState.UP;
			gangGangDown = false;
		}
		
		void Update()
		{
			if(buttonState == ButtonState.DOWN && !gangGangDown)
				buttonState = ButtonState.HELD;	
		
			if(gangGangDown)
				gangGangDown = false;
		}
	}
}
