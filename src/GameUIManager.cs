/*
 * Drives the level's screen from the same object as Game_Manager, which it reads through
 * GetComponent. Start shows the opening popup; each frame it clamps the waiting bar, shows the
 * stopwatch in whole seconds and the saved cash, and pauses on Escape. Pausing sets Time.timeScale
 * to 0, and every button that leaves for another scene sets it back to 1 first. ControlsOff and
 * ControlsOn show or hide the control canvas, make the vehicle's Rigidbody kinematic or not, and
 * call the engine method.
 */
using UnityEngine;

public class GameUIManager : MonoBehaviour {

    public GameObject PauseContainer;
    public UnityEngine.UI.Image WaitingTime;
    public GameObject WaitingTimeContainer;
    public GameObject[] CameraView;
    public UnityEngine.UI.Text TimerText;
    public UnityEngine.UI.Text CashText;
    public GameObject Canvaas;
    /// <summary>
    /// Index of the active entry in CameraView: 0, 1 or 2, starting at 0.
    /// </summary>
    public int camView;

    void Start()
    {
        camView = 0;
        PauseContainer.gameObject.SetActive(false);
        StartPopup();
    }

    void StartPopup()
    {
        GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().DisplayPopUp();
        GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpHeadingText.text = "Hello!";
        GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpMessageText.text = "Just follow the ARROW, pick your passenger and drop them to their destinations within given time to earn money. If you will unable to reach at passenger's destination, 50$ will deduct from your salary";
    }

    void Update()
    {
        if (WaitingTime.GetComponent<UnityEngine.UI.Image>().fillAmount < 0)
        {
            WaitingTime.GetComponent<UnityEngine.UI.Image>().fillAmount = 0;
        }
        // "F0" rounds to a whole number, so 12.6 shows as "13 Sec".
        TimerText.text = GetComponent<Game_Manager>().StopWatchTime.ToString("F0") + " Sec";
        // Cash is read from PlayerPrefs each frame; Game_Manager raises a negative value back to
        // 0.
        CashText.text = PlayerPrefs.GetInt("CurrentAmount") + " $";
        EscapeButtonPressed();
        
    }
    
    public void PauseButtonPressed()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().ButtonSoundClip();

        PauseContainer.gameObject.SetActive(true);
        GameObject.Find("MusicManager").GetComponent<MusicManager>().resumeMusic();
        // A time scale of 0 also holds every WaitForSeconds, so a running LevelFailed or
        // LevelComplete wait stops until play resumes.
        Time.timeScale = 0;
        FindObjectOfType<AdsInAppManager>().ShowIntersitialAds();
    }

    public void ResumeButtonPressed()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().ButtonSoundClip();

        PauseContainer.gameObject.SetActive(false);
        GameObject.Find("MusicManager").GetComponent<MusicManager>().pauseMusic();
        Time.timeScale = 1;

    }

    public void MainMenuButtonPressed()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().ButtonSoundClip();

        // Time.timeScale carries across scene loads, so the pause's freeze is lifted first.
        Time.timeScale = 1;
        Initiate.Fade("Menu", Color.black, 3.0f);

    }

    public void RestartButtonPressed()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().ButtonSoundClip();

        Time.timeScale = 1;
        // As with the menu button, the time scale is reset before fading to the "Loading" scene.
        Initiate.Fade("Loading", Color.black, 3.0f);

    }

    void EscapeButtonPressed()
    {
        // Escape only pauses; pressing it while paused runs the pause steps again rather than
        // resuming.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            PauseButtonPressed();
        }
    }

    public void ControlsOff()
    {
        Canvaas.gameObject.SetActive(false);
        // A kinematic body is no longer moved by physics, so the vehicle stays where it stopped.
        GetComponent<Game_Manager>().TukTuk.gameObject.GetComponent<Rigidbody>().isKinematic = true;
        GetComponent<Game_Manager>().TukTuk.gameObject.GetComponent<RCCCarControllerV2>().KillOrStartEngine();
    }

    public void ControlsOn()
    {
        Canvaas.gameObject.SetActive(true);
        GetComponent<Game_Manager>().TukTuk.gameObject.GetComponent<Rigidbody>().isKinematic = false;
        GetComponent<Game_Manager>().TukTuk.gameObject.GetComponent<RCCCarControllerV2>().KillOrStartEngine();
    }

    public void CameraViewChangeButtonPressed()
    {
        Debug.Log("i m in");
        // Each branch turns on exactly one view and advances 0 to 1 to 2 and back to 0, so
        // CameraView needs at least three entries; any other camView value changes nothing.
        if (camView == 0)
        {
            CameraView[0].gameObject.SetActive(false);
            CameraView[1].gameObject.SetActive(true);
            CameraView[2].gameObject.SetActive(false);
            camView = 1;
        }
        else if (camView == 1)
        {
            CameraView[0].gameObject.SetActive(false);
            CameraView[1].gameObject.SetActive(false);
            CameraView[2].gameObject.SetActive(true);
            camView = 2;
        }
        else if (camView == 2)
        {
            CameraView[0].gameObject.SetActive(true);
            CameraView[1].gameObject.SetActive(false);
            CameraView[2].gameObject.SetActive(false);
            camView = 0;
        }

    }
}
