/*
 * Runs the main menu. Each button handler activates one panel and deactivates another. On start it
 * resumes audio and time and bumps a persisted RateUs counter. Every eighth start swaps the menu
 * for the rating panel. The external links come from URLs returned by the SDK singleton.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuUI : MonoBehaviour {

    public AudioClip BtnClickClip, bgm1;
    public AudioSource srcBtnClick;
    public GameObject MainMenu, panelLevel, helpScreen, exit_Panel, rate_Us_Panel, movingcamera;

    public static bool firstLoad = false;

    // Use this for initialization
    void Start()
    {
        // Clears any audio pause or zero time scale so the menu runs normally even if it was left
        // paused before.
        AudioListener.pause = false;
        Time.timeScale = 1;
       
        Preferences.Instance.RateUs++;
        Debug.Log(Preferences.Instance.RateUs);
        // The counter rises once per Start, so values 8, 16, 24 and so on show the rating panel
        // instead of the menu.
        if (Preferences.Instance.RateUs % 8 == 0)
        {
            Debug.Log("in rateus");
            MainMenu.SetActive(false);
            rate_Us_Panel.SetActive(true);
        }

    }

    public void btn_Play()
    {
        MainMenu.SetActive(false);
        panelLevel.SetActive(true);
    }

    public void btn_RemoveAds()
    {
        ZalrefenSdk.Instance.RemoveAds();
    }

    public void btn_help()
    {
        MainMenu.SetActive(false);
        helpScreen.SetActive(true);
    }

    public void btn_help_Back()
    {
        MainMenu.SetActive(true);
        helpScreen.SetActive(false);
    }

    public void btn_More_Fun()
    {
        Application.OpenURL(ZalrefenSdk.Instance.MoreFunURL());
    }

    public void btn_rate_Now()
    {
        Application.OpenURL(ZalrefenSdk.Instance.RateUsURL());
    }

    public void btn_rate_Later()
    {
        // Only hides the panel; the counter keeps rising, so the prompt returns at the next
        // multiple of 8.
        MainMenu.SetActive(true);
        rate_Us_Panel.SetActive(false);
    }

    public void btn_Exit()
    {
        exit_Panel.SetActive(true);
    }

    public void btn_Exit_Yes()
    {
        Application.Quit();
    }

    public void btn_Exit_No()
    {
        exit_Panel.SetActive(false);
        MainMenu.SetActive(true);
    }

    public void Rotation()
    {
        // Keeps the camera's x and y angles and zeroes its z roll.
        movingcamera.transform.eulerAngles = new Vector3(movingcamera.transform.eulerAngles.x, movingcamera.transform.eulerAngles.y, 0);
    }
}
