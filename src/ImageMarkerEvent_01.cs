/*
 * Handles tracking changes of the image target on the same GameObject. A detected or tracked
 * status enables all child renderers and colliders and sends Tracking_True to MarkerEvent_01's
 * static instance. Any other status disables them and sends Tracking_False. The static markerCount
 * counts detections, and MarkerEvent_01 reads it to treat the first detection differently.
 */
using UnityEngine;

public class ImageMarkerEvent_01 : MonoBehaviour, ITrackableEventHandler
{
    private TrackableBehaviour mTrackableBehaviour;

    /// <summary>
    /// Raised only after Tracking_True returns, so during the first detection Tracking_True still
    /// reads 0; being static, one count is shared by all instances.
    /// </summary>
    public static int markerCount = 0;

    void Awake() { }
    void Start()
    {
        mTrackableBehaviour = GetComponent<TrackableBehaviour>();
        if (mTrackableBehaviour)
        {
            mTrackableBehaviour.RegisterTrackableEventHandler(this);
        }
    }

    public void OnTrackableStateChanged(
                                    TrackableBehaviour.Status previousStatus,
                                    TrackableBehaviour.Status newStatus)
    {
        // Every status other than DETECTED and TRACKED, including not-found, is handled as a loss.
        if (newStatus == TrackableBehaviour.Status.DETECTED ||
            newStatus == TrackableBehaviour.Status.TRACKED)
        {

            OnTrackingFound();
            MarkerEvent_01.marker.Tracking_True();
            markerCount++;
        }
        else
        {
            OnTrackingLost();
            MarkerEvent_01.marker.Tracking_False();
        }
    }

    private void OnTrackingFound()
    {
        // The true argument includes inactive children, so their components are switched as well.
        Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
        Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);

        foreach (Renderer component in rendererComponents)
        {
            component.enabled = true;
        }

        foreach (Collider component in colliderComponents)
        {
            component.enabled = true;
        }
    }
    private void OnTrackingLost()
    {
        Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
        Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);

        foreach (Renderer component in rendererComponents)
        {
            component.enabled = false;
        }

        foreach (Collider component in colliderComponents)
        {
            component.enabled = false;
        }

    }
}
