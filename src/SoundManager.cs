using UnityEngine;

/// <summary>
/// Persistent singleton that plays the UI clips through one AudioSource. Each call swaps the clip,
/// which cuts off any clip still playing.
/// </summary>
public class SoundManager :MonoBehaviour
{
    public AudioClip ButtonSound, Increment;
    static SoundManager instance = null;
    
    
    /// <summary>
    /// A duplicate from a later scene removes itself, so only one object named SoundManager stays
    /// for GameObject.Find.
    /// </summary>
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
    
    // Start is called before the first frame update
        void Start()
        {
            DontDestroyOnLoad(gameObject);
        }

        // Update is called once per frame
        void Update()
        {
            
        }
        
        void OnDestroy ()
        {
            if (instance == this)
                instance = null;
        }
        public void ButtonSoundClip()
        {
            GetComponent<AudioSource>().clip = ButtonSound;
            GetComponent<AudioSource>().Play();
        }
        
        public void ModifySoundClip()
        {
            GetComponent<AudioSource>().clip = Increment;
            GetComponent<AudioSource>().Play();
        }
}
