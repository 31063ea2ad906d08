// Stand-in for the ad network's banner: shows nothing and logs the request.
using UnityEngine;

public static class AdBanner
{
	public static void Show ()
	{
		Debug.Log ("Ad banner requested (stand-in: nothing is shown)");
	}
}
