using UnityEngine;

public class MoveMeUp : MonoBehaviour {
	// What Direction?
	public int dir = 1;
	
	public  int pongLength = 4;
	
	// Cache a reference to this transform
	private Transform _myTransform;
	
	// Use this for initialization
	void Start () {
		// Cache my transform
		_myTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		// Same swing on z: with pongLength 4, 6 s gives z 2, or -2 when dir is -1.
		_myTransform.position = new Vector3(_myTransform.position.x,  _myTransform.position.y,Mathf.PingPong(Time.time, pongLength) * dir);

	}
}
