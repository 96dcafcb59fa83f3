using UnityEngine;

public class MoveMe : MonoBehaviour {
	
	// Pong Bounds
	public float pongBounds;
	
	// What Direction?
	public int dir = 1;
	
	// Cache a reference to this transform
	private Transform _myTransform;
	
	// Use this for initialization
	void Start () {
		// Cache my transform
		_myTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		// Swings x between 0 and pongBounds by Time.time, mirrored when dir is -1; bounds 4 at 5 s
		// gives x 3.
		_myTransform.position = new Vector3(Mathf.PingPong(Time.time, pongBounds) * dir, _myTransform.position.y, _myTransform.position.z);

	}
}
