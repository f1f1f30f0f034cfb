/*
 * Drives the main menu scene. It switches between the menu, store, level-selection, settings, quit
 * and boost panels from string button names, lets the player page through and buy weapons, and
 * starts a level. Coins, cash, boosts, weapon ownership and unlocked levels are stored in
 * PlayerPrefs, and Update re-reads them every frame to refresh the labels. Static fields carry the
 * chosen level, weapon, targets and rewards into the next scene, where GameManagerScript reads
 * them. GameManagerScript's isNext flag comes back the other way, so Start can open level
 * selection directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIScripting : MonoBehaviour
{

    /// <summary>
    /// Assigned in Start, so it is null until the menu's Start has run.
    /// </summary>
    public static GUIScripting instance;
    public GameObject MainMenuPanel;
    public GameObject StorePanel;
    public GameObject LevelSelectionPanel;
    public GameObject LoadingPanel;
    public GameObject QuitPanel;
    public GameObject BuyBoostPanel;
    public GameObject InappPanel;
    public GameObject SettingsPanel;

    public Text TotalBoost;
    public Text TotalCash;
    public Text TotalCoins;
    public Text WeaponCost;

    public GameObject Levelcontent;

    public GameObject prevWeapon;
    public GameObject nextWeapon;

    public GameObject Weapon;
    public GameObject GoButton;
    public GameObject BuyButton;
    public GameObject MusicButton;
    public GameObject SoundButton;
    public GameObject ClickSound;
    public GameObject Ual;
    public GameObject PRICE;
    public GameObject sound1;
    public GameObject sound2;

    /// <summary>
    /// Rewards for the level picked in SelectLevel. GameManagerScript.MissionComplete adds them to
    /// the saved totals.
    /// </summary>
    public static int currentCoins;
    public static int currentCash;

    public int[] CoinReward;
    public int[] CashReward;

    /// <summary>
    /// Update overwrites this every frame from the saved WeaponIndex, so it follows the last owned
    /// weapon that was shown or bought. GameManagerScript uses it as a child index into its weapon
    /// set.
    /// </summary>
    public static int currentWeapon = 1;
    public static int currentlevel = 1;
    public static int Targets = 1;


    /// <summary>
    /// Position in the weapon carousel. It is private and not serialized, so it is 0 whenever the
    /// scene loads. NextWeapon disables its button once the index passes 5, and PrevWeapon clamps
    /// it at 0.
    /// </summary>
    private int WeaponIndex;
    /// <summary>
    /// Weapon prices by carousel index. Once a weapon is owned its entry is set to 0 in memory, and
    /// that is what the cost label then shows.
    /// </summary>
    public int[] WeaponCostInt;
    public Sprite[] musicOnOff;
    public Sprite[] soundOnOff;

    private bool Music = true;
    private bool Sound = true;

    public string url;
    public static bool UAWeapon;
    void Start()
    {

        GameManagerScript.OneTimeRevive = true;
        Time.timeScale = 1;
        // WeaponIndex is still 0 here, so only the first weapon's saved ownership flag is checked.
        if (PlayerPrefs.GetInt("Weapon" + WeaponIndex) == 1)
        {
            BuyButton.SetActive(false);
            WeaponCostInt[WeaponIndex] = 0;
        }
        Time.timeScale = 1;
        Weapon.SetActive(false);
        PlayerPrefs.SetInt("Player0", 1);
        instance = this;

        // Music starts true on every load, so the listener is unpaused and the music button shows
        // sprite index 0.
        AudioListener.pause = !Music;
        MusicButton.GetComponent<Button>().image.sprite = Music ? musicOnOff[0] : musicOnOff[1];
        SoundButton.GetComponent<Button>().image.sprite = Music ? soundOnOff[0] : soundOnOff[1];

        Weapon.transform.GetChild(WeaponIndex).gameObject.SetActive(true);

        // GameManagerScript's Next button sets isNext before loading this scene, so returning from
        // a level skips straight to level selection.
        if (GameManagerScript.isNext)
        {
            MainMenuPanel.SetActive(false);
            LevelSelectionPanel.SetActive(true);
        }
        if (UAWeapon)
        {
            MainMenuPanel.SetActive(false);
            StorePanel.SetActive(true);
            Weapon.SetActive(true);
        }

        // WeaponIndex is 0 on load, so only the first branch can run: the previous-weapon button
        // is disabled and Go is shown below.
        if (WeaponIndex <= 0)
        {
            prevWeapon.GetComponent<Button>().interactable = false;
        }

        else if (WeaponIndex > 5)
        {
            nextWeapon.GetComponent<Button>().interactable = false;
        }
        if (WeaponIndex == 0)
        {
            BuyButton.SetActive(false);
            GoButton.SetActive(true);
        }

        // The saved Levels value is the highest level completed, and children 0 through that value
        // are made clickable. For example, Levels = 2 unlocks buttons 0, 1 and 2. With nothing
        // saved, GetInt returns 0, so at least the first button is unlocked.
        for (int i = 0; i <= PlayerPrefs.GetInt("Levels"); i++)
        {
            Levelcontent.transform.GetChild(i).GetComponent<Button>().interactable = true;
        }
        AdsManager.Instance.nativeadddestroy();
        AdsManager.Instance.Nativealargedestroy();
        AdsManager.Instance.HideBanner();
    }

    void Update()
    {
        // Every label is refreshed from PlayerPrefs each frame, so purchases and rewards appear
        // without any explicit UI update.
        WeaponCost.text = WeaponCostInt[WeaponIndex].ToString();
        TotalBoost.text = PlayerPrefs.GetInt("currentBoost").ToString();
        TotalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
        TotalCash.text = PlayerPrefs.GetInt("TotalCash").ToString();

        currentWeapon = PlayerPrefs.GetInt("WeaponIndex");

       
    }

    public void EndLoading()
    {

    }
    public void PlayS1()
    {
        sound1.SetActive(true);
    }
    public void PlayS2()
    {
        sound2.SetActive(true);
    }
    public void InvokeS2()
    {
        // PlayS2 runs one second later on the scaled Invoke timer, which stops if timeScale is 0.
        Invoke("PlayS2", 1);
    }
    /// <summary>
    /// Single entry point for the menu buttons, dispatched on a string name. A name that matches no
    /// branch does nothing.
    /// </summary>
    public void Buttons(string btnName)
    {
        if (btnName == "InApp")
        {
            InappPanel.SetActive(true);
            BuyBoostPanel.SetActive(false);

        }
        else if (btnName == "ExitInApp")
        {

            InappPanel.SetActive(false);
            BuyBoostPanel.SetActive(false);
        }
        else if (btnName == "Quit")
        {
            MainMenuPanel.SetActive(false);
            QuitPanel.SetActive(true);
            AdsManager.Instance.nativeaddLarge();
            AdsManager.Instance.ShowBannerAtTop();
            AdsManager.Instance.ShowAppLovinStartapp();

        }
        else if (btnName == "Yes")
        {
            Application.Quit();
        }
        else if (btnName == "No")
        {
            MainMenuPanel.SetActive(true);
            QuitPanel.SetActive(false);
            AdsManager.Instance.Nativealargedestroy();
            AdsManager.Instance.HideBanner();
        }
        else if (btnName == "Rate")
        {
            Application.OpenURL(url);
        }
        else if (btnName == "Settings")
        {

            MainMenuPanel.SetActive(false);
            SettingsPanel.SetActive(true);
            AdsManager.Instance.nativeaddLarge();
            AdsManager.Instance.ShowBannerAtTop();
        }
        else if (btnName == "BackToMain")
        {
            MainMenuPanel.SetActive(true);
            Weapon.SetActive(false);
            SettingsPanel.SetActive(false);
            StorePanel.SetActive(false);
            AdsManager.Instance.Nativealargedestroy();
            AdsManager.Instance.HideBanner();
        }
        else if (btnName == "BackToStore")
        {
            LevelSelectionPanel.SetActive(false);
            Weapon.SetActive(true);
            StorePanel.SetActive(true);
            AdsManager.Instance.ShowAppLovinStartapp();

        }
        else if (btnName == "Play")
        {

            MainMenuPanel.SetActive(false);
            StorePanel.SetActive(true);
            Weapon.SetActive(true);
        }
        else if (btnName == "Go")
        {
            StorePanel.SetActive(false);
            Weapon.SetActive(false);
            LevelSelectionPanel.SetActive(true);

        }
        else if (btnName == "Music")
        {
            Music = !Music;
            AudioListener.pause = !Music;
            MusicButton.GetComponent<Button>().image.sprite = Music ? musicOnOff[0] : musicOnOff[1];
        }
        else if (btnName == "Sound")
        {
            Sound = !Sound;
            ClickSound.SetActive(Sound);
            SoundButton.GetComponent<Button>().image.sprite = Sound ? soundOnOff[0] : soundOnOff[1];
        }
        else if (btnName == "NextWeapon")
        {
            // Example: from index 5 the index becomes 6, the next button is disabled, child 6 is
            // shown and child 5 is hidden. If the weapon is owned, it also becomes the saved
            // WeaponIndex that is used in play.
            WeaponIndex++;
            print(WeaponIndex);
            if (WeaponIndex > 5)
            {
                nextWeapon.GetComponent<Button>().interactable = false;

            }
            prevWeapon.GetComponent<Button>().interactable = true;
            Weapon.transform.GetChild(WeaponIndex).gameObject.SetActive(true);
            Weapon.transform.GetChild(WeaponIndex - 1).gameObject.SetActive(false);


            if (PlayerPrefs.GetInt("Weapon" + WeaponIndex) == 1)
            {
                BuyButton.SetActive(false);
                GoButton.SetActive(true);
                PlayerPrefs.SetInt("WeaponIndex", WeaponIndex);
            }
            else
            {
                BuyButton.SetActive(true);
                GoButton.SetActive(false);
                WeaponCost.text = WeaponCostInt[WeaponIndex].ToString();
            }

        }
        else if (btnName == "PrevWeapon")
        {
            // Example: from index 1 the index becomes 0, so weapon 0 is marked owned, the previous
            // button is disabled, child 0 is shown and child 1 is hidden. An index below 0 is
            // clamped back to 0.
            WeaponIndex--;
            print(WeaponIndex);
            if (WeaponIndex <= 0)
            {
                PlayerPrefs.SetInt("Weapon" + 0, 1);
                prevWeapon.GetComponent<Button>().interactable = false;
                WeaponIndex = 0;
                GoButton.SetActive(true);
                BuyButton.SetActive(false);
            }
            nextWeapon.GetComponent<Button>().interactable = true;

            Weapon.transform.GetChild(WeaponIndex).gameObject.SetActive(true);
            Weapon.transform.GetChild(WeaponIndex + 1).gameObject.SetActive(false);

            if (PlayerPrefs.GetInt("Weapon" + WeaponIndex) == 1)
            {
                BuyButton.SetActive(false);
                GoButton.SetActive(true);
                PlayerPrefs.SetInt("WeaponIndex", WeaponIndex);

            }
            else
            {
                BuyButton.SetActive(true);
                GoButton.SetActive(false);
                WeaponCost.text = WeaponCostInt[WeaponIndex].ToString();
            }
        }
        else if (btnName == "BuyWeapon")
        {
            // Example: with 500 saved cash and a price of 300, the weapon is marked owned, cash
            // drops to 200, and the weapon is saved as the one to use. Without enough cash, the
            // in-app panel opens instead.
            if (PlayerPrefs.GetInt("TotalCash") >= WeaponCostInt[WeaponIndex])
            {
                GoButton.SetActive(true);
                BuyButton.SetActive(false);
                PlayerPrefs.SetInt("Weapon" + WeaponIndex, 1);
                PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") - WeaponCostInt[WeaponIndex]);
                PlayerPrefs.SetInt("WeaponIndex", WeaponIndex);
                // Zeroing the price makes the cost label read 0 for an owned weapon.
                WeaponCostInt[WeaponIndex] = 0;

            }
            else
            {
                InappPanel.SetActive(true);
            }

        }
        else if (btnName == "BuyBoost")
        {
            BuyBoostPanel.SetActive(true);
            AdsManager.Instance.nativeaddLarge();
            AdsManager.Instance.ShowBannerAtTop();
        }
        else if (btnName == "Boost1")
        {
            // Boost1 trades 100 coins for one boost and Boost2 trades 250 coins for three. If the
            // player is short of coins, the in-app panel opens instead.
            if (PlayerPrefs.GetInt("TotalCoins") >= 100)
            {
                PlayerPrefs.SetInt("currentBoost", PlayerPrefs.GetInt("currentBoost") + 1);
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 100);
            }
            else
            {
                InappPanel.SetActive(true);
                AdsManager.Instance.Nativealargedestroy();
                AdsManager.Instance.HideBanner();
            }
        }
        else if (btnName == "Boost2")
        {
            if (PlayerPrefs.GetInt("TotalCoins") >= 250)
            {
                PlayerPrefs.SetInt("currentBoost", PlayerPrefs.GetInt("currentBoost") + 3);
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 250);
            }
            else
            {
                InappPanel.SetActive(true);
                AdsManager.Instance.Nativealargedestroy();
                AdsManager.Instance.HideBanner();
            }
        }
        else if (btnName == "ExitBuyBoost")
        {
            BuyBoostPanel.SetActive(false);
            AdsManager.Instance.Nativealargedestroy();
            AdsManager.Instance.HideBanner();
        }



    }

    /// <summary>
    /// Example: SelectLevel(3) stores level 3 and takes its rewards from CoinReward[2] and
    /// CashReward[2], so lvlno must be at least 1 and within both arrays. The loading panel stays
    /// up while LoadCurrentLevel waits two scaled seconds.
    /// </summary>
    public void SelectLevel(int lvlno)
    {
        currentlevel = lvlno;
        LoadingPanel.SetActive(true);
        Invoke("LoadCurrentLevel", 2);
        currentCoins = CoinReward[currentlevel - 1];
        currentCash = CashReward[currentlevel - 1];
        AdsManager.Instance.nativeaddLarge();
        AdsManager.Instance.ShowBannerAtTop();
        AdsManager.Instance.ShowInterstitial();
    }

    /// <summary>
    /// Stores the target count that GameManagerScript copies into its countdown of remaining
    /// enemies when a level starts.
    /// </summary>
    public void SetTargets(int target)
    {
        Targets = target;
    }

    public void LoadCurrentLevel()
    {

        // Asynchronously loads the scene that follows this one in the build order.
        Application.LoadLevelAsync(Application.loadedLevel + 1);
    }
}
