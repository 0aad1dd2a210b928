using UnityEngine;

public class LoadingManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        GameObject.Find("MusicManager").GetComponent<MusicManager>().pauseMusic();
        
        
    }

    // Update is called once per frame
    void Update()
    {
        // Time scale is set back to 1 before the load, so the next scene does not start frozen or
        // slowed.
        if(Application.GetStreamProgressForLevel(2) == 1)
        {
            Time.timeScale = 1;
            UnityEngine.SceneManagement.SceneManager.LoadScene(5);

        }
    }
}
