using UnityEngine;

public class FallingBlock : MonoBehaviour 
{
	// Cache a reference to this transform
	private Transform _myTransform;
	
	// Use this for initialization
	void Start () {
		// Cache my transform
		_myTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		// Falls and moves along z at 25 units per second on each axis while spinning 50 degrees
		// per second.
		_myTransform.Translate(new Vector3(0,-1,1) * Time.deltaTime * 25, Space.World);
		_myTransform.Rotate(new Vector3(1,1,1) * Time.deltaTime * 50);

		// Removed once it drops below y -100.
		if( _myTransform.position.y < -100)
		{
			Destroy(_myTransform.gameObject);		
		}
	}
}
