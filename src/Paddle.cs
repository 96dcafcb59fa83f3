using UnityEngine;

public class Paddle : MonoBehaviour {
	
	public float max = 14;
	
	public  float touchSpeed = 1.5f;
	
	/// <summary>
	/// Touches cannot spawn a ball until 0.7 s after the scene starts.
	/// </summary>
	private float _ballTimer = 0.7f;
	
	private float _moveSpeed;
	
	private float _deadZone;
	
	private bool _canSpawnBall;
	
	private Transform _myTransform;
	
	private bool _isTilt;
		
	private int _touchCounter;
	
	private Touch _touchObj;
	
	public GUITexture leftBox;
	public GUITexture rightBox;
	
	private Touch phoneTouch;
	
	public Transform sparkPrefab;
	
	// Audio Clips	
	public AudioClip audioHit;
	public AudioClip audioPowerup;
	
	
	// Use this for initialization
	void Start () {
		// Cache my transform
		_myTransform = transform;

		_canSpawnBall = true;
		
		_moveSpeed = PlayerPrefs.GetFloat("paddleSpeed");
		_deadZone = PlayerPrefs.GetFloat("paddleDeadZone");
		
		// Touch steps scale with saved speed: the default 200 gives 1 unit per moved frame. This
		// runs before the retro boost, so touch speed is not raised.
		touchSpeed = _moveSpeed * 0.005f;
		
		int isTilt = PlayerPrefs.GetInt("isTilt", 1);
		if( isTilt == 1)
		{
			_isTilt = true;
		}
		else
		{
			_isTilt = false;
		}
		
		
		// Slightly Faster for Retro
		if(LevelMaster.isRetro)
		{
			// For example, 200 becomes 240 for tilt and keyboard.
			_moveSpeed *= 1.2f;
		}

	}
	
	// Update is called once per frame
	void Update () 
	{
		if(_ballTimer > 0)
		{
			_ballTimer -= Time.deltaTime;
		}
		
		if(_isTilt)
		{
			TiltControl();

		}
		else
		{
			TouchControl();
		}

		// keyboard input
		float moveHorz = Input.GetAxis ("Horizontal") * Time.deltaTime * _moveSpeed;
		_myTransform.position += new Vector3(moveHorz, 0, 0);
		
		// Set boundaries on the paddle
		if(_myTransform.position.x <= -max || _myTransform.position.x >= max)
		{
			float clampedXPosition = Mathf.Clamp(_myTransform.position.x, -max, max);
			_myTransform.position = new Vector3(clampedXPosition, _myTransform.position.y, _myTransform.position.z);
		}
		
		// Check for Space bar
        if( Input.GetKeyDown(KeyCode.Space) && _canSpawnBall)
        {
			// A ball launches only while playing, not while paused.
			if(BreakoutGame.SP.gameState == BreakoutGameState.playing)
			{
				_canSpawnBall = false;
            	BreakoutGame.SP.SpawnBall();
			}
        }
		
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			if(BreakoutGame.SP.gameState == BreakoutGameState.playing || BreakoutGame.SP.gameState == BreakoutGameState.pause)
			{
				if(BreakoutGame.SP.gameState == BreakoutGameState.pause)
				{
					Time.timeScale = 1f;
					BreakoutGame.SP.gameState = BreakoutGameState.playing;
				}
				else
				{
					// A time scale of 0 also freezes _ballTimer and tilt movement, since both use
					// deltaTime.
					Time.timeScale = 0f;
					BreakoutGame.SP.gameState = BreakoutGameState.pause;
					
				}
			}
		}
	}
	
	void TiltControl()
	{
		// Verify at start of game and if the delay from ball destruction has passed
		if(_canSpawnBall && BreakoutGame.SP.gameState == BreakoutGameState.playing && _ballTimer <= 0)
		{
			for(int i = 0; i < Input.touchCount; i++)
			{
				if( Input.GetTouch(i).phase == TouchPhase.Began )
				{
					_canSpawnBall = false;
	            	BreakoutGame.SP.SpawnBall();
					break;
				}
			}			
		}
		
		// Android Tilt Controls
		//-------------------------------
		Vector3 dir = Vector3.zero;
		//y acceleration due to original rotation
				
		dir.x = -Input.acceleration.y;
		
		// Subtracts the calibration offset so a resting tilt reads as zero.
		dir.x -= _deadZone;
		
		// Caps the input at length 1, so tilt speed stays at or below _moveSpeed per second.
		if (dir.sqrMagnitude > 1)
			dir.Normalize();
		

		dir *= Time.deltaTime;
		_myTransform.Translate(dir * _moveSpeed);
		//--------------------------------			
	}
	
	void TouchControl()
	{
			// Touch Controls
		//-------------------------------
		if( Input.touchCount > 0 )
		{
			// Only the first touch steers. Its side of the screen decides direction, and a touch
			// exactly at the centre does not move the paddle.
			phoneTouch = Input.touches[0];
			//// Act on the TouchPhase:
			switch( phoneTouch.phase )
			{
				
					//  When a touch has first been detected, launch a ball
				case TouchPhase.Began:
		
				// Verify at start of game and if the delay from ball destruction has passed
				if(_canSpawnBall && BreakoutGame.SP.gameState == BreakoutGameState.playing && _ballTimer <= 0)
				{
						_canSpawnBall = false;
		            	BreakoutGame.SP.SpawnBall();
					
				}
				break;
				case TouchPhase.Stationary:
					
					
					break;
					// Determine if the touch has ended:
				case TouchPhase.Ended:
					
					
					break;
				// Determine if a touch is moving:
				case TouchPhase.Moved:

					// Which side of the screen was touched?
					if( phoneTouch.position.x > Screen.width * 0.5f)
					{
						_myTransform.Translate(1f * touchSpeed, 0f, 0f, Space.World);
					}
					else if( phoneTouch.position.x < Screen.width * 0.5f)
					{
						_myTransform.Translate(-1f * touchSpeed, 0f, 0f, Space.World);
					}		
					
					
					
					break;
				case TouchPhase.Canceled:

					// Which side of the screen was touched?
					if( phoneTouch.position.x > Screen.width * 0.5f)
					{
						_myTransform.Translate(1f * touchSpeed, 0f, 0f, Space.World);
					}			
					else if( phoneTouch.position.x < Screen.width * 0.5f)
					{
						_myTransform.Translate(-1f * touchSpeed, 0f, 0f, Space.World);
					}	
					
					
					break;
			}
		}
		//--------------------------------
	}
	
	void OnCollisionEnter(Collision collisionInfo)
	{
		// Catching an object tagged PowerPoints scores it and removes it.
		if(collisionInfo.gameObject.tag == "PowerPoints")
		{
			audio.PlayOneShot(audioPowerup);
			Destroy(collisionInfo.gameObject);
			BreakoutGame.SP.PowerUpScore();
		}
	}
	void OnCollisionExit(Collision collisionInfo)
	{
		audio.PlayOneShot(audioHit);
		
		Rigidbody body = collisionInfo.rigidbody;
		float distX = body.position.x - _myTransform.position.x;
		// Adds half the hit offset to the ball's x velocity, so a ball 4 units right of centre
		// gains 2.
		body.velocity = new Vector3(body.velocity.x + (distX / 2), body.velocity.y, body.velocity.z);
		Instantiate(sparkPrefab, collisionInfo.transform.position, Quaternion.identity);
	}
}
