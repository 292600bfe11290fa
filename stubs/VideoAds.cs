// Stand-in for a rewarded-video ad network: loading makes a video ready; showing the ready one
// writes a line and reports it watched to the end.
using System;

namespace VideoAds
{
	public static class RewardedVideo
	{
		internal static bool ready;

		public static void Load() => ready = true;

		public static bool IsReady() => ready;

		public static void Show(Action<bool> onFinished)
		{
			ready = false;
			Console.WriteLine("video ad: watched to the end");
			onFinished(true);
		}
	}
}
