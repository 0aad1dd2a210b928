using UnityEngine;

/// <summary>
/// Persistent singleton that plays the menu music through its AudioSource from the start.
/// </summary>
public class MusicManager : MonoBehaviour
{
    static MusicManager instance = null;

    /// <summary>
    /// A duplicate from a later scene removes itself, so the music runs on without a restart.
    /// </summary>
    void Awake ()
    {
        if (instance)
            DestroyImmediate(gameObject);
        else
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
    }

    void Start()
    {
        GetComponent<AudioSource>().Play();
    }

    void OnDestroy ()
    {
        if (instance == this)
            instance = null;
    }

    public void pauseMusic()
    {
        GetComponent<AudioSource>().Pause();
    }

    public void resumeMusic()
    {
        GetComponent<AudioSource>().UnPause();
    }
}
