// Stand-in for the ad service script on the scene's admob object (no ad network here): each call
// prints one `ad …` line in place of showing or fetching an ad.
using UnityEngine;

public class admobS : MonoBehaviour
{
	void showBan ()
	{
		Engine.Say ("ad banner");
	}

	void showInter ()
	{
		Engine.Say ("ad interstitial");
	}

	void requestInter ()
	{
		Engine.Say ("ad interstitial request");
	}
}
