using UnityEngine;

public enum BreakoutGameState { playing, pause }

public class BreakoutGame : MonoBehaviour {
	
	// The game of the loaded level, set in Awake
	public static BreakoutGame SP;
	
	public Transform ballPrefab;
	
	public int score;
	
	// Points a caught power-up adds
	public int powerUpPoints = 100;
	
	public BreakoutGameState gameState = BreakoutGameState.playing;
	
	void Awake () {
		SP = this;
	}
	
	// A new ball starts at this object's position.
	public void SpawnBall () {
		Instantiate(ballPrefab, transform.position, Quaternion.identity);
	}
	
	public void PowerUpScore () {
		score += powerUpPoints;
	}
}
