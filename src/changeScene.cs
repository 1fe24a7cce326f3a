/*
 * Loads the scene named in the static changeSceneName in the background and prints the load
 * progress each frame.
 */
using UnityEngine;
using System.Collections;

public class changeScene : MonoBehaviour {
       
    public static string changeSceneName = "sad";
        AsyncOperation async;

        // Use this for initialization
        void Start()
        {
            StartCoroutine("loadScene");
        }
        public tk2dTextMesh text;
        IEnumerator loadScene()
        {
            async = Application.LoadLevelAsync(changeSceneName);
            yield return async;
        }

        void Update()
        {

            // progress is a float from 0 to 1, printed unformatted.
            text.text = "" + async.progress;
            text.Commit();
        }

}
