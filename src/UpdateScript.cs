/*
 * Shows a please-wait message on start and opens the APK download address, built from a service
 * URL plus the brand's APK file name. RunUpdaterApp instead starts an updater executable from the
 * working directory when that file exists.
 */
using System.IO;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Static;
using System;
using Newtonsoft.Json;
using UnityEngine.Networking;
using Models;
using Assets.scripts.Utility;
public class UpdateScript : MonoBehaviour
{

    [SerializeField] public Text textInfo;

    private void Start()
    {
        textInfo.text = Static_FixedVariable.Message_PleaseWait;
        StartCoroutine(OpenAPKLink());
    }

    private void RunUpdaterApp()
    {
        // The updater is looked for in the process's current directory.
        string updaterPath = System.IO.Path.Combine(System.Environment.CurrentDirectory, Static_BrandVariable.UpdaterName);

        if (File.Exists(updaterPath))
        {
            System.Diagnostics.Process.Start(updaterPath);

        }
        else
        {
            textInfo.text = Static_FixedVariable.Error_Code_UpdaterMissing;
        }

    }


    private IEnumerator OpenAPKLink()
    {

        Application.OpenURL(Static_ServiceVariable.DownloadURL_APK + Static_BrandVariable.ApkName);

        // Yields a single frame and ends; the link is opened before the yield.
        yield return null;

    }

    public void CloseApplication()
    {
        Application.Quit();
    }



}
