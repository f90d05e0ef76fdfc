/*
 * Downloads the file at url, shows its progress on a slider and a text, saves it into the TEMP
 * folder as the product name plus ".exe", then starts that file and quits the application. Upgrade
 * builds the target path and starts DownloadAndSave. DownloadAndSave starts ShowProgress, which
 * polls the request every 0.1 seconds until it is done. Close stops both coroutines and disposes a
 * request that has not finished before hiding the dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.IO;

public class UpdateDialog : MonoBehaviour
{
    public string url;
    string pathToDownload;
    public Text text;

    WWW www;

    Coroutine downloadRoutine;
    Coroutine progressRoutine;

    public Slider slider;
    /// <summary>
    /// Fixes the slider range to 0..1 so both the download progress and the written fraction map
    /// straight onto it.
    /// </summary>
    void Start()
    {
        slider.minValue = 0f;
        slider.maxValue = 1f;
    }

    public void Upgrade()
    {
        Debug.Log(string.Empty + Environment.GetEnvironmentVariable("TEMP"));
        // The path must be set before DownloadAndSave runs, because WriteAllBytes uses it once the
        // download ends.
        pathToDownload = Path.Combine(Environment.GetEnvironmentVariable("TEMP"), Application.productName + ".exe");
        downloadRoutine = StartCoroutine(DownloadAndSave());
    }

    public void Close()
    {

        if (downloadRoutine != null)
            StopCoroutine(downloadRoutine);
        if (progressRoutine != null)
            StopCoroutine(progressRoutine);
        if (www != null)
        {
            if (www.isDone == false)
            {
                www.Dispose();
            }
        }
        
        this.gameObject.SetActive(false);
    }
    IEnumerator DownloadAndSave()
    {
        text.text = "Downloading...";
        www = new WWW(url);

        progressRoutine = StartCoroutine(ShowProgress(www));

        yield return www;

        // An empty body is also treated as a failure, so nothing is written and nothing is
        // launched.
        if (!string.IsNullOrEmpty(www.error) || www.bytes.Length == 0)
        {
            text.text = "Download failed";
            yield break;
        }

        var data = www.bytes;

        text.text = "Saving to disk...";

        WriteAllBytes(pathToDownload, data);
    }

    IEnumerator ShowProgress(WWW www)
    {
        while (!www.isDone)
        {
            // Progress goes through its "F" string, which has two decimals, so 0.456 reaches the
            // slider as 0.46.
            slider.value = Convert.ToSingle(www.progress.ToString("F"));
            text.text = "Downloading...\n" + string.Format("{0:P1}", www.progress);
            yield return new WaitForSeconds(0.1f);
        }
    }


    void WriteAllBytes(string fileName, byte[] bytes, int chunkSizeDesired = 4096)
    {
        FileStream fileStream = new FileStream(fileName, FileMode.Create);
        BinaryWriter fileWriter = new BinaryWriter(fileStream);
        int fileLength = bytes.Length;
        int fileWritePos = 0;

        // Writes blocks of at most chunkSizeDesired bytes and updates the slider and text after
        // each one. For example, 10000 bytes with the default 4096 are written as 4096, 4096 and
        // 1808.
        while (fileLength > 0)
        {
            int writeSize = Mathf.Min(chunkSizeDesired, fileLength);
            fileWriter.Write(bytes, fileWritePos, writeSize);
            fileWritePos = fileWritePos + writeSize;
            fileLength = fileLength - writeSize;
            slider.value = (float)fileWritePos / (float)bytes.Length;
            text.text = "Saving to disk...\n" + string.Format("{0:P1}", ((float)fileWritePos / (float)bytes.Length));
        }

        fileWriter.Close();
        fileStream.Close();
        text.text = "Saved in disk";

        // Runs the saved file and then quits, so nothing after the save happens inside this
        // application.
        System.Diagnostics.Process.Start(fileName);
        Application.Quit();



    }



}
