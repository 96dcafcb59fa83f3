/*
 * When a ball leaves the paddle it plays a hit sound, gains x velocity equal to half its x offset
 * from the paddle centre, and a spark spawns at it; a ball 1 unit right gains 0.5.
 */
using UnityEngine;

public class PaddleOpposite : MonoBehaviour {
	private Transform _myTransform;
	public Transform sparkPrefab;
	public AudioClip audioHit;
	public AudioClip audioPowerup;
	public float tiltSpeed = 5.0f;
	
	void Start () {
		_myTransform = transform;
	}

	void OnCollisionExit(Collision collisionInfo) {
		audio.PlayOneShot(audioHit);
		Rigidbody ball = collisionInfo.rigidbody;
		float diffX = ball.position.x - _myTransform.position.x;
		ball.velocity = new Vector3(ball.velocity.x + diffX / 2.0f, ball.velocity.y, ball.velocity.z);
		Instantiate(sparkPrefab, collisionInfo.transform.position, Quaternion.identity);
	}
}
