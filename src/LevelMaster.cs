/*
 * Loads 20 saved scores for each mode from PlayerPrefs and keeps this object alive across scene
 * loads, while other scripts share the level number, next scene and mode through its static
 * fields.
 */
using UnityEngine;

public class LevelMaster : MonoBehaviour {

	public static int currLevel;
	public static int nextLevel = 0;

	public static LevelMaster LM;
	
	public static bool isRetro;
	
	public static int[] reduxScores;
	
	public static int[] retroScores;
	
	void Awake()
	{
		reduxScores = new int[20];
		retroScores = new int[20];
		
		
		for(int i = 0; i < 20; i++)
		{
			// Keys run from 1 to 20, and a missing key reads as 0.
			reduxScores[i] = PlayerPrefs.GetInt("reduxScore"+(i+1));
			retroScores[i] = PlayerPrefs.GetInt("retroScore"+(i+1));
		}
		
		// Dont destory between loading 
		DontDestroyOnLoad(transform.gameObject);
	}
	
	void OnApplicationQuit()
	{
		LM = null;
	}
}
