/*
 * Plays one animation clip on a target Animation component when clicked, and can cover the screen
 * with a panel while the clip runs. OnClick first sends the start message and then calls PlayAni,
 * which shows the panel, starts the clip forward or reversed and raises isAniPlay. LateUpdate
 * checks that flag every frame. Once the clip is no longer playing, it clears the flag, sends the
 * end message and hides the panel. The static aniBtn holds whichever instance woke last.
 */
using UnityEngine;

public class AnimationButton : MonoBehaviour {

    public GameObject AniPanel;
    public Animation AniModelTarget;
    public AnimationClip aniClip;
    public AnimationOrTween.Trigger trigger;
    public AnimationOrTween.Direction playDirection = AnimationOrTween.Direction.Forward;
    public GameObject StartTarget;
    public string StartFunctionName;
    public GameObject EndTarget;
    public string EndFunctionName;
    /// <summary>
    /// Raised by PlayAni and cleared by LateUpdate after the clip stops, so the end message is sent
    /// once per play.
    /// </summary>
    bool isAniPlay;
    public static AnimationButton aniBtn;

    void Awake()
    {
        aniBtn = this;
    }

    // Use this for initialization
	void Start () {
        if (AniPanel != null) {
            // Scales the panel to the screen size plus 100 on x and y; a 1280x720 screen gives
            // 1380x820. The two-argument Vector3 sets z to 0.
            AniPanel.transform.localScale = new Vector3(Screen.width + 100, Screen.height + 100);
        }
	}

    public void OnClick() 
    {
        // Both checks must pass, so a disabled component or a trigger other than OnClick ignores
        // the click.
        if (enabled && trigger == AnimationOrTween.Trigger.OnClick) {
            StartSend();
            PlayAni();
        }
    }

    public void PlayAni() 
    {
        if (AniPanel != null) {
            AnimationPanel_Show();
        }

        if (aniClip != null) {
            if (playDirection == AnimationOrTween.Direction.Forward)
            {
                AniModelTarget[aniClip.name].speed = 1;
                AniModelTarget[aniClip.name].time = 0;
                AniModelTarget.clip = aniClip;
                AniModelTarget.Play();
            }
            else if (playDirection == AnimationOrTween.Direction.Reverse)
            {
                // Reverse play runs at speed -1 and starts at the clip's length, so the clip plays
                // from its end back to time 0.
                AniModelTarget[aniClip.name].speed = -1;
                AniModelTarget[aniClip.name].time = AniModelTarget[aniClip.name].length;
                AniModelTarget.clip = aniClip;
                AniModelTarget.Play();
            }
            isAniPlay = true;
        } 
    }
 
    // Update is called once per frame
	void Update () {
        
        if (AniPanel != null) {
            // Repeated every frame so the panel keeps covering the screen after a resolution or
            // orientation change.
            AniPanel.transform.localScale = new Vector3(Screen.width + 100, Screen.height + 100);
        }
	}

    void LateUpdate()
    {
        // IsPlaying turns false when the clip reaches its end (or its start when reversed); that
        // is what ends a play.
        if (isAniPlay && !AniModelTarget.IsPlaying(aniClip.name))
        {
            isAniPlay = false;
            EndSend();
            if (AniPanel != null)
            {
                AnimationPanel_Hide();
            }
        }
    }

    void StartSend() {
        if (string.IsNullOrEmpty(StartFunctionName))
        {
            return;
        }
        if (StartTarget == null)
        {
            // Without a target, the message goes to this object itself, and that fallback is kept
            // in the field for later calls.
            StartTarget = gameObject;
        }
        StartTarget.SendMessage(StartFunctionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }

    void EndSend() {
        if (string.IsNullOrEmpty(EndFunctionName))
        {
            return;
        }
        if (EndTarget == null)
        {
            EndTarget = gameObject;
        }
        EndTarget.SendMessage(EndFunctionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }

    public void AnimationPanel_Show() {
        AniPanel.SetActive(true);
    }

    public void AnimationPanel_Hide() {
        AniPanel.SetActive(false);
    }

}
