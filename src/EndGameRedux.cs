/*
 * Shows the end-of-game screen and returns to the first scene. A five-second countdown in Update
 * starts looping audio once, about one second in. When it reaches zero, a touch hides the win
 * text, shows the loading texture and loads scene 0. OnGUI shows a skip prompt only once skipping
 * is allowed.
 */
using UnityEngine;

public class EndGameRedux : MonoBehaviour 
{
	private bool _canSkip;
	private float _waitTime = 5f;
	private bool _canPlayAudio;

	public GUITexture levelLoading;
	public GUIText youWin;
	
	// Your Skins
	public GUISkin mySkin;

	// Use this for initialization
	void Start () {
		_canPlayAudio = true;
		youWin.transform.position = new Vector3(0.33f, 0.6f, 1f);
	}
	
	// Update is called once per frame
	void Update () {
		if(_waitTime <= 0)
		{
			_canSkip = true;
		}
		else
		{
			_waitTime -= Time.deltaTime;
		}
		
		// The flag makes this run once, when the timer first drops to 4 or below, so Play is not
		// restarted every frame.
		if(_waitTime <= 4 && _canPlayAudio)
		{
			audio.loop = true;
			audio.Play();	
			_canPlayAudio = false;
		}

		
		if(_canSkip)
		{
			for(int i = 0; i < Input.touchCount; i++)
			{
				if( Input.GetTouch(i).phase == TouchPhase.Began )
				{
					youWin.transform.position = new Vector3(5, 0.6f, 1f);
					levelLoading.transform.position = new Vector3(0.5f, 0.5f, 1f);
					
					Application.LoadLevel(0);
				}
			}
		}
	}
	

	void OnGUI () 
	{
		if(_canSkip)
		{
			GUI.skin = mySkin;
			GUI.Label(new Rect((Screen.width / 2) - 150, Screen.height - 40, 400, 50), "Touch screen to skip");
		}
	}
}
