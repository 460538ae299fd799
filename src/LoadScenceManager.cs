/*
 * Loads scenes by build index or name behind the loading view. Every public overload first stops
 * running coroutines, so a new request cancels one still in progress. The coroutine it starts
 * shows LoadingView, waits one second and loads the scene in single mode. Once loading is done, it
 * tweens a 0–100 progress value into the current view and then runs the optional callback.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScenceManager : SingletonMono<LoadScenceManager>
{
    public void LoadScence(int indexScence)
    {
        StopAllCoroutines();
        StartCoroutine(loadNextSceneByIndex(indexScence));
    }

    public void LoadScence(int indexScence, System.Action callback)
    {
        StopAllCoroutines();
        StartCoroutine(loadNextSceneByIndex(indexScence, callback));
    }

    public void LoadScence(string nameScence)
    {
        StopAllCoroutines();
        StartCoroutine(loadNextSceneByName(nameScence));
    }

    public void LoadScence(string nameScence, System.Action callback)
    {
        StopAllCoroutines();
        StartCoroutine(loadNextSceneByName(nameScence, callback));
    }

    IEnumerator loadNextSceneByIndex(int indexScence, System.Action callback = null)
    {
        ViewManager.SwitchView(ViewIndex.LoadingView);

        yield return new WaitForSeconds(1);

        AsyncOperation _async = new AsyncOperation();
        _async = SceneManager.LoadSceneAsync(indexScence, LoadSceneMode.Single);
        _async.allowSceneActivation = true;
        // While the load runs the view is sent 0; the 0–100 ramp only starts after loading
        // finishes and lasts one second.
        while (!_async.isDone)
        {
            UpdateUI(0);
            yield return new WaitForSeconds(0.001f);
        }
        float count = 0;

        DOTween.To(() => count,
            x => count = x,
            100, 1
        ).OnUpdate(() =>
        {
            UpdateUI(count);
        }).
        OnComplete(() => {

            // When a loaded scene has this GameObject's name, it is made active and then unloaded
            // by that name before the callback runs.
            Scene scene = SceneManager.GetSceneByName(this.name);
            if (scene.IsValid())
            {
                SceneManager.SetActiveScene(scene);
                SceneManager.UnloadSceneAsync(SceneManager.GetActiveScene().name);
            }
            // The callback runs after the progress ramp, so callers such as GameManager switch
            // views only after the bar reaches 100.
            if (callback != null) callback();
        });
    }

    IEnumerator loadNextSceneByName(string nameScence, System.Action callback = null)
    {
        ViewManager.SwitchView(ViewIndex.LoadingView);

        yield return new WaitForSeconds(1);

        AsyncOperation _async = new AsyncOperation();
        _async = SceneManager.LoadSceneAsync(nameScence, LoadSceneMode.Single);
        _async.allowSceneActivation = true;
        while (!_async.isDone)
        {
            UpdateUI(0);
            yield return new WaitForSeconds(0.001f);
        }
        float count = 0;

        DOTween.To(() => count,
            x => count = x,
            100, 1
        ).OnUpdate(() =>
        {
            UpdateUI(count);
        }).
        OnComplete(() => {

            Scene scene = SceneManager.GetSceneByName(this.name);
            if (scene.IsValid())
            {
                SceneManager.SetActiveScene(scene);
                SceneManager.UnloadSceneAsync(SceneManager.GetActiveScene().name);
            }
            if (callback != null) callback();
        });
    }

    /// <summary>
    /// Send update percent to loading view
    /// </summary>
    /// <param name="progess"></param>
    private void UpdateUI(float progess)
    {
        // Passes the value to whatever view is current, which during a load is the loading view
        // switched to at the start.
        SingletonMono<ViewManager>.instance.currentView.ActionWithParam(progess);
    }
}
