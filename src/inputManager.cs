/*
 * Reads keyboard and gamepad axes through CnControls and on-screen TouchButtons, then publishes
 * the result as static fields other scripts read, such as movement and look. Update does nothing
 * unless fireButton is assigned. It clears every flag while the inventory is open, and leaves the
 * last values in place while time is nearly stopped. LateUpdate fills look from the joystick axes,
 * or from touch-drag rotation when they are idle.
 */
using UnityEngine;

/// <summary>
/// Менеджер управления.
/// </summary>
public class InputManager : MonoBehaviour 
{
	/// <summary>
	/// Copied into the static layerMask at Start so other scripts can reach it.
	/// </summary>
	public LayerMask usableLayer;//слой, на который можно воздействовать, взаимодействовать с предметом

	public static LayerMask layerMask;
	public static bool fire = false;
	public static Vector2 movement;//Если с клавиатуры, то = входу axis
	public static Vector2 look;
	public static bool fireSingle;//одиночный выстрел, а не очередь
	public static bool aim;
	public static bool reload;
	public static bool changeWeapon;
	public static bool crouch;
	public static bool run;
	public static bool jump;
	public static bool inventory;
	public static bool flashlight;
	public static bool use;
	public static bool pause;
	public static bool firstSlot;
	public static bool secondSlot;
	public static bool thirdSlot;
	public static bool fourSloth;
	/// <summary>
	/// Makes fireSingle true only on the first frame of a held fire input.
	/// </summary>
	private bool canShootAgain = true;

	public TouchButton fireButton;
	public TouchButton aimButton;
	public TouchButton reloadButton;
	public TouchButton changeWeaponButton;
	public TouchButton crouchButton;
	public TouchButton runButton;
	public TouchButton jumpButton;
	public TouchButton inventoryButton;
	public TouchButton flashlightButton;
	public TouchButton pauseButton;
	public TouchButton firstSlotButton;
	public TouchButton secondSlotButton;
	public TouchButton thirdSlotButton;
	public TouchButton fourSlothButton;
	public TouchButton useButton;
	public GameObject mobileInp;
	public GameObject useButtonObj;
	private Pause pauseComponent;
	public static bool inLedderTrigger=false;

	void Start()
	{
		// Stops touches from also producing mouse events.
		Input.simulateMouseWithTouches = false;
		pauseComponent = FindObjectOfType<Pause>();
		layerMask = usableLayer;
	}
	void Update()
	{	
		if (!Inventory.showInventory) 
		{
			if (fireButton) 
			{
				if (pauseComponent) 
				{
					if (CnControls.CnInputManager.GetButtonUp ("Pause") || pauseButton.IsPressed ()) 
					{
						pauseComponent.SetPaused ();
					}
				}
				// Pause sets timeScale to 0.00001, so this returns while paused, after the pause
				// input has already been checked.
				if (Time.timeScale < 0.1f) 
				{
					return;
				}

				// Casts a ray from the screen centre for 3 units against usableLayer. Any hit, or
				// standing in a ladder trigger, shows the use button.
				RaycastHit[] hits = Physics.RaycastAll (Camera.main.ScreenPointToRay (new Vector3 (Screen.width * 0.5f, Screen.height * 0.5f, 0)), 3, usableLayer);
				if (hits.Length > 0) 
				{
					if (!useButtonObj.activeSelf)
						useButtonObj.SetActive (true);
				} 
				else if(inLedderTrigger)
				{
					if (!useButtonObj.activeSelf)
						useButtonObj.SetActive (true);
				}
				else 
				{
					if (useButtonObj.activeSelf)
						useButtonObj.SetActive (false);
				}


	//передвижение
				if (Input.GetAxis ("Run") > 0.1f || runButton.IsDownPressed()) 
				{
					run = true;
					movement = new Vector2 (0, 1);
				} 
				else 
				{
					run = false;
					// Each axis has a 0.1 dead zone. When both are inside it, movement is zero.
					if (Mathf.Abs (CnControls.CnInputManager.GetAxis ("Horizontal")) > 0.1f || Mathf.Abs (CnControls.CnInputManager.GetAxis ("Vertical")) > 0.1f)	
						movement = new Vector2 (CnControls.CnInputManager.GetAxis ("Horizontal"), CnControls.CnInputManager.GetAxis ("Vertical"));
					else
						movement = Vector2.zero;
				}



	//стрельба
				if (CnControls.CnInputManager.GetAxis ("Fire") > 0.1f || fireButton.IsDownPressed()) 
				{	

					fire = true;
					// Example: holding fire for three frames gives fireSingle true, false, false.
					// Releasing it resets canShootAgain.
					if (canShootAgain) 
					{
						fireSingle = true;
						canShootAgain = false;
					} 
					else 
					{
						fireSingle = false;
					}
				} 
				else 
				{
					fire = false;
					fireSingle = false;
					canShootAgain = true;
				}
				
				aim = CnControls.CnInputManager.GetButtonUp ("Aim") || aimButton.IsPressed ();

				// While the use button is visible, the keyboard Reload binding is ignored and only
				// the touch button counts.
				if (!useButtonObj.activeSelf)
					reload = CnControls.CnInputManager.GetButtonUp ("Reload") || reloadButton.IsPressed ();
				else
					reload = reloadButton.IsPressed ();
				changeWeapon = CnControls.CnInputManager.GetButtonUp ("ChangeWeapon") || changeWeaponButton.IsPressed ();
	//действия
				if (CnControls.CnInputManager.GetButtonDown("Crouch") || crouchButton.IsPressed()) 
				{
					// Crouch toggles on each press instead of following a held input.
					crouch = !crouch;
				}
					jump = CnControls.CnInputManager.GetButtonDown ("Jump") || jumpButton.IsPressed ();
					inventory = CnControls.CnInputManager.GetButtonUp ("Inventory") || inventoryButton.IsPressed ();

					flashlight = CnControls.CnInputManager.GetButtonDown("Flashlight") || flashlightButton.IsPressed();
				// Use counts only while the use button is shown.
				use = useButtonObj.activeSelf && (CnControls.CnInputManager.GetButtonUp("Use") || useButton.IsPressed());
			}

		}
		else 
		{
			fire = false;
			fireSingle = false;
			aim = false;
			reload = false;
			changeWeapon = false;
			crouch = false;
			run = false;
			jump = false;
			inventory = false;
			use = false;
			pause = false;
			flashlight = false;

			movement = Vector2.zero;
			look =  Vector2.zero;
		}
	
	}

	void LateUpdate()
	{
		if (!Inventory.showInventory) 
		{
			// Joystick input wins when either axis is outside a 0.01 dead zone. When both are
			// inside it, touch-drag rotation from MobileInput is used.
			if (Mathf.Abs (CnControls.CnInputManager.GetAxis ("Joystick X")) > 0.01f || Mathf.Abs (CnControls.CnInputManager.GetAxis ("Joystick Y")) > 0.01f)
				look = new Vector2 (CnControls.CnInputManager.GetAxis ("Joystick X"), CnControls.CnInputManager.GetAxis ("Joystick Y"));
			else if (Mathf.Abs (CnControls.CnInputManager.GetAxis ("Joystick X")) < 0.01f || Mathf.Abs (CnControls.CnInputManager.GetAxis ("Joystick Y")) < 0.01f)
				look = MobileInput.GetRotation ();
			else
				look = Vector3.zero;
		}
	}

	private void HideControls()
	{
		mobileInp.SetActive (false);
	}
}
