/*
 * Drives the game's menu and dialog buttons: each public handler plays a click sound, shows or
 * hides the ad banner, and then loads a scene or opens or closes a dialog. Start looks up the
 * dialog Animators, the WeaponStore on this same object and the VNTankControls on the TankPlayer
 * object, and creates a persistent AdvertisingObject if none exists yet. A dialog opens when its
 * Animator is enabled and its "status" parameter is set to 1, and closes when status goes back to
 * 0. ShowBanner and HideBanner look up AdvertisingObject by name on each call, so that object must
 * exist before any handler runs.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class UIManager : MonoBehaviour {

    private Animator dialog_setting;
    private Animator dialog_help;
    private Animator dialog_store;
    private Animator dialog_paused;
    private AudioClip emptyBulletSound;
    private WeaponStore weaponStore;
    private VNTankControls vnTankControls;

    void Start() {
        // Loaded once here and reused by PlaySound for every button press; the as cast leaves the
        // field null if nothing at that path is an AudioClip.
        emptyBulletSound = Resources.Load("Sounds/empty_bullet") as AudioClip;

        // Each dialog is optional in a scene: its Animator field stays null when the object is
        // absent, so the matching Open and Close handlers only work in scenes that contain it.
        if (GameObject.Find("dlg_store") != null) {
            dialog_store = GameObject.Find("dlg_store").GetComponent<Animator>();
        }

        if (GameObject.Find("dlg_paused") != null) {
            dialog_paused = GameObject.Find("dlg_paused").GetComponent<Animator>();
        }

        if (GameObject.Find("dlg_help") != null) {
            dialog_help = GameObject.Find("dlg_help").GetComponent<Animator>();
        }

        GameObject dialog_setting_obj = GameObject.Find("dlg_settings");

        if (dialog_setting_obj != null) {
            dialog_setting = dialog_setting_obj.GetComponent<Animator>();
        }

        // OpenStore calls into this WeaponStore, so it has to sit on the same GameObject as this
        // component.
        weaponStore = (WeaponStore)gameObject.GetComponent(typeof(WeaponStore));

        // Pause, Resume and CloseStore all use vnTankControls, so they only work in scenes that
        // contain a TankPlayer.
        if (GameObject.Find("TankPlayer") != null) {
            vnTankControls = (VNTankControls)GameObject.Find("TankPlayer").GetComponent(typeof(VNTankControls));
        }

        // Create the banner advertising.
        if (GameObject.Find("AdvertisingObject") == null) {
            // DontDestroyOnLoad keeps this object alive across scene loads, and the Find check
            // above stops later scenes from adding a second one.
            GameObject advertisingObject = new GameObject("AdvertisingObject");
            advertisingObject.AddComponent<Advertising>();
            DontDestroyOnLoad(advertisingObject);
        }
    }

    void Update() {
        if (Input.GetMouseButtonUp(0)) {

        }
    }

    public void StartGame() {
        ShowBanner();
        PlaySound();
        Application.LoadLevel("LevelSelect");
    }

    public void RestartGame() {
        HideBanner();
        PlaySound();
        Application.LoadLevel(Application.loadedLevelName);
    }

    public void NextLevel() {
        HideBanner();
        PlaySound();
        // The scene name comes from the "next_level" key that VNTankControls.winCheck writes on
        // victory. For example, clearing a scene named "Level3" stores "Level4".
        Application.LoadLevel(PlayerPrefs.GetString("next_level"));
    }

    public void ExitGame() {
        var interstitial = new InterstitialAd("YOUR_INTERSTITIAL_AD_UNIT_ID");
        var adRequest = new AdRequest.Builder().Build();
        // The ad loads in the background: it is shown once loaded, and the game quits when it is
        // closed or fails to load.
        interstitial.OnAdLoaded += (sender, args) => interstitial.Show();
        interstitial.OnAdClosed += (sender, args) => Application.Quit();
        interstitial.OnAdFailedToLoad += (sender, args) => Application.Quit();
        interstitial.LoadAd(adRequest);
    }

    public void ExitToMenu() {
        ShowBanner();
        PlaySound();
        Application.LoadLevel("Menu");
    }

    public void OpenSettings() {
        ShowBanner();
        PlaySound();
        // The Animator is enabled before status is set to 1. The Close handlers leave it enabled
        // and only reset status to 0.
        dialog_setting.enabled = true;
        dialog_setting.SetInteger("status", 1);
    }

    public void CloseSettings() {
        PlaySound();
        dialog_setting.SetInteger("status", 0);
    }

    public void OpenHelp() {
        ShowBanner();
        PlaySound();
        dialog_help.enabled = true;
        dialog_help.SetInteger("status", 1);
    }

    public void CloseHelp() {
        PlaySound();
        dialog_help.SetInteger("status", 0);
    }

    public void OpenPaused() {
        ShowBanner();
        PlaySound();
        dialog_paused.enabled = true;
        dialog_paused.SetInteger("status", 1);
    }

    public void ClosePaused() {
        HideBanner();
        PlaySound();
        dialog_paused.SetInteger("status", 0);
    }

    public void OpenStore() {
        // Pause sets vnTankControls.paused, which stops the tank's Update and FixedUpdate.
        // CloseStore does not clear it, so Resume has to be called to unpause.
        Pause();
        PlaySound();
        // Refreshes the coin and weapon counts from PlayerPrefs and caches the store Text fields
        // that WeaponStore.BuyWeapon writes to, so it must run before any purchase.
        weaponStore.DisplayWeaponNumber();
        dialog_store.enabled = true;
        dialog_store.SetInteger("status", 1);
    }

    public void CloseStore() {
        PlaySound();
        dialog_store.SetInteger("status", 0);
        // Purchases change the PlayerPrefs count, so the selected weapon's count is read again
        // here, keyed by its name, and copied to the HUD label.
        vnTankControls.selectedWeaponNumber = PlayerPrefs.GetInt(vnTankControls.selectedWeapon);
        vnTankControls.selectedWeaponNumberText.text = vnTankControls.selectedWeaponNumber.ToString();
    }

    public void LoadLevel(string level) {
        HideBanner();
        PlaySound();
        Application.LoadLevel(level);
    }

    private void PlaySound() {
        AudioSource.PlayClipAtPoint(emptyBulletSound, transform.position);
    }

    public void Pause() {
        ShowBanner();
        vnTankControls.paused = true;
    }

    public void Resume() {
        HideBanner();
        vnTankControls.paused = false;
    }

    public void HideBanner() {
        GameObject advertisingObject = GameObject.Find("AdvertisingObject");
        // Expects the AdvertisingObject that Start creates or finds; if Find returned null, the
        // GetComponent call here would fail.
        Advertising advertising = (Advertising)advertisingObject.GetComponent(typeof(Advertising));
        advertising.bannerView.Hide();
    }

    public void ShowBanner() {
        GameObject advertisingObject = GameObject.Find("AdvertisingObject");
        Advertising advertising = (Advertising)advertisingObject.GetComponent(typeof(Advertising));
        advertising.bannerView.Show();
    }

}
