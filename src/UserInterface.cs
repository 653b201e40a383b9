/*
 * Manages the on-screen controls. It slides the control panel, movie title and close button in and
 * out with TweenPosition, and starts videos 0 to 2 on MarkerEvent_01's movie panel. Four arrow
 * buttons nudge objects. For MarkerEvent_01 and for MarkerEvent_02 separately, each button moves
 * the model if isModelShow is set, or else the particles if isFilterShow is set. The static
 * control field lets the marker scripts call into this instance.
 */
using UnityEngine;

public class UserInterface : MonoBehaviour {

    public GameObject ControlPanel;
    public GameObject MovieTitle;
    public GameObject Close;
    public GameObject model01;
    public GameObject model02;

    /// <summary>
    /// Set in Awake; the marker scripts call through it, so an instance must have woken before
    /// tracking events arrive.
    /// </summary>
    public static UserInterface control;

    public float ShowSpeed = 0.2f;
    public float HideSpeed = 0.1f;

    void Awake() {
        control = this;
    }

    // Use this for initialization
	void Start () {
        
	}

    public void ControlPanel_Show() {
         // Moves the panel to its local origin over ShowSpeed seconds.
         TweenPosition.Begin(ControlPanel, ShowSpeed, new Vector2(0f, 0f));
    }

    public void ControlPanel_Hide() {
        // The hidden position is 450 units to the left of the origin.
        TweenPosition.Begin(ControlPanel, HideSpeed, new Vector2(-450, 0f));
    }

    public void MovieTitle_Show() {
        TweenPosition.Begin(MovieTitle, ShowSpeed, new Vector2(0f, 0f));
    }

    public void MovieTitle_Hide() {
        // The hidden x is minus the title's x scale; a title scaled 300 wide ends at x = -300,
        // moved left by its own width.
        TweenPosition.Begin(MovieTitle, HideSpeed, new Vector2(-MovieTitle.transform.localScale.x, 0f));
    }

    public void Close_Show() {
        TweenPosition.Begin(Close, ShowSpeed, new Vector2(0f, 0f));
    }

    public void Close_Hide() {
        // The hidden x is the close button's x scale plus 10; a scale of 80 puts it at x = 90, to
        // the right.
        TweenPosition.Begin(Close, HideSpeed, new Vector2(Close.transform.localScale.x + 10f, 0f));
    }

    public void Movie01_Click() {
        // All three movie buttons show MarkerEvent_01's panel, and each one picks a video index
        // from 0 to 2 on MoviePlayer.
        MarkerEvent_01.marker.MoviePanel_Show();
        MoviePlayer.control.Contents00_Play();
    }

    public void Movie02_Click() {
        MarkerEvent_01.marker.MoviePanel_Show();
        MoviePlayer.control.Contents01_Play();
    }

    public void Movie03_Click() {
        MarkerEvent_01.marker.MoviePanel_Show();
        MoviePlayer.control.Contents02_Play();
    }

    public void Left_Btn_Click() {
        // The model takes priority over the particles. Each move sets y to 0 and shifts x by 0.015
        // local units, so x = 0.1 becomes 0.085.
        if (MarkerEvent_01.isModelShow) {
            float x = MarkerEvent_01.marker.Model.transform.localPosition.x;
            float z = MarkerEvent_01.marker.Model.transform.localPosition.z;
            x -= 0.015f;
            MarkerEvent_01.marker.Model.transform.localPosition = new Vector3(x, 0f, z);
        }
        else if (MarkerEvent_01.isFilterShow) {
            float x = MarkerEvent_01.marker.Particle.transform.localPosition.x;
            float z = MarkerEvent_01.marker.Particle.transform.localPosition.z;
            x -= 0.015f;
            MarkerEvent_01.marker.Particle.transform.localPosition = new Vector3(x, 0f, z);
        }


        // This is not an else: in one click both markers' objects move if both have a view shown.
        if (MarkerEvent_02.isModelShow) {
            float x = MarkerEvent_02.marker.Model.transform.localPosition.x;
            float z = MarkerEvent_02.marker.Model.transform.localPosition.z;
            x -= 0.015f;
            MarkerEvent_02.marker.Model.transform.localPosition = new Vector3(x, 0f, z);
        }
        else if (MarkerEvent_02.isFilterShow) {
            float x = MarkerEvent_02.marker.Particle.transform.localPosition.x;
            float z = MarkerEvent_02.marker.Particle.transform.localPosition.z;
            x -= 0.015f;
            MarkerEvent_02.marker.Particle.transform.localPosition = new Vector3(x, 0f, z);
        }
    }

    public void Right_Btn_Click() {
        // Same priority as the left button; x grows by 0.015, so 0.1 becomes 0.115.
        if (MarkerEvent_01.isModelShow) {
            float x = MarkerEvent_01.marker.Model.transform.localPosition.x;
            float z = MarkerEvent_01.marker.Model.transform.localPosition.z;
            x += 0.015f;
            MarkerEvent_01.marker.Model.transform.localPosition = new Vector3(x, 0f, z);
        }
        else if (MarkerEvent_01.isFilterShow) {
            float x = MarkerEvent_01.marker.Particle.transform.localPosition.x;
            float z = MarkerEvent_01.marker.Particle.transform.localPosition.z;
            x += 0.015f;
            MarkerEvent_01.marker.Particle.transform.localPosition = new Vector3(x, 0f, z);
        }

        if (MarkerEvent_02.isModelShow) {
            float x = MarkerEvent_02.marker.Model.transform.localPosition.x;
            float z = MarkerEvent_02.marker.Model.transform.localPosition.z;
            x += 0.015f;
            MarkerEvent_02.marker.Model.transform.localPosition = new Vector3(x, 0f, z);
        }
        else if (MarkerEvent_02.isFilterShow) {
            float x = MarkerEvent_02.marker.Particle.transform.localPosition.x;
            float z = MarkerEvent_02.marker.Particle.transform.localPosition.z;
            x += 0.015f;
            MarkerEvent_02.marker.Particle.transform.localPosition = new Vector3(x, 0f, z);
        }
    }

    public void Up_Btn_Click() {
        // "Up" moves along local z, not y, by +0.015, and y is reset to 0.
        if (MarkerEvent_01.isModelShow) {
            float x = MarkerEvent_01.marker.Model.transform.localPosition.x;
            float z = MarkerEvent_01.marker.Model.transform.localPosition.z;
            z += 0.015f;
            MarkerEvent_01.marker.Model.transform.localPosition = new Vector3(x, 0f, z);
        }
        else if (MarkerEvent_01.isFilterShow) {
            float x = MarkerEvent_01.marker.Particle.transform.localPosition.x;
            float z = MarkerEvent_01.marker.Particle.transform.localPosition.z;
            z += 0.015f;
            MarkerEvent_01.marker.Particle.transform.localPosition = new Vector3(x, 0f, z);
        }

        // The second marker is checked on its own, so both can move in one click.
        if (MarkerEvent_02.isModelShow) {
            float x = MarkerEvent_02.marker.Model.transform.localPosition.x;
            float z = MarkerEvent_02.marker.Model.transform.localPosition.z;
            z += 0.015f;
            MarkerEvent_02.marker.Model.transform.localPosition = new Vector3(x, 0f, z);
        }
        else if (MarkerEvent_02.isFilterShow) {
            float x = MarkerEvent_02.marker.Particle.transform.localPosition.x;
            float z = MarkerEvent_02.marker.Particle.transform.localPosition.z;
            z += 0.015f;
            MarkerEvent_02.marker.Particle.transform.localPosition = new Vector3(x, 0f, z);
        }
    }

    public void Down_Btn_Click() {
        // Down lowers z by 0.015; z = 0 becomes -0.015, and y is set back to 0.
        if (MarkerEvent_01.isModelShow) {
            float x = MarkerEvent_01.marker.Model.transform.localPosition.x;
            float z = MarkerEvent_01.marker.Model.transform.localPosition.z;
            z -= 0.015f;
            MarkerEvent_01.marker.Model.transform.localPosition = new Vector3(x, 0f, z);
        }
        else if (MarkerEvent_01.isFilterShow) {
            float x = MarkerEvent_01.marker.Particle.transform.localPosition.x;
            float z = MarkerEvent_01.marker.Particle.transform.localPosition.z;
            z -= 0.015f;
            MarkerEvent_01.marker.Particle.transform.localPosition = new Vector3(x, 0f, z);
        }

        // Handled independently of the first marker, as in the other arrow handlers.
        if (MarkerEvent_02.isModelShow) {
            float x = MarkerEvent_02.marker.Model.transform.localPosition.x;
            float z = MarkerEvent_02.marker.Model.transform.localPosition.z;
            z -= 0.015f;
            MarkerEvent_02.marker.Model.transform.localPosition = new Vector3(x, 0f, z);
        }
        else if (MarkerEvent_02.isFilterShow) {
            float x = MarkerEvent_02.marker.Particle.transform.localPosition.x;
            float z = MarkerEvent_02.marker.Particle.transform.localPosition.z;
            z -= 0.015f;
            MarkerEvent_02.marker.Particle.transform.localPosition = new Vector3(x, 0f, z);
        }
    }
}
