/*
 * Runs on the level-failed screen. On load it takes 50 from the saved cash, resumes music and
 * shows an interstitial. Its buttons play a click, then fade to the loading or menu scene or open
 * more apps.
 */
using UnityEngine;

public class LevelFailedManager : MonoBehaviour
{
    private int cash;
    
    // Start is called before the first frame update
    void Start()
    {
        cash = PlayerPrefs.GetInt("CurrentAmount");
        // Nothing stops the total from going negative; 30 becomes -20. Cash at or below zero is
        // what lets ModifyTukTukManager show its reward video button.
        cash -= 50;
        PlayerPrefs.SetInt("CurrentAmount", cash);
        PlayerPrefs.Save();
        GameObject.Find("MusicManager").GetComponent<MusicManager>().resumeMusic();
        FindObjectOfType<AdsInAppManager>().ShowIntersitialAds();
    }
    
    public void ReplayButtonPressed()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().ButtonSoundClip();
        Initiate.Fade("Loading" , Color.black, 3.0f);
    }
    public void MainMenuButtonPressed()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().ButtonSoundClip();
        Initiate.Fade("Menu" , Color.black, 3.0f);
    }
    
    public void MoreGamesButtonPressed()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().ButtonSoundClip();
        FindObjectOfType<AdsInAppManager>().showMoreApps();
    }
}
