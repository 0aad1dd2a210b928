/*
 * Drives the main menu. Each button plays the click sound, then fades to level select or hands off
 * to the ads manager for rating, more apps or the privacy policy. Update polls Escape every frame
 * to open the quit popup.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuUIManager : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        EscapeButtonPressed();
    }

    public void PlayButtonPressed()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().ButtonSoundClip();
        Initiate.Fade("SelectLevel", Color.black, 3.0f);
    }

    public void RateUsButtonPressed()
    {   
        GameObject.Find("SoundManager").GetComponent<SoundManager>().ButtonSoundClip();
        FindObjectOfType<AdsInAppManager>().showRateUs();
    }
    public void MoreGameButtonPressed()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().ButtonSoundClip();
        FindObjectOfType<AdsInAppManager>().showMoreApps();
    }
    public void PrivacyPolicyButtonPressed()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().ButtonSoundClip();
        FindObjectOfType<AdsInAppManager>().PrivacyPolicyButtonPressed();
    }
    
    void EscapeButtonPressed()
    {
        // GetKeyDown is true only on the frame the key goes down, so holding Escape opens the quit
        // popup and ad once rather than every frame.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            GameObject.Find("SoundManager").GetComponent<SoundManager>().ButtonSoundClip();
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().displayApplicationQuitPopup();
            FindObjectOfType<AdsInAppManager>().ShowIntersitialAds();
        }
    }
}
