/*
 * When a ball leaves the wall, a spark spawns and the ball's z velocity changes by a random amount
 * from 1 to 3.
 */
using UnityEngine;

public class SideWall : MonoBehaviour {
	public Transform sparkPrefab;
	float _prevPosZ;
	// Update is called once per frame
	void Update () {
	}
	
	void OnCollisionExit(Collision collisionInfo) {
		Instantiate(sparkPrefab, collisionInfo.transform.position, Quaternion.identity);
		Rigidbody ball = collisionInfo.rigidbody;
		float speedChangeZ = Random.Range(1f, 3f);
		// Compares with the ball's z at this wall's previous contact, 0 before the first, so the
		// push follows the ball's drift.
		if ( _prevPosZ > collisionInfo.transform.position.z ){
			ball.velocity = new Vector3(ball.velocity.x, ball.velocity.y, ball.velocity.z - speedChangeZ);
		}
		else {
			ball.velocity = new Vector3(ball.velocity.x, ball.velocity.y, ball.velocity.z + speedChangeZ);
		}
		_prevPosZ = collisionInfo.transform.position.z;
	}
}
