/*
 * Drives one melee enemy by comparing its distance to the player each frame against three bands:
 * within 15 units it faces the player, within 10 it walks forward, and within 2 it attacks. Health
 * and stamina are kept as current and total pairs that feed two eased UI bars. Player collisions
 * cut health by weapon, and attacking while the shared Sflag is set drains stamina, which refills
 * three seconds after running out. Start must run before Update, because it fetches the Animator
 * and fills both current values.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyScripting : MonoBehaviour
{
    /// <summary>
    /// Each enemy's Start overwrites this, so with several enemies it holds the last one started.
    /// </summary>
    public static EnemyScripting instance;


    float Distance;
    public GameObject Player;

    public GameObject PunchSound;
    public GameObject ObjectHitSound;
    public GameObject ComboSound;
    public GameObject KickSound;
    public GameObject Blood1;

    Animator Anim;
    public float speed;

    /// <summary>
    /// The totals divide the current values for the bar fills, so they must be above zero.
    /// </summary>
    public float TEnemyHealth;
    public float TEnemyStamina;
    private float CEnemyHealth;
    private float CEnemyStamina;
    public static bool isEnemyCombo;
    public static bool Sflag;
    bool isTransform;
    bool dead;

    public bool isLooking;

    public Image EnemyHealthSlider;
    public Image EnemyStaminaSlider;
    public static bool EhasStamina = false;
    // Start is called before the first frame update
    void Start()
    {
        PunchSound = GameObject.FindGameObjectWithTag("PSound");
        ObjectHitSound = GameObject.FindGameObjectWithTag("OHSound");
        ComboSound = GameObject.FindGameObjectWithTag("CSound");
        KickSound = GameObject.FindGameObjectWithTag("KSound");
        Blood1 = GameObject.FindGameObjectWithTag("Blood");


        instance = this;
        dead = false;

        Anim = GetComponent<Animator>();

        isEnemyCombo = false;

        CEnemyStamina = TEnemyStamina;
        CEnemyHealth = TEnemyHealth;
        EhasStamina = true;
    }

    // Update is called once per frame
    void Update()
    {

        // With t = deltaTime * 2 (about 0.033 at 60 fps), each frame closes about 3% of the gap,
        // so the bar eases toward the ratio. For example, 6 of 10 health eases toward 0.6.
        EnemyHealthSlider.fillAmount = Mathf.Lerp(EnemyHealthSlider.fillAmount, CEnemyHealth / TEnemyHealth, Time.deltaTime * 2);
        EnemyStaminaSlider.fillAmount = Mathf.Lerp(EnemyStaminaSlider.fillAmount, CEnemyStamina / TEnemyStamina, Time.deltaTime * 2);

        Distance = Vector3.Distance(transform.position, Player.transform.position);


        // Order matters because the last writer of toPlayer wins. MoveToPlayer clears it beyond
        // 15, FightStanceEnemy sets it within 10, and Fight clears it again within 2.
        MoveToPlayer();
        FightStanceEnemy();
        Fight();
        
        // This runs after Fight so this frame's drain counts, and it overrides the isFight that
        // MoveToPlayer just set.
        if (CEnemyStamina <= 0)
        {
            Anim.SetBool("isFight", false);
            EhasStamina = false;
            if (!dead && !IsInvoking("FullStamina"))
            {
                // One FullStamina is queued at a time; it refills stamina three seconds after it
                // ran out.
                Invoke("FullStamina", 3f);
            }
        }
        if (Anim.GetBool("isDead") == true)
        {
            dead = true;
            isLooking = false;
            Invoke("VanishEnemy", 1.8f);
        }
        // Hits subtract without clamping, so health may sit below zero; the trigger is set again
        // each frame while it does.
        if (CEnemyHealth <= 0)
        {
            Anim.SetTrigger("dieReaction");
        }

        if (GameManagerScript.PlayerDied)
        {
            Anim.SetBool("PlayerDead", true);
        }
    }

    public void VanishEnemy()
    {
        gameObject.SetActive(false);
    }

    public void PlayerRevived()
    {
        Anim.SetBool("PlayerDead", false);
        Anim.SetBool("isFight", true);

    }

    /// <summary>
    /// These play the AudioSource on objects found by tag in Start, so those tagged objects must
    /// exist and carry one.
    /// </summary>
    public void HitSound()
    {
        PunchSound.GetComponent<AudioSource>().Play();
    }

    public void HitSound2()
    {
        ObjectHitSound.GetComponent<AudioSource>().Play();
    }
    public void hitSound3()
    {
        ComboSound.GetComponent<AudioSource>().Play();
    }
    public void hitSound4()
    {
        KickSound.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// This is called by name through Invoke, so the name must match the strings in Update.
    /// </summary>
    void FullStamina()
    {
        CEnemyStamina = TEnemyStamina;
        EhasStamina = true;
    }

    public void MoveToPlayer()
    {
        // At a distance of 12, the enemy faces the player and enters fight stance but does not
        // walk, since walking needs 10 or less.
        if (Distance <= 15 && !dead)
        {
            Anim.SetBool("isFight", true);
            transform.LookAt(Player.transform.position);
            isLooking = true;
        }
        else
        {
            Anim.SetBool("isFight", false);
            Anim.SetBool("toPlayer", false);
            isLooking = false;
        }

    }
    public void FightStanceEnemy()
    {
        if (Distance <= 10f)
        {
            // This hides the first child of the first child and is never re-enabled here.
            gameObject.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.SetActive(false);
            Anim.SetBool("toPlayer", true);
            if (!dead && !GameManagerScript.PlayerDied)
            {
                // Forward points at the player because MoveToPlayer called LookAt earlier this
                // frame.
                transform.position += transform.forward * speed * Time.deltaTime;
            }
        }
    }

    public void Fight()
    {
        if (Distance <= 2f)
        {
            Anim.SetBool("toPlayer", false);
            Anim.SetTrigger("combo");
            // The drain is per frame, not per second: at 60 fps a stamina total of 6 empties in 60
            // frames, or about one second.
            if (Sflag)
            {
               

                CEnemyStamina -= 0.1f;
            }

            print("yo");
        }
        else if (Distance > 15) {
            Anim.SetBool("isFight", false);
        }
    }



    private void OnCollisionEnter(Collision col)
    {
        // Only hits during the player's combo count. The first true flag in the chain decides the
        // damage, and punching is checked first, so a punch deals 1 even if a weapon is held.
        // Health of 10 survives three axe hits (1 left) and drops to -2 on the fourth.
        if (col.gameObject.tag == "Player"  && PlayerScripting.isPlayerCombo)
        {
            if (PlayerScripting.instance.isPunching)
            {
                CEnemyHealth -= 1f;
                Anim.SetTrigger("hitImpactHead");
                print("punch");
            }
            else if (PlayerScripting.instance.hasKnife)
            {
                CEnemyHealth -= 1.5f;
                Anim.SetTrigger("hitImpactHead");
                print("kbnife");
            }
            else if (PlayerScripting.instance.hasHammer)
            {
                CEnemyHealth -= 2f;
                Anim.SetTrigger("hitImpactHead");
                print("hammer");
            }
            else if (PlayerScripting.instance.hasBBat)
            {
                CEnemyHealth -= 2.5f;
                Anim.SetTrigger("hitImpactHead");
                print("BBat");
            }
            else if (PlayerScripting.instance.hasMachete)
            {
                CEnemyHealth -= 2.75f;
                Anim.SetTrigger("hitImpactHead");
                print("machate");
            }
            else if (PlayerScripting.instance.hasAxe)
            {
                CEnemyHealth -= 3f;
                Anim.SetTrigger("hitImpactHead");
                print("Axe");
            }
            else if (PlayerScripting.instance.hasSBat)
            {
                CEnemyHealth -= 3.5f;
                Anim.SetTrigger("hitImpactHead");
                print("SBat");
            }


        }

    }

}
