/*
 * Keeps one shared ad helper that loads a rewarded video, shows it only when one is ready, and
 * after a full watch adds 10 coins, refreshes the coins meter and loads the next one.
 */
using UnityEngine;
using VideoAds;

public class AdController
{
	private static AdController instance;

	public static AdController SharedInstance()
	{
		if (instance == null) {
			instance = new AdController ();
		}
		return instance;
	}

	public void CacheRewardedVideos()
	{
		RewardedVideo.Load ();
	}

	public void ShowBestRewardedVideo()
	{
		if (RewardedVideo.IsReady ()) {
			RewardedVideo.Show (OnRewardedVideoFinished);
		}
	}

	private void OnRewardedVideoFinished(bool watchedToEnd)
	{
		if (watchedToEnd) {
			InventoryController.AddCoins (10);
			Object.FindObjectOfType<DressingScene> ().UpdateCoinsMeter ();
		}
		CacheRewardedVideos ();
	}
}
