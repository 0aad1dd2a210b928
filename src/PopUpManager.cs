using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The popups of a screen: a message popup whose texts the caller fills, and the quit popup.
/// </summary>
public class PopUpManager : MonoBehaviour
{
    public GameObject PopUp, QuitPopUp;
    public Text popUpHeadingText, popUpMessageText;

    public void DisplayPopUp()
    {
        PopUp.SetActive(true);
    }

    public void OkButtonPressed()
    {
        PopUp.SetActive(false);
    }

    public void displayApplicationQuitPopup()
    {
        QuitPopUp.SetActive(true);
    }

    public void YesButtonPressed()
    {
        Application.Quit();
    }

    public void NoButtonPressed()
    {
        QuitPopUp.SetActive(false);
    }
}
