/// <summary>
/// One high-score row, as HighscoreTools reads it from the server's reply.
/// </summary>
public struct Score {
	public int position;
	public string pseudoname;
	public int score;
	public string date;
	public string mode;
}
