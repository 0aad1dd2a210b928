// Stand-in for Initiate, a bought scene-fade helper: fades out, loads the scene by name, fades in.
// Nothing is drawn; the fade only takes its time, in unscaled seconds.
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Initiate
{
    static bool fading;

    /// <summary>A call while a fade runs is ignored, as the scripts call again every frame.</summary>
    public static void Fade(string scene, Color col, float multiplier)
    {
        if (fading)
            return;
        fading = true;
        var fader = new GameObject("Fader").AddComponent<Fader>();
        fader.scene = scene;
        fader.speed = multiplier;
        Object.DontDestroyOnLoad(fader);
    }

    public class Fader : MonoBehaviour
    {
        public string scene;
        public float speed;
        float alpha;
        bool loaded;

        void Update()
        {
            alpha += (loaded ? -speed : speed) * Time.unscaledDeltaTime;
            if (!loaded && alpha >= 1)
            {
                loaded = true;
                SceneManager.LoadScene(scene);
            }
            else if (loaded && alpha <= 0)
                Destroy(gameObject);
        }

        void OnDestroy()
        {
            fading = false;
        }
    }
}
