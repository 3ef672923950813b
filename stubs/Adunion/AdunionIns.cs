// Stand-in for the ad SDK's C# entry point AdunionIns: it prints what it was asked to show.
using UnityEngine;

public class AdunionIns
{
	public static readonly AdunionIns Instance = new AdunionIns();

	public void InitAdunionInsCs()
	{
		Debug.Log("Adunion: init");
	}

	public void ShowFullScreenAdCs(string place)
	{
		Debug.Log("Adunion: full screen ad at " + place);
	}

	public void ShowBannerAdCs(int position)
	{
		Debug.Log("Adunion: banner ad at position " + position);
	}
}
