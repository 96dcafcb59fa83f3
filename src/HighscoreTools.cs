using System;
using System.Text;
using System.Security.Cryptography;
using System.Collections.Generic;
using UnityEngine;

public class HighscoreTools
{
    public HighscoreTools()
    {

    }

	
	public static string Md5Sum(string strToEncrypt)
	    {
	        System.Text.UTF8Encoding ue = new System.Text.UTF8Encoding();
	        byte[] bytes = ue.GetBytes(strToEncrypt);
	 
	        // encrypt bytes
	        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
	        byte[] hashBytes = md5.ComputeHash(bytes);
	 
	        // Convert the encrypted bytes back to a string (base 16)
	        string hashString = "";
	 
	        for (int i = 0; i < hashBytes.Length; i++)
	        {
	            // Each byte becomes two lowercase hex digits, with 0x0a written as "0a", so the 16
	            // bytes of MD5 give 32 characters.
	            hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
	        }
	 
	        return hashString.PadLeft(32, '0');
	    }	

	public static List<Score> getDataScoreTransform(string data, int columnCount)
	{
		List<Score> scores = new List<Score>();
		// Fields are split on ';' in the order position, name, score, date, mode.
		string[] fields = data.Split(';');

		// Integer division drops any incomplete row; 11 fields with 5 columns give 2 rows.
		int rowCount = fields.Length/columnCount;
					
		for (int i=0;i<rowCount;i++)
		{
			Score s;
			// Position and score must be integers or int.Parse throws; reads stop at index 4, so
			// columnCount must be at least 5.
			s.position=int.Parse(fields[0+i*columnCount]);
			s.pseudoname=fields[1+i*columnCount];
			s.score=int.Parse(fields[2+i*columnCount]);
			s.date=fields[3+i*columnCount];
			s.mode=fields[4+i*columnCount];

			scores.Add(s);
		}
		
		return scores;
	}			
	
	
}
