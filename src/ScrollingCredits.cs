using UnityEngine;

public class ScrollingCredits : MonoBehaviour {
	public GUIText[] myGUICredits;
	float _scrollSpeed = 0.1f;
	
	void Update () {
		int creditCount=myGUICredits.Length;
		// loop through the array of GUITexts
		for ( int i=0; i<creditCount; i++ ){
			myGUICredits[i].transform.Translate(Vector3.up * Time.deltaTime * _scrollSpeed);
			// Each text that rises above 0.6 restarts at -1, so the credits loop without end.
			if ( myGUICredits[i].transform.position.y > .6f ){ // end of credits, re-loop
				// z is set to 1 on every wrap, whatever it was before.
				myGUICredits[i].transform.position = new Vector3(myGUICredits[i].transform.position.x, -1, 1);
			}
		}
	}
}
