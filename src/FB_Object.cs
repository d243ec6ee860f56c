/*
 * Holds one feed item: its id, text, type, creation time as both parsed and raw text, and a
 * growing list of image URLs.
 */
using System;
using System.Collections.Generic;

public class FB_Object
{
	public string											Id;					// id
	public string											Title;				// message
	public string											Type;				// story 그리고

	public DateTime											CreatedTime;		// created_time
	public string											CreatedTimeString;

	// 이미지 관련.
	public List<string>										ImageUrls = new List<string>();

	public void SetCreatedTime(string time_string)
	{
		CreatedTimeString					= time_string;
		// DateTime.Parse throws FormatException on text it cannot read, after CreatedTimeString
		// has already been stored.
		CreatedTime							= DateTime.Parse(time_string);
	}

	public void AddImageUrl(string url)
	{
		ImageUrls.Add(url);
	}
}
