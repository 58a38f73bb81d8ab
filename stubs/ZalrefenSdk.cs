// Stand-in for the publisher's ad SDK, which can't be had here: it shows no ads and logs each call.
// RemoveAds is a billing stand-in: the purchase is always answered unpaid, so the ads stay.
using UnityEngine;

public class ZalrefenSdk {
	public enum ADType { Interstitial }

	public static readonly ZalrefenSdk Instance = new ZalrefenSdk();
	public string moreFunStoreAddress = "market://search?q=pub:Publisher";
	public string rateUsStoreAddress = "market://details?id=com.publisher.game";

	public void ShowSequence(ADType type) => Debug.Log("Ads: ShowSequence " + type);
	public void ShowSequence(int index) => Debug.Log("Ads: ShowSequence " + index);
	public void ShowBanner() => Debug.Log("Ads: ShowBanner");
	public void HideBanner() => Debug.Log("Ads: HideBanner");
	public string MoreFunURL() => moreFunStoreAddress;
	public string RateUsURL() => rateUsStoreAddress;
	public void RemoveAds() => Debug.Log("Ads: RemoveAds answered unpaid, ads stay");
}
