/*
 * Shows the control instructions before play, then moves on to the first level scene. Start
 * records level 1 and shows either the tilt or the touch message. Update leaves on a new touch or
 * when a 21-second countdown runs out. It picks scene 24 for retro mode and scene 2 otherwise, and
 * stores the choice in LevelMaster.nextLevel. OnGUI draws the remaining seconds and a prompt.
 */
using UnityEngine;

public class LoadScreen : MonoBehaviour {
	// Your Skins
	public GUISkin mySkin;
	public GUITexture levelLoading;
	
	public Transform tiltMessage;
	public Transform touchMessage;
	
	private bool _isRetro;

	private float _waitTime = 21;
	
	// Use this for initialization
	void Start () {
		
		_isRetro = LevelMaster.isRetro;
		
		LevelMaster.currLevel = 1;
		// An unset preference defaults to 1, so tilt is shown unless touch was chosen in the menu.
		int isTilt = PlayerPrefs.GetInt("isTilt", 1);
		if( isTilt == 1)
		{
			touchMessage.active = false;
			tiltMessage.active = true;
		}
		else
		{
			touchMessage.active = true;
			tiltMessage.active = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Check all touch events
		for(int i = 0; i < Input.touchCount; i++)
		{
			if( Input.GetTouch(i).phase == TouchPhase.Began )
			{
				Instantiate(levelLoading, new Vector3(0.5f, 0.5f, 1f), Quaternion.identity);	
				if(_isRetro)
				{
					LevelMaster.nextLevel = 24;
					Application.LoadLevel(24);
				}
				else
				{
					LevelMaster.nextLevel = 2;
					Application.LoadLevel(2);
				}
			}
		}		
		
			// The timeout takes the same path as a touch, so play starts even with no input.
			if(_waitTime <= 0)
			{
				Instantiate(levelLoading, new Vector3(0.5f, 0.5f, 1f), Quaternion.identity);	
				if(_isRetro)
				{
					LevelMaster.nextLevel = 24;	
					Application.LoadLevel(24);
				}
				else
				{
					LevelMaster.nextLevel = 2;
					Application.LoadLevel(2);
				}
			}
			else
			{
				_waitTime -= Time.deltaTime;
			}
	}
	
	void OnGUI ()
	{
		
		GUI.skin = mySkin;
		// "f0" rounds to whole seconds, so 20.6 shows as "21".
		GUI.Label(new Rect(Screen.width/2-5, 20, 50, 50), _waitTime.ToString("f0"));
		
		GUI.Label(new Rect(Screen.width/2-150, Screen.height-40, 400, 50), "Touch screen to continue");
		
	}
}
