/*
 * Wraps Everyplay screen recording, sharing and FaceCam for the rest of the game through a static
 * Shared handle set by the first instance to wake. Recording calls go straight through to
 * Everyplay. UploadEveryplay stops any running recording, tags the video with the combined score,
 * opens the sharing modal and listens for the upload to finish so it can clear UserManager's
 * recording flag. FaceCam toggling runs as a coroutine; when permission is missing it asks for it
 * and leaves a pending flag that the permission callback acts on.
 */
using UnityEngine;
using System.Collections;

public class EveryPlayManager : MonoBehaviour {

	/// <summary>
	/// Set by the first instance's Awake; later instances leave it unchanged.
	/// </summary>
	private static EveryPlayManager _shared = null;
	private bool faceCamPermissionGranted = false;
	/// <summary>
	/// Set when a toggle had to ask for permission. It is cleared only once the callback sees a
	/// session running, so a later callback can try again.
	/// </summary>
	private bool startFaceCamWhenPermissionGranted = false;
	
    public static EveryPlayManager Shared { 
		get {
			return _shared;
		}
    }
	
	void Awake()
	{
		Everyplay.FaceCamRecordingPermission += FaceCamRecordingPermission;
		
        if( _shared == null ) { _shared = this; }
	}

	void OnDestroy()
	{
		Everyplay.FaceCamRecordingPermission -= FaceCamRecordingPermission;
		Everyplay.UploadDidComplete -= HandleUploadDidComplete;
	}
	
	public bool isRecEveryPlay()
	{
		return Everyplay.IsRecording();
	}
	
	public void StartEveryPlay()
	{
		Everyplay.StartRecording();
	}
	
	public void StopEveryPlay()
	{
		Everyplay.StopRecording();
	}
	public void OpenEveryPlay()
	{
		Everyplay.Show();
	}
	
	public void FaceCamStart()
	{
		StartCoroutine(FaceCamToggle());
	}

	public void UploadEveryplay()
	{

		if(Everyplay.IsRecording())
		{
			Everyplay.StopRecording();			
		}
		
			// The score tag is the sum of game and bonus score, e.g. 120 + 30 gives 150.
			Everyplay.SetMetadata("Score", UserManager.Shared.GameScore+UserManager.Shared.BonusScore);
			Everyplay.ShowSharingModal();
		                        
			// The handler is added once, however many times this is called.
			Everyplay.UploadDidComplete -= HandleUploadDidComplete;
			Everyplay.UploadDidComplete += HandleUploadDidComplete;


    }

    private void HandleUploadDidComplete(int videoId)
    {

        Debug.Log("Upload Complete");
		UserManager.Shared.EveryRECState = false;
    }
	
	void FaceCamRecordingPermission(bool granted)
    {
        this.faceCamPermissionGranted = granted;
        if (this.startFaceCamWhenPermissionGranted)
        {
            Everyplay.FaceCamStartSession();
            if (Everyplay.FaceCamIsSessionRunning())
            {
                this.startFaceCamWhenPermissionGranted = false;
            }
        }
    }

    IEnumerator FaceCamToggle()
    {
        // Wait one frame so the FaceCam session is not started and stopped within the same frame
        yield return new WaitForEndOfFrame();
        if (this.faceCamPermissionGranted)
        {
            if (!Everyplay.FaceCamIsSessionRunning())
            {
                Everyplay.FaceCamStartSession();
            }
            else if (Everyplay.FaceCamIsSessionRunning())
            {
                Everyplay.FaceCamStopSession();
            }
        }
        else
        {
            Everyplay.FaceCamRequestRecordingPermission();
            this.startFaceCamWhenPermissionGranted = true;
        }
    }
}
