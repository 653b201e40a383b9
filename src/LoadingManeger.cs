/*
 * Loading screen. It stretches the background to the screen size, starts loading the named scene
 * asynchronously and copies the load progress onto a slider every frame.
 */
using UnityEngine;

public class LoadingManeger : MonoBehaviour {

    public GameObject background;
    public GameObject progressBar;
    public string scene = "02. Main";
    AsyncOperation progressValue;

    void Awake()
    {
        background.transform.localScale = new Vector3(Screen.width, Screen.height);
    }

    // Use this for initialization
	void Start () {
        progressValue = Application.LoadLevelAsync(scene);
	}
	
	// Update is called once per frame
	void Update () {
        // Start runs before the first Update, so progressValue is already set when this first
        // reads it.
        progressBar.GetComponent<UISlider>().sliderValue = progressValue.progress;
	}
}
