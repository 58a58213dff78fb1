/*
 * Unlocks the level buttons listed in the saved comma-separated level_unlock preference, seeding
 * it with Level1 on first run.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionSelect : MonoBehaviour {
	private GameObject button;
	public Sprite unLockSprite;

	// Use this for initialization
	void Start () {

		if (PlayerPrefs.GetString ("level_unlock") == string.Empty) {
			PlayerPrefs.SetString("level_unlock","Level1");
		}
		string levelInfo = PlayerPrefs.GetString ("level_unlock");
		if(levelInfo != string.Empty)
		{
			string[] levels = levelInfo.Split(new char[]{','});
			foreach (string level in levels) {
				Debug.Log(level);
				// Each saved name must match a scene object carrying a Button, since the lookup
				// result is used directly.
				button = GameObject.Find(level);
				Button b = button.GetComponent<Button>();
				b.interactable = true;
				b.image.sprite = unLockSprite;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
