/*
 * Drives the in-game HUD. Each frame it reads touches on Android and iOS, or the left mouse button
 * elsewhere, and maps them onto an on-screen d-pad, a bomb button and a pause button; other input
 * becomes camera panning, tilting or pinch zoom. Touch input tracks three roles by finger id
 * (navigation, camera, bomb/pause), so several fingers can act at once. The d-pad calls the
 * onClickBtn direction methods, which turn the Player and start it through PlayerController, and
 * releasing the d-pad stops it. OnGUI draws the buttons, item counts and score from the same
 * pressed flags and counters, and other scripts reach those counters through static properties
 * backed by the instance set in Awake.
 */
using UnityEngine;

public class InputController : MonoBehaviour 
{
	
	//public properties
	public const int MOVE_DIRECTION_UP = 1;
	public const int MOVE_DIRECTION_RIGHT = 2;
	public const int MOVE_DIRECTION_BOTTOM = 3;
	public const int MOVE_DIRECTION_LEFT = 4;
	
	/// <summary>
	/// Set in Awake; every static property below reads and writes this instance, so using them
	/// before any Awake throws a NullReferenceException.
	/// </summary>
	public static InputController staticScript;	

	/// <summary>
	/// Bombs the player can still place: the bomb button is drawn only while this is above zero,
	/// onClickBtnBomb acts only then, and each placed bomb takes one.
	/// </summary>
	public int maxBombNumber;
	
	//public resources
	public GUISkin MainSkin;
	public Transform MainCamera;
	public Transform Player;
	public Transform Ani;
	public GameObject Bomb;
	public GameObject MenuControll;
	
	public float Speed = 1f;//speed of moving player
	public float xSpeed = 60;// speed of panning camera around the player
	public float ySpeed = 60;
	
	/// <summary>
	/// -1 means the role is free; otherwise it holds the Touch.fingerId that owns the role until
	/// that finger ends or is cancelled.
	/// </summary>
	private int fingerForNav = -1;//fingerID handles navigation
	private int fingerForCam = -1;//fingerID handled rotation
	/// <summary>
	/// Shared by the bomb and the pause buttons, so a later press on either takes the slot over.
	/// </summary>
	private int fingerForBomb = -1;//fingerID handled bomb

	private PlayerController PlayserScript;
	
	public Texture textButtons;
	public Texture textBomb;
	public Texture textBombActive;
	public Texture textPause;
	public Texture textPauseActive;
	
	/// <summary>
	/// Hit areas in GUI space. rectBtnNav bounds the whole d-pad, and the four direction rects (150
	/// scaled) are larger than their drawn View rects (80 scaled) and overlap, so the test order
	/// Up, Down, Left, Right decides any shared point.
	/// </summary>
	private Rect rectBtnNav;
	private Rect rectBtnUp;
	private Rect rectBtnDown;
	private Rect rectBtnLeft;
	private Rect rectBtnRight;
	
	/// <summary>
	/// Drawn rects of the d-pad buttons, used only by OnGUI.
	/// </summary>
	private Rect rectBtnUpView;
	private Rect rectBtnDownView;
	private Rect rectBtnLeftView;
	private Rect rectBtnRightView;
	
	private Rect rectBtnBomb;
	private Rect rectBtnPause;
	
	/// <summary>
	/// Pressed flags pick the active texture in OnGUI and, on desktop, remember which button the
	/// mouse went down on.
	/// </summary>
	private bool isBtnUpClick = false;
	private bool isBtnDownClick = false;
	private bool isBtnLeftClick = false;
	private bool isBtnRightClick = false;
	private bool isBtnBombClick = false;
	private bool isBtnPauseClick = false;
	
	/// <summary>
	/// The d-pad is drawn at 0.7 alpha and everything else solid.
	/// </summary>
	private Color transparentColor = new Color(1f,1f,1f, 0.7f);
	private Color solidColor = new Color(1f,1f,1f, 1f);

	private GUIStyle textItemNumberStyle;
	private GUIStyle textScoreNumberStyle;
	
	public Texture textBombItem;
	public Texture textShoe;
	public Texture textFire;
	public Texture textHeart;
	

	private Rect rectItems;
	private Rect rectBomb;
	private Rect rectShoe;
	private Rect rectFire;
	private Rect rectHeart;
	
	private Rect rectBombNumber;
	private Rect rectShoeNumber;
	private Rect rectFireNumber;
	private Rect rectHeartNumber;
	
	/// <summary>
	/// Counts shown in the item bar; numberShoe is also passed as the player speed, and numberFire,
	/// capped at 7, becomes the bomb level.
	/// </summary>
	public int numberBomb;
	public int numberShoe;
	public int numberFire;
	public int numberHeart;
	private Rect rectScoreNumber;
	public int score;
	/// <summary>
	/// One of the MOVE_DIRECTION_* codes, or 0 while stopped; a sliding finger changes direction
	/// only when it reaches a different button.
	/// </summary>
	public int currentDirection = 0;
	
	void Awake()
	{
		// Awake runs before any Start, so other scripts can use the static properties from their
		// own Start.
		staticScript = this;
	}
	void Start()
	{     
		isBtnUpClick = false;
		isBtnDownClick = false;
		isBtnLeftClick = false;
		isBtnRightClick = false;
		isBtnBombClick = false;
		isBtnPauseClick = false;
		
		// Multi-touch lets the nav, camera and bomb fingers be reported in the same frame.
		Input.multiTouchEnabled = true;
		// Player must carry a PlayerController; every start and stop of movement goes through this
		// reference.
		PlayserScript = Player.GetComponent<PlayerController>();

		InitRect();
		InitStyle();
		score = 0;
	}
	
	//---------------------------------------------------------------------------
	void OnEnable()
	{
		Input.multiTouchEnabled = true;
		
		isBtnUpClick = false;
		isBtnDownClick = false;
		isBtnLeftClick = false;
		isBtnRightClick = false;
		isBtnBombClick = false;
		isBtnPauseClick = false;
		
		// Fingers lifted while the HUD was off were never seen, so every role is freed and the
		// player stops.
		fingerForNav = -1;
		fingerForCam = -1;
		fingerForBomb = -1;
		currentDirection = 0;
		// On first activation OnEnable runs before Start, while PlayserScript is still unassigned.
		if(PlayserScript != null)
		{
			PlayserScript.isMoving = false;
			PlayserScript.SetSpeed(0);
		}
	}
	
	void Update()
	{	
		// Android and iPhone take the touch path; every other platform, including the editor,
		// takes the mouse path.
		switch(Application.platform)
		{
		case RuntimePlatform.Android:
		case RuntimePlatform.IPhonePlayer:
			//---------------------------------------------
			if (Input.touchCount > 0)
			{
				/* Recognize zoom gesture */
				// Not in a frame where a finger lifts: the per-touch loop must free its role.
				if (Input.touchCount == 2 && fingerForNav < 0 && fingerForBomb < 0
					&& Input.GetTouch(0).phase < TouchPhase.Ended && Input.GetTouch(1).phase < TouchPhase.Ended)
				{
					// The two-finger gesture runs only while neither the d-pad nor the bomb/pause
					// button holds a finger; a held camera finger does not block it.
					Touch touchZero = Input.GetTouch(0);
					Touch touchOne = Input.GetTouch(1);
					
					/* rotate if moved up or down */
					if (touchZero.deltaPosition.y * touchOne.deltaPosition.y > 0)
					{
						// Both fingers moving the same vertical way, with touch zero moving more
						// vertically than horizontally, tilt the camera around a point at its own
						// x and the y and z of GameManager.LookUpPos. The break leaves the switch,
						// so the per-touch loop and panning are skipped this frame.
						if(Mathf.Abs(touchZero.deltaPosition.y) > Mathf.Abs(touchZero.deltaPosition.x))
						{
							MainCamera.transform.RotateAround(new Vector3(MainCamera.transform.position.x, GameManager.LookUpPos.y, GameManager.LookUpPos.z), Vector3.left , 
					                                  touchZero.deltaPosition.y * Time.deltaTime * ySpeed * 1f);
							break;
						}
					}
					
					// Positions one frame earlier: the current position minus this frame's delta.
					Vector2 touch0OriginalPos = touchZero.position - touchZero.deltaPosition;
					Vector2 touch1OriginalPos = touchOne.position - touchOne.deltaPosition;
					
					/* get deltaPos between touchzero and touchone */
					float originalDeltaPos = (touch0OriginalPos - touch1OriginalPos).magnitude;
					float currentDeltaPos = (touchZero.position - touchOne.position).magnitude;
					
					// Positive when the fingers close. For example, fingers 200 px apart last
					// frame and 180 px now give 20, which moves the camera 0.4 units back along
					// its forward axis; spreading the fingers moves it forward.
					float delta = originalDeltaPos - currentDeltaPos;
					
					MainCamera.transform.position -= MainCamera.transform.forward * delta* 0.02f;
					
					// Any pinch change ends the frame here; only an exactly zero change falls
					// through to the per-touch handling.
					if(Mathf.Abs(delta) > 0)
						break;
				}
				// Began phases assign roles and Ended or Canceled phases release them, one touch
				// at a time.
				for (var i=0;i<Input.touchCount;i++)
				{
					var thisTouch = Input.touches[i];
					
					Vector3 vSpaceTouch = new Vector3();
					vSpaceTouch.x = thisTouch.position.x;
					vSpaceTouch.y = thisTouch.position.y;
					vSpaceTouch.z = 0f;
	        		// Touch y is flipped so Rect.Contains can test against the GUI-space rects.
	        		Vector3 guiPosition = ConvertSpaceToGUICoor(vSpaceTouch);
					
					if (thisTouch.phase == TouchPhase.Began)	
					{
						// A d-pad press takes the nav role and starts moving at once. A press
						// inside the pad but between the direction rects stops the player and
						// frees the role.
						if(rectBtnNav.Contains(guiPosition))
						{
							if(rectBtnUp.Contains(guiPosition))
							{
								fingerForNav = thisTouch.fingerId;
								
								isBtnUpClick = true;
								onClickBtnUp();
							}
							else if(rectBtnDown.Contains(guiPosition))
							{
								fingerForNav = thisTouch.fingerId;
								
								isBtnDownClick = true;
								onClickBtnDown();
							}
							else if(rectBtnLeft.Contains(guiPosition))
							{
								fingerForNav = thisTouch.fingerId;
								
								isBtnLeftClick = true;
								onClickBtnLeft();
							}
							else if(rectBtnRight.Contains(guiPosition))
							{
								fingerForNav = thisTouch.fingerId;

								isBtnRightClick = true;
								onClickBtnRight();
							}
							else
							{
								//stop move player
								PlayserScript.isMoving = false;
								PlayserScript.SetSpeed(0);
								
								currentDirection = 0;
								isBtnUpClick = false;
								isBtnDownClick = false;
								isBtnLeftClick = false;
								isBtnRightClick = false;
								
								fingerForNav = -1;
							}
						}					
						else if(rectBtnBomb.Contains(guiPosition))
						{
							// Bomb and pause only mark themselves pressed here; their action fires
							// on release inside the same rect.
							fingerForBomb = thisTouch.fingerId;
							isBtnBombClick = true;
						}
						else if(rectBtnPause.Contains(guiPosition))
						{
							fingerForBomb = thisTouch.fingerId;
							isBtnPauseClick = true;
						}
						else if(fingerForCam < 0)
						{
							// Any other press becomes the camera finger unless one is already
							// held; further fingers are ignored.
							fingerForCam = thisTouch.fingerId;
						}
					}
					//get touch release
					if(thisTouch.phase == TouchPhase.Canceled || thisTouch.phase == TouchPhase.Ended)
					{
						// A released finger is matched against the roles in the order camera,
						// bomb/pause, nav, so it frees only one role.
						if(thisTouch.fingerId == fingerForCam)
						{
							fingerForCam = -1;
						}
						else if (thisTouch.fingerId == fingerForBomb)
						{
							fingerForBomb = -1;
							

							// A finger that slid off the button before lifting places no bomb and
							// opens no pause menu, but the pressed flags are still cleared.
							if(rectBtnBomb.Contains(guiPosition))
							{
								onClickBtnBomb();
							}							
							else if(rectBtnPause.Contains(guiPosition))
							{
								onClickBtnPause();
							}
							//reset other flags
							isBtnBombClick = false;
							isBtnPauseClick = false;
						}
						else if (thisTouch.fingerId == fingerForNav)
						{
							//stop move player
							PlayserScript.isMoving = false;
							PlayserScript.SetSpeed(0);
							
							fingerForNav = -1;
							
							isBtnUpClick = false;
							isBtnDownClick = false;
							isBtnLeftClick = false;
							isBtnRightClick = false;
						}
					}				
				}
				//manage camera scroll
				if(fingerForCam >= 0)
				{	
					Touch touch4Cam;
					// The touch is found by fingerId because its index in Input.touches can change
					// between frames. Only Moved frames pan, scaled by deltaTime, xSpeed or
					// ySpeed, and 0.1.
					if(TryGetTouch(fingerForCam, out touch4Cam) && touch4Cam.phase == TouchPhase.Moved)
					{
						MainCamera.transform.Translate(-Vector3.right * touch4Cam.deltaPosition.x * Time.deltaTime * xSpeed * 0.1f, Space.Self);
						MainCamera.transform.Translate(-Vector3.forward * touch4Cam.deltaPosition.y * Time.deltaTime * ySpeed * 0.1f, Space.Self);
					}
				}
				//manage player control
				if(fingerForNav >= 0)
				{
					Touch touch4Nav;
					if(TryGetTouch(fingerForNav, out touch4Nav) && touch4Nav.phase == TouchPhase.Moved)
					{
						Vector3 vSpaceTouch4Nav = new Vector3();
						vSpaceTouch4Nav.x = touch4Nav.position.x;
						vSpaceTouch4Nav.y = touch4Nav.position.y;
						vSpaceTouch4Nav.z = 0f;
		        		Vector3 guiPosition4Nav = ConvertSpaceToGUICoor(vSpaceTouch4Nav);
						//check if the position still fall down in navigation rect or not
						int newNavDirection = 0;
						if(rectBtnNav.Contains(guiPosition4Nav))
						{
							if(rectBtnUp.Contains(guiPosition4Nav))
							{
								newNavDirection = InputController.MOVE_DIRECTION_UP;
							}
							else if(rectBtnDown.Contains(guiPosition4Nav))
							{
								newNavDirection = InputController.MOVE_DIRECTION_BOTTOM;
							}
							else if(rectBtnLeft.Contains(guiPosition4Nav))
							{
								newNavDirection = InputController.MOVE_DIRECTION_LEFT;
							}						
							else if(rectBtnRight.Contains(guiPosition4Nav))
							{
								newNavDirection = InputController.MOVE_DIRECTION_RIGHT;
							}
						}
						//check if the direction is changed
						if(newNavDirection > 0 && newNavDirection != currentDirection)
						{
							if(newNavDirection == InputController.MOVE_DIRECTION_UP)
							{			
								isBtnUpClick = true;
								
								isBtnDownClick = false;
								isBtnLeftClick = false;
								isBtnRightClick = false;
								
								onClickBtnUp();
							}
							else if(newNavDirection == InputController.MOVE_DIRECTION_BOTTOM)
							{						
								isBtnDownClick = true;
								
								isBtnUpClick = false;
								isBtnLeftClick = false;
								isBtnRightClick = false;

								onClickBtnDown();
							}
							else if(newNavDirection == InputController.MOVE_DIRECTION_LEFT)
							{	
								isBtnLeftClick = true;
								
								isBtnUpClick = false;
								isBtnDownClick = false;
								isBtnRightClick = false;
								
								onClickBtnLeft();
							}						
							else if(newNavDirection == InputController.MOVE_DIRECTION_RIGHT)
							{
								isBtnRightClick = true;
								
								isBtnUpClick = false;
								isBtnDownClick = false;
								isBtnLeftClick = false;
								
								onClickBtnRight();
							}							
						}
					}
				}
			}
		break;	
		default:
			// Mouse down on a direction starts moving at once, bomb and pause only mark themselves
			// pressed, and a click anywhere else clears every flag.
			if (Input.GetMouseButtonDown(0)) {
    			Vector3 tempGUIPosition = ConvertSpaceToGUICoor(GetMousePosition());
				
				if(rectBtnUp.Contains(tempGUIPosition))
				{
					isBtnUpClick = true;
					
					onClickBtnUp();
				}
				else if (rectBtnDown.Contains(tempGUIPosition))
				{
					isBtnDownClick = true;
					
					onClickBtnDown();
				}
				else if (rectBtnLeft.Contains(tempGUIPosition))
				{
					isBtnLeftClick = true;
					
					onClickBtnLeft();
				}
				else if (rectBtnRight.Contains(tempGUIPosition))
				{	
					isBtnRightClick = true;
					
					onClickBtnRight();
				}
				else if (rectBtnBomb.Contains(tempGUIPosition))
	    		{
					isBtnBombClick = true;
				}
				else if (rectBtnPause.Contains(tempGUIPosition))
	    		{
					isBtnPauseClick = true;
				}
				else
				{
					isBtnUpClick = false;
					isBtnDownClick = false;
					isBtnLeftClick = false;
					isBtnRightClick = false;
					isBtnBombClick = false;
					isBtnPauseClick = false;
				}						
				
			}
			else if (Input.GetMouseButtonUp(0)) {
				// Release fires bomb or pause only while still over the button it went down on,
				// then clears all flags and stops the player, so any mouse release ends movement.
				Vector3 tempGUIPosition = ConvertSpaceToGUICoor(GetMousePosition());
				
				if(isBtnUpClick)
				{
    				if(rectBtnUp.Contains(tempGUIPosition))
    				{
					}					
				}
				else if(isBtnDownClick)
				{
    				if(rectBtnDown.Contains(tempGUIPosition))
    				{
					}
				}
				if(isBtnLeftClick)
				{
    				if(rectBtnLeft.Contains(tempGUIPosition))
    				{
    					
					}					
				}
				if(isBtnRightClick)
				{			
    				if(rectBtnRight.Contains(tempGUIPosition))
    				{
					}					
				}				
				if(isBtnBombClick)
				{			
    				if(rectBtnBomb.Contains(tempGUIPosition))
    				{
	    				onClickBtnBomb();
					}
				}				
				if(isBtnPauseClick)
				{			
    				if(rectBtnPause.Contains(tempGUIPosition))
    				{
	    				onClickBtnPause();
					}
				}
				
				isBtnUpClick = false;
				isBtnDownClick = false;
				isBtnLeftClick = false;
				isBtnRightClick = false;
				isBtnBombClick = false;
				isBtnPauseClick = false;
				
				PlayserScript.isMoving = false;
				PlayserScript.SetSpeed(0);
			}
			else if (Input.GetMouseButton(0) && !isBtnUpClick && !isBtnDownClick && !isBtnLeftClick && !isBtnRightClick && !isBtnBombClick) {
				MainCamera.transform.Translate(-Vector3.right * Input.GetAxis("Mouse X") * xSpeed * 0.02f, Space.Self);
				MainCamera.transform.Translate(-Vector3.forward * Input.GetAxis("Mouse Y") * ySpeed * 0.01f, Space.Self);
			}
		break;	}
	}
	
	//find the active touch that belongs to the given finger
	private bool TryGetTouch(int fingerId, out Touch touch)
	{
		// Linear scan over the current touches; returns false with a default Touch when the finger
		// is no longer reported.
		for (int i = 0; i < Input.touchCount; i++)
		{
			touch = Input.GetTouch(i);
			if (touch.fingerId == fingerId)
				return true;
		}
		touch = new Touch();
		return false;
	}
	
	void LateUpdate()
	{
	}

	/// <summary>
	/// Each d-pad button picks one of two regions of the textButtons atlas by its pressed flag.
	/// </summary>
	void OnGUI()
	{	
		//draw nav button
		GUI.color = transparentColor;
		if(!isBtnUpClick)
			GUI.DrawTextureWithTexCoords(rectBtnUpView, textButtons, new Rect(0.53808594f, 0.8066406f, 0.19335938f, 0.19335938f));
		else
			GUI.DrawTextureWithTexCoords(rectBtnUpView, textButtons, new Rect(0.53808594f, 0.29785156f, 0.19335938f, 0.19335938f));	
		
		if(!isBtnDownClick)
			GUI.DrawTextureWithTexCoords(rectBtnDownView, textButtons, new Rect(0.80859375f, 0.8066406f, 0.19335938f, 0.19335938f));
		else
			GUI.DrawTextureWithTexCoords(rectBtnDownView, textButtons, new Rect(0.80859375f, 0.29785156f, 0.19335938f, 0.19335938f));	
		
		if(!isBtnLeftClick)
			GUI.DrawTextureWithTexCoords(rectBtnLeftView, textButtons, new Rect(0f, 0.8066406f, 0.19335938f, 0.19335938f));
		else
			GUI.DrawTextureWithTexCoords(rectBtnLeftView, textButtons, new Rect(0, 0.29785156f, 0.19335938f, 0.19335938f));	

		if(!isBtnRightClick)
			GUI.DrawTextureWithTexCoords(rectBtnRightView, textButtons, new Rect(0.2685547f, 0.8066406f, 0.19335938f, 0.19335938f));
		else
			GUI.DrawTextureWithTexCoords(rectBtnRightView, textButtons, new Rect(0.2685547f, 0.29785156f, 0.19335938f, 0.19335938f));	

		//Draw bomb button
		GUI.color = solidColor;
		// The bomb button disappears once no bombs are left.
		if(maxBombNumber > 0)
		{
			if(!isBtnBombClick)
				GUI.DrawTexture(rectBtnBomb, textBomb);
			else
				GUI.DrawTexture(rectBtnBomb, textBombActive);
		}
		
		//Draw pause button
		if(!isBtnPauseClick)
			GUI.DrawTexture(rectBtnPause, textPause);
		else
			GUI.DrawTexture(rectBtnPause, textPauseActive);
		
		
		//Draw Item List
		GUI.BeginGroup (rectItems);

		// Inside the group, the item rects are relative to the top-left corner of rectItems.
		GUI.DrawTexture (rectBomb, textBombItem);
		GUI.Label(rectBombNumber , "x" + numberBomb, textItemNumberStyle);
		
		GUI.DrawTexture (rectShoe, textShoe);
		GUI.Label(rectShoeNumber , "x" + numberShoe, textItemNumberStyle);
		
		GUI.DrawTexture (rectFire, textFire);
		GUI.Label(rectFireNumber , "x" + numberFire, textItemNumberStyle);

		GUI.DrawTexture (rectHeart, textHeart);
		GUI.Label(rectHeartNumber , "x" + numberHeart, textItemNumberStyle);

		GUI.EndGroup ();
		
		
		//Draw Score
		GUI.Label(rectScoreNumber , "Score: " + score, textScoreNumberStyle);
	}
	
	void InitRect()
	{
		// Layout is authored for a 720-pixel-high screen and scaled by height only. At 1080 px
		// ratioV is 1.5, so the up button is drawn at (180, 690) with size 120; right-side
		// elements are measured back from Screen.width.
		float ratioV = 1 * Screen.height / 720f;
		
		rectBtnUpView = new Rect(120 * ratioV, Screen.height - 260 * ratioV, 80 * ratioV, 80 * ratioV);
		rectBtnDownView = new Rect(120 * ratioV, Screen.height - 100 * ratioV, 80 * ratioV, 80 * ratioV);
		rectBtnLeftView = new Rect(40 * ratioV, Screen.height - 180 * ratioV, 80 * ratioV, 80 * ratioV);
		rectBtnRightView = new Rect(200 * ratioV, Screen.height - 180 * ratioV, 80 * ratioV, 80 * ratioV);
		
		rectBtnUp = new Rect(120 * ratioV, Screen.height - 260 * ratioV, 150 * ratioV, 150 * ratioV);
		// Each hit rect is re-centred on its drawn button and pushed 20 GUI pixels (unscaled) away
		// from the pad centre, so the larger area extends outward.
		rectBtnUp.center = rectBtnUpView.center + new Vector2(0, -20);
		rectBtnDown = new Rect(120 * ratioV, Screen.height - 100 * ratioV, 150 * ratioV, 150 * ratioV);
		rectBtnDown.center = rectBtnDownView.center + new Vector2(0, 20);
		rectBtnLeft = new Rect(40 * ratioV, Screen.height - 180 * ratioV, 150 * ratioV, 150 * ratioV);
		rectBtnLeft.center = rectBtnLeftView.center + new Vector2(-20, 0);
		rectBtnRight = new Rect(200 * ratioV, Screen.height - 180 * ratioV, 150 * ratioV, 150 * ratioV);
		rectBtnRight.center = rectBtnRightView.center + new Vector2(20, 0);

		// Covers the whole pad; a press here outside every direction rect counts as a stop.
		rectBtnNav  = new Rect(10 * ratioV, Screen.height - 300 * ratioV, 300 * ratioV, 300 * ratioV);
		rectBtnBomb  = new Rect(Screen.width - 220 * ratioV, Screen.height - 180 * ratioV, 128 * ratioV, 128 * ratioV);
		rectBtnPause  = new Rect(Screen.width - 120 * ratioV, 30 * ratioV, 100 * ratioV, 100 * ratioV);

		rectItems = new Rect(Screen.width - 660 * ratioV, Screen.height - 100 * ratioV, 500 * ratioV, 128* ratioV);

		rectBomb  = new Rect(0 * ratioV, 0 , 64 * ratioV, 64 * ratioV);
		rectShoe = new Rect(100 * ratioV, 0, 64* ratioV, 64* ratioV);
		rectFire = new Rect(200 * ratioV, 0, 64* ratioV, 64* ratioV);
		rectHeart = new Rect(300 * ratioV, 0, 64* ratioV, 64* ratioV);
		
		rectBombNumber = new Rect(65 * ratioV, 20 * ratioV, 64* ratioV, 64* ratioV);
		rectShoeNumber = new Rect(165 * ratioV, 20 * ratioV, 64* ratioV, 64* ratioV);
		rectFireNumber = new Rect(255 * ratioV, 20 * ratioV, 64* ratioV, 64* ratioV);
		rectHeartNumber = new Rect(370 * ratioV, 20 * ratioV, 64* ratioV, 64* ratioV);
		
		rectScoreNumber = new Rect(100 * ratioV, 20 * ratioV, 300* ratioV, 70* ratioV);
	}
	
	void InitStyle()
	{
		float ratioV = 1* Screen.height / 720f;
		
		// Both styles start from the skin's ItemText style and are copies, so resizing them leaves
		// MainSkin unchanged. At 1080 px the item font is 45 and the score font 75.
		textItemNumberStyle = new GUIStyle(MainSkin.GetStyle("ItemText"));
		textItemNumberStyle.fontSize = Mathf.RoundToInt(30* ratioV);
		
		textScoreNumberStyle = new GUIStyle(MainSkin.GetStyle("ItemText"));
		textScoreNumberStyle.fontSize = Mathf.RoundToInt(50* ratioV);
	}
	
	/// <summary>
	/// Static pass-throughs to the fields of staticScript, so other scripts can read and change the
	/// HUD counters without a reference; OnGUI shows the new values on its next call.
	/// </summary>
	public static int MaxBombNumber
	{
		get
		{
			return staticScript.maxBombNumber;
		}
		set
		{
			staticScript.maxBombNumber = value;
		}
	}
	
	public static int NumberBomb
	{
		get
		{
			return staticScript.numberBomb;
		}
		set
		{
			staticScript.numberBomb = value;
		}
	}
	
	public static int NumberShoe
	{
		get
		{
			return staticScript.numberShoe;
		}
		set
		{
			staticScript.numberShoe = value;
		}
	}
	
	public static int NumberFire
	{
		get
		{
			return staticScript.numberFire;
		}
		set
		{
			staticScript.numberFire = value;
		}
	}
	
	public static int NumberHeart
	{
		get
		{
			return staticScript.numberHeart;
		}
		set
		{
			staticScript.numberHeart = value;
		}
	}
	
	public static int Score
	{
		get
		{
			return staticScript.score;
		}
		set
		{
			staticScript.score = value;
		}
	}
	
	//private methods
	void onClickBtnUp()
	{
		// Directions are taken from this controller's transform, not the camera's, and the shoe
		// count is passed as the speed.
		currentDirection = InputController.MOVE_DIRECTION_UP;
		
		Player.forward = transform.forward;
		PlayserScript.isMoving = true;
		PlayserScript.SetSpeed(numberShoe);
    }
	
	void onClickBtnDown()
	{
		currentDirection = InputController.MOVE_DIRECTION_BOTTOM;
		
		Player.forward = -transform.forward;
		PlayserScript.isMoving = true;
		PlayserScript.SetSpeed(numberShoe);
  	}
	
	void onClickBtnLeft()
	{
		currentDirection = InputController.MOVE_DIRECTION_LEFT;
		
		Player.forward = -transform.right;
		PlayserScript.isMoving = true;
		PlayserScript.SetSpeed(numberShoe);
  	}
	
	void onClickBtnRight()
	{
		currentDirection = InputController.MOVE_DIRECTION_RIGHT;
		
		Player.forward = transform.right;
		PlayserScript.isMoving = true;
		PlayserScript.SetSpeed(numberShoe);
  	}
	
	void onClickBtnBomb()
	{
		//put bomb on the grid cell under the player
		UnityEngine.Debug.Log("onClickBtnBomb");

		//check number bomb
		if(maxBombNumber > 0)
		{
			// Each bomb costs 2 points without going below zero: a score of 5 becomes 3, and a
			// score of 2 or less becomes 0.
			if(score > 2)
			{
				score = score - 2;
			}
			else
			{
				score = 0;
			}
			Vector3 newBombPos = new Vector3(0,1,0);
			// Snaps to the nearest whole unit at height 1: a player at x 2.6, z -1.4 gets a bomb
			// at (3, 1, -1).
			newBombPos.x = 1 * Mathf.RoundToInt(Player.transform.position.x/1);
			newBombPos.z = 1 * Mathf.RoundToInt(Player.transform.position.z/1);
			GameObject newBomb = Instantiate(Bomb, newBombPos, Quaternion.identity) as GameObject;
			newBomb.tag = "bomb";
			newBomb.layer = 15;
			
			//set bomb's row index
			//this is used to control the explosion
			BombController bombCtrl = newBomb.GetComponent<BombController>();
			// rowIndex works out to 5 - z and colIndex to x + 8, so a bomb at x 3, z -1 gets row
			// 6, column 11.
			bombCtrl.rowIndex = -Mathf.RoundToInt(-5 + newBombPos.z);
			bombCtrl.colIndex = Mathf.RoundToInt(8 + newBombPos.x);
			// The explosion level follows the fire item count, capped at 7.
			bombCtrl.level = Mathf.Min(7, numberFire);
			bombCtrl.TimeToDestroy = GameManager.BombTimeToDistroy;
			//minus bomb number
			maxBombNumber--;
		}
	}
	
	void onClickBtnPause()
	{
		// timeScale 0 halts motion driven by Time.deltaTime. PauseStatus is set before the menu
		// object is activated, and deactivating this object stops Update and OnGUI until it is
		// re-enabled, when OnEnable resets the input state.
		Time.timeScale = 0;

		MenuControll.GetComponent<PauseMenu>().PauseStatus = 0;

		MenuControll.SetActive(true);
		gameObject.SetActive(false);
	}
		
	private void MovePlayer()
	{
		// Moves the player's rigidbody Speed units per second along the player's forward axis.
		Player.rigidbody.MovePosition(Player.rigidbody.position + Player.forward * Speed * Time.deltaTime);
	}
	
	public static Vector3 GetMousePosition()
	{
		switch(Application.platform)
		{
		case RuntimePlatform.Android:
		case RuntimePlatform.IPhonePlayer:
            // On touch platforms the first touch stands in for the mouse; with no touch, the
            // returned point lies off screen and outside every button rect.
            if (Input.touchCount > 0)
            {	
            	Vector3 vSpace = new Vector3();
            	vSpace.x = Input.GetTouch(0).position.x;
            	vSpace.y = Input.GetTouch(0).position.y;
            	vSpace.z = 0f;
                return vSpace;
            }
            else
			{
            	return new Vector3( -1f, -1f, 0f); //use -1 to return nothing
			}
		default:
			return Input.mousePosition;
		}
	}
	
	public static Vector3 ConvertSpaceToGUICoor(Vector3 vSpace)
	{
		Vector3 ret = new Vector3();
		ret.x = vSpace.x;
		// Screen space has its origin at the bottom-left and GUI space at the top-left: at height
		// 720 a touch at y 100 becomes GUI y 620, while x and z pass through.
		ret.y = Screen.height - vSpace.y;
		ret.z = vSpace.z;
		return ret;
	}

	public static Vector3 GetGUICoorByMousePosit()
	{
		// Pointer position already flipped into GUI space.
		Vector3 gPos = GetMousePosition();
		return ConvertSpaceToGUICoor(gPos);
	}
}
