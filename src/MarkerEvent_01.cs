/*
 * Controls what the first image target shows: either a filter view (filter object, particles and
 * logo) or a model view, plus a movie panel. UserInterface is told to slide the title and close
 * controls to match. ImageMarkerEvent_01 calls Tracking_True and Tracking_False, and Filter_Show
 * and Filter_Hide switch between the two views. The static isModelShow and isFilterShow tell
 * UserInterface which object its arrow buttons move. Objects are shown and hidden by iTween
 * scaling over ShowSpeed or HideSpeed seconds.
 */
using UnityEngine;

public class MarkerEvent_01 : MonoBehaviour {

    public GameObject Filter;
    public GameObject Model;
    public GameObject MoviePanel;
    public GameObject Particle;
    public GameObject EON_Logo;
    public GameObject Filter_Logo;

    /// <summary>
    /// Static flags are shared by all instances and are read by UserInterface without the instance.
    /// </summary>
    public static bool isTracking = false;
    public static bool isModelShow;
    public static bool isFilterShow;

    public float ShowSpeed = 0.2f;   
    public float HideSpeed = 0.1f;

    public static MarkerEvent_01 marker;

    void Awake() {
        marker = this;
    }

    // Use this for initialization
	void Start () {
	}

    public void Tracking_True() {
        // markerCount rises only after this call, so the filter view is forced only on the first
        // detection.
        if (ImageMarkerEvent_01.markerCount == 0) {
            Filter_Show();
        }
        isTracking = true;
        UserInterface.control.MovieTitle_Show();
    }

    public void Tracking_False() {
        isTracking = false;
        // Losing the target while the model is shown returns to the filter view, so the next
        // detection starts there.
        if (isModelShow) {
            Filter_Show();
        }
        MoviePanel_Hide();
        UserInterface.control.MovieTitle_Hide();
        UserInterface.control.Close_Hide();
    }

    public void Particle_Show() {
        Particle.SetActive(true);
    }

    public void Particle_Hide() {
        Particle.SetActive(false);
    }

    public void MoviePanel_Show() {
        iTween.ScaleTo(MoviePanel, new Vector3(1f, 1f, 1f), ShowSpeed);
    }

    public void MoviePanel_Hide() {
        MoviePlayer.control.Contents00_Stop();
        MoviePlayer.control.Contents01_Stop();
        MoviePlayer.control.Contents02_Stop();
        // The two-argument Vector3 leaves z at 0, so the panel shrinks to zero scale.
        iTween.ScaleTo(MoviePanel, new Vector3(0f, 0f), HideSpeed);
    }

    public void EON_Filter_Logo_Show(bool eon) {
        // Exactly one of the two logos is active after this call.
        EON_Logo.SetActive(eon);
        Filter_Logo.SetActive(!eon);
    }


    public void Filter_Show() {
        EON_Filter_Logo_Show(true);        
        isFilterShow = true;
        Particle_Show();
        Model_Hide();
        UserInterface.control.MovieTitle_Show();
        UserInterface.control.Close_Hide();
        iTween.ScaleTo(Filter ,new Vector3(1f, 1f, 1f), ShowSpeed);
    }

    public void Filter_Hide() {
        EON_Filter_Logo_Show(false);
        isFilterShow = false;
        Particle_Hide();
        MoviePanel_Hide();
        UserInterface.control.MovieTitle_Hide();
        UserInterface.control.Close_Show();
        iTween.ScaleTo(Filter, new Vector3(0f, 0f), HideSpeed);
        // Model_Show comes after the filter has begun shrinking and after the movies have been
        // stopped by MoviePanel_Hide.
        Model_Show();
    }

    public void Model_Show() {
        isModelShow = true;
        iTween.ScaleTo(Model, new Vector3(1f, 1f, 1f), ShowSpeed);
    }

    public void Model_Hide() {
        isModelShow = false;
        iTween.ScaleTo(Model, new Vector3(0f, 0f), HideSpeed);
    }
}
