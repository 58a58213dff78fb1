using UnityEngine;
using GoogleMobileAds.Api;


public class Advertising : MonoBehaviour {

	public BannerView bannerView;


	// Use this for initialization
	void Start () {
		ShowAdvertising ();
	}
	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Builds a top-of-screen banner, sends a default ad request, then shows it.
	/// </summary>
	public void ShowAdvertising()
	{
		bannerView = new BannerView ("YOUR_AD_UNIT_ID", AdSize.Banner, AdPosition.Top);
		AdRequest request = new AdRequest.Builder ().Build ();
		bannerView.LoadAd (request);
		bannerView.Show ();
	}
}
