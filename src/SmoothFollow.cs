using UnityEngine;

public class SmoothFollow : MonoBehaviour {

	public Transform target;
	private Transform _myTransform;
	public float distance = 3.0f;
	public float height = 3.0f;
	public float damping = 5.0f;

	// Use this for initialization
	void Start () {
		_myTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		// The wanted point is in the target's local space, behind and above it, so it turns with
		// the target.
		Vector3 wantedPosition = target.TransformPoint(0, height, -distance);
		// Moves deltaTime times damping of the gap each frame; at 60 fps with damping 5 that is
		// about 8%.
		_myTransform.position = Vector3.Lerp (_myTransform.position, wantedPosition, Time.deltaTime * damping);
	}
}
