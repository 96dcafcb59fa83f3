/*
 * Runs the main menu as a set of screens, one drawing method per screen. OnGUI calls whichever
 * method currentGUIMethod holds, and buttons change screens by reassigning it. Awake makes sure a
 * LevelMaster exists. Start loads the saved preferences, or saves defaults for missing or
 * out-of-range values. The level lists write the chosen mode and level into LevelMaster's static
 * fields before loading a scene. The speed and calibration screens save their slider values only
 * when Back is pressed.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
	
	public Texture2D calibrateSlider;
	public Texture2D calibrateAdjust;
	public Texture2D speedSlider;
	public Texture2D speedAdjust;
	
	public Texture2D tiltButton;
	public Texture2D tiltButtonOff;
	public Texture2D touchButton;
	public Texture2D touchButtonOff;
	
	public GUISkin mySkin;
	public GUISkin mySkinLarge;
	public GUISkin mySkinControls;
	public GUISkin mySkinBack;
	public GUISkin mySkinCalibrate;
	public GUISkin mySkinExit;
	public GUISkin mySkinOptions;
	public GUISkin mySkinSpeed;
	public GUISkin mySkinStart;
	public GUISkin mySkinRedux;
	public GUISkin mySkinRetro;
	public Transform levelMasterPrefab;
	public GUITexture levelLoading;
	
	public GameObject myMusic;
	
	float _speedSliderValue;
	float _calibrateSliderValue;
	// For Paddle Speed
	float _paddleSpeedLow = 100;
	float _paddleSpeedHigh = 300;
	
	// For Deadzone
	float _paddleDeadLow = -0.04f;
	float _paddleDeadHigh = 0.04f;
	
	/// <summary>
	/// 50 lies outside the 20 grid cells, so it means nothing is selected.
	/// </summary>
	int _selGrid = 50;
	
	 int _levelsCompleted;
	 int _retrosCompleted;
	bool _isTilt;
	
	/// <summary>
	/// This holds the current screen; OnGUI calls it on every GUI event.
	/// </summary>
	delegate void GUIMethod();
	GUIMethod currentGUIMethod;
	
	Texture2D tiltButtonCurrent;
	Texture2D touchButtonCurrent;

	
	void Awake()
	{
		// A new LevelMaster is made only when no object tagged LevelMaster is found, which avoids
		// duplicates on returning to the menu.
		GameObject LM = GameObject.FindGameObjectWithTag("LevelMaster");
		if(LM == null)
		{
			Instantiate(levelMasterPrefab, Vector3.zero, Quaternion.identity);
		}
	}


	// Use this for initialization
	void Start () 
	{
		// The in-game pause sets the time scale to 0, so this resets it before the menu runs.
		Time.timeScale = 1f;
		currentGUIMethod = MenuMain;
		
		int isTilt = PlayerPrefs.GetInt("isTilt", 1);
		if( isTilt == 1)
		{
			_isTilt = true;
		}
		else
		{
			_isTilt = false;
		}
				
		// GetInt returns 0 when the key is missing, so level 1 is always unlocked and saved.
		_levelsCompleted = PlayerPrefs.GetInt("levelsCompleted");
		if(_levelsCompleted < 1)
		{
			_levelsCompleted = 1;
			PlayerPrefs.SetInt("levelsCompleted", _levelsCompleted);
		}
				
		_retrosCompleted = PlayerPrefs.GetInt("retrosCompleted");
		if(_retrosCompleted < 1)
		{
			_retrosCompleted = 1;
			PlayerPrefs.SetInt("retrosCompleted", _retrosCompleted);
		}
		
		_speedSliderValue = PlayerPrefs.GetFloat("paddleSpeed");
		// Set Defaults if not set
		if(_speedSliderValue < _paddleSpeedLow || _speedSliderValue > _paddleSpeedHigh)
		{	
			// The default is the midpoint of the range: (300 - 100) * 0.5 + 100 = 200.
			_speedSliderValue = ((_paddleSpeedHigh - _paddleSpeedLow) * 0.5f) + _paddleSpeedLow;
			PlayerPrefs.SetFloat("paddleSpeed", _speedSliderValue);
		}
		
		_calibrateSliderValue = PlayerPrefs.GetFloat("paddleDeadZone");
		// Set Defaults if not set
		if(_calibrateSliderValue< _paddleDeadLow || _calibrateSliderValue > _paddleDeadHigh)
		{
			_calibrateSliderValue = 0f;
			PlayerPrefs.SetFloat("paddleDeadZone", _calibrateSliderValue);
		}
		
		// Starts the music object each time the menu scene starts.
		Instantiate(myMusic, Vector3.zero, Quaternion.identity);
	}
	
	void MenuMain()
	{
		GUI.BeginGroup (new Rect ((Screen.width * 0.5f) - 75, (Screen.height*0.5f) - 50, 200, 200));
		
		GUI.skin = mySkinStart;
        if( GUI.Button(new Rect(15f, 0f, 150, 50), "") )
        {
            currentGUIMethod = MenuStart;
        }
		
		GUI.skin = mySkinOptions;
        if( GUI.Button(new Rect(0, 65f, 175, 50), "") )
        {
            currentGUIMethod = MenuOptions;
        }

		GUI.skin = mySkinExit;
		if( GUI.Button(new Rect(35, 130, 100, 50), "") )
		{
			Application.Quit();
		}
		
		// Quit if be escape key
			if(Input.GetKeyUp(KeyCode.Escape))
			{
				Application.Quit();
			}
		
        GUI.EndGroup();
		
		
		GUI.BeginGroup (new Rect ((Screen.width*0.12f), (Screen.height * 0.5f) - 25, 200, 200));
		GUI.skin = mySkinControls;

		// The highlighted textures show which control mode is active. They are chosen again on
		// each call, so a click takes effect on the next GUI event.
		if(_isTilt)
		{
			tiltButtonCurrent = tiltButton;
			touchButtonCurrent = touchButtonOff;
		}
		else
		{
			tiltButtonCurrent = tiltButtonOff;
			touchButtonCurrent = touchButton;			
		}
		
		
		  // The choice is saved right away as 1 for tilt or 0 for touch, and the load screen reads
		  // it.
		  if( GUI.Button(new Rect(0f, 0f, 200, 40), tiltButtonCurrent) )
        {
            _isTilt = true;
			PlayerPrefs.SetInt("isTilt", 1);
        }
		
		  if( GUI.Button(new Rect(0f, 40f, 200, 40), touchButtonCurrent) )
        {
             _isTilt = false;
			PlayerPrefs.SetInt("isTilt", 0);
        }
		GUI.EndGroup();
	}
	
	void MenuStart()
	{
		GUI.BeginGroup (new Rect ((Screen.width * 0.5f) - 200, (Screen.height*0.5f) - 75, 425, 300));
		GUI.skin = mySkinRedux;
		if( GUI.Button(new Rect(0f, 0f, 200, 150), "") )
        {
            currentGUIMethod = ReduxMenuList;
			

        }
		GUI.skin = mySkinRetro;
        if( GUI.Button(new Rect(210f, 0f, 200, 150), "") )
        {
            currentGUIMethod = RetroMenuList;
        }
		
		GUI.skin = mySkinBack;
		if( GUI.Button(new Rect(125f, 160f, 150, 50), "") )
		{
			currentGUIMethod = MenuMain;
		}
		
      	GUI.EndGroup();
	}

	void RetroMenuList()
	{
		 // Resetting each call means SelectionGrid returns a cell index only on the event it is
		 // clicked; otherwise it returns 50.
		 _selGrid = 50; 
		GUI.BeginGroup (new Rect ((Screen.width * 0.5f) - 170, (Screen.height*0.5f) - 150, 350, 400));
		GUI.skin = mySkinLarge;
		// The first _retrosCompleted cells show their numbers, and the rest show "?".
		string[] gridcontent = new string[20];
		for(int i = 0; i < 20; i++)
		{
			if(i < _retrosCompleted)
				gridcontent[i] = (i+1).ToString();
			else
				gridcontent[i] = "?";
		}
	     // Five columns give four rows for the 20 cells.
	     _selGrid = GUI.SelectionGrid(new Rect (0, 0, 350, 225), _selGrid, gridcontent, 5);
		// This reduces to _selGrid < _retrosCompleted. With 3 completed, cells 0 to 2 start a
		// level, while cell 3 gives 5 <= 4 and does nothing, as does the 50 sentinel.
		if(_selGrid + 2 <= _retrosCompleted +1)
		{
			myMusic = new GameObject();
			
			LevelMaster.isRetro = true;			
			// For cell 2, nextLevel is 26 and currLevel is 3, and scene 26 loads. Cell 0 loads
			// scene 23 instead of 24.
			LevelMaster.nextLevel = _selGrid + 24;
			LevelMaster.currLevel = _selGrid + 1;
			Instantiate(levelLoading, new Vector3(0.5f, 0.5f, 1f), Quaternion.identity);
			if( _selGrid == 0 )
				Application.LoadLevel(23);
			else
				Application.LoadLevel(_selGrid + 24);	
			
			// Disabling stops OnGUI, so no further clicks are handled while the scene loads.
			enabled = false;
		}
		GUI.skin = mySkinBack;
		if( GUI.Button(new Rect(100, 250, 150, 50), "") )
		{
			currentGUIMethod = MenuStart;	
		}
		
		
      	GUI.EndGroup();
	}
	
	void ReduxMenuList()
	{
		 _selGrid = 50; 
	
		GUI.BeginGroup (new Rect ((Screen.width * 0.5f)  - 170, (Screen.height*0.5f) - 150, 350, 400));
		GUI.skin = mySkinLarge;
		string[] gridcontent = new string[20];
		
		for(int i = 0; i < 20; i++)
		{
			if(i < _levelsCompleted)
				gridcontent[i] = (i+1).ToString();
			else
				gridcontent[i] = "?";
		}
		
	     _selGrid = GUI.SelectionGrid(new Rect (0, 0, 350, 225), _selGrid, gridcontent, 5);
		
		// This reduces to _selGrid < _levelsCompleted, so only unlocked, numbered cells start a
		// level.
		if(_selGrid + 2 <= _levelsCompleted +1)
		{
			myMusic = new GameObject();
			
			LevelMaster.isRetro = false;
			
			// For cell 4, nextLevel is 6 and currLevel is 5. Cell 0 loads scene 1 instead of 2.
			LevelMaster.nextLevel = _selGrid + 2;
			LevelMaster.currLevel = _selGrid + 1;
			Instantiate(levelLoading, new Vector3(0.5f, 0.5f, 1f), Quaternion.identity);
			if( _selGrid == 0 )
				Application.LoadLevel(1);
			else
				Application.LoadLevel(_selGrid + 2);	
			
			enabled = false;
		}
		
		GUI.skin = mySkinBack;
		if( GUI.Button(new Rect(100, 250, 150, 50), "") )
		{
			currentGUIMethod = MenuStart;	
		}
		
        GUI.EndGroup();
	}
	
	void MenuOptions()
	{
		GUI.BeginGroup (new Rect ((Screen.width * 0.5f) - 75, (Screen.height*0.5f) - 50, 200, 200));

		GUI.skin = mySkinSpeed;
        if( GUI.Button(new Rect(20, 0, 150, 50), "") )
        {
            currentGUIMethod = MenuSpeed;
        }
        
		GUI.skin = mySkinCalibrate;
		if( GUI.Button(new Rect(0, 65, 200, 50), "") )
        {
            currentGUIMethod = MenuCalibrate; 
        }
		
		GUI.skin = mySkinBack;
		if( GUI.Button(new Rect(35, 130, 130, 50), "") )
		{					
			currentGUIMethod = MenuMain;
		}
        
      GUI.EndGroup();
	}
	
	void MenuSpeed()
	{
		// Make a group on the center of the screen
		GUI.BeginGroup (new Rect ((Screen.width * 0.5f) - 150, (Screen.height*0.5f) - 50, 300, 300));
		GUI.Label(new Rect(0, 0, 300, 40), speedAdjust);
		GUI.Label(new Rect(0, 45, 300, 40), speedSlider);
		// The value stays within 100 to 300 and is saved only when Back is pressed.
		_speedSliderValue = GUI.HorizontalSlider(new Rect(0, 45, 300, 30), _speedSliderValue, _paddleSpeedLow, _paddleSpeedHigh);
		
		GUI.skin = mySkinBack;
		if( GUI.Button(new Rect(75, 130, 150, 50), "") )
		{
			PlayerPrefs.SetFloat("paddleSpeed", _speedSliderValue);	
			
			currentGUIMethod = MenuOptions;	
		}
		
		 GUI.EndGroup();
	}
	
	void MenuCalibrate()
	{
		GUI.BeginGroup (new Rect ((Screen.width * 0.5f) - 150, (Screen.height*0.5f) - 50, 300, 300));
		GUI.Label(new Rect(0, 0, 300, 40), calibrateAdjust);
		GUI.Label(new Rect(0, 45, 300, 40), calibrateSlider);
		// The slider shows the negated value and the result is negated back. Dragging the slider
		// to 0.03 stores -0.03. The range is symmetric, so the stored value also stays within
		// -0.04 to 0.04.
		_calibrateSliderValue = GUI.HorizontalSlider(new Rect(0, 45, 300, 30), _calibrateSliderValue * -1, _paddleDeadLow, _paddleDeadHigh) * -1;
			
		GUI.skin = mySkinBack;
		if( GUI.Button(new Rect(75, 130, 150, 50), "") )
		{
			// Leaving by Back saves the value, which the paddle later subtracts from its tilt
			// input.
			PlayerPrefs.SetFloat("paddleDeadZone", _calibrateSliderValue);	
			
			currentGUIMethod = MenuOptions;	
		}

		GUI.EndGroup();
	}
	
	// Your GUI Skin
	public void OnGUI ()
	{

		GUI.skin = mySkin;
		GUI.Label(new Rect(Screen.width * 0.5f -50, Screen.height-20, 150, 30), "by Jalmevo");
		
		// Draws whichever screen is current after the shared label.
		currentGUIMethod();
	}
}
