using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads a game's scene next to the shell and hands its root object to onDownloadSuccess.
/// The game scenes ship with the build, so no asset bundle has to be fetched first.
/// </summary>
public class AssetLoader : MonoBehaviour
{
    public static AssetLoader Instance { get; private set; }

    public event Action<GameObject> onDownloadSuccess;

    public bool assetBundleReady;

    void Awake()
    {
        Instance = this;
        assetBundleReady = true;
    }

    public IEnumerator DownloadAsset(string assetBundleName, string sceneName)
    {
        AsyncOperation loading = SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);
        while (!loading.isDone)
        {
            yield return null;
        }
        GameObject game = SceneManager.GetSceneByName(sceneName).GetRootGameObjects()[0];
        if (onDownloadSuccess != null)
        {
            onDownloadSuccess(game);
        }
    }
}
