/*
 * Runs a character selection screen that steps a shared index from 0 to 2 and shows one of three
 * models for it. PlayerEnabler refreshes the arrows, lock image, proceed and reward buttons from
 * the index and from a PlayerPrefs unlock flag. Index 0 is always open, while 1 and 2 open once
 * WatchVideo reports a finished rewarded ad and Reward stores the flag. Next and Back set the
 * DestroyefbBanner preference and load the adjacent scene by build index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerSelection : MonoBehaviour {
    /// <summary>
    /// Static, so the chosen index can be read from outside this instance; Left and Right keep it
    /// between 0 and 2.
    /// </summary>
    public static int counter = 0;
    public GameObject LockImage;
    public GameObject proceed;
    public GameObject letfBtn;
    public GameObject rightBtn;
    public GameObject rewardBtn;
    public GameObject Spiderman;
    public GameObject FlyingMan;
    public GameObject Robot;

    void Awake()
    {
        // Reset on every scene load, so the screen always opens on the first character.
        counter = 0;
        PlayerEnabler();
    }
    void Update()
    {

        if (Input.GetKeyDown(KeyCode.Escape))
        {

            // Load failures are logged instead of being thrown out of Update.
            try
            {

                Application.LoadLevel(Application.loadedLevel - 1);
            }
            catch (System.Exception e)
            {
                Debug.LogException(e, this);
            }
        }
    }

    public void Next()
    {

        PlayerPrefs.SetInt("DestroyefbBanner", 1);
        PlayerPrefs.Save();


        try
        {
            // Both calls share one try, so if hiding the banner throws, the next scene is not
            // loaded.
            AdsManagerNew.Instance.hideBanner_Medium();

            Application.LoadLevel(Application.loadedLevel + 1);

        }
        catch (System.Exception e)
        {
            Debug.LogException(e, this);
        }

    }
    public void Back()
    {
        PlayerPrefs.SetInt("DestroyefbBanner", 1);
        PlayerPrefs.Save();

        try
        {
            Application.LoadLevel(Application.loadedLevel - 1);

        }
        catch (System.Exception e)
        {
            Debug.LogException(e, this);
        }
    }
    public void Left()
    {
        if (counter > 0)
            counter--;
        PlayerEnabler();
    }
    public void Right()
    {
        if (counter < 2)
            counter++;
        PlayerEnabler();
    }

    void Start()
    {

        // Awake runs before Start, and index 0 already hides this button, so this keeps that
        // state.
        rewardBtn.gameObject.SetActive(false);
    }
    void Reward()
    {

        // The key is built from the index, for example counter 2 gives "2Unlock".
        PlayerPrefs.SetInt(counter + "Unlock", 1);

        PlayerEnabler();

    }
    public void WatchVideo()
    {

        // Reward is only granted when the ad call returns true.
        if (AdsManagerNew.Instance.ShowUnityAd_Rewarded())
        {
            Reward();

        }

    }
    void PlayerEnabler()
    {
        if (counter == 0)
        {
            letfBtn.gameObject.SetActive(false);
            rightBtn.gameObject.SetActive(true);
            Spiderman.gameObject.SetActive(true);
            Robot.gameObject.SetActive(false);
            FlyingMan.gameObject.SetActive(false);
            LockImage.gameObject.SetActive(false);
            proceed.gameObject.SetActive(true);
            rewardBtn.gameObject.SetActive(false);
        }
        if (counter == 1)
        {
            letfBtn.gameObject.SetActive(true);
            rightBtn.gameObject.SetActive(true);
            Spiderman.gameObject.SetActive(false);
            Robot.gameObject.SetActive(false);
            FlyingMan.gameObject.SetActive(true);

            // GetInt returns 0 for a missing key, so a character stays locked until its flag is
            // saved as 1.
            if (PlayerPrefs.GetInt(counter + "Unlock") == 1)
            {
                LockImage.gameObject.SetActive(false);
                proceed.gameObject.SetActive(true);
                rewardBtn.gameObject.SetActive(false);
            }
            else
            {
                rewardBtn.gameObject.SetActive(true);
                LockImage.gameObject.SetActive(true);
                proceed.gameObject.SetActive(false);
            }
        }
        if (counter == 2)
        {
            letfBtn.gameObject.SetActive(true);
            rightBtn.gameObject.SetActive(false);
            Spiderman.gameObject.SetActive(false);
            Robot.gameObject.SetActive(true);
            FlyingMan.gameObject.SetActive(false);
            if (PlayerPrefs.GetInt(counter + "Unlock") == 1)
            {
                LockImage.gameObject.SetActive(false);
                proceed.gameObject.SetActive(true);
                rewardBtn.gameObject.SetActive(false);
            }
            else
            {
                rewardBtn.gameObject.SetActive(true);
                LockImage.gameObject.SetActive(true);
                proceed.gameObject.SetActive(false);
            }

        }
    }
}
