/*
 * Runs the start menu. Start shows the buttons, hides the exit panel and requests a medium banner
 * after 0.1 s through AdsManagerNew. Public handlers load the next scene by build index, open
 * store pages, share through AdsManagerNew, or answer the exit panel. Escape switches from the
 * button set to the exit panel and shows an ad when the panel opens. Each handler wraps its calls
 * in try/catch and logs the exception against this object.
 */
using UnityEngine;

public class StartScene : MonoBehaviour {
    public GameObject ExitPanel;
    public GameObject Buttons;
	void Start () {
        ExitPanel.gameObject.SetActive(false);
        Buttons.gameObject.SetActive(true);
        Invoke("Admobrectangle", 0.1f);
	}
    void Admobrectangle()
    {
        AdsManagerNew.Instance.showBanner_Medium();
    }

    public void Play()
    {
        try
        {
            // Sets the same DestroyefbBanner flag that LevelController sets before its scene
            // changes.
            PlayerPrefs.SetInt("DestroyefbBanner", 1);
            PlayerPrefs.Save();
            // Loads the scene after this one in build order, so the next screen must come right
            // after the start scene in the build list.
            Application.LoadLevel(Application.loadedLevel + 1);
        }
        catch (System.Exception exc)
        {
            Debug.LogException(exc, this);
        }
    }
    public void RateUs()
    {
        try
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.crime.fighter.action.kill.hero");
        }
        catch (System.Exception exc)
        {
            Debug.LogException(exc, this);
        }
    }
    public void More()
    {
        try
        {
            Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
        }
        catch (System.Exception exc)
        {
            Debug.LogException(exc, this);
        }
    }
    public void Share()
    {
        try
        {
            AdsManagerNew.Instance.ShareURL();
        }
        catch (System.Exception exc)
        {
            Debug.LogException(exc, this);
        }
    }
    // Update is called once per frame
    void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape with the panel already open acts as No and closes it, so only the press that
            // opens the panel shows the ad.
            if (!ExitPanel.activeSelf)
            {
                
                AdsManagerNew.Instance.ShowUnityAd();
                ExitPanel.gameObject.SetActive(true);
                Buttons.gameObject.SetActive(false);
            }
            else
            {
                No();
            }
        }
	}
    /// <summary>
    /// Hides the medium banner, then quits; Application.Quit has no effect in the editor.
    /// </summary>
    public void Yes()
    {
        try
        {
            AdsManagerNew.Instance.hideBanner_Medium();
            Application.Quit();
        }
        catch (System.Exception exc)
        {
            Debug.LogException(exc, this);
        }
    }
    public void No()
    {
        ExitPanel.gameObject.SetActive(false);
        Buttons.gameObject.SetActive(true);
    }
    public void PromotionalAD() 
    {
        try
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.car.rush.parking.adventure.driving");
        }
        catch (System.Exception exc)
        {
            Debug.LogException(exc, this);
        }
    }
}
