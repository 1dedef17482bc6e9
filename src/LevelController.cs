using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelController : MonoBehaviour {
    Button Level2;
    Button Level3;
    Button Level4;
    Button Level5;
    Button Level6;
    Button Level7;
    Button Level8;
    Button Level9;
    Button Level10;
    Button Level11;
    Button Level12;
    Button Level13;
    Button Level14;
    Button Level15;
    Button Level16;
    Button Level17;
    public static int levelLoaded=0;

    public GameObject Loading;
   public void LoadLevel(int level) 
    {
        levelLoaded = level;
        AdsManagerNew.Instance.ShowInterstitial();
        PlayerPrefs.SetInt("DestroyefbBanner", 1);
        PlayerPrefs.Save();
        Loading.gameObject.SetActive(true);
        try
        {
           
            Invoke("hideIntertial", 0.5f);
            Invoke("loadwithdelay", 0.8f);
        }
        catch (System.Exception exc)
        {
            Debug.LogException(exc, this);
        }
    }

    IEnumerator Load(int level)
    {

        #if UNITY_ANDROID
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
        #endif
        Handheld.StartActivityIndicator();
        yield return new WaitForSeconds(0);
        try
        {
            Invoke("hideIntertial", 0.5f);
            Invoke("loadwithdelay", 0.8f);
        }
        catch (System.Exception exc)
        {
            Debug.LogException(exc, this);
        }
    }
    void loadwithdelay()
    {
            Application.LoadLevel("GamePlay");
    }
    void hideIntertial() 
    {
        PlayerPrefs.SetInt("DestroyefbBanner", 1);
        PlayerPrefs.Save();
        AdsManagerNew.Instance.hideBanner();
        AdsManagerNew.Instance.HideAdmobInterstitial();
    }
    void Start()
    {
        Time.timeScale = 1;
        levelLoaded = 0;
        Level2 = GameObject.Find("02").GetComponent<Button>();
        Level3 = GameObject.Find("03").GetComponent<Button>();
        Level4 = GameObject.Find("04").GetComponent<Button>();
        Level5 = GameObject.Find("05").GetComponent<Button>();
        Level6 = GameObject.Find("06").GetComponent<Button>();
        Level7 = GameObject.Find("07").GetComponent<Button>();
        Level8 = GameObject.Find("08").GetComponent<Button>();
        Level9 = GameObject.Find("09").GetComponent<Button>();
        Level10 = GameObject.Find("10").GetComponent<Button>();
        Level11 = GameObject.Find("11").GetComponent<Button>();
        Level12 = GameObject.Find("12").GetComponent<Button>();
        Level13 = GameObject.Find("13").GetComponent<Button>();
        Level14 = GameObject.Find("14").GetComponent<Button>();
        Level15 = GameObject.Find("15").GetComponent<Button>();
        UpdateLevels();
        AdsManagerNew.Instance.hideBanner();
        AdsManagerNew.Instance.showBanner();
    }
    void UpdateLevels()
    {
        if(PlayerPrefs.GetInt("CurrentLevel")==1)
        {
            Level2.interactable = true;
        }
        if (PlayerPrefs.GetInt("CurrentLevel") == 2)
        {
            Level2.interactable = true;
            Level3.interactable = true;
        }
        if (PlayerPrefs.GetInt("CurrentLevel") == 3)
        {
            Level2.interactable = true;
            Level3.interactable = true;
            Level4.interactable = true;
        }
        if (PlayerPrefs.GetInt("CurrentLevel") == 4)
        {
            Level2.interactable = true;
            Level3.interactable = true;
            Level4.interactable = true;
            Level5.interactable = true;
        }
        if (PlayerPrefs.GetInt("CurrentLevel") == 5)
        {
            Level2.interactable = true;
            Level3.interactable = true;
            Level4.interactable = true;
            Level5.interactable = true;
            Level6.interactable = true;
        }
        if (PlayerPrefs.GetInt("CurrentLevel") == 6)
        {
            Level2.interactable = true;
            Level3.interactable = true;
            Level4.interactable = true;
            Level5.interactable = true;
            Level6.interactable = true;
            Level7.interactable = true;
        }
        if (PlayerPrefs.GetInt("CurrentLevel") == 7)
        {
            Level2.interactable = true;
            Level3.interactable = true;
            Level4.interactable = true;
            Level5.interactable = true;
            Level6.interactable = true;
            Level7.interactable = true;
            Level8.interactable = true;
        }
        if (PlayerPrefs.GetInt("CurrentLevel") == 8)
        {
            Level2.interactable = true;
            Level3.interactable = true;
            Level4.interactable = true;
            Level5.interactable = true;
            Level6.interactable = true;
            Level7.interactable = true;
            Level8.interactable = true;
            Level9.interactable = true;
        }
        if (PlayerPrefs.GetInt("CurrentLevel") == 9)
        {
            Level2.interactable = true;
            Level3.interactable = true;
            Level4.interactable = true;
            Level5.interactable = true;
            Level6.interactable = true;
            Level7.interactable = true;
            Level8.interactable = true;
            Level9.interactable = true;
            Level10.interactable = true;
        }
        if (PlayerPrefs.GetInt("CurrentLevel") >= 10)
        {
            Level2.interactable = true;
            Level3.interactable = true;
            Level4.interactable = true;
            Level5.interactable = true;
            Level6.interactable = true;
            Level7.interactable = true;
            Level8.interactable = true;
            Level9.interactable = true;
            Level10.interactable = true;
        }
    }
    public void Back()
    {
        PlayerPrefs.SetInt("DestroyefbBanner", 1);
        PlayerPrefs.Save();
        AdsManagerNew.Instance.hideBanner();
        try
        {
            Application.LoadLevel(Application.loadedLevel - 1);
        }
        catch (System.Exception exc)
        {
            Debug.LogException(exc, this);
        }
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape)) 
        {
            PlayerPrefs.SetInt("DestroyefbBanner", 1);
            PlayerPrefs.Save();
            AdsManagerNew.Instance.hideBanner();
            try
            {
                Application.LoadLevel(Application.loadedLevel - 1);
            }
            catch (System.Exception exc)
            {
                Debug.LogException(exc, this);
            }
        }
    }
}
