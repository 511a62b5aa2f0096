/*
 * Asset data for a readme: an icon, titles and a list of sections, each with heading, text and
 * link.
 */
using UnityEngine;

public class Readme : ScriptableObject
{
	public Texture2D icon;
	public string title;
	public string titlesub;
	public Section[] sections;
	public bool loadedLayout;
	public float iconMaxWidth = 128;

	[System.Serializable]
	public class Section
	{
		public string heading, text, linkText, url;
	}

}
