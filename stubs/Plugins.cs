// Stand-ins for the plug-ins the scripts call: Realistic Car Controller (vehicle physics), the ads,
// billing and analytics services, and the radar. Each prints what it would do; billing answers unpaid.
using System;
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
	public bool repairNow;
	public float minEngineSoundPitch;
	public WheelCollider FrontLeftWheelCollider;
}

public class RCC_AICarController : MonoBehaviour
{
}

public class RCC_Camera : MonoBehaviour
{
	public Transform playerCar;

	public void SetCameraTarget ()
	{
		playerCar = GameObject.FindGameObjectWithTag ("Player").transform;
	}

	void LateUpdate ()
	{
		if (!playerCar) return;
		transform.position = playerCar.position - playerCar.forward * 8 + Vector3.up * 4;
		transform.LookAt (playerCar);
	}
}

public class RadarSystem : MonoBehaviour
{
}

public interface RewardedVideoListenrer
{
	void RewardedVideoComplete ();
}

public enum BigBannerPosition { Right }

public static class AdsUtility
{
	// the ads plug-in keeps the removal in the prefs, where the menu reads it
	static void Show (string ad)
	{
		if (PlayerPrefs.GetInt ("RemoveAds", 0) == 0) Debug.Log ("ad: " + ad);
	}

	public static void showBanner () { Show ("banner"); }
	public static void hideBigBanner () { Debug.Log ("ad: big banner hidden"); }
	public static void showBigBanner (BigBannerPosition position) { Show ("big banner " + position); }
	public static void showAd (bool rewarded) { Show ("interstitial"); }
	public static void showExitAd () { Show ("exit"); }

	public static void removeAds ()
	{
		PlayerPrefs.SetInt ("RemoveAds", 1);
		Debug.Log ("ad: ads removed");
	}

	public static void showRewardedVideo (RewardedVideoListenrer listener)
	{
		Debug.Log ("ad: rewarded video watched");
		listener.RewardedVideoComplete ();
	}
}

namespace ConsoliDLL
{
	public class ConsoliAds
	{
		public static ConsoliAds Instance = new ConsoliAds ();

		public void HideBanner ()
		{
			Debug.Log ("ad: banner hidden");
		}
	}
}

public static class CustomAnalytics
{
	public static void logDesignEvent (string name)
	{
		Debug.Log ("analytics: " + name);
	}
}

public interface IGSSInAppPurchases
{
	void PurchaseSuccessful (string sku);
	void PurchaseFailed (string sku);
}

namespace Stores
{
	public class InAppItem
	{
		public string ID;
	}
}

public class GSSInAppPurchases : MonoBehaviour
{
	public static GSSInAppPurchases instance;
	// Only a test sets this: the store answers paid.
	internal static bool paid;
	public Stores.InAppItem[] SKUS;

	void Awake ()
	{
		instance = this;
		DontDestroyOnLoad (gameObject);
	}

	public static void PurchaseItem (string sku, IGSSInAppPurchases listener)
	{
		Debug.Log ("billing: " + sku + (paid ? " paid" : " unpaid"));
		if (paid) listener.PurchaseSuccessful (sku);
		else listener.PurchaseFailed (sku);
	}
}
