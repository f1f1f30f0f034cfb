/*
 * Runs one level of play. Start places the chosen weapon, level, player and light using the static
 * choices in GUIScripting. Update then refreshes the HUD each frame, cycles the light color, and
 * watches for win, death and revive states. A win happens when the target countdown, lowered by
 * TargetDead, reaches zero; MissionComplete then pays the level's rewards into PlayerPrefs and
 * records progress. A death brings up a reward panel offering one revive through RewardVideo, and
 * cancelling that panel leads to MissionFail.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManagerScript : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so it is null until then.
    /// </summary>
    public static GameManagerScript instance;
    public GameObject Player;
    public GameObject PlayerPositions;
    public GameObject Levels;
    public GameObject ItemPosition;
    public GameObject Weapons;
    public GameObject MissionCompletePanel;
    public GameObject MissionFailPanel;
    public GameObject MissionPausePanel;
    public GameObject clap;
    public GameObject revivebut;

    public Text EnemyLeft;
    public Text TotalCoins;
    public Text TotalCash;
    public Text TotalBoost;
    public Text TCoinsMC;
    public Text TCashMC;

    public int PP;
    public int WeaponNum;
    public int TempTarget;

    public static bool PlayerDied;
    public static bool isNext;


    public GameObject hand;
    public GameObject swipeText;
    public GameObject Text1;
    public GameObject Text2;
    public GameObject Text3;
    public GameObject Text4;
    public GameObject NextButton;
    public GameObject NextButton2;
    public GameObject joystic;
    public GameObject heropanel;
    public GameObject RewardPanel;
    public static bool RevivePressed;
    /// <summary>
    /// Cleared by RewardVideo once the single revive is used; while false, Update hides the reward panel
    /// and schedules MissionFail.
    /// </summary>
    static public bool OneTimeRevive = true;
    public bool Panel;
    /// <summary>
    /// Ensures GenerateRewardPanel is scheduled at most once per scene load, since only Start
    /// resets this flag.
    /// </summary>
    private bool isReward;
    public Light lt;
    public float duration = 1.0F;
    public Color color0 = Color.red;
    public Color color1 = Color.blue;

    void Start()
    {
        isReward = false;
        Panel = true;
        OneTimeRevive = true;
        RevivePressed = false;
        Time.timeScale = 1;
        // Level 1 opens with the tutorial: the hero panel is hidden, and the swipe hint, hand and
        // Next button are shown.
        if (GUIScripting.currentlevel == 1)
        {
            heropanel.SetActive(false);
            hand.SetActive(true);
            swipeText.SetActive(true);
            NextButton.SetActive(true);
        }
        isNext = false;
        PlayerDied = false;
        TempTarget = GUIScripting.Targets;
        instance = this;
        // currentlevel - 1 picks the same child index in Levels, ItemPosition and PlayerPositions.
        // For level 3 that is child 2 of each, and the chosen weapon is moved to that level's item
        // position.
        Weapons.transform.GetChild(GUIScripting.currentWeapon).gameObject.SetActive(true);
        Levels.transform.GetChild(GUIScripting.currentlevel - 1).gameObject.SetActive(true);
        Weapons.transform.GetChild(GUIScripting.currentWeapon).position = ItemPosition.transform.GetChild(GUIScripting.currentlevel - 1).transform.position;
        Player.transform.position = PlayerPositions.transform.GetChild(GUIScripting.currentlevel - 1).transform.position;
        Player.transform.LookAt(GameObject.FindGameObjectWithTag("Enemy").transform.position);
        // Replaces any Light set in the inspector with the object tagged Light in the loaded
        // scene.
        lt = GameObject.FindGameObjectWithTag("Light").GetComponent<Light>();

        TotalCash.text = PlayerPrefs.GetInt("TotalCash").ToString();
        TotalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
        AdsManager.Instance.Nativealargedestroy();
        AdsManager.Instance.HideBanner();

    }

    void Update()
    {
        EnemyLeft.text = TempTarget.ToString();
        TotalBoost.text = PlayerPrefs.GetInt("currentBoost").ToString();
        // PingPong moves t from 0 to 1 and back over duration seconds. With duration 1 and
        // Time.time at 1.5, PingPong gives 0.5, so the light sits halfway between red and blue.
        // Time.time is scaled time, so the color holds while paused.
        float t = Mathf.PingPong(Time.time, duration) / duration;
        lt.color = Color.Lerp(color0, color1, t);

        // Once the countdown reaches zero, this block runs every frame and schedules Clap and
        // MissionComplete again each time. The panel check in MissionComplete makes every call
        // after the first do nothing.
        if (!MissionFailPanel.activeSelf && TempTarget <= 0)
        {
            PlayerScripting.instance.WinAnim();
            Invoke("Clap", 1.5f);
            PlayerScripting.instance.KickButton.SetActive(false);
            PlayerScripting.instance.PunchButton.SetActive(false);
            Levels.GetComponent<AudioSource>().Stop();
            Invoke("MissionComplete", 5f);
        }

        // Schedules the reward panel five scaled seconds after death, unless the mission is
        // already complete or the player has declined the panel.
        if (!MissionCompletePanel.activeSelf && PlayerDied && Panel && !isReward)
        {
            isReward = true;
            Invoke("GenerateRewardPanel", 5f);
        }

        if (GUIScripting.currentlevel == 1 && EnemyScripting.instance.isLooking && !MissionFailPanel.activeSelf)
        {
            Text4.SetActive(true);
            Text3.SetActive(false);
        }
        // Once the revive is spent, this repeats every frame; the checks inside MissionFail decide
        // whether anything happens.
        if (!OneTimeRevive)
        {
            RewardPanel.SetActive(false);
            Invoke("MissionFail", 5f);
        }


    }

    public void GenerateRewardPanel()
    {
        if (!RewardPanel.activeSelf)
        {
            RewardPanel.SetActive(true);
        }
    }

    void Clap()
    {
        clap.SetActive(true);
    }

    public void TargetDead()
    {
        TempTarget--;
    }


    public void MissionComplete()
    {
        // The first call shows the panel and pays out; later calls from the repeated Invoke find
        // the panel active and return.
        if (!MissionCompletePanel.activeSelf)
        {
            if (Text4.activeSelf)
            {
                Text4.SetActive(false);
            }
            if (Text3.activeSelf)
            {
                Text3.SetActive(false);
            }
            if (Text2.activeSelf)
            {
                Text2.SetActive(false);
            }
            if (Text1.activeSelf)
            {
                Text1.SetActive(false);
                NextButton2.SetActive(false);
            }
            if (swipeText.activeSelf)
            {
                swipeText.SetActive(false);
                NextButton.SetActive(false);
                hand.SetActive(false);
            }
            Levels.SetActive(false);
            MissionCompletePanel.SetActive(true);
            // Adds the level's rewards, chosen in GUIScripting.SelectLevel, to the saved totals.
            PlayerPrefs.SetInt("TotalCoins", (PlayerPrefs.GetInt("TotalCoins") + GUIScripting.currentCoins));
            PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") + GUIScripting.currentCash);
            // Progress only moves up. Completing level 3 with Levels at 2 saves 3, so the menu
            // unlocks level buttons 0 through 3; replaying level 1 afterwards leaves it at 3.
            if (GUIScripting.currentlevel >= PlayerPrefs.GetInt("Levels"))
            {
                PlayerPrefs.SetInt("Levels", GUIScripting.currentlevel);
                print(PlayerPrefs.GetInt("Levels"));
            }

            TCoinsMC.text = GUIScripting.currentCoins.ToString();
            TCashMC.text = GUIScripting.currentCash.ToString();
            AdsManager.Instance.ShowBannerAtTop();
            AdsManager.Instance.LevelComplete();
        }
    }

    public void MissionFail()
    {
        // RevivePressed is set by RewardVideo, and while it is true this never shows the fail
        // panel.
        if (!MissionFailPanel.activeSelf && !RevivePressed)
        {
            if (Text4.activeSelf)
            {
                Text4.SetActive(false);
            }
            if (Text3.activeSelf)
            {
                Text3.SetActive(false);
            }
            if (Text2.activeSelf)
            {
                Text2.SetActive(false);
            }
            if (Text1.activeSelf)
            {
                Text1.SetActive(false);
                NextButton2.SetActive(false);
            }
            if (swipeText.activeSelf)
            {
                swipeText.SetActive(false);
                NextButton.SetActive(false);
                hand.SetActive(false);
            }
            Levels.GetComponent<AudioSource>().Stop();
            MissionFailPanel.SetActive(true);
            AdsManager.Instance.ShowBannerAtTop();
            AdsManager.Instance.LevelFail();

        }
    }

    /// <summary>
    /// Spends the single revive. RevivePressed blocks MissionFail, and clearing OneTimeRevive makes
    /// Update hide the reward panel.
    /// </summary>
    public void RewardVideo()
    {
        RevivePressed = true;
        OneTimeRevive = false;
        IsRevived();
        AdsManager.Instance.Nativealargedestroy();
        AdsManager.Instance.HideBanner();
    }

    public void IsRevived()
    {
        PlayerDied = false;
        PlayerScripting.instance.Revived();
        MissionFailPanel.SetActive(false);
    }

    /// <summary>
    /// Uses one saved boost to restore full health. Nothing happens if there are no boosts or while
    /// PlayerDied is true.
    /// </summary>
    public void BoostHealth()
    {
        if (PlayerPrefs.GetInt("currentBoost") > 0 && !PlayerDied)
        {
            PlayerScripting.instance.FullHealth();
            PlayerPrefs.SetInt("currentBoost", (PlayerPrefs.GetInt("currentBoost") - 1));
        }
    }

    public void Button(string btnName)
    {
        if (btnName == "Pause")//Pause
        {
            if (Text4.activeSelf)
            {
                Text4.SetActive(false);
            }
            if (Text3.activeSelf)
            {
                Text3.SetActive(false);
            }
            if (Text2.activeSelf)
            {
                Text2.SetActive(false);
            }
            if (Text1.activeSelf)
            {
                Text1.SetActive(false);
                NextButton2.SetActive(false);
            }
            if (swipeText.activeSelf)
            {
                swipeText.SetActive(false);
                NextButton.SetActive(false);
                hand.SetActive(false);
            }
            // A timeScale of zero freezes scaled time, which also halts pending Invoke timers such
            // as a scheduled MissionComplete until Resume sets it back to 1.
            Time.timeScale = 0;
            MissionPausePanel.SetActive(true);
            Levels.GetComponent<AudioSource>().Stop();
            AdsManager.Instance.nativeaddLarge();
            AdsManager.Instance.ShowBannerAtTop();
            AdsManager.Instance.LevelPause();

        }
        else if (btnName == "Resume")//resume
        {
            MissionPausePanel.SetActive(false);
            Levels.GetComponent<AudioSource>().Play();
            Time.timeScale = 1;
            AdsManager.Instance.Nativealargedestroy();
            AdsManager.Instance.HideBanner();
        }
        else if (btnName == "Retry")//retry
        {
            // Reloading the scene runs Start again, which resets the static flags for a fresh
            // attempt.
            Application.LoadLevel(Application.loadedLevel);
        }
        else if (btnName == "Home")//home
        {
            Application.LoadLevel(0);
        }
        else if (btnName == "Next")
        {
            // The menu's Start reads isNext and opens level selection instead of the main menu.
            Application.LoadLevel(1);
            isNext = true;
        }
        else if (btnName == "NextTut")
        {
            swipeText.SetActive(false);
            hand.SetActive(false);
            NextButton.SetActive(false);
            NextButton2.SetActive(true);
            Text1.SetActive(true);
            heropanel.SetActive(true);
        }
        else if (btnName == "NextTut2")
        {
            Text1.SetActive(false);
            NextButton2.SetActive(false);
            Text2.SetActive(true);
        }
        else if (btnName == "CancelReward")
        {
            // Declining the revive fails the mission at once and clears Panel, so Update does not
            // schedule the reward panel again.
            RewardPanel.SetActive(false);
            MissionFail();
            Panel = false;
        }



    }

}
