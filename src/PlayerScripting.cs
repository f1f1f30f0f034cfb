/*
 * Runs the player in a Unity melee fight. Each frame it eases the health and stamina bars toward
 * current over total, turns combat on while any tracked enemy is looking and stamina remains,
 * holds a picked item at a hand transform chosen by its tag, and handles death. Picking takes
 * three steps: OnTriggerEnter records PickObject and isAtPos, PickItem sets the hasDagger animator
 * flag, and Update then attaches the item. Static flags here and on GameManagerScript and
 * EnemyScripting are shared with other scripts, and Revived undoes death.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class PlayerScripting : MonoBehaviour {
	private Animator Anim;
	public float Distance;
	/// <summary>
	/// C values are current amounts and T values are totals; the bars show C divided by T, so a
	/// zero total makes the fill non-finite.
	/// </summary>
	public float CPlayerHealth, CPlayerStamina;
	public float TPlayerHealth, TPlayerStamina;
	public static bool isPlayerCombo, isStrafe;

	/// <summary>
	/// Set in Start, so if several players exist, the last one to start wins.
	/// </summary>
	public static PlayerScripting instance;
	/// <summary>
	/// One per weapon tag, in the order Knife, Hammer, Pan, BBat, Axe, machete, SBat.
	/// </summary>
	public Transform handPos1, handPos2, handPos3, handPos4, handPos5, handPos6, handPos7;
	public GameObject PickObject;
	public GameObject HealthBar;
	public Image PlayerHealthSlider, PlayerStaminaSlider;
	public bool isAtPos;
	public bool isPunching, hasKnife, hasHammer, hasPan, hasBBat, hasAxe, hasSBat, hasMachete;
	public GameObject Trail, Trail1, Trail2;
	public GameObject KickButton, PunchButton, PickButton, RedScreen;
	/// <summary>
	/// Filled once in Start, so enemies created later are never checked or revived.
	/// </summary>
	public GameObject[] Enemies;
	public static bool Sflag;
	public bool dead, stopHit;

	public GameObject Levels;
	public bool hasStamina;

	private bool wasted;

	public float duration = 1f;
	public Color color0 = Color.red;
	public Color color1 = Color.black;
	public Color color2 = Color.white;

	void Start () {
		
		// Copies the totals into the current values so both bars start full.
		CPlayerHealth = TPlayerHealth;
		CPlayerStamina = TPlayerStamina;
		Enemies=GameObject.FindGameObjectsWithTag ("Enemy");
		wasted = false;
		isPunching = false;
		hasKnife = false;
		hasHammer = false;
		hasBBat = false;
		hasAxe = false;
		hasMachete = false;
		hasSBat = false;
		stopHit = false;
		instance = this;
		Anim = GetComponent<Animator>();
		isPlayerCombo = false;
		isStrafe = false;
		dead = false;
		hasStamina = true;
	}
	void Update () {
		// Moves the fill a fraction deltaTime*2 of the gap each frame: at 60 frames per second,
		// going from 1.0 toward 0.5 gives about 0.983 after the first frame.
		PlayerHealthSlider.fillAmount = Mathf.Lerp (PlayerHealthSlider.fillAmount, CPlayerHealth / TPlayerHealth, Time.deltaTime * 2);

		PlayerStaminaSlider.fillAmount = Mathf.Lerp (PlayerStaminaSlider.fillAmount, CPlayerStamina / TPlayerStamina, Time.deltaTime * 2);
		// Without a held item the player always counts as punching.
		if (Anim.GetBool ("hasDagger") == false) {
			isPunching = true;
		}
		// While stamina is at or below zero, fighting and both buttons stay off. One FullStaminaP
		// at a time refills it after 3 seconds.
		if (CPlayerStamina <= 0) {
			stopHit = true;
			hasStamina = false;
			Anim.SetBool ("isFight", false);
			Anim.SetBool ("isStrafing", false);
			KickButton.SetActive (false);
			PunchButton.SetActive (false);

			if (!dead && !IsInvoking ("FullStaminaP")) {
				Invoke ("FullStaminaP", 3f);
			}
		}
		// These branches run every frame while hasDagger is set, so the item keeps following its
		// hand transform. They hide the item's first child, which Revived shows again. Tags are
		// matched exactly, including the lowercase "machete".
		if (isAtPos && Anim.GetBool("hasDagger") && PickObject.tag == "Knife") {
			PickObject.transform.position = handPos1.position;
			PickObject.transform.rotation = handPos1.rotation;
			isPunching = false;
			hasKnife = true;
			PickObject.gameObject.transform.GetChild(0).gameObject.SetActive(false);
			PickButton.SetActive (false);
		} else if (isAtPos && Anim.GetBool("hasDagger") && PickObject.tag == "Hammer") {
			PickObject.transform.position = handPos2.position;
			PickObject.transform.rotation = handPos2.rotation;
			isPunching = false;
			hasHammer = true;
			PickObject.gameObject.transform.GetChild(0).gameObject.SetActive(false);
			PickButton.SetActive (false);
		} else if (isAtPos && Anim.GetBool("hasDagger") && PickObject.tag == "Pan") {
			PickObject.transform.position = handPos3.position;
			PickObject.transform.rotation = handPos3.rotation;
			isPunching = true;
			PickObject.gameObject.transform.GetChild(0).gameObject.SetActive(false);
			PickButton.SetActive (false);
		} else if (isAtPos && Anim.GetBool("hasDagger") && PickObject.tag == "BBat") {
			PickObject.transform.position = handPos4.position;
			PickObject.transform.rotation = handPos4.rotation;
			isPunching = false;
			hasBBat = true;
			PickObject.gameObject.transform.GetChild(0).gameObject.SetActive(false);
			PickButton.SetActive (false);
		} else if (isAtPos && Anim.GetBool("hasDagger") && PickObject.tag == "Axe") {
			PickObject.transform.position = handPos5.position;
			PickObject.transform.rotation = handPos5.rotation;
			isPunching = false;
			hasAxe = true;
			PickObject.gameObject.transform.GetChild(0).gameObject.SetActive(false);
			PickButton.SetActive (false);
		} else if (isAtPos && Anim.GetBool("hasDagger") && PickObject.tag == "machete") {
			PickObject.transform.position = handPos6.position;
			PickObject.transform.rotation = handPos6.rotation;
			isPunching = false;
			hasMachete = true;
			PickObject.gameObject.transform.GetChild(0).gameObject.SetActive(false);
			PickButton.SetActive (false);
		} else if (isAtPos && Anim.GetBool("hasDagger") && PickObject.tag == "SBat") {
			PickObject.transform.position = handPos7.position;
			PickObject.transform.rotation = handPos7.rotation;
			isPunching = false;
			hasSBat = true;
			PickObject.gameObject.transform.GetChild(0).gameObject.SetActive(false);
			PickButton.SetActive (false);
		} 
			
		// The if is the loop body, so each looking enemy costs 0.1 stamina per frame while Sflag
		// is set. For example, two enemies drain 0.2 per frame, and a total of 100 lasts 500
		// frames.
		foreach (GameObject Enemy in Enemies)
		if (Enemy.GetComponent<EnemyScripting> ().isLooking && hasStamina) {
			PunchButton.SetActive (true);
			KickButton.SetActive (true);
			Anim.SetBool ("isFight", true);
			isStrafe = true;

			if (Sflag) {
				CPlayerStamina -= .1f;
			}
			print ("yo");
		}
		// This check must come before the wasted check: while wasted stays true, the red screen is
		// turned back on in the same frame.
		if (GameManagerScript.RevivePressed) {
			RedScreen.SetActive (false);
		}
		if (wasted) {
			RedScreen.SetActive (true);
		}
		// Runs every frame while health is at or below zero, so it clears RevivePressed each frame
		// and keeps physics frozen until Revived.
		if (CPlayerHealth <= 0) {
			wasted = true;
			Levels.GetComponent<AudioSource> ().Stop (); 
			GetComponent<Rigidbody> ().isKinematic = true;
			dead = true;
			Anim.SetTrigger ("dieReaction");
			GameManagerScript.PlayerDied = true;
			GameManagerScript.RevivePressed = false;
			hasStamina = false;
			PunchButton.SetActive (false);
			KickButton.SetActive (false);
			// Clearing Revive lets a later Revived set it again.
			if (Anim.GetBool ("Revive")) {
				Anim.SetBool ("Revive", false);
			}

		}
		// t goes 0 to 1 and back every 2*duration seconds; with duration 1 at time 1.5, t is 0.5.
		// Duration must be above zero.
		float t = Mathf.PingPong (Time.time, duration) / duration;
		if (CPlayerHealth <= 50) {
			// The bar flashes between color0 and color1 at half health or less. It keeps the last
			// color until FullHealth or Revived resets it.
			HealthBar.GetComponent<Image> ().color = Color.Lerp (color0, color1, t);
		}

	}
			public void Revived (){
		// Sets a fixed 90 rather than the total; with a total of 100 the bar eases to 0.9, and the
		// flashing stops because 90 is above 50.
		CPlayerHealth = 90;
		wasted = false;
		dead = false;
		hasStamina = true;
			Anim.SetBool ("Revive", true);
		Anim.SetBool ("isFight", true);
		Anim.SetBool ("isDead", false);
		PunchButton.SetActive (true);
		KickButton.SetActive (true);
		RedScreen.SetActive (false);
		GetComponent<Rigidbody> ().isKinematic = false;
		HealthBar.GetComponent<Image> ().color = Color.white;
		// Puts every tracked enemy back into fighting.
		foreach (GameObject Enemy in Enemies) {
			Animator EAnim = Enemy.GetComponent<Animator>();
			EAnim.SetBool ("PlayerDead", false);
			EAnim.SetBool ("isFight", true);
		}
		Levels.GetComponent<AudioSource> ().Play ();
			// Shows again the child that Update hid on the held item.
			if (Anim.GetBool ("hasDagger")) {
				PickObject.gameObject.transform.GetChild (0).gameObject.SetActive (true);
			}
	}
			void Wasted(){
		// Shows the red screen only; it does not change health or state.
		RedScreen.SetActive (true);
	}

	/// <summary>
	/// Called by the Pick button: the item met in OnTriggerEnter is held from the next Update on.
	/// </summary>
	public void PickItem (){
		Anim.SetBool ("hasDagger", true);
	}

	public void WinAnim (){
		Anim.SetTrigger ("Win");
	}

	public void StartKickTrail(){
		Trail.gameObject.GetComponent<MeleeWeaponTrail>().Emit = true;
	}

	public void StartPTrail(){
		Trail1.gameObject.GetComponent<MeleeWeaponTrail> ().Emit = true;
		Trail2.gameObject.GetComponent<MeleeWeaponTrail> ().Emit = true;
	}

	/// <summary>
	/// Called by the Invoke in Update 3 seconds after stamina runs out. Setting hasStamina lets the
	/// enemy check turn the buttons back on.
	/// </summary>
	void FullStaminaP (){
		CPlayerStamina = TPlayerStamina;
		hasStamina = true;
	}

	public void FullHealth(){
		CPlayerHealth = TPlayerHealth;
		// color2 ends the low-health flash.
		HealthBar.GetComponent<Image> ().color = color2;
	}

	void OnTriggerEnter (Collider col){
		if (col.tag == "Object") {
			PickButton.SetActive (true);
			// The collider tagged Object is on a child, so its parent becomes the item to hold.
			PickObject = col.transform.parent.gameObject;
			isAtPos = true;
			// Swaps the Text2 prompt for Text3 when the first item is reached.
			if (GameManagerScript.instance.Text2.activeSelf) {
				GameManagerScript.instance.Text2.SetActive (false);
				GameManagerScript.instance.Text3.SetActive (true);
			}
		}
	}
	void OnCollisionEnter (Collision col){
		// Uses EnemyScripting's static flags, so the combo state of any enemy applies to every
		// enemy that touches the player. Each hit costs 1 health, so a total of 100 takes 100
		// hits.
		if (col.gameObject.tag == "Enemy" && EnemyScripting.isEnemyCombo && EnemyScripting.EhasStamina) {

			CPlayerHealth -= 1;
			Anim.SetTrigger ("getKicked");
			print ("gothit");
		}
	}
}
