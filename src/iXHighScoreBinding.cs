using System.Collections;
using UnityEngine;

/// <summary>
/// Client of the online high-score server: each coroutine sends one GET to url and leaves the reply, or the
/// error when the request failed, in sResultPostReturn.
/// </summary>
public class iXHighScoreBinding : MonoBehaviour {
	
	public string url = "http://localhost:8099/";
	
	// Signs each score post; the server checks it with the same key.
	public string secretKey = "paddleAndBricks";
	
	// Rows asked for by the TOPX lists
	public int iMaxTOP = 10;
	
	public string sResultPostReturn = string.Empty;
	
	public IEnumerator postPlayerName(string name, string id, string lang, int type)
	{
		return Send("postPlayerName", "name", name, "id", id, "lang", lang, "type", type.ToString());
	}
	
	public IEnumerator postPlayerScore(string name, string score, string mode)
	{
		return Send("postPlayerScore", "name", name, "score", score, "mode", mode, "hash", HighscoreTools.Md5Sum(name + score + secretKey));
	}
	
	public IEnumerator getGlobalPlayerRank(string name, string mode)
	{
		return Send("getGlobalPlayerRank", "name", name, "mode", mode);
	}
	
	public IEnumerator getActualPlayerRank(string name, string mode)
	{
		return Send("getActualPlayerRank", "name", name, "mode", mode);
	}
	
	public IEnumerator getGlobalTOPX(string mode)
	{
		return Send("getGlobalTOPX", "mode", mode, "max", iMaxTOP.ToString());
	}
	
	public IEnumerator getActualTOPX(string mode)
	{
		return Send("getActualTOPX", "mode", mode, "max", iMaxTOP.ToString());
	}
	
	// Pairs of parameter name and value, each value escaped.
	IEnumerator Send(string method, params string[] pairs)
	{
		string query = string.Empty;
		for(int i = 0; i < pairs.Length; i += 2)
		{
			query += (i == 0 ? "?" : "&") + pairs[i] + "=" + System.Uri.EscapeDataString(pairs[i + 1]);
		}
		WWW www = new WWW(url + method + query);
		yield return www;
		
		if(www.error == null)
			sResultPostReturn = www.text;
		else
			sResultPostReturn = www.error;
	}
}
