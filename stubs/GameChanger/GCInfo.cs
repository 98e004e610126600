// Stand-in for the GameChanger online service's shared settings (GCInfo): the page size its pages are
// laid out in, the state of the last connection check and the last reply shown on the test page.
using UnityEngine;

public static class GCInfo
{
	public enum TabToShow { Leader }

	/// <summary>1 once the ads pack is bought (StatsManager sets it from "IsAdsActive").</summary>
	public static int removeAds;
	public static bool _internetAvailable;
	/// <summary>The game runs in landscape.</summary>
	public static bool portraitMode;
	public static string testScrMsg = "";
	public static TabToShow leaderTab;

	/// <summary>The pages' design size: 1280x800 in landscape, 800x1280 in portrait.</summary>
	public static float MAX_WIDTH { get { return portraitMode ? 800f : 1280f; } }
	public static float MAX_HEIGHT { get { return portraitMode ? 1280f : 800f; } }

	/// <summary>A rect of the design size scaled to the screen.</summary>
	public static Rect Converter(Rect r)
	{
		float sx = Screen.width / MAX_WIDTH, sy = Screen.height / MAX_HEIGHT;
		return new Rect(r.x * sx, r.y * sy, r.width * sx, r.height * sy);
	}
}
