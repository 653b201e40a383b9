// Stand-in for the Vuforia (QCAR) tracker and camera device: no camera and no image recognition. The
// tracker initialises on its first frame; a target's status is set by a call of the stand-in's own
// (the example's "track" command); the camera only keeps the focus mode last set.
using System.Collections.Generic;
using UnityEngine;

public interface ITrackerEventHandler
{
    void OnInitialized();
    void OnTrackablesUpdated();
}

public interface ITrackableEventHandler
{
    void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
}

public class QCARBehaviour : MonoBehaviour
{
    readonly List<ITrackerEventHandler> handlers = new List<ITrackerEventHandler>();
    bool initialized;

    public void RegisterTrackerEventHandler(ITrackerEventHandler handler, bool callInitializedImmediately)
    {
        handlers.Add(handler);
        if (initialized && callInitializedImmediately)
        {
            handler.OnInitialized();
        }
    }

    void Update()
    {
        if (!initialized)
        {
            initialized = true;
            handlers.ForEach(h => h.OnInitialized());
        }
    }
}

public class CameraDevice
{
    public enum FocusMode { FOCUS_MODE_TRIGGERAUTO, FOCUS_MODE_CONTINUOUSAUTO }

    // Settable, so that a test starts from a device with no mode set.
    public static CameraDevice Instance { get; set; } = new CameraDevice();

    // The stand-in's own: the mode last set, null before any.
    public FocusMode? CurrentFocusMode { get; private set; }

    public bool SetFocusMode(FocusMode mode)
    {
        CurrentFocusMode = mode;
        return true;
    }
}

public class TrackableBehaviour : MonoBehaviour
{
    public enum Status { NOT_FOUND, DETECTED, TRACKED }

    readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();

    public Status CurrentStatus { get; private set; }

    public void RegisterTrackableEventHandler(ITrackableEventHandler handler)
    {
        handlers.Add(handler);
    }

    // The stand-in's own: the tracker reports a status; as from the device, handlers hear of a change.
    public void SetStatus(Status status)
    {
        Status previous = CurrentStatus;
        CurrentStatus = status;
        if (previous != status)
        {
            handlers.ForEach(h => h.OnTrackableStateChanged(previous, status));
        }
    }
}
