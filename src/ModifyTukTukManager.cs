/*
 * Runs the tuktuk upgrade and colour screen, with every value kept in PlayerPrefs. Start restores
 * the saved body colour and four upgrade bars. Update refreshes the cash label, checks Escape and
 * toggles the reward video button each frame. Each upgrade handler follows the same pattern: it
 * needs at least 50 cash, then checks the stat's cap, then raises the stat, takes 50, grows its
 * bar by 0.2, saves and shows a popup. Finishing a rewarded video adds 50 cash.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ModifyTukTukManager : MonoBehaviour
{

    public Text CashText;
    /// <summary>
    /// Colour materials indexed by colour number minus one; colour numbers start at 1, so colour N
    /// needs an entry at Body[N-1].
    /// </summary>
    public Material[] Body;
    public Renderer TukTukBody;
    
    /// <summary>
    /// Bars whose fillAmount, clamped by Unity to 0 to 1, shows upgrade progress; their values are
    /// saved alongside the stats they stand for.
    /// </summary>
    public Image MaxSpeedFillAmount, MaxEngineFillAmount, BreakTorqueFillAmount, SteerAnglesFillAmount;
     
     /// <summary>
     /// Shown or hidden every frame by VideoButtonStatus.
     /// </summary>
     public GameObject VideoButton;
    
    /// <summary>
    /// Scratch holder for the stat being raised; it carries no value between calls.
    /// </summary>
    private float Increament;
    /// <summary>
    /// Scratch holder for the cash total while it is read, changed and written back.
    /// </summary>
    private int amount;
    


    // Start is called before the first frame update
    void Start()
    {
        // The first visit saves colour 1; later visits show the colour picked before.
        if(!PlayerPrefs.HasKey("BodyMaterial"))
        {
            PlayerPrefs.SetInt("BodyMaterial", 1);
        }
        // Save runs on every visit, whether or not the default above was written.
        PlayerPrefs.Save();
        // Converts the 1-based saved colour to a 0-based index: colour 1 uses Body[0].
        TukTukBody.material = Body[PlayerPrefs.GetInt("BodyMaterial") - 1] ;
        
        // Bars are restored from their saved fills rather than worked out from the stats, so the
        // upgrade handlers must keep both saved values in step.
        MaxSpeedFillAmount.fillAmount = PlayerPrefs.GetFloat("MaxSpeedFillAmount");
        MaxEngineFillAmount.fillAmount = PlayerPrefs.GetFloat("MaxEngineTorqueFillAmount");
        BreakTorqueFillAmount.fillAmount = PlayerPrefs.GetFloat("MaxBreakTorqueFillAmount");
        SteerAnglesFillAmount.fillAmount = PlayerPrefs.GetFloat("SteeringAngleFillAmount");
    }

    // Update is called once per frame
    void Update()
    {
        EscapeButtonPressed();
        // Rebuilt every frame, so cash changed by an upgrade or a reward appears without an extra
        // call; 200 shows as "200 $".
        CashText.text = PlayerPrefs.GetInt("CurrentAmount").ToString() + " $";
       
        // Checked every frame because cash and ad readiness can both change while the screen is
        // open.
        VideoButtonStatus();
    }
    
    void EscapeButtonPressed()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape does the same as the Back button, click sound included.
            BackButtonPressed();
        }
    }
    
    public void BackButtonPressed()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().ButtonSoundClip();
        Initiate.Fade("SelectLevel" , Color.black, 3.0f);
    }
    
    public void NextButtonPressed()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().ButtonSoundClip();
        Initiate.Fade("Loading" , Color.black, 3.0f);
        
    }
    
    /// <summary>
    /// Takes the 1-based colour number from the UI and saves it under the key Start reads, so the
    /// choice returns on the next visit.
    /// </summary>
    public void ChangeRikshaColourButtonPressed(int  ColorNumber)
    {
        TukTukBody.material = Body[ColorNumber - 1] ;
        PlayerPrefs.SetInt("BodyMaterial", ColorNumber);
        PlayerPrefs.Save();
        GameObject.Find("SoundManager").GetComponent<SoundManager>().ModifySoundClip();
    }

    /// <summary>
    /// The steer angle starts at 40 by default. An upgrade is allowed while it is at most 80, so
    /// the purchases run 40, 50, 60, 70, 80 and end at 90: five upgrades, 250 cash in all.
    /// </summary>
    public void MaxSteerAngleModificationButtonPressed()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().ModifySoundClip();
        
        // Cash is tested before the cap, so a player with under 50 sees "Not Enough Amount" even
        // when the stat is already maxed.
        if(PlayerPrefs.GetInt("CurrentAmount") >= 50)
        {
            if(PlayerPrefs.GetFloat("MaxSteerAngles") <= 80)
            {
                Increament = PlayerPrefs.GetFloat("MaxSteerAngles");
                Increament += 10;
                PlayerPrefs.SetFloat("MaxSteerAngles", Increament);
                
                amount = PlayerPrefs.GetInt("CurrentAmount");
                amount -= 50;
                PlayerPrefs.SetInt("CurrentAmount", amount);
                
                // The new fill comes from the bar's current value, and that value is then saved as
                // the new fill.
                SteerAnglesFillAmount.fillAmount += 0.2f;
                PlayerPrefs.SetFloat("SteeringAngleFillAmount", SteerAnglesFillAmount.fillAmount);
                PlayerPrefs.Save();
                
                // All popups share one panel on PopupCanvas; it is shown first and then its
                // heading and message are overwritten.
                GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().DisplayPopUp();
                GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpHeadingText.text = "Upgrade Sucessful";
                GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpMessageText.text = "You have sucessfully upgrade your TukTuk.";
            }
            
            else if(PlayerPrefs.GetFloat("MaxSteerAngles") > 80)
            {
                GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().DisplayPopUp();
                GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpHeadingText.text = "Fully Upgrated";
                GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpMessageText.text = "You're now fully upgrated.";
            }
        }
        
        else if(PlayerPrefs.GetInt("CurrentAmount") < 50)
        {
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().DisplayPopUp();
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpHeadingText.text = "Not Enough Amount";
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpMessageText.text = "You don't have enough amount to upgrade your TukTuk.";
        }
        
        Debug.Log(PlayerPrefs.GetFloat("MaxSteerAngles"));
        
        
    }
    
    /// <summary>
    /// Speed starts at 50 by default and may rise while it is at most 90. Purchases at 50, 60, 70,
    /// 80 and 90 end at 100, five upgrades in all.
    /// </summary>
    public void MaxSpeedUpgradeButtonPressed()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().ModifySoundClip();
        
        if(PlayerPrefs.GetInt("CurrentAmount") >= 50)
        {
            if(PlayerPrefs.GetFloat("MaxSpeed") <= 90)
            {
                Increament = PlayerPrefs.GetFloat("MaxSpeed");
                Increament += 10;
                PlayerPrefs.SetFloat("MaxSpeed", Increament);
                
                amount = PlayerPrefs.GetInt("CurrentAmount");
                amount -= 50;
                PlayerPrefs.SetInt("CurrentAmount", amount);
                
                MaxSpeedFillAmount.fillAmount += 0.2f;
                PlayerPrefs.SetFloat("MaxSpeedFillAmount", MaxSpeedFillAmount.fillAmount);
                PlayerPrefs.Save();
                
                GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().DisplayPopUp();
                GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpHeadingText.text = "Upgrade Sucessful";
                GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpMessageText.text = "You have sucessfully upgrade your TukTuk.";
            }
            
            else if(PlayerPrefs.GetFloat("MaxSpeed") > 90)
            {
                GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().DisplayPopUp();
                GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpHeadingText.text = "Fully Upgrated";
                GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpMessageText.text = "You're now fully upgrated.";
            }
        }
        
        else if(PlayerPrefs.GetInt("CurrentAmount") < 50)
        {
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().DisplayPopUp();
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpHeadingText.text = "Not Enough Amount";
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpMessageText.text = "You don't have enough amount to upgrade your TukTuk.";
        }
    }
    
    /// <summary>
    /// Brake torque starts at 1000 and rises by 500 while it is strictly below 3000. Purchases at
    /// 1000, 1500, 2000 and 2500 reach 3000, so there are four upgrades and the bar goes from 0.2
    /// to 1.0.
    /// </summary>
    public void MaxBrakeTorqueUpgradeButtonPressed()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().ModifySoundClip();
        
        if(PlayerPrefs.GetInt("CurrentAmount") >= 50)
        {
            if(PlayerPrefs.GetFloat("MaxBreakTorque") < 3000)
            {
                Increament = PlayerPrefs.GetFloat("MaxBreakTorque");
                Increament += 500;
                PlayerPrefs.SetFloat("MaxBreakTorque", Increament);
                
                amount = PlayerPrefs.GetInt("CurrentAmount");
                amount -= 50;
                PlayerPrefs.SetInt("CurrentAmount", amount);
                
                BreakTorqueFillAmount.fillAmount += 0.2f;
                PlayerPrefs.SetFloat("MaxBreakTorqueFillAmount", BreakTorqueFillAmount.fillAmount);
                PlayerPrefs.Save();
                
                GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().DisplayPopUp();
                GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpHeadingText.text = "Upgrade Sucessful";
                GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpMessageText.text = "You have sucessfully upgrade your TukTuk.";
            }
            
            else if(PlayerPrefs.GetFloat("MaxBreakTorque") >= 3000)
            {
                GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().DisplayPopUp();
                GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpHeadingText.text = "Fully Upgrated";
                GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpMessageText.text = "You're now fully upgrated.";
            }
        }
        
        else if(PlayerPrefs.GetInt("CurrentAmount") < 50)
        {
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().DisplayPopUp();
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpHeadingText.text = "Not Enough Amount";
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpMessageText.text = "You don't have enough amount to upgrade your TukTuk.";
        }
    }
    
    /// <summary>
    /// Same rule as the brake: 1000 rises in steps of 500 until it reaches 3000, four purchases at
    /// 50 each.
    /// </summary>
    public void MaxEngineTorqueUpgradeButtonPressed()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().ModifySoundClip();
        
        if(PlayerPrefs.GetInt("CurrentAmount") >= 50)
        {
            if(PlayerPrefs.GetFloat("MaxEngineTorque") < 3000)
            {
                Increament = PlayerPrefs.GetFloat("MaxEngineTorque");
                Increament += 500;
                PlayerPrefs.SetFloat("MaxEngineTorque", Increament);
                
                amount = PlayerPrefs.GetInt("CurrentAmount");
                amount -= 50;
                PlayerPrefs.SetInt("CurrentAmount", amount);
                
                MaxEngineFillAmount.fillAmount += 0.2f;
                PlayerPrefs.SetFloat("MaxEngineTorqueFillAmount", MaxEngineFillAmount.fillAmount);
                PlayerPrefs.Save();
                
                GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().DisplayPopUp();
                GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpHeadingText.text = "Upgrade Sucessful";
                GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpMessageText.text = "You have sucessfully upgrade your TukTuk.";
            }
            
            else if(PlayerPrefs.GetFloat("MaxEngineTorque") >= 3000)
            {
                GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().DisplayPopUp();
                GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpHeadingText.text = "Fully Upgrated";
                GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpMessageText.text = "You're now fully upgrated.";
            }
        }
        
        else if(PlayerPrefs.GetInt("CurrentAmount") < 50)
        {
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().DisplayPopUp();
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpHeadingText.text = "Not Enough Amount";
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpMessageText.text = "You don't have enough amount to upgrade your TukTuk.";
        }
    }
    /// <summary>
    /// Adds 50 to saved cash and shows the reward popup; for example, 0 becomes 50, and the next
    /// frame's VideoButtonStatus then hides the button because cash is above zero.
    /// </summary>
    public void userCompletedRewardedVideo()
    {
        GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().DisplayPopUp();
        GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpHeadingText.text = "Congratulations!";
        GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpMessageText.text = "You have earned 50$ after watching this video.";
        amount = PlayerPrefs.GetInt("CurrentAmount");
        amount += 50;
        PlayerPrefs.SetInt("CurrentAmount", amount);
        PlayerPrefs.Save();
    }
    
    void VideoButtonStatus()
    {
        // The button shows only when cash is at or below zero and a video is ready.
        if(PlayerPrefs.GetInt("CurrentAmount") <= 0)
        {
            // Looks up an AdsInAppManager every frame while cash is at or below zero, so one must
            // exist in the scene then.
            if(FindObjectOfType<AdsInAppManager>().isRewardedVideoAvailable())
            {
                VideoButton.gameObject.SetActive(true);
            }
            
            else
            {
                VideoButton.gameObject.SetActive(false);
            }
        }
        else
        {
            VideoButton.gameObject.SetActive(false);
        }
    }
    
    public void ShowVideoButtonPressed()
    {
        // Only asks for the video; the cash is added in userCompletedRewardedVideo.
        FindObjectOfType<AdsInAppManager>().showRewardedVideo();
    }
    
}
