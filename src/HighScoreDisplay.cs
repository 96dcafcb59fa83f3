/*
 * Draws a test panel for an online high-score service, rebuilt on every OnGUI call. Two rows, easy
 * and hard, each hold a player-name field and buttons that start coroutines on the
 * iXHighScoreBinding found in Start. The buttons create the player, send the score field's text,
 * or ask for global and actual rank, passing mode "1" or "2". Refresh buttons first copy the TOPX
 * field into the binding's iMaxTOP, then request a top list. The binding's sResultPostReturn text
 * is parsed each frame into five-column rows and shown in a scroll view.
 */
using System.Collections.Generic;
using UnityEngine;

public class HighScoreDisplay : MonoBehaviour {
	
	public GUISkin MySkin;
	/// <summary>
	/// Looked up once in Start; every button press and the result display go through it.
	/// </summary>
	iXHighScoreBinding hs;

	string stringScores;
	/// <summary>
	/// Rebuilt from scratch on each OnGUI call, so it only ever holds the current result.
	/// </summary>
	string innertext;

	/// <summary>
	/// Scroll view rectangle; the inner content is width-20 wide and height*20 tall, which is 4000
	/// with the default 200.
	/// </summary>
	public int x=20;
	public int y=140;
	public int width=460;
	public int height=200;

	/// <summary>
	/// Easy row origin and name-field size; later controls in the row are placed by adding fixed
	/// widths and gaps to these.
	/// </summary>
	public int xPF=20;
	public int yPF=50;
	public int widthPF=200;
	public int heightPF=20;
	
	/// <summary>
	/// Hard row; with the defaults it sits at y 20, above the easy row at y 50.
	/// </summary>
	public int xPH=20;
	public int yPH=20;
	public int widthPH=200;
	public int heightPH=20;

	/// <summary>
	/// Refresh block; the two actual-list buttons sit 25 below yRef.
	/// </summary>
	public int xRef=20;
	public int yRef=100;
	public int widthRef=170;
	public int heightRef=20;
	
	/// <summary>
	/// Kept across frames because BeginScrollView returns the updated offset, which must be passed
	/// back in next time.
	/// </summary>
	public Vector2 scrollPosition = Vector2.zero;
	
	private string stringToEditEasy = "PlayerAEasy";
	private string stringToEditHard = "PlayerBHard";
	
	/// <summary>
	/// Text of the TOPX field, parsed only when a refresh button is pressed.
	/// </summary>
	private string stringToEditTOP = "10";
	
	private string stringToEditScoreEasy = "100";
	private string stringToEditScoreHard= "50";
	
	void Awake()
	{
		
		
	}
	
	void Start()
	{	
		hs = (iXHighScoreBinding) GameObject.FindObjectOfType(typeof(iXHighScoreBinding));	
	}
	
	// Update is called once per frame
	void Update () {
		
		

	}
	
	void OnGUI(){
		if (MySkin) {
			GUI.skin = MySkin;
		}
		
		stringToEditEasy = GUI.TextField(new Rect(xPF,yPF, widthPF, heightPF), stringToEditEasy, 25);
		if(GUI.Button(new Rect(xPF+widthPF+10, yPF, 160, 20), "Create Player (easy field)"))
		{
			StartCoroutine(hs.postPlayerName(stringToEditEasy,"idIPhone","lg",1));

		}
		
		stringToEditScoreEasy=GUI.TextField(new Rect(xPF+widthPF+10+160+10, yPF, 50, heightPF), stringToEditScoreEasy,25);
		if(GUI.Button(new Rect(xPF+widthPF+10+160+10+50+10, yPF, 120, 20), "Send Easy Mode"))
		{
			StartCoroutine(hs.postPlayerScore(stringToEditEasy,stringToEditScoreEasy,"1"));
		}

		// With the defaults this sits at 20+200+10+50+120+20+180 = 600, just past the send button,
		// which ends at 580.
		if(GUI.Button(new Rect(xPF+widthPF+10+50+120+20+180, yPF, 160, 20), "Global Easy Rank"))
		{
			StartCoroutine(hs.getGlobalPlayerRank(stringToEditEasy,"1"));
			
		}

		if(GUI.Button(new Rect(xPF+widthPF+10+50+120+20+180+180, yPF, 140, 20), "Actual Easy Rank"))
		{
			StartCoroutine(hs.getActualPlayerRank(stringToEditEasy,"1"));
			
		}		

		
		stringToEditHard = GUI.TextField(new Rect(xPH,yPH, widthPH, heightPH), stringToEditHard, 25);
		if(GUI.Button(new Rect(xPH+widthPH+10, yPH, 160, 20), "Create Player (hard field)"))
		{
			StartCoroutine(hs.postPlayerName(stringToEditHard,"idIPhone","lg",1));
		}
		
		stringToEditScoreHard=GUI.TextField(new Rect(xPH+widthPH+10+160+10, yPH, 50, heightPH), stringToEditScoreHard,25);
		if(GUI.Button(new Rect(xPH+widthPH+10+160+10+50+10, yPH, 120, 20), "Send Hard Mode"))
		{
			StartCoroutine(hs.postPlayerScore(stringToEditHard,stringToEditScoreHard,"2"));
		}

		if(GUI.Button(new Rect(xPH+widthPH+10+50+120+20+180, yPH, 160, 20), "Global Hard Rank"))
		{
			StartCoroutine(hs.getGlobalPlayerRank(stringToEditHard,"2"));
		}

		if(GUI.Button(new Rect(xPH+widthPH+10+50+120+20+180+180, yPH, 140, 20), "Actual Hard Rank"))
		{
			StartCoroutine(hs.getActualPlayerRank(stringToEditHard,"2"));
		}	
		
		if(GUI.Button(new Rect(xRef, yRef, widthRef, 20), "Refresh Global Easy"))
		{
			// Empty or non-numeric TOPX text keeps the last limit; the limit is read only when a
			// refresh button is pressed.
			hs.iMaxTOP=int.TryParse(stringToEditTOP, out int top) ? top : hs.iMaxTOP;
			StartCoroutine(hs.getGlobalTOPX("1"));
		}
		if(GUI.Button(new Rect(xRef+widthRef+20, yRef, widthRef, 20), "Refesh Global Hard"))
		{
			hs.iMaxTOP=int.TryParse(stringToEditTOP, out int top) ? top : hs.iMaxTOP;
			StartCoroutine(hs.getGlobalTOPX("2"));
		}
		
		GUI.Label(new Rect(xRef+widthRef+20+widthRef+20,yRef,50,20),"TOPX =");	

		stringToEditTOP=GUI.TextField(new Rect(xRef+widthRef+20+widthRef+80,yRef,50,20),stringToEditTOP, 25);	

		
		if(GUI.Button(new Rect(xRef, yRef+25, widthRef, 20), "Refesh Actual Easy"))
		{
			hs.iMaxTOP=int.TryParse(stringToEditTOP, out int top) ? top : hs.iMaxTOP;
			StartCoroutine(hs.getActualTOPX("1"));
		}
		if(GUI.Button(new Rect(xRef+widthRef+20, yRef+25, widthRef, 20), "Refesh Actual Hard"))
		{
			hs.iMaxTOP=int.TryParse(stringToEditTOP, out int top) ? top : hs.iMaxTOP;
			StartCoroutine(hs.getActualTOPX("2"));
		}
		
		
		
		
		scrollPosition =GUI.BeginScrollView(new Rect(x,y,width,height),scrollPosition,new Rect(0,0,width-20,height*20));
		
		// Parsed again every frame; fields past the last whole group of five are dropped, so 11
		// fields give 2 rows.
		List<Score> scores = HighscoreTools.getDataScoreTransform(hs.sResultPostReturn, 5);
		
		IEnumerator<Score> etor = scores.GetEnumerator();
		innertext=string.Empty;
		while (etor.MoveNext())
		{
			Score row = etor.Current;
			// Columns print as position, name, mode, score, date, each after two tabs, which
			// differs from the parse order of position, name, score, date, mode.
			innertext+="\t\t"+row.position.ToString()+"\t\t"+row.pseudoname.ToString()+"\t\t"+row.mode.ToString()+"\t\t"+row.score.ToString()+"\t\t"+row.date.ToString()+"\n";
		}
		
		// Text typed here does not last, since innertext is rebuilt on the next OnGUI call.
		innertext = GUI.TextArea(new Rect(5,5,width-20,height*20), innertext);
		
		
		GUI.EndScrollView();
		

	}	
	
}
