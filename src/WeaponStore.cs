/*
 * Runs the in-game weapon store. Ammo counts are kept in PlayerPrefs under each weapon's resource
 * name, and the coin balance under "total_coins". DisplayWeaponNumber refreshes every count label
 * and caches the coin and warning Text fields, so it has to run before BuyWeapon, which writes to
 * those fields. BuyWeapon adds one round and deducts the price from GetPrice, or shows the warning
 * text when coins fall short.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class WeaponStore : MonoBehaviour {

    public GameObject[] availableWeapons;
    public List<GameObject> currentWeapons;

    private VNTankControls vnTankControls;
    private Text dlg_store_total_coins;
    private Text dlg_store_validate_text;

    private GameObject dlgStore;


    // Use this for initialization
    void Start () {
        dlgStore = GameObject.Find("dlg_store");
    }
    
    // Update is called once per frame
    void Update () {
	
	}

    /* Displays the text content of the available weapons according to the values recorded in PlayerPrefs */
    public void DisplayWeaponNumber() {

        dlg_store_total_coins = GameObject.Find("dlg_store_total_coins").GetComponent<Text>();
        dlg_store_total_coins.text = PlayerPrefs.GetInt("total_coins").ToString();

        dlg_store_validate_text = GameObject.Find("dlg_store_validate_text").GetComponent<Text>();
        // Hides any warning left from an earlier failed purchase each time the store is opened.
        dlg_store_validate_text.enabled = false;

        GameObject homing_rocket_gameobject = GameObject.Find("homing_rocket_number");
        Text homing_rocket = homing_rocket_gameobject.GetComponent<Text>();
        homing_rocket.text = PlayerPrefs.GetInt("homing_rocket").ToString();

        GameObject green_grenade_gameobject = GameObject.Find("weapon_09_green_grenade_number");
        Text green_grenade = green_grenade_gameobject.GetComponent<Text>();
        green_grenade.text = PlayerPrefs.GetInt("weapon_09_green_grenade").ToString();

        GameObject surprise_stones_gameobject = GameObject.Find("weapon_16_surprise_stones_number");
        Text surprise_stones = surprise_stones_gameobject.GetComponent<Text>();
        surprise_stones.text = PlayerPrefs.GetInt("weapon_16_surprise_stones").ToString();

        GameObject urchin_gameobject = GameObject.Find("weapon_11_urchin_number");
        Text urchin = urchin_gameobject.GetComponent<Text>();
        urchin.text = PlayerPrefs.GetInt("weapon_11_urchin").ToString();

        // The tank is looked up here, but UIManager.CloseStore is what copies the new count back
        // to the tank after purchases.
        vnTankControls = (VNTankControls)GameObject.Find("TankPlayer").GetComponent(typeof(VNTankControls));
    }

    /* Buy a weapon*/
    public void BuyWeapon(string weaponName) {

        // A purchase needs a positive balance that is at least the price. For example, 5 coins
        // buys a grenade at 4, leaving 1, but not an urchin at 30. A name GetPrice does not know
        // is priced 0, so it passes whenever the balance is positive.
        if( PlayerPrefs.GetInt("total_coins") > 0 && PlayerPrefs.GetInt("total_coins") >= GetPrice(weaponName) ) {
            //save on playerprefs
            PlayerPrefs.SetInt(weaponName, ( PlayerPrefs.GetInt(weaponName) ) + 1 );

            // The count label must be named weaponName plus "_number", the same names
            // DisplayWeaponNumber reads.
            GameObject gameObjectText = GameObject.Find(weaponName+"_number");
            Text gameObjectTextNumber = gameObjectText.GetComponent<Text>();
            gameObjectTextNumber.text = PlayerPrefs.GetInt(weaponName).ToString();

            PlayerPrefs.SetInt("total_coins", PlayerPrefs.GetInt("total_coins") - GetPrice(weaponName));
            dlg_store_total_coins.text = PlayerPrefs.GetInt("total_coins").ToString();

        } else {
            // The warning stays visible until DisplayWeaponNumber hides it the next time the store
            // opens.
            dlg_store_validate_text.enabled = true;
        }
    }

    /** Prices of weapons*/
    private int GetPrice(string weaponName) {
        // Prices are matched by exact key; any other name falls through to 0.
        if(weaponName == "homing_rocket") {
            return 2;
        } else if(weaponName == "weapon_09_green_grenade") {
            return 4;
        }  else if(weaponName == "weapon_16_surprise_stones") {
            return 1;
        }  else if(weaponName == "weapon_11_urchin") {
            return 30;
        }

        return 0;
    }
}
