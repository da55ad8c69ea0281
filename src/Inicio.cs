/*
 * Loads the City scene in the background and holds it until activation is allowed. LoadSceneAdd
 * keeps allowSceneActivation false and checks activateScenes each frame. Button releases the scene
 * directly, and the coroutine then waits for the load to finish.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Inicio : MonoBehaviour {
    public bool activateScenes;
    public AsyncOperation async;

    void Start()
    {
        StartCoroutine(LoadSceneAdd("City"));
    }
    IEnumerator LoadSceneAdd(string name)
    {

        // LoadSceneAsync in its default single mode replaces the current scene once activated.
        async = SceneManager.LoadSceneAsync(name);
        async.allowSceneActivation = false;
        while (activateScenes == false)
        {
            yield return null;
        }
        async.allowSceneActivation = true;
        while (!async.isDone)
        {
            yield return null;
        }
        yield break;

    }


    public void Button()
    {
        async.allowSceneActivation = true;
    }

}
