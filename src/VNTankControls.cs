/*
 * Controls the player tank. Update reads touch, mouse and on-screen buttons into flags, and
 * FixedUpdate applies those flags to move, aim and fire. Each weapon's ammo count lives in
 * PlayerPrefs under the weapon's resource name: selectedWeapon picks both that key and the prefab
 * that fireBullet spawns, and selectedWeaponNumber mirrors the count. Hits from triggers tagged
 * rocket or Bomb lower health. Reaching zero health or touching the Ground layer ends the round
 * with the defeat dialog, and clearing every enemy shows the victory dialog and records the next
 * level. The paused, dead and win flags gate all input and movement.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class VNTankControls : MonoBehaviour {
	public float moveSpeed = 1.5f;
	public float jumpForce = 75f;
	public float maxJumpVelocity = 2f;
	/// <summary>
	/// A second ammo counter, checked by Fire alongside selectedWeaponNumber. Only the fire-button
	/// path decrements it; the drag-release path in checkForTouchActions calls fireBullet directly
	/// and leaves it unchanged.
	/// </summary>
	public int bullets = 7;
    /// <summary>
    /// Base force for a shot. fireBullet multiplies it by 1.5, so each projectile is pushed with a
    /// force of 750 along the barrel.
    /// </summary>
    private int speedOfBullet = 500;
    //player health points
    public float health = 100f;
    public float repeatDamagePeriod = 2f;
    //actions buttons
    public GUITexture guiLeft;
    public GUITexture guiRight;
    public GUITexture buttonPanel;
    public GUITexture buttonPanel2;
    public GUITexture buttonPanel4;
    public GUITexture guiShoot;
    /// <summary>
    /// Weapon selector buttons found by name in Start; in Update's mouse handling each one maps to
    /// a single weapon key.
    /// </summary>
    private GUITexture wp1;
    private GUITexture wp2;
    private GUITexture wp3;
    private GUITexture wp4;
    public GUITexture btnPause;

    //bool to control movements
	private bool moveLeft;
	private bool moveRight;
	private bool doJump;
	private bool fire;
	public Animator animator;
	public Transform groundCheckTransform;
	private bool grounded;
	public Rigidbody2D shotPrefab;
    public AudioClip movingSound;


	public LayerMask groundCheckLayerMask;



	public GameObject barrel;
	public GameObject bulletPosition;
	public GameObject shotIcon;
	//explosion
	public GameObject playerExplosion;
	public GameObject playerExplosion2;

    //tank player control
    private bool moving;
    /// <summary>
    /// Holds the last pointer position in world space. checkForTouchActions replaces it every frame
    /// of a drag, so the barrel turns only by the change since the previous frame.
    /// </summary>
    private Vector3 initialPosition;
    private Vector3 movePosition;
    private float angleInDegrees;
    /// <summary>
    /// The HealthBar's original scale, captured in Start; UpdateHealthBar multiplies its x by
    /// health / 100.
    /// </summary>
    private Vector3 healthScale;
    private SpriteRenderer healthBar;
    public bool dead;
    public bool win;

    //defeat dialog
    public GameObject defeatDialog;
    public GameObject victoryDialog;
    private Animator victoryAnimator;
    private Animator restartAnimator;
    public int coins;
    public Text coinsLabel;
    public int tanksDefeated;
    public Text tankDefeatsLabel;

    //select weapon to fire
    public string selectedWeapon;
    public int selectedWeaponNumber;
    public Text selectedWeaponNumberText;
    private AudioClip emptyBulletSound;
    private Animator bullet_number_warning_Animator;
    private UIManager uiManager;

    //bonus weapon
    private float ammoBoxTime;
    /// <summary>
    /// Counts the ammo boxes dropped this round. BonusWeapon spawns only while this is 0, 1 or 2,
    /// so at most three boxes appear.
    /// </summary>
    public int totalAmmoBox;

    //pause the game
    public bool paused;


	void Awake() {


	}
	// Use this for initialization
	void  Start () {
		// Start resolves most HUD objects by name with GameObject.Find, so every name used below
		// must exist in the scene for these lookups to succeed.
		animator = GetComponent<Animator>();

        //HealthBar SpriteRenderer
        healthBar = transform.FindChild("HealthBar").GetComponent<SpriteRenderer>();

        //HealthBar Scale
        healthScale = healthBar.transform.localScale; 

        victoryAnimator = victoryDialog.GetComponent<Animator>();
        restartAnimator = defeatDialog.GetComponent<Animator>();

        //Hide dialogs
        defeatDialog.SetActive(false);
        victoryDialog.SetActive(false);

        coinsLabel = GameObject.Find("txt_points").GetComponent<Text>();
        tankDefeatsLabel = GameObject.Find("txt_tanks_defeateds").GetComponent<Text>();
        selectedWeaponNumberText = GameObject.Find("txt_bullet_number").GetComponent<Text>();
        // The empty-ammo warning Animator sits on the count label. It stays disabled until
        // fireBullet enables it when the count reaches zero.
        bullet_number_warning_Animator = selectedWeaponNumberText.GetComponent<Animator>();
        bullet_number_warning_Animator.enabled = false;

        wp1 = GameObject.Find("weapon1").GetComponent<GUITexture>();
        wp2 = GameObject.Find("weapon2").GetComponent<GUITexture>();
        wp3 = GameObject.Find("weapon3").GetComponent<GUITexture>();
        wp4 = GameObject.Find("weapon4").GetComponent<GUITexture>();
        btnPause = GameObject.Find("btnPause").GetComponent<GUITexture>();

        selectedWeaponNumber = PlayerPrefs.GetInt(selectedWeapon);
        emptyBulletSound = Resources.Load("Sounds/empty_bullet") as AudioClip;

        // Every round starts with the homing_rocket button selected. ChangeWeapon reloads
        // selectedWeaponNumber from PlayerPrefs for that key and updates the HUD icon and count.
        selectedWeapon = "homing_rocket";
        ChangeWeapon(wp1);

        uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();

        // Grants 20 free homing rockets when the player is nearly out of everything: fewer than 30
        // coins, fewer than 15 rockets, and no grenades or stones. For example, 10 coins and 3
        // rockets becomes 23 rockets. ChangeWeapon runs again so the HUD shows the new count.
        if(PlayerPrefs.GetInt("total_coins") < 30 && PlayerPrefs.GetInt("homing_rocket") < 15 && PlayerPrefs.GetInt("weapon_09_green_grenade") == 0 && PlayerPrefs.GetInt("weapon_16_surprise_stones") == 0) {
            PlayerPrefs.SetInt("homing_rocket", PlayerPrefs.GetInt("homing_rocket") + 20);
            ChangeWeapon(wp1);
        }
	}

	// Update is called once per frame
	void  Update () { 
        // winCheck runs on every unpaused frame, even after a defeat; its own !dead and !win tests
        // keep it from acting twice.
        if(!paused) {
            //Check if the player won or not
            winCheck();

            if (!dead && !win) {
                //Drop an ammo box when ammo runs low, and advance its cooldown
                BonusWeapon();
                CheckTimeAmmoBox();

                //maximum velocity for the jump
                if (transform.eulerAngles.z > 20 && transform.eulerAngles.z < 90) {
                    // eulerAngles.z is reported in the range 0 to 360. Only a counter-clockwise
                    // tilt between 20 and 90 degrees picks the faster speed; a clockwise tilt
                    // reads as 270 or more and keeps 5.
                    moveSpeed = 10f; //Velocity for bring tank down using the Touchscreen actions
                } else {
                    moveSpeed = 5f; //Velocity for bring tank up using the Touchscreen actions
                }

                // TOUCH ACTIONS
                checkForTouchActions();

                // Touches set the same flags as the mouse block below. Movement keeps being set
                // while a finger rests on a button, but shooting triggers only on
                // TouchPhase.Began, so a held finger does not fire every frame.
                if (Input.touchCount > 0)
                {
                    foreach (Touch touch in Input.touches)
                    {
                        if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Stationary)
                        {
                            if (guiLeft.HitTest(touch.position, Camera.main))
                            {
                                moveLeft = true;
                            }
                            if (guiRight.HitTest(touch.position, Camera.main))
                            {
                                moveRight = true;
                            }
                            if (touch.phase == TouchPhase.Began)
                            {
                                if (guiShoot.HitTest(touch.position, Camera.main))
                                {
                                    fire = true;
                                }
                            }
                        }
                        if (touch.phase == TouchPhase.Ended)
                        {
                            // Lifting any finger clears every flag and zeroes the velocity, even
                            // if another finger is still pressed.
                            doJump = fire = moveLeft = moveRight = false;
                            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                        }
                    }
                }
                // TOUCH ACTIONS 

                //MOUSE AND KEYBOARD ACTIONS 
                if(Input.GetMouseButtonDown(0)) { //Touch or mouse down.

                    // Unity reports touches as mouse button 0 by default, so on touch devices this
                    // block can run alongside the touch loop above; both only ever set flags to
                    // true.
                    if(guiLeft.HitTest(Input.mousePosition,Camera.main))
                    {

                        moveLeft = true;

                    }

                    if(guiRight.HitTest(Input.mousePosition,Camera.main))
                    {

                        moveRight = true;

                    }

                    if(guiShoot.HitTest(Input.mousePosition,Camera.main))
                    {

                        fire = true;

                    }

                    //choose weapon rocket
                    if(wp1.HitTest(Input.mousePosition, Camera.main)) {
                        // The weapon string is both the PlayerPrefs key for its ammo count and the
                        // Resources path of the prefab that fireBullet spawns.
                        selectedWeapon = "homing_rocket";
                        ChangeWeapon(wp1);
                    }

                    //choose weapon stones
                    if(wp2.HitTest(Input.mousePosition, Camera.main)) {
                        selectedWeapon = "weapon_16_surprise_stones";
                        ChangeWeapon(wp2);
                    }

                    //choose weapon grenade
                    if(wp3.HitTest(Input.mousePosition, Camera.main)) {
                        selectedWeapon = "weapon_09_green_grenade";
                        ChangeWeapon(wp3);
                    }

                    //choose weapon urchin
                    if(wp4.HitTest(Input.mousePosition, Camera.main)) {
                        selectedWeapon = "weapon_11_urchin";
                        ChangeWeapon(wp4);
                    }

                    // Setting paused stops this component's Update and FixedUpdate;
                    // UIManager.Resume clears it again.
                    if(btnPause.HitTest(Input.mousePosition, Camera.main)) {
                        uiManager.OpenPaused();
                        paused = true;
                    }

                }

                // Releasing clears all four flags, so movement and firing last only while the
                // button is held.
                if(Input.GetMouseButtonUp(0)) { //Touch or mouse is up.

                    //Stop tank to move in left, right and stop to fire.
                    doJump = fire = moveLeft = moveRight = false;
                    GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                }
                //MOUSE AND KEYBOARD ACTIONS 

            }
        }

    }
	
	/// <summary>
	/// Applies the flags set in Update, and moveLeft takes priority over moveRight. Movement shifts
	/// the transform directly instead of setting a Rigidbody velocity. Inside FixedUpdate,
	/// Time.deltaTime is the fixed step, so a moveSpeed of 5 moves the tank 0.1 units per step at
	/// the default 0.02 s step.
	/// </summary>
	void  FixedUpdate() {
        if(!paused) {
            if (!dead && !win) {

                // Move the player to left
                // and apply gravity if the tank is not grounded.
                if (moveLeft) {

                    //apply velocity to tank
                    transform.position += Vector3.left * moveSpeed * Time.deltaTime;
                    animator.SetInteger("status", 1);

                    // While airborne, a downward force equal to jumpForce (75 by default) is added
                    // on every physics step in which the tank moves, on top of gravity.
                    if (!grounded) {
                        //apply gravity to bring the tank down
                        GetComponent<Rigidbody2D>().AddForce(new Vector2(0, -jumpForce));
                    }

                } else if (moveRight) {

                    //apply velocity to tank
                    transform.position += Vector3.right * moveSpeed * Time.deltaTime;
                    animator.SetInteger("status", 1);

                    //apply flip image
                    transform.localScale = new Vector3(1f, 1f, 0f);

                    if (!grounded) {
                        //apply gravity to bring the tank down
                        GetComponent<Rigidbody2D>().AddForce(new Vector2(0, -jumpForce));
                    }

                } else {
                    //set idle animation
                    animator.SetInteger("status", 0);
                }

                // Fire clears the fire flag only when a shot is attempted. With bullets at 0 the
                // flag stays set until the button is released.
                if (fire) {
                    Fire();
                }
            }

            //Set whether or not the tank is grounded
            UpdateGroundedStatus();
        }
    }

	/// <summary>
	/// Fire needs both a bullet left in the "bullets" counter and a weapon count above zero inside
	/// fireBullet. Only "bullets" is decremented here, and only when the weapon has a round to fire.
	/// </summary>
	private void Fire() {

        // Setting moving lets fireBullet's own guard pass. When selectedWeaponNumber is 0, bullets
        // is left unchanged and fireBullet plays the empty warning instead.
        if (bullets > 0 && fire) {
            moving = true;
            if (selectedWeaponNumber > 0)
                bullets--;
            fireBullet();
			fire = false;
		}

	}

    /** Drag the cannon for fire */
    private void checkForTouchActions() {
        // TOUCH ACTIONS DOWN
            if (Input.GetMouseButtonDown(0)  && 
                !guiLeft.HitTest(Input.mousePosition, Camera.main) && 
                !guiRight.HitTest(Input.mousePosition, Camera.main) && 
                !guiShoot.HitTest(Input.mousePosition, Camera.main) &&  
                !buttonPanel.HitTest(Input.mousePosition, Camera.main) &&  
                !buttonPanel2.HitTest(Input.mousePosition, Camera.main) &&  
                !buttonPanel4.HitTest(Input.mousePosition, Camera.main) &&
                !wp1.HitTest(Input.mousePosition, Camera.main) &&
                !wp2.HitTest(Input.mousePosition, Camera.main) &&
                !wp3.HitTest(Input.mousePosition, Camera.main) &&
                !wp4.HitTest(Input.mousePosition, Camera.main) &&
                !btnPause.HitTest(Input.mousePosition, Camera.main)) {
            // A press anywhere outside the listed buttons starts aiming: moving turns on, the
            // crosshair icon appears, and the barrel points straight at the press.
            moving = true;
            shotIcon.renderer.enabled = true;
            initialPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Atan2(dy, dx) gives the angle from the barrel to the press.
            var dx = initialPosition.x - barrel.transform.position.x;
            var dy = initialPosition.y - barrel.transform.position.y;
            angleInDegrees = Mathf.Rad2Deg * Mathf.Atan2(dy, dx);
            barrel.transform.eulerAngles = new Vector3(0f, 0f, angleInDegrees);
        }
        // While moving, the barrel turns by the angle between the previous and current pointer
        // positions as seen from the barrel. For example, a pointer going from straight right of
        // the barrel to straight above it gives angle1 = 180 and angle2 = -90, since the vectors
        // point from pointer to barrel. The difference of -270 equals a counter-clockwise turn of
        // 90.
        if (moving && barrel) {
            movePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            shotIcon.transform.position = new Vector3(movePosition.x, movePosition.y, -5);
            var dx1 = barrel.transform.position.x -initialPosition.x;
            var dy1 = barrel.transform.position.y -initialPosition.y;
            var dx2 = barrel.transform.position.x - movePosition.x;
            var dy2 = barrel.transform.position.y - movePosition.y;
                
            float angle1 = Mathf.Atan2(dy1, dx1);
            float angle2 = Mathf.Atan2(dy2, dx2);
                
            angleInDegrees = Mathf.Rad2Deg * (angle2 - angle1);
            barrel.transform.eulerAngles += new Vector3(0f, 0f, angleInDegrees);
            initialPosition = movePosition;
            }
        // Releasing outside the buttons fires at the current barrel angle. moving is set again so
        // fireBullet's guard passes, and fireBullet then turns it off, which ends the drag.
        if (Input.GetMouseButtonUp(0)  && 
                !guiLeft.HitTest(Input.mousePosition, Camera.main) && 
                !guiRight.HitTest(Input.mousePosition, Camera.main) && 
                !guiShoot.HitTest(Input.mousePosition, Camera.main) &&  
                !buttonPanel.HitTest(Input.mousePosition, Camera.main) &&  
                !buttonPanel2.HitTest(Input.mousePosition, Camera.main) && 
                !buttonPanel4.HitTest(Input.mousePosition, Camera.main) &&
                !wp1.HitTest(Input.mousePosition, Camera.main) &&
                !wp2.HitTest(Input.mousePosition, Camera.main) &&
                !wp3.HitTest(Input.mousePosition, Camera.main) &&
                !wp4.HitTest(Input.mousePosition, Camera.main) &&
                !btnPause.HitTest(Input.mousePosition, Camera.main)) {
            moving = true;

            fireBullet();
        }
    }

    /** Throw the bullet*/
    private void fireBullet() {
        // A shot needs moving to have been set by a caller and at least one round of the selected
        // weapon. moving is cleared at once, so each release or press yields a single shot.
        if(moving && selectedWeaponNumber > 0) {
            Vector3 bulletPosition3D = bulletPosition.transform.position;
            bulletPosition3D.z = 0;
            moving = false;
            var newobj = (GameObject) Instantiate(Resources.Load<GameObject>(selectedWeapon), bulletPosition3D, Quaternion.identity);
            newobj.tag = "player_rocket";

            //Decrease in 1 in bullets
            selectedWeaponNumber--;
            selectedWeaponNumberText.text = selectedWeaponNumber.ToString();
            // The decremented count is written straight back to PlayerPrefs, so ammo spent in a
            // round stays spent if the round is restarted.
            PlayerPrefs.SetInt(selectedWeapon, selectedWeaponNumber);

            Vector3 barrelEulerAngle = barrel.transform.eulerAngles;
            newobj.transform.eulerAngles = barrelEulerAngle;
            // Once the shot has copied the barrel's rotation, its transform.right is the aim
            // direction, so the force pushes along the barrel.
            Vector3 dir = newobj.transform.right;
            newobj.GetComponent<Rigidbody2D>().AddForce(dir*speedOfBullet*1.5f);

            if (newobj != null)
                Destroy(newobj, 0.95f);
        }

        // This check also runs right after a shot, so firing the last round immediately enables
        // the warning and plays the empty sound.
        if(selectedWeaponNumber <= 0) {
            moving = false;
            bullet_number_warning_Animator.enabled = true;
            bullet_number_warning_Animator.SetInteger("status", 1);
            AudioSource.PlayClipAtPoint(emptyBulletSound, transform.position);
        }


    }

    /** Check if your tank got damage from a bullet or bomb*/
    void OnTriggerEnter2D(Collider2D collider) {

        if (collider.gameObject.CompareTag("rocket") || collider.gameObject.CompareTag("Bomb")) {

            // Damage applies only while the projectile's Animator status is not 1. A projectile
            // with no Animator deals no damage.
            Animator myAnimator = collider.gameObject.GetComponent<Animator>();

            //Animation "exploding" in bullet or bomb
            if (myAnimator != null && myAnimator.GetInteger("status") != 1) {

                float damage = 0;

                // Before damage is applied, a rocket knocks the tank 0.1 left and 0.1 up, and a
                // bomb knocks it 0.2 right and 0.5 up.
                if(collider.gameObject.CompareTag("rocket")) {
                    transform.position = new Vector2(transform.position.x - 0.1f, transform.position.y + 0.1f);
                    damage = collider.gameObject.GetComponent<Bullet>().damageAmount;
                }

                if(collider.gameObject.CompareTag("Bomb")) {
                    transform.position = new Vector2(transform.position.x + 0.2f, transform.position.y + 0.5f);
                    damage = collider.gameObject.GetComponent<Bomb>().damageAmount;
                    Debug.Log(damage);
                }

                //Calculate how much damage was taken.
                health -= damage;

                //HealthBar
                if (health > 0) {
                    UpdateHealthBar();
                } else if (!dead && !win) {
                    // At zero health or below, the tank is tipped over and the defeat dialog
                    // opens. The !dead && !win test keeps coins from being banked a second time
                    // when more hits arrive after the round ends.
                    transform.rotation = Quaternion.Euler(transform.rotation.x, transform.rotation.y, 100);
                    ShowDialog(false);
                    PlayerPrefs.SetInt("total_coins", PlayerPrefs.GetInt("total_coins") + coins);
                }

            }
        }
	}

    /** Damage from touch bullets*/
    public void UpdateHealthBar() {
        // health is treated as a percentage. At 100 the bar is green at full width. At 40 the
        // colour is 60% of the way to red and the width is 0.4 of the original x scale. The y
        // scale is fixed at 0.3.
        healthBar.material.color = Color.Lerp(Color.green, Color.red, 1-(health*0.01f));
        healthBar.transform.localScale = new Vector3(healthScale.x * health*0.01f, 0.3f, 1);
    }

    /** Check if your tank are going on ground... If it is, appears game over panel.*/
    void UpdateGroundedStatus() {

        // Shifting 1 by the Ground layer's index gives a one-bit mask; for example, layer 8 gives
        // 256. A line from the tank to groundCheckTransform that crosses that layer counts as
        // grounded.
        int layerMask = 1 << LayerMask.NameToLayer("Ground");
        grounded = Physics2D.Linecast(transform.position, groundCheckTransform.position, layerMask);

        // Being grounded is a loss: the first grounded check while neither dead nor win opens the
        // defeat dialog and banks the coins once, because ShowDialog sets dead.
        if (grounded && !dead && !win) {
            //Dead player
            ShowDialog(false);
            PlayerPrefs.SetInt("total_coins", PlayerPrefs.GetInt("total_coins") + coins);
        }

    }

    /** Check if the player won(all enemies are dead) or not.*/
    void winCheck() {

        // Victory needs no objects tagged enemy_gun or enemy. ShowDialog(true) sets win, so this
        // block runs only once per round.
        if (!win && GameObject.FindGameObjectsWithTag("enemy_gun").Length == 0 && GameObject.FindGameObjectsWithTag("enemy").Length == 0 && !dead) {

            ShowDialog(true);

            //Save the next level
            string level = "Level";
            string levelName = Application.loadedLevelName;
            // The next level is "Level" plus the first number in the current scene name plus one;
            // for example, "Level3" gives "Level4". The scene name must contain a digit for
            // match[0] to exist.
            MatchCollection match = Regex.Matches(levelName, @"\d+");
            string value = match[0].Value;
            int toBeSaved = int.Parse(value) + 1;
            PlayerPrefs.SetString("next_level", level + toBeSaved);
            // level_unlock is a comma-separated list appended to on every victory, so the same
            // name can appear more than once.
            PlayerPrefs.SetString("level_unlock", PlayerPrefs.GetString("level_unlock") + "," + level + toBeSaved);

            // Victory banks double coins, matching the coins*2 shown in the dialog, while a defeat
            // banks coins once.
            PlayerPrefs.SetInt("total_coins", PlayerPrefs.GetInt("total_coins") + coins * 2);
        }

    }

    /** Show victory or defeat dialog missiong and with resume action.*/
    void ShowDialog(bool victory) {
        // The ammo warning status is reset to 0 for both outcomes.
        bullet_number_warning_Animator.SetInteger("status", 0);

        if (victory) {
            victoryDialog.SetActive(true);
            victoryAnimator.SetInteger("status", 1);
            // These dialog labels are found by name, so they must exist and be active when the
            // dialog opens.
            GameObject.Find("dlg_victory_tanks_defeated").GetComponent<Text>().text = tanksDefeated.ToString();
            GameObject.Find("dlg_victory_coins").GetComponent<Text>().text = (coins*2).ToString();
            win = true;
        } else {
            if(uiManager != null) {
                // Only the defeat path shows the banner.
                uiManager.ShowBanner();
            }
            defeatDialog.SetActive(true);
            restartAnimator.SetInteger("status", 1);
            GameObject.Find("dlg_restart_tanks_defeated").GetComponent<Text>().text = tanksDefeated.ToString();
            GameObject.Find("dlg_restart_coins").GetComponent<Text>().text = coins.ToString();
            // Remaining enemies are counted live: tanks already destroyed are not in this count.
            GameObject.Find("dlg_restart_tanks_lost").GetComponent<Text>().text = (GameObject.FindGameObjectsWithTag("enemy_gun").Length + GameObject.FindGameObjectsWithTag("enemy").Length).ToString();

            dead = true;
        }

    }

    /** Change bullet kind.*/
    void ChangeWeapon(GUITexture gui) {
        bullet_number_warning_Animator.SetInteger("status", 0);

        Image bullet_number_img = GameObject.Find("img_bullet_number").GetComponent<Image>();
        Texture2D t = gui.texture as Texture2D;
        // The button's texture becomes the HUD icon through a sprite covering the whole texture,
        // with a centred pivot and 100 pixels per unit. The texture must be a Texture2D for the as
        // cast to give a usable value.
        bullet_number_img.sprite = Sprite.Create(t, new Rect(0,0,t.width,t.height), new Vector2(0.5f,0.5f), 100);

        // Reading by the current selectedWeapon key means callers must set selectedWeapon before
        // calling this.
        selectedWeaponNumber = PlayerPrefs.GetInt(selectedWeapon);

        if(selectedWeaponNumber == 0) {
            bullet_number_warning_Animator.SetInteger("status", 1);
        }

        selectedWeaponNumberText.text = selectedWeaponNumber.ToString();
    }

    /** Add a bonus ammo box to help the player*/
    void BonusWeapon() {

        if(ammoBoxTime == 0 && totalAmmoBox <= 2 && GameObject.FindGameObjectsWithTag("AmmoBox").Length == 0 && (PlayerPrefs.GetInt("homing_rocket") + PlayerPrefs.GetInt("weapon_09_green_grenade") + PlayerPrefs.GetInt("weapon_16_surprise_stones") <= 7) ) { // only a few boxes, one at a time, and only when the quantity of bullets is small

            if( GameObject.FindGameObjectsWithTag("enemy_gun").Length + GameObject.FindGameObjectsWithTag("enemy").Length > 3) { //Only if more than 3 enemies exist

                // The box spawns 5 units right of and 10 units above the tank. Setting ammoBoxTime
                // to 1 starts the cooldown that CheckTimeAmmoBox advances.
                Instantiate(Resources.Load<GameObject>("AmmoBox"), new Vector3(transform.position.x+5, transform.position.y+10, 0), Quaternion.identity );
                ammoBoxTime = 1;
                totalAmmoBox++;

            }
        }
    }

    /** Refresh time to call the bonus weapon*/
    void CheckTimeAmmoBox() {

        // ammoBoxTime counts up from 1 by frame time and resets to 0 once it passes 7, so roughly
        // six seconds pass between drops. BonusWeapon spawns a box only when the timer is exactly
        // 0.
        if(ammoBoxTime > 0 && ammoBoxTime <= 7) {
            ammoBoxTime += Time.deltaTime;
        } else if(ammoBoxTime > 7) {
            ammoBoxTime = 0;
        }
    }

}
