/*
 * Runs a list of timed actions set in the Inspector, each scheduled once from Awake. Activate,
 * Deactivate and ReloadLevel wait their entry's delay in a coroutine before acting, while Destroy
 * passes the delay straight to Destroy.
 */
using UnityEngine;
using System.Collections;
using Random = UnityEngine.Random;

namespace UnityStandardAssets.Utility
{
    public class TimedObjectActivator : MonoBehaviour
    {
        public enum Action{
            Activate,
            Deactivate,
            Destroy,
            ReloadLevel,
            Call
        }
        [System.Serializable]
        public class Entry{
            public GameObject target;
            public Action action;
            public float delay;
        }
        [System.Serializable]
        public class Entries{
            public Entry[] entries;
        }
        public Entries entries = new Entries();
        
        void Awake() {
            foreach(Entry entry in entries.entries){
                switch(entry.action){
                    case Action.Activate:
                        StartCoroutine(Activate(entry));
                        break;
                    case Action.Deactivate:
                        StartCoroutine(Deactivate(entry));
                        break;
                    case Action.Destroy:
                        // Destroy with a delay schedules the removal itself, so no coroutine is
                        // needed.
                        Destroy(entry.target, entry.delay);
                        break;
                    case Action.ReloadLevel:
                        StartCoroutine(ReloadLevel(entry));
                        break;
                }
            }
        }
        
        private IEnumerator Activate(Entry entry){
            // WaitForSeconds uses scaled time, so a time scale of 0 holds these actions.
            yield return new WaitForSeconds(entry.delay);
            entry.target.SetActive(true);
        }

        private IEnumerator Deactivate(Entry entry){
            yield return new WaitForSeconds(entry.delay);
            entry.target.SetActive(false);
        }
        
        private IEnumerator ReloadLevel(Entry entry){
            yield return new WaitForSeconds(entry.delay);
            // Reloads whichever scene is loaded, by its build index.
            Application.LoadLevel(Application.loadedLevel);
        }
    }
}
