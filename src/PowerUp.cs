using UnityEngine;

public class PowerUp : MonoBehaviour {
	private Transform _myTransform;
	public Color colorStart = Color.blue;
	public Color colorEnd = Color.yellow;
	private float duration = 0.2f;
	
	private float _speed = 15;
	private float _spinRate = 150;
	
	void Start () {
		_myTransform = transform;
	}
	
	void Update () {
		_myTransform.Rotate(Vector3.right * Time.deltaTime * _spinRate);
		_myTransform.Translate(Vector3.forward * -1 * Time.deltaTime * _speed, Space.World);
		// PingPong over 0.2 s divided by 0.2 gives a 0..1 blend that reverses every 0.2 s.
		float lerp = Mathf.PingPong (Time.time, duration) / duration;
		renderer.material.color = Color.Lerp (colorStart, colorEnd, lerp);
		// It spins in local space but travels along world z; height is forced back to 3 each
		// frame.
		if (_myTransform.position.y != 3){
			_myTransform.position = new Vector3 (_myTransform.position.x, 3, _myTransform.position.z);
		}
		// Once it has travelled past z 9 toward the player it is removed.
		if (_myTransform.position.z < 9){
			Destroy (gameObject);
		}
	}
}
