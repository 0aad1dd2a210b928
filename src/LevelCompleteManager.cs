/*
 * Runs on the level-complete screen. On load it adds 50 to the saved cash, resumes music and shows
 * an interstitial ad. Its button handlers play the click sound and then fade to the loading or
 * menu scene.
 */
using UnityEngine;

public class LevelCompleteManager : MonoBehaviour
{
    private int cash;
    private int LevelPlus;
    
    // Start is called before the first frame update
    void Start()
    {
        // GetInt returns 0 when the key is missing, so cash would become 50 in that case.
        cash = PlayerPrefs.GetInt("CurrentAmount");
        cash += 50;
        PlayerPrefs.SetInt("CurrentAmount", cash);
        PlayerPrefs.Save();
        
        GameObject.Find("MusicManager").GetComponent<MusicManager>().resumeMusic();
        FindObjectOfType<AdsInAppManager>().ShowIntersitialAds();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    
    public void PlayNextLevelButtonPressed()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().ButtonSoundClip();
        // Moves the stored level index forward by one before loading; for example, a saved 3
        // becomes 4.
        LevelPlus = PlayerPrefs.GetInt("LevelSelected");
        LevelPlus++;
        PlayerPrefs.SetInt("LevelSelected", LevelPlus);
        PlayerPrefs.Save();
        Initiate.Fade("Loading" , Color.black, 3.0f);
        
    }
    public void ReplayButtonPressed()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().ButtonSoundClip();
        // Replay leaves LevelSelected as it is and reloads through the loading scene.
        Initiate.Fade("Loading" , Color.black, 3.0f);
    }
    public void MainMenuButtonPressed()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().ButtonSoundClip();
        Initiate.Fade("Menu" , Color.black, 3.0f);
        FindObjectOfType<AdsInAppManager>().ShowIntersitialAds();
    }
}
