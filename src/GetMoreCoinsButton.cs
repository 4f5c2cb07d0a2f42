/*
 * Button handler that passes the request straight to the linked SkinChangeAds to show a rewarded
 * ad.
 */
using UnityEngine;

	public class GetMoreCoinsButton : MonoBehaviour {

		public SkinChangeAds ads;
		public void GetMoreCoins () {
			ads.ShowRewardedAd();
		}
	}
