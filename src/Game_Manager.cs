/*
 * Sets up the chosen level from PlayerPrefs and runs its countdown. Start picks the body material
 * and the level object, both 1-based in PlayerPrefs, and loads that level's time limit. Each
 * frame, while StopWatchActivation is on, the stopwatch drops by 0.03 and failure starts once it
 * is below 1; saved cash is kept from going negative. LevelComplete and LevelFailed wait 3 s and
 * fade to their result scenes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Game_Manager : MonoBehaviour {

    public GameObject TukTuk;
    public float StayTime;
    public GameObject TukTukSeat;
    public GameObject Passenger;
    public GameObject[] level;
    public GameObject StopWatchContainer;
    public float StopWatchTime;
    public bool StopWatchActivation;
    public Renderer TukTukBody;
    public Material[] BodyColour;
    public GameObject Arrow;
    public GameObject[] StartingPoint;
    public GameObject CameraButton;
    /// <summary>
    /// Set once the stopwatch has started failure, so it is not started again.
    /// </summary>
    bool levelFailed;

    void Start()
    {
        //Set the material to Tuk Tuk body according to PlayerPrefs
        TukTukBody.material = BodyColour[PlayerPrefs.GetInt("BodyMaterial") - 1];
        StayTime = 1.0f;
        StopWatchActivation = false;
        level[PlayerPrefs.GetInt("LevelSelected") - 1].gameObject.SetActive(true);
        // With LevelSelected 3 the key read is "Level3Time".
        StopWatchTime = PlayerPrefs.GetInt("Level" + PlayerPrefs.GetInt("LevelSelected") + "Time");
    }

    void Update()
    {
        StopWatchControl();
        if (PlayerPrefs.GetInt("CurrentAmount") < 0)
        {
            PlayerPrefs.SetInt("CurrentAmount", 0);
            PlayerPrefs.Save();
        }
    }

    void StopWatch()
    {
        // The drop is per frame, not per second: at 60 frames per second it is 1.8 seconds of
        // display per second.
        StopWatchTime -= 0.03f;
    }

    void StopWatchControl()
    {
        if (StayTime < 0)
        {
            StayTime = 0;
        }

        if (StopWatchActivation)
        {
            StopWatch();
            StopWatchContainer.gameObject.SetActive(true);
            // The time stays below 1, so the failure is started on the first such frame only.
            if (StopWatchTime < 1 && !levelFailed)
            {
                levelFailed = true;
                StartCoroutine(LevelFailed());
            }
        }
        else if (!StopWatchActivation)
        {
            StopWatchContainer.gameObject.SetActive(false);
        }

        if (StopWatchTime < 0)
        {
            StopWatchTime = 0;
        }
    }

    public IEnumerator LevelComplete()
    {
        yield return new WaitForSeconds(3);
        // Unlocks the next level: with LevelSelected 3 this writes "Level4Locked" as 0.
        PlayerPrefs.SetInt("Level" + (PlayerPrefs.GetInt("LevelSelected") + 1) + "Locked", 0);
        PlayerPrefs.Save();

        Initiate.Fade("LevelComplete", Color.black, 3.0f);

    }

    public IEnumerator LevelFailed()
    {
        yield return new WaitForSeconds(3);

        Initiate.Fade("LevelFailed", Color.black, 3.0f);

    }

}
