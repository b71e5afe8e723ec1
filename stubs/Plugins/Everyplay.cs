// Stand-in for the Everyplay SDK: it keeps its recording and face-cam state, grants the face-cam
// permission that it is asked for on a later frame (as the system's dialog would), and its
// sharing modal reports the upload complete. Every call is logged.
using System;
using UnityEngine;

public static class Everyplay
{
    public delegate void UploadDidCompleteDelegate(int videoId);
    public delegate void FaceCamPermissionDelegate(bool granted);

    public static event UploadDidCompleteDelegate UploadDidComplete;
    public static event FaceCamPermissionDelegate FaceCamRecordingPermission;

    static bool recording, session, permission;
    static int videos;

    public static bool IsRecording() { return recording; }
    public static bool FaceCamIsSessionRunning() { return session; }

    public static void StartRecording() { Debug.Log("Everyplay.StartRecording"); recording = true; }
    public static void StopRecording() { Debug.Log("Everyplay.StopRecording"); recording = false; }
    public static void Show() { Debug.Log("Everyplay.Show"); }
    public static void SetMetadata(string key, object value) { Debug.Log("Everyplay.SetMetadata " + key + "=" + value); }

    public static void ShowSharingModal()
    {
        Debug.Log("Everyplay.ShowSharingModal");
        int id = ++videos;
        Engine.NextFrame(() => UploadDidComplete?.Invoke(id));
    }

    public static void FaceCamRequestRecordingPermission()
    {
        Debug.Log("Everyplay.FaceCamRequestRecordingPermission");
        Engine.NextFrame(() => { permission = true; FaceCamRecordingPermission?.Invoke(true); });
    }

    public static void FaceCamStartSession()
    {
        Debug.Log("Everyplay.FaceCamStartSession");
        if (permission) session = true;
    }

    public static void FaceCamStopSession() { Debug.Log("Everyplay.FaceCamStopSession"); session = false; }

    /// <summary>Forgets the state and the handlers, for a new start of the player.</summary>
    public static void Reset()
    {
        recording = session = permission = false;
        UploadDidComplete = null;
        FaceCamRecordingPermission = null;
    }
}
