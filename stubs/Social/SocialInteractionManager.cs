// Stand-in for the social posting plug-in: no social network is reached; each post is kept and printed.
using System.Collections.Generic;
using UnityEngine.Hosting;

public class SocialInteractionManager
{
	/// <summary>The networks posted to in this run, in order.</summary>
	public static List<string> Posts = new List<string>();

	public static void PostToFaceBook() { Post("Facebook"); }

	public static void PostToTwitter() { Post("Twitter"); }

	static void Post(string network)
	{
		Posts.Add(network);
		Runtime.Print("Social: posted to " + network);
	}
}
