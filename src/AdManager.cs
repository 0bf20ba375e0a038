/*
 * Wraps Google Mobile Ads banners and interstitials behind names set in the inspector, kept on one
 * GameObject that survives scene loads. Awake turns the current platform's unit lists into
 * name-keyed tables: each banner becomes a BannerView at once, while each interstitial stores its
 * unit id and an empty ad slot. Callers load, show and hide banners by name, but an interstitial
 * must be requested before InterstitialLoaded or ShowInterstitial do more than log a warning.
 * Failed loads are requested again from their own failure handlers, and OnDestroy destroys every
 * ad still held. InterstitialCountController counts calls down and drives the shared Instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;

public class AdManager : MonoBehaviour
{
	[Header("Android")]
	[SerializeField]
	private List<BannerUnit> androidBanners;
	[SerializeField]
	private List<InterstitialUnit> androidInterstitials;

	[Header("iOS")]
	[SerializeField]
	private List<BannerUnit> iosBanners;
	[SerializeField]
	private List<InterstitialUnit> iosInterstitials;

	/// <summary>
	/// Keyed by BannerUnit.name and filled only in Awake, so a name listed twice makes
	/// Dictionary.Add throw there.
	/// </summary>
	private Dictionary<string, BannerView> bannersTable = new Dictionary<string, BannerView>();
	/// <summary>
	/// Name to unit id; it has the same keys as interstitialsTable and never changes after Awake.
	/// </summary>
	private Dictionary<string, string> interstitialsIdTable = new Dictionary<string, string>();
	/// <summary>
	/// Name to current ad: null until RequestInterstitial is called, and null again once a shown ad
	/// is closed.
	/// </summary>
	private Dictionary<string, InterstitialAd> interstitialsTable = new Dictionary<string, InterstitialAd>();

	private static AdManager instance;
	/// <summary>
	/// Banners that already have a load under way and a failure handler attached, so a second
	/// LoadBanner adds neither again.
	/// </summary>
	private List<BannerView> requestedBanners = new List<BannerView>();

	private AdManager() { }

	public static AdManager Instance
	{
		get
		{
			if (instance == null)
			{
				// Takes a scene instance first; a new GameObject is made only when none exists,
				// and either way it is kept across scene loads.
				instance = FindObjectOfType<AdManager>();
				if (instance == null)
				{
					GameObject container = new GameObject("AdManager");
					instance = container.AddComponent<AdManager>();
				}
				DontDestroyOnLoad(instance.gameObject);
			}
			return instance;
		}
	}

	void Awake()
	{
		// A second AdManager destroys itself and returns before building tables, so only the first
		// instance's inspector lists are used.
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad(this);
		}
		else if (this != instance)
		{
			Destroy(gameObject);
			return;
		}

		InitializeBannersTable();
		InitializeInterstitialsTable();
	}

	// Banners

	private void InitializeBannersTable()
	{
		// The editor uses the Android lists; any other platform leaves both tables empty, so every
		// name lookup just logs a warning.
		if (Application.platform == RuntimePlatform.Android || Application.isEditor)
		{
			FillBannersTable(androidBanners);
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			FillBannersTable(iosBanners);
		}
	}

	private void FillBannersTable(List<BannerUnit> banners)
	{
		if (banners != null)
		{
			foreach (var banner in banners)
			{
				var bannerView = new BannerView(banner.id, new AdSize(banner.width, banner.height), banner.position);
				bannersTable.Add(banner.name, bannerView);
			}
			// After copying, the tables are the only source of units.
			banners.Clear();
			banners = null;
		}
	}

	// Interstitials

	private void InitializeInterstitialsTable()
	{
		if (Application.platform == RuntimePlatform.Android || Application.isEditor)
		{
			FillInterstitialsTable(androidInterstitials);
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			FillInterstitialsTable(iosInterstitials);
		}
	}

	private void FillInterstitialsTable(List<InterstitialUnit> interstitials)
	{
		if (interstitials != null)
		{
			foreach (var interstitial in interstitials)
			{
				// A duplicate name throws here, as with banners.
				interstitialsIdTable.Add(interstitial.name, interstitial.id);
				interstitialsTable.Add(interstitial.name, null);
			}
			interstitials.Clear();
			interstitials = null;
		}
	}

	// AdRequest

	private AdRequest GetNewRequest()
	{
		// Each load gets a fresh request with no targeting options.
		return new AdRequest.Builder().Build();
	}

	// Banners

	public void LoadAllBanners()
	{
		foreach (var bannerPair in bannersTable)
		{
			LoadBanner(bannerPair.Value);
		}
	}

	public void LoadBanner(string name)
	{
		BannerView banner;
		if (bannersTable.TryGetValue(name, out banner))
		{
			LoadBanner(banner);
		}
		else
		{
			LogBannerNotFound(name);
		}
	}

	private void LoadBanner(BannerView banner)
	{
		if (!requestedBanners.Contains(banner))
		{
			// On every failure the same view is requested again at once.
			banner.OnAdFailedToLoad += (sender, args) => RequestBanner(banner);
			RequestBanner(banner);
			requestedBanners.Add(banner);
		}
	}

	private void RequestBanner(BannerView banner)
	{
		banner.LoadAd(GetNewRequest());
		// Hiding right after LoadAd keeps the banner out of view until ShowBanner is called.
		banner.Hide();
	}

	public void ShowBanner(string name)
	{
		BannerView banner;
		if (bannersTable.TryGetValue(name, out banner))
		{
			// Shows the view as it stands; it does not trigger a load.
			banner.Show();
		}
		else
		{
			LogBannerNotFound(name);
		}
	}

	public void HideBanner(string name)
	{
		BannerView banner;
		if (bannersTable.TryGetValue(name, out banner))
		{
			banner.Hide();
		}
		else
		{
			LogBannerNotFound(name);
		}
	}

	// Interstitials

	public void RequestInterstitial(string name)
	{
		string id;
		if (interstitialsIdTable.TryGetValue(name, out id))
		{
			// Builds a new ad and retry handler on every call and replaces the stored ad for that
			// name, destroying the one it replaces.
			DestroyInterstitial(interstitialsTable[name]);
			var interstitial = new InterstitialAd(id);
			interstitial.OnAdFailedToLoad += (sender, e) => RequestInterstitial(interstitial);
			RequestInterstitial(interstitial);
			interstitialsTable[name] = interstitial;
		}
		else
		{
			LogInterstitialNotFound(name);
		}
	}

	private void RequestInterstitial(InterstitialAd interstitial)
	{
		interstitial.LoadAd(GetNewRequest());
	}

	/// <summary>
	/// Returns false both for unknown names and for names with no current ad, each with its own
	/// warning.
	/// </summary>
	public bool InterstitialLoaded(string name)
	{
		InterstitialAd interstitial;
		if (interstitialsTable.TryGetValue(name, out interstitial))
		{
			if (interstitial != null)
			{
				return interstitial.IsLoaded();
			}
			else
			{
				LogInterstitialNotRequested(name);
			}
		}
		else
		{
			LogInterstitialNotFound(name);
		}
		return false;
	}

	public void ShowInterstitial(string name)
	{
		ShowInterstitial(name, null);
	}

	public void ShowInterstitial(string name, Action onClose)
	{
		InterstitialAd interstitial;
		if (interstitialsTable.TryGetValue(name, out interstitial))
		{
			if (interstitial != null)
			{
				// Once closed, the ad is destroyed, so the name goes back to not requested.
				interstitial.OnAdClosed += (sender, e) => interstitialsTable[name] = null;
				// onClose runs before the ad is destroyed, so a callback that requests a new ad
				// fills the slot that the first handler cleared.
				if (onClose != null)
				{
					interstitial.OnAdClosed += (sender, e) => { onClose(); DestroyInterstitial(interstitial); };
				}
				else
				{
					interstitial.OnAdClosed += (sender, e) => DestroyInterstitial(interstitial);
				}
				// Show is called whether or not the ad has finished loading;
				// InterstitialCountController checks InterstitialLoaded first.
				interstitial.Show();
			}
			else
			{
				LogInterstitialNotRequested(name);
			}
		}
		else
		{
			LogInterstitialNotFound(name);
		}
	}

	// Logs

	private void LogBannerNotFound(string name)
	{
		Debug.LogWarningFormat("Banner named \"{0}\" not found", name);
	}

	private void LogInterstitialNotFound(string name)
	{
		Debug.LogWarningFormat("Interstitial named \"{0}\" not found", name);
	}

	private void LogInterstitialNotRequested(string name)
	{
		Debug.LogWarningFormat("Interstitial named \"{0}\" hasn't been requested", name);
	}

	// Destroy

	void OnDestroy()
	{
		// On a duplicate destroyed in Awake the tables are empty, so nothing is destroyed.
		DestroyAllBanners();
		DestroyAllInterstitials();
	}

	private void DestroyAllBanners()
	{
		foreach (var bannerPair in bannersTable)
		{
			DestroyBanner(bannerPair.Value);
		}
	}

	private void DestroyAllInterstitials()
	{
		foreach (var interstitialPair in interstitialsTable)
		{
			// Null slots, meaning never requested or already closed, are skipped by
			// DestroyInterstitial.
			DestroyInterstitial(interstitialPair.Value);
		}
	}

	private void DestroyBanner(BannerView banner)
	{
		if (banner != null)
		{
			banner.Destroy();
		}
	}

	private void DestroyInterstitial(InterstitialAd interstitial)
	{
		if (interstitial != null)
		{
			interstitial.Destroy();
		}
	}
}

/// <summary>
/// Counts calls down and shows the named interstitial when the counter reaches zero. With Count 3
/// and ShowOnStart false, Reset sets Current to 3 and the third Show reaches 0 and shows. Current
/// then becomes 4, so each later ad needs four calls. With ShowOnStart true, Current starts at 1,
/// so the first Show fires.
/// </summary>
public class InterstitialCountController
{
	public InterstitialCountController(string interstitialName, bool showOnStart, int count)
	{
		InterstitialName = interstitialName;
		ShowOnStart = showOnStart;
		Count = count;
	}

	public string InterstitialName { get; private set; }
	public bool ShowOnStart { get; set; }
	public int Count { get; private set; }
	public int Current { get; private set; }

	private bool hasBeenReset;

	public void Reset(bool requestNew)
	{
		Reset(Count, requestNew);
	}

	public void Reset(int count, bool requestNew)
	{
		Count = count;
		if (ShowOnStart)
		{
			Current = 1;
		}
		else
		{
			Current = Count;
		}
		if (requestNew)
		{
			RequestNewInterstitial();
		}
		hasBeenReset = true;
	}

	public bool Show()
	{
		return Show(1);
	}

	public bool Show(int steps)
	{
		// A Show before any Reset first resets with the stored Count and requests an ad.
		if (!hasBeenReset)
		{
			Reset(true);
		}

		Current -= steps;

		if (Current <= 0)
		{
			ShowInterstitial();
			// Any steps beyond zero are dropped, since the counter restarts at Count + 1.
			Current = Count + 1;
			return true;
		}

		return false;
	}

	private void ShowInterstitial()
	{
		// If the ad is not ready, the show is skipped and a new request replaces the pending ad,
		// yet Show still returns true.
		if (AdManager.Instance.InterstitialLoaded(InterstitialName))
		{
			// Passing RequestNewInterstitial as onClose loads the next ad as soon as this one
			// closes.
			AdManager.Instance.ShowInterstitial(InterstitialName, RequestNewInterstitial);
		}
		else
		{
			RequestNewInterstitial();
		}
	}

	private void RequestNewInterstitial()
	{
		AdManager.Instance.RequestInterstitial(InterstitialName);
	}
}

/// <summary>
/// Inspector settings for one banner; name is the key AdManager methods take, and width and height
/// form its AdSize.
/// </summary>
[Serializable]
public class BannerUnit
{
	public string name;
	public string id;
	public int width;
	public int height;
	public AdPosition position;
}

/// <summary>
/// name is the key for AdManager calls; id is the unit id given to InterstitialAd.
/// </summary>
[Serializable]
public class InterstitialUnit
{
	public string name;
	public string id;
}
