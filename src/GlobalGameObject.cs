/*
 * Keeps one object alive across scene loads and, on a device's first run, fills PlayerPrefs with
 * default progress. The defaults are level 1 unlocked and levels 2 to 15 locked, a time value per
 * level, 200 starting cash, and starting tuktuk stats with their upgrade bar fills. Awake keeps
 * the first instance with DontDestroyOnLoad and destroys any later copy. Start writes the defaults
 * only when the marker key is absent, so later launches leave saved values alone.
 */
using UnityEngine;

public class GlobalGameObject : MonoBehaviour
{
    /// <summary>
    /// Shared by every copy of this component; it stays null until the first Awake runs, and that
    /// copy becomes the one that is kept.
    /// </summary>
    static GlobalGameObject instance = null;
    
    
    void Awake ()
    {
        //if the static instance for this object exists in the game already
        if (instance)
            DestroyImmediate(gameObject);
            
        //else we create it
        else
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
    }
    
    void Start()
    {
        // Finding the marker key means defaults were already written on an earlier run, so this
        // branch does nothing.
        if(PlayerPrefs.HasKey("settingsDone27873102"))
        {
            
        }
        
        else
        {
            // The marker goes in with the defaults; the check above only tests that the key
            // exists, not its value.
            PlayerPrefs.SetInt("settingsDone27873102", 24179);
            // Level 1 gets 0 and levels 2 to 15 get 1 under their "Locked" keys.
            PlayerPrefs.SetInt("Level1Locked", 0);
            PlayerPrefs.SetInt("Level2Locked", 1);
            PlayerPrefs.SetInt("Level3Locked", 1);
            PlayerPrefs.SetInt("Level4Locked", 1);
            PlayerPrefs.SetInt("Level5Locked", 1);
            PlayerPrefs.SetInt("Level6Locked", 1);
            PlayerPrefs.SetInt("Level7Locked", 1);
            PlayerPrefs.SetInt("Level8Locked", 1);
            PlayerPrefs.SetInt("Level9Locked", 1);
            PlayerPrefs.SetInt("Level10Locked", 1);
            PlayerPrefs.SetInt("Level11Locked", 1);
            PlayerPrefs.SetInt("Level12Locked", 1);
            PlayerPrefs.SetInt("Level13Locked", 1);
            PlayerPrefs.SetInt("Level14Locked", 1);
            PlayerPrefs.SetInt("Level15Locked", 1);
            PlayerPrefs.SetInt("Level1Time", 60);
            PlayerPrefs.SetInt("Level2Time", 60);
            PlayerPrefs.SetInt("Level3Time", 60);
            PlayerPrefs.SetInt("Level4Time", 70);
            PlayerPrefs.SetInt("Level5Time", 70);
            PlayerPrefs.SetInt("Level6Time", 70);
            PlayerPrefs.SetInt("Level7Time", 70);
            PlayerPrefs.SetInt("Level8Time", 80);
            PlayerPrefs.SetInt("Level9Time", 75);
            PlayerPrefs.SetInt("Level10Time", 75);
            PlayerPrefs.SetInt("Level11Time", 70);
            PlayerPrefs.SetInt("Level12Time", 70);
            PlayerPrefs.SetInt("Level13Time", 65);
            PlayerPrefs.SetInt("Level14Time", 45);
            PlayerPrefs.SetInt("Level15Time", 45);
            PlayerPrefs.SetInt("CurrentAmount", 200);
            PlayerPrefs.SetFloat("MaxSpeed", 50);
            // Each fill amount starts at 0.2, the same step ModifyTukTukManager adds to a bar per
            // upgrade, so one bar segment stands for the base stat.
            PlayerPrefs.SetFloat("MaxSpeedFillAmount", 0.2f);
            PlayerPrefs.SetFloat("MaxEngineTorque", 1000);
            PlayerPrefs.SetFloat("MaxEngineTorqueFillAmount", 0.2f);
            PlayerPrefs.SetFloat("MaxBreakTorque",1000 );
            PlayerPrefs.SetFloat("MaxBreakTorqueFillAmount", 0.2f);
            PlayerPrefs.SetFloat("MaxSteerAngles", 40f);
            PlayerPrefs.SetFloat("SteeringAngleFillAmount", 0.2f);
            
            // Written to storage at once so the defaults and marker persist together even if the
            // app is killed before a normal quit.
            PlayerPrefs.Save();
        }
        
        DontDestroyOnLoad(gameObject);
    }
    
       
    void OnDestroy ()
    {
        // A duplicate destroyed in Awake also reaches OnDestroy, but it is not the stored
        // instance, so the kept reference survives.
        if (instance == this)
            instance = null;
    }  
}
