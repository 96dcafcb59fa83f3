/*
 * Spins its object about the up axis at speed*dir degrees per second; a negative dir reverses it.
 */
using UnityEngine;

public class RotateMe : MonoBehaviour {
	public int dir = 1;
	public int speed = 50;

	private Transform _myTransform;
	void Start () {
		_myTransform = transform;
	}
	
	void Update () {
		_myTransform.Rotate(Vector3.up * Time.deltaTime * speed * dir);
	}
}
