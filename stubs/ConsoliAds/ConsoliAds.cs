// Stand-in for the ConsoliAds ad network: prints each call; a rewarded video completes only when
// one was loaded for that place.
using System;
using System.Collections.Generic;
using UnityEngine;

public class ConsoliAds
{
	public static ConsoliAds Instance = new ConsoliAds();
	public static event Action onRewardedVideoAdCompletedEvent;
	readonly HashSet<int> loadedRewarded = new HashSet<int>();

	public void initialize(bool userConsent) => Engine.Print("Ads: initialize");
	public void ShowInterstitial(int place) => Engine.Print("Ads: interstitial " + place);

	public void LoadRewarded(int place)
	{
		loadedRewarded.Add(place);
		Engine.Print("Ads: rewarded video loaded " + place);
	}

	public void ShowRewardedVideo(int place)
	{
		bool loaded = loadedRewarded.Remove(place);
		Engine.Print("Ads: rewarded video " + place + (loaded ? "" : " not loaded"));
		if (loaded)
			onRewardedVideoAdCompletedEvent?.Invoke();
	}
}
