/*
 * Sets the camera to continuous autofocus once the tracker has initialized, registering with the
 * tracker behaviour to learn when that happens. The same mode is set again on every resume from
 * pause. Focus_Click switches to triggered autofocus instead.
 */
using UnityEngine;

public class AutoFocus : MonoBehaviour, ITrackerEventHandler {
  
	private bool pause = false;
	private string text;
	private CameraDevice.FocusMode mode = CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO;

	public void Start() {
		QCARBehaviour QCARBehaviour = (QCARBehaviour) FindObjectOfType(typeof (QCARBehaviour));
		if (QCARBehaviour) {
			QCARBehaviour.RegisterTrackerEventHandler(this, false);
		}
	}

	public void OnInitialized() {
		CameraDevice.Instance.SetFocusMode(mode);
	}

	public void OnTrackablesUpdated() { }

    public void Focus_Click()
    {
        CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_TRIGGERAUTO);
    }

	private void OnApplicationPause(bool pauseStatus) {
		pause = pauseStatus;
		// Resuming calls OnInitialized, which also replaces a triggered mode that Focus_Click set
		// earlier.
		if (!pauseStatus) { OnInitialized(); }
	}

}
