using UnityEngine;

/// <summary>
/// Level select screen. A level opens only while its "LevelNLocked" key is 0; the chosen level is
/// saved as LevelSelected for the game scene.
/// </summary>
public class SelectLevelManager : MonoBehaviour
{
    public void LevelButtonPressed(int level)
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().ButtonSoundClip();
        if (PlayerPrefs.GetInt("Level" + level + "Locked") == 0)
        {
            PlayerPrefs.SetInt("LevelSelected", level);
            PlayerPrefs.Save();
            Initiate.Fade("ModifyTukTuk", Color.black, 3.0f);
        }
        else
        {
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().DisplayPopUp();
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpHeadingText.text = "Level Locked";
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpMessageText.text = "Complete the previous level to unlock this one.";
        }
    }

    public void BackButtonPressed()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().ButtonSoundClip();
        Initiate.Fade("Menu", Color.black, 3.0f);
    }
}
