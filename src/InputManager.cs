/*
 * Tracks four directions and four buttons, each moving Off, ButtonDown, ButtonPressed, ButtonUp
 * and back to Off. Input comes from the legacy Input axes "Horizontal" and "Vertical", from the
 * buttons "A" to "D", and from on-screen buttons through PointerEnter and PointerExit. Update
 * reads the inputs, and LateUpdate then advances ButtonDown to ButtonPressed and ButtonUp to Off.
 * Because LateUpdate runs after every Update, the one-frame states stay visible for the rest of
 * the frame in which they were set.
 */
using UnityEngine;

/// <summary>
/// Centralized input management.
/// </summary>
public class InputManager : MonoBehaviour
{
	/// a list of the different states a button can be in
	public enum ButtonStates { Off, ButtonDown, ButtonPressed, ButtonUp };

	/// the current state of the left button
	public ButtonStates ArrowLeft { get; protected set;}
	/// the current state of the right button
	public ButtonStates ArrowRight { get; protected set;}
	/// the current state of the up button
	public ButtonStates ArrowUp { get; protected set;}
	/// the current state of the down button
	public ButtonStates ArrowDown { get; protected set;}

	/// <summary>
	/// These four buttons are fed by the "A" to "D" inputs or by the on-screen "BtnA" to "BtnD".
	/// </summary>
	public ButtonStates AButton { get; protected set;}
	public ButtonStates BButton { get; protected set;}
	public ButtonStates CButton { get; protected set;}
	public ButtonStates DButton { get; protected set;}


	/// <summary>
	/// Initializes the button states to off by default
	/// </summary>
	private void Awake()
	{
		ArrowLeft = ButtonStates.Off;
		ArrowRight = ButtonStates.Off;
		ArrowUp = ButtonStates.Off;
		ArrowDown = ButtonStates.Off;
		AButton = ButtonStates.Off;
		BButton = ButtonStates.Off;
		CButton = ButtonStates.Off;
		DButton = ButtonStates.Off;
	}

	/// <summary>
	/// At update we get the input buttons states
	/// </summary>
	private void Update()
	{
		if (ArrowLeft == ButtonStates.ButtonPressed)
			ArrowLeft = ButtonStates.ButtonPressed;
		if (ArrowRight == ButtonStates.ButtonPressed)
			ArrowRight = ButtonStates.ButtonPressed;
		if (ArrowUp == ButtonStates.ButtonPressed)
			ArrowUp = ButtonStates.ButtonPressed;
		if (ArrowDown == ButtonStates.ButtonPressed)
			ArrowDown = ButtonStates.ButtonPressed;

		if (AButton == ButtonStates.ButtonPressed)
			AButton = ButtonStates.ButtonPressed;
		if (BButton == ButtonStates.ButtonPressed)
			BButton = ButtonStates.ButtonPressed;
		if (CButton == ButtonStates.ButtonPressed)
			CButton = ButtonStates.ButtonPressed;
		if (DButton == ButtonStates.ButtonPressed)
			DButton = ButtonStates.ButtonPressed;

		// The device is read last, so it can override a state that a pointer event set earlier in
		// the same frame.
		GetInputButtons();
	}

	/// <summary>
	/// At LateUpdate we turn buttondown states to buttonpressed, and buttonup states to off
	/// </summary>
	private void LateUpdate()
	{
		// Each button moves at most one step per frame here. A ButtonDown becomes ButtonPressed,
		// which the following ButtonUp check does not match. A ButtonUp becomes Off.
		if (ArrowLeft == ButtonStates.ButtonDown)
			ArrowLeft = ButtonStates.ButtonPressed;
		if (ArrowLeft == ButtonStates.ButtonUp)
			ArrowLeft = ButtonStates.Off;

		if (ArrowRight == ButtonStates.ButtonDown)
			ArrowRight = ButtonStates.ButtonPressed;
		if (ArrowRight == ButtonStates.ButtonUp)
			ArrowRight = ButtonStates.Off;

		if (ArrowUp == ButtonStates.ButtonDown)
			ArrowUp = ButtonStates.ButtonPressed;
		if (ArrowUp == ButtonStates.ButtonUp)
			ArrowUp = ButtonStates.Off;

		if (ArrowDown == ButtonStates.ButtonDown)
			ArrowDown = ButtonStates.ButtonPressed;
		if (ArrowDown == ButtonStates.ButtonUp)
			ArrowDown = ButtonStates.Off;

		
		if (AButton == ButtonStates.ButtonDown)
			AButton = ButtonStates.ButtonPressed;
		if (AButton == ButtonStates.ButtonUp)
			AButton = ButtonStates.Off;

		if (BButton == ButtonStates.ButtonDown)
			BButton = ButtonStates.ButtonPressed;
		if (BButton == ButtonStates.ButtonUp)
			BButton = ButtonStates.Off;

		if (CButton == ButtonStates.ButtonDown)
			CButton = ButtonStates.ButtonPressed;
		if (CButton == ButtonStates.ButtonUp)
			CButton = ButtonStates.Off;

		if (DButton == ButtonStates.ButtonDown)
			DButton = ButtonStates.ButtonPressed;
		if (DButton == ButtonStates.ButtonUp)
			DButton = ButtonStates.Off;
	}

	/// <summary>
	/// Gets all the input buttons states
	/// </summary>
	private void GetInputButtons()
	{
		// While the axis is held, the sign picks the direction and releases the other one. An axis
		// of exactly 0 sets neither.
		if (Input.GetButton("Horizontal"))
		{
			float axis = Input.GetAxis("Horizontal");

			if(axis > 0){	
				ArrowRight = ButtonStates.ButtonPressed;
				// The opposite direction gets ButtonUp, and LateUpdate then clears it to Off. If
				// it is already Off it stays untouched, so no release fires for a button that was
				// never held.
				if (ArrowLeft != ButtonStates.Off) ArrowLeft = ButtonStates.ButtonUp;
			}else if(axis < 0){		
				ArrowLeft = ButtonStates.ButtonPressed;
				if (ArrowRight != ButtonStates.Off) ArrowRight = ButtonStates.ButtonUp;
			}
		}

		if (Input.GetButtonDown("Horizontal"))
		{
			float axis = Input.GetAxis("Horizontal");
			
			if(axis > 0){
				if (ArrowRight == ButtonStates.Off){
					ArrowRight = ButtonStates.ButtonDown;}
			}else if(axis < 0){
				if (ArrowLeft == ButtonStates.Off){
					ArrowLeft = ButtonStates.ButtonDown;}
			}
		}

		// Releasing the axis marks both directions ButtonUp, whichever one was held, and
		// LateUpdate turns both to Off.
		if (Input.GetButtonUp("Horizontal"))
		{
			ArrowRight = ButtonStates.ButtonUp;
			ArrowLeft = ButtonStates.ButtonUp;
		}

		// Unlike the horizontal axis, holding the vertical axis does not release the opposite
		// direction.
		if (Input.GetButton("Vertical"))
		{
			float axis = Input.GetAxis("Vertical");

			if(axis > 0){
				ArrowUp = ButtonStates.ButtonPressed;
			}else if(axis < 0){		
				ArrowDown = ButtonStates.ButtonPressed;
			}
		}
		if (Input.GetButtonDown("Vertical"))
		{
			float axis = Input.GetAxis("Vertical");

			if(axis > 0){
				if (ArrowUp == ButtonStates.Off){
					ArrowUp = ButtonStates.ButtonDown;}
			}else if(axis < 0){
				if (ArrowDown == ButtonStates.Off){
					ArrowDown = ButtonStates.ButtonDown;}
			}
		}

		if (Input.GetButtonUp("Vertical"))
		{
			ArrowUp = ButtonStates.ButtonUp;
			ArrowDown = ButtonStates.ButtonUp;
		}

		// ButtonDown is only entered from Off, so a repeated down event on a held button does not
		// restart it.
		if (Input.GetButtonDown("A"))
		{
			if (AButton == ButtonStates.Off){
				AButton = ButtonStates.ButtonDown;}
		}
		// A release counts only if the button was down or pressed.
		if (Input.GetButtonUp("A"))
		{
			if (AButton == ButtonStates.ButtonPressed ||
				AButton == ButtonStates.ButtonDown){
				AButton = ButtonStates.ButtonUp;}
		}
		if (Input.GetButtonDown("B"))
		{
			if (BButton == ButtonStates.Off){
				BButton = ButtonStates.ButtonDown;}
		}

		if (Input.GetButtonUp("B"))
		{
			if (BButton == ButtonStates.ButtonPressed ||
				BButton == ButtonStates.ButtonDown){
				BButton = ButtonStates.ButtonUp;}
		}

		if (Input.GetButtonDown("C"))
		{
			if (CButton == ButtonStates.Off){
				CButton = ButtonStates.ButtonDown;}
		}

		if (Input.GetButtonUp("C"))
		{
			if (CButton == ButtonStates.ButtonPressed ||
				CButton == ButtonStates.ButtonDown){
				CButton = ButtonStates.ButtonUp;}
		}

		if (Input.GetButtonDown("D"))
		{
			if (DButton == ButtonStates.Off){
				DButton = ButtonStates.ButtonDown;}
		}
		if (Input.GetButtonUp("D"))
		{
			if (DButton == ButtonStates.ButtonPressed ||
				DButton == ButtonStates.ButtonDown){
				DButton = ButtonStates.ButtonUp;}
		}
	}

	/// <summary>
	/// Called with a button name from the on-screen controls. A press counts only from Off, and
	/// unknown names are ignored.
	/// </summary>
	public void PointerEnter(string btn)
	{
		switch (btn)
		{
			case "ArrowRight":
				if (ArrowRight == ButtonStates.Off){
					ArrowRight = ButtonStates.ButtonDown;}
			break;
			case "ArrowLeft":
				if (ArrowLeft == ButtonStates.Off){
					ArrowLeft = ButtonStates.ButtonDown;}
			break;
			case "ArrowUp":
				if (ArrowUp == ButtonStates.Off){
					ArrowUp = ButtonStates.ButtonDown;}
			break;
			case "ArrowDown":
				if (ArrowDown == ButtonStates.Off){
					ArrowDown = ButtonStates.ButtonDown;}
			break;
			case "BtnA":
				if (AButton == ButtonStates.Off){
					AButton = ButtonStates.ButtonDown;}
			break;
			case "BtnB":
				if (BButton == ButtonStates.Off){
					BButton = ButtonStates.ButtonDown;}
			break;
			case "BtnC":
				if (CButton == ButtonStates.Off){
					CButton = ButtonStates.ButtonDown;}
			break;
			case "BtnD":
				if (DButton == ButtonStates.Off){
					DButton = ButtonStates.ButtonDown;}
			break;
		}
	}
	/// <summary>
	/// A release only applies to a button that is down or pressed. The early return and the break
	/// both leave the method, since only one case can match.
	/// </summary>
	public void PointerExit(string btn)
	{
		switch (btn)
		{
			case "ArrowRight":
				if (ArrowRight != ButtonStates.ButtonPressed &&
					ArrowRight != ButtonStates.ButtonDown){
					return;}
				ArrowRight = ButtonStates.ButtonUp;
			break;
			case "ArrowLeft":
				if (ArrowLeft != ButtonStates.ButtonPressed &&
					ArrowLeft != ButtonStates.ButtonDown){
					return;}
				ArrowLeft = ButtonStates.ButtonUp;
			break;
			case "ArrowUp":
				if (ArrowUp != ButtonStates.ButtonPressed &&
					ArrowUp != ButtonStates.ButtonDown){
					return;}
				ArrowUp = ButtonStates.ButtonUp;
			break;
			case "ArrowDown":
				if (ArrowDown != ButtonStates.ButtonPressed &&
					ArrowDown != ButtonStates.ButtonDown){
					return;}
				ArrowDown = ButtonStates.ButtonUp;
			break;
			
			case "BtnA":
				if (AButton != ButtonStates.ButtonPressed &&
					AButton != ButtonStates.ButtonDown){
					return;}
				AButton = ButtonStates.ButtonUp;
			break;
			case "BtnB":
				if (BButton != ButtonStates.ButtonPressed &&
					BButton != ButtonStates.ButtonDown){
					return;}
				BButton = ButtonStates.ButtonUp;
			break;
			case "BtnC":
				if (CButton != ButtonStates.ButtonPressed &&
					CButton != ButtonStates.ButtonDown){
					return;}
				CButton = ButtonStates.ButtonUp;
			break;
			case "BtnD":
				if (DButton != ButtonStates.ButtonPressed &&
					DButton != ButtonStates.ButtonDown){
					return;}
				DButton = ButtonStates.ButtonUp;
			break;
		}
	}
}
