/*
 * Register fills the engine's layer list, asset table and scene table, and it must run before
 * Engine.Load, because the builders read the static shell prefab and the Ground layer that it
 * adds. Each prefab is built with Obj like a scene object, and then Engine.Asset takes it out of
 * the scene, so the frame loop never runs its scripts. Every scene builder starts with Common,
 * which makes the camera and the UIManager object that the buttons call. Level then attaches the
 * player's parts, the HUD rectangles, the dialogs, the enemies and the ground to named objects,
 * and binds each listener to that scene's own UIManager or WeaponStore.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The host's part of the scene files: registers the assets and builds the scenes Menu, LevelSelect
/// and Level1..Level3 (one layout) with the names, tags, layers, children and fields the scripts
/// use, buttons wired as a scene file wires them. Screen 800 x 480, 100 pixels a world unit.
/// </summary>
public static class Scenes {
	/// <summary>
	/// One prefab is registered for each name, and Level builds a count label and a buy button for
	/// each name, so the store and the assets share these strings.
	/// </summary>
	public static readonly string[] weapons = { "homing_rocket", "weapon_09_green_grenade", "weapon_16_surprise_stones", "weapon_11_urchin" };
	/// <summary>
	/// Register sets this field and Level hands it to every enemy, so all enemies fire copies of
	/// this one prefab.
	/// </summary>
	static GameObject shell;

	public static void Register () {
		// "Default" already holds index 0, so Ground gets index 1, the layer that Level puts the
		// ground on.
		Engine.layers.Add ("Ground");
		foreach (string w in weapons) Engine.Asset (w, Shot (w, "Untagged"));
		shell = Shot ("shell", "rocket");
		// Only the shell sets timeAlive here; the weapon prefabs keep whatever value Bullet gives
		// them.
		shell.GetComponent<Bullet> ().timeAlive = 2;
		Engine.Asset ("shell", shell);
		GameObject box = Obj ("AmmoBox", null, 0, 0, "AmmoBox");
		// groundCheck is a child of the box, so Instantiate copies it and points the copy's
		// groundCheckTransform at the copied child, not at the prefab's child.
		box.AddComponent<AmmoBox> ().groundCheckTransform = Obj ("groundCheck", box, 0, -0.5f).transform;
		box.AddComponent<Animator> ();
		Box (box, 0.5f, 0.5f);
		Engine.Asset ("AmmoBox", box);
		// The clips are stored under the "Sounds/" prefix, so a Resources load of that path finds
		// them.
		foreach (string clip in new[] { "empty_bullet", "bomb_explosion" }) Engine.Asset ("Sounds/" + clip, new AudioClip { name = clip });
		Engine.scenes ["Menu"] = Menu;
		Engine.scenes ["LevelSelect"] = LevelSelect;
		// The three levels share one builder; they differ only in the name that Engine.Load writes
		// to Application.loadedLevelName.
		for (int i = 1; i <= 3; i++) Engine.scenes ["Level" + i] = Level;
	}

	static GameObject Shot (string name, string tag) {
		GameObject go = Obj (name, null, 0, 0, tag);
		go.AddComponent<Bullet> ();
		go.AddComponent<Animator> ();
		go.AddComponent<Rigidbody2D> ();
		Box (go, 0.3f, 0.3f);
		return go;
	}

	/// <summary>
	/// The parent is set before localPosition, so x and y are offsets from the parent; z is always
	/// 0.
	/// </summary>
	static GameObject Obj (string name, GameObject parent, float x, float y, string tag = "Untagged") {
		var go = new GameObject (name) { tag = tag };
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3 (x, y, 0);
		return go;
	}

	static void Box (GameObject go, float width, float height) {
		go.AddComponent<BoxCollider2D> ().size = new Vector2 (width, height);
	}

	static GameObject Dialog (string name) {
		GameObject go = Obj (name, null, 0, 0);
		go.AddComponent<Animator> ();
		return go;
	}

	static Text Label (string name, GameObject parent) {
		return Obj (name, parent, 0, 0).AddComponent<Text> ();
	}

	static Button Btn (string name, GameObject parent, UnityAction call) {
		GameObject go = Obj (name, parent, 0, 0);
		go.AddComponent<Image> ();
		Button b = go.AddComponent<Button> ();
		b.onClick.AddListener (call);
		return b;
	}

	/// <summary>A HUD image at a rectangle of screen pixels, from the bottom left.</summary>
	static GUITexture Hud (string name, float x, float y, float width, float height) {
		// The transform stays at the origin, so GetScreenRect returns pixelInset unchanged. For
		// example, guiShoot spans x 700 to 780 and y 10 to 90, and the host's click presses its
		// centre at (740, 50).
		GUITexture t = Obj (name, null, 0, 0).AddComponent<GUITexture> ();
		t.texture = new Texture2D ((int)width, (int)height) { name = name };
		t.pixelInset = new Rect (x, y, width, height);
		return t;
	}

	static UIManager Common () {
		// The camera is tagged MainCamera so Camera.main finds it. A size of 2.4 gives 480 / 4.8 =
		// 100 pixels a unit.
		GameObject cam = Obj ("Main Camera", null, 0, 0, "MainCamera");
		cam.transform.localPosition = new Vector3 (0, 0, -10);
		cam.AddComponent<Camera> ().orthographicSize = 2.4f;
		GameObject ui = Obj ("UIManager", null, 0, 0);
		// The store sits on the UIManager object, and Level fetches it back from there with
		// GetComponent.
		ui.AddComponent<WeaponStore> ();
		return ui.AddComponent<UIManager> ();
	}

	static void Menu () {
		UIManager ui = Common ();
		GameObject settings = Dialog ("dlg_settings"), help = Dialog ("dlg_help");
		Btn ("btnPlay", null, ui.StartGame);
		Btn ("btnSettings", null, ui.OpenSettings);
		// Close buttons are children of their dialog; GameObject.Find only sees objects that are
		// active in the hierarchy, so these buttons can't be found while their dialog is inactive.
		Btn ("btnCloseSettings", settings, ui.CloseSettings);
		Btn ("btnHelp", null, ui.OpenHelp);
		Btn ("btnCloseHelp", help, ui.CloseHelp);
		Btn ("btnExit", null, ui.ExitGame);
	}

	static void LevelSelect () {
		UIManager ui = Common ();
		Obj ("MissionSelect", null, 0, 0).AddComponent<MissionSelect> ().unLockSprite = Sprite.Create (new Texture2D (64, 64) { name = "unlocked" }, new Rect (0, 0, 64, 64), new Vector2 (0.5f, 0.5f), 100);
		for (int i = 1; i <= 3; i++) {
			string level = "Level" + i;
			// level is declared inside the loop, so each lambda keeps its own name. The buttons
			// start non-interactable, so the host's click prints "not interactable" until a script
			// enables them.
			Btn (level, null, () => ui.LoadLevel (level)).interactable = false;
		}
		Btn ("btnBack", null, ui.ExitToMenu);
	}

	static void Level () {
		UIManager ui = Common ();
		WeaponStore store = ui.GetComponent<WeaponStore> ();

		GameObject tank = Obj ("TankPlayer", null, -2, -1, "PlayerTank");
		VNTankControls player = tank.AddComponent<VNTankControls> ();
		tank.AddComponent<Animator> ();
		tank.AddComponent<Rigidbody2D> ();
		Box (tank, 1, 0.6f);
		Obj ("HealthBar", tank, 0, 0.6f).AddComponent<SpriteRenderer> ();
		player.groundCheckTransform = Obj ("groundCheck", tank, 0, 0.5f).transform;
		player.barrel = Obj ("barrel", tank, 0.2f, 0.2f);
		player.bulletPosition = Obj ("bulletPosition", player.barrel, 0.6f, 0);
		player.shotIcon = Obj ("shotIcon", tank, 0, 0);
		player.shotIcon.AddComponent<SpriteRenderer> ().enabled = false;
		// Find succeeds because Common created the camera earlier in this same build.
		GameObject.Find ("Main Camera").AddComponent<CameraFollow> ().targetObject = tank;

		player.guiLeft = Hud ("guiLeft", 10, 10, 80, 80);
		player.guiRight = Hud ("guiRight", 110, 10, 80, 80);
		player.guiShoot = Hud ("guiShoot", 700, 10, 80, 80);
		// x = i * 90 - 80 gives 10, 100, 190 and 280: a row of 80-pixel icons near the top edge.
		for (int i = 1; i <= 4; i++) Hud ("weapon" + i, i * 90 - 80, 390, 80, 80);
		Hud ("btnPause", 720, 400, 70, 70);
		player.buttonPanel = Hud ("buttonPanel", 0, 0, 200, 100);
		player.buttonPanel2 = Hud ("buttonPanel2", 680, 0, 120, 100);
		player.buttonPanel4 = Hud ("buttonPanel4", 0, 380, 370, 100);
		Label ("txt_points", null);
		Label ("txt_tanks_defeateds", null);
		Label ("txt_bullet_number", null).gameObject.AddComponent<Animator> ();
		Obj ("img_bullet_number", null, 0, 0).AddComponent<Image> ();

		player.victoryDialog = Dialog ("dlg_victory");
		Label ("dlg_victory_tanks_defeated", player.victoryDialog);
		Label ("dlg_victory_coins", player.victoryDialog);
		Btn ("victory_next", player.victoryDialog, ui.NextLevel);
		Btn ("victory_restart", player.victoryDialog, ui.RestartGame);
		Btn ("victory_menu", player.victoryDialog, ui.ExitToMenu);
		player.defeatDialog = Dialog ("dlg_restart");
		foreach (string text in new[] { "tanks_defeated", "coins", "tanks_lost" }) Label ("dlg_restart_" + text, player.defeatDialog);
		Btn ("restart_restart", player.defeatDialog, ui.RestartGame);
		Btn ("restart_menu", player.defeatDialog, ui.ExitToMenu);
		GameObject paused = Dialog ("dlg_paused");
		Btn ("paused_continue", paused, () => { ui.ClosePaused (); ui.Resume (); });
		Btn ("paused_restart", paused, ui.RestartGame);
		Btn ("paused_menu", paused, ui.ExitToMenu);
		GameObject dlgStore = Dialog ("dlg_store");
		Label ("dlg_store_total_coins", dlgStore);
		Label ("dlg_store_validate_text", dlgStore);
		foreach (string w in weapons) {
			Label (w + "_number", dlgStore);
			// In C# 5 and later, a foreach variable is fresh on each pass, so each buy button
			// passes its own weapon name.
			Btn ("buy_" + w, dlgStore, () => store.BuyWeapon (w));
		}
		Btn ("store_close", dlgStore, () => { ui.CloseStore (); ui.Resume (); });
		Btn ("btnStore", null, ui.OpenStore);
		Obj ("GameController", null, 0, 0).AddComponent<GameController> ();

		// Enemies stand at x 1, 2.5, 4 and 8 on y -1; only the second is tagged enemy_gun, and
		// only the fourth gets isMove.
		float[] xs = { 1, 2.5f, 4, 8 };
		string[] tags = { "enemy", "enemy_gun", "enemy", "enemy" };
		for (int i = 0; i < 4; i++) {
			GameObject e = Obj ("enemy" + (i + 1), null, xs [i], -1, tags [i]);
			EnemyTank enemy = e.AddComponent<EnemyTank> ();
			enemy.animator = e.AddComponent<Animator> ();
			e.AddComponent<EnemyHealthBar> ();
			Box (e, 1, 0.6f);
			Obj ("HealthBar", e, 0, 0.6f).AddComponent<SpriteRenderer> ();
			enemy.barrel = Obj ("barrel", e, -0.2f, 0.2f);
			// The offsets mirror the player's, so the muzzle sits at (-0.8, 0.2) from the enemy's
			// centre.
			enemy.bulletPosition = Obj ("bulletPosition", enemy.barrel, -0.6f, 0);
			enemy.bullet = shell;
			enemy.isMove = i == 3;
		}

		GameObject bomb = Obj ("bomb", null, 3, 1, "Bomb");
		bomb.AddComponent<Bomb> ();
		bomb.AddComponent<Animator> ();
		Box (bomb, 0.4f, 0.4f);
		GameObject cloud = Obj ("cloud", null, 0, 1.8f);
		cloud.AddComponent<Cloud> ();
		Box (cloud, 1, 0.5f);
		Box (Obj ("border_left", null, -6, 1.8f, "Border"), 0.2f, 1);
		Box (Obj ("border_right", null, 6, 1.8f, "Border"), 0.2f, 1);
		GameObject ground = Obj ("Ground", null, 0, -2);
		// The ground box spans y -2.8 to -1.2. With this layer set, a Physics2D.Linecast whose
		// mask includes bit 1 can hit it.
		ground.layer = LayerMask.NameToLayer ("Ground");
		Box (ground, 100, 1.6f);
	}
}
