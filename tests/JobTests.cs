/*
 * Runs the example's scenes through Program.Execute, the same command lines that standard input
 * takes, and checks the positions, scales, activity, movie, sound, focus and animation state the
 * scripts leave behind. Before each test the constructor resets the scripts' static flags and the
 * camera device, then registers the scene builders again. Most tests then build "02. Main" with
 * LoadMain and drive it with click, track and frames lines. The helpers look objects up by name
 * with Program.Find, so a renamed object in Program's builders makes them fail with a null
 * reference.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One class, so that the tests run one at a time: the scripts and the engine stand-in keep static state.
public class JobTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this runs before every one.
    /// </summary>
    public JobTests()
    {
        // What a newly built scene does not set back.
        ImageMarkerEvent_01.markerCount = 0;
        ImageMarkerEvent_02.markerCount = 0;
        MarkerEvent_01.isTracking = MarkerEvent_01.isModelShow = MarkerEvent_01.isFilterShow = false;
        MarkerEvent_02.isTracking = MarkerEvent_02.isModelShow = MarkerEvent_02.isFilterShow = false;
        CameraDevice.Instance = new CameraDevice();
        // Registering again replaces each builder by name. A scene such as "No tracker" added by a
        // test stays registered but is never loaded by the others.
        Program.Register();
    }

    static void LoadMain()
    {
        Engine.LoadScene("02. Main");
        Run("frames 1");
    }

    static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Execute(line);
        }
    }

    static Transform At(string name)
    {
        return Program.Find(name).transform;
    }

    /// <summary>
    /// This reads activeSelf, not activeInHierarchy, so a part under an inactive object can still
    /// read as active.
    /// </summary>
    static bool Active(string name)
    {
        return Program.Find(name).activeSelf;
    }

    static MobileMovieTexture Movie()
    {
        return Program.Find("MoviePanel").GetComponent<MobileMovieTexture>();
    }

    static GameObject MoviePanelOf(string n)
    {
        // Marker 01's panel is the shared MoviePanel and marker 02's is MoviePanel02, as Program's
        // builder wires them.
        return n == "01" ? MarkerEvent_01.marker.MoviePanel : MarkerEvent_02.marker.MoviePanel;
    }

    /// <summary>
    /// The state the tests expect after a stop: the black clip's path is set and nothing plays.
    /// </summary>
    static void AssertMovieStopped()
    {
        Assert.Equal("00. Movie/Black.ogv", Movie().Path);
        Assert.False(Movie().IsPlaying);
    }

    [Fact]
    public void LoadingScreenFollowsTheLoadThenTheMainSceneIsThere()
    {
        Engine.LoadScene("01. Loading");
        Assert.Equal(new Vector3(1080f, 1920f, 0f), At("Background").localScale);
        UISlider slider = Program.Find("ProgressBar").GetComponent<UISlider>();
        // Engine.Frame raises a load's progress by 0.25 only after Update. It loads the target
        // scene at the end of the first frame that began with progress at 1. That is why the fifth
        // frame both reads 1 and ends in "02. Main", and why the slider object can still be read
        // after the swap.
        float[] seen = Enumerable.Range(0, 5).Select(i => { Run("frames 1"); return slider.sliderValue; }).ToArray();
        Assert.Equal(new[] { 0f, 0.25f, 0.5f, 0.75f, 1f }, seen);
        // LoadScene cleared the loading scene's objects.
        Assert.Null(Program.Find("Loading"));
        Assert.NotNull(Program.Find("ARCamera"));
    }

    [Fact]
    public void CameraKeepsContinuousFocusAndTriggersOnClick()
    {
        LoadMain();
        Assert.Equal(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO, CameraDevice.Instance.CurrentFocusMode);
        // Sending "pause" right after the click checks that focus stays on trigger-auto while
        // paused, and "resume" then brings continuous focus back.
        Run("click ARCamera Focus_Click", "pause");
        Assert.Equal(CameraDevice.FocusMode.FOCUS_MODE_TRIGGERAUTO, CameraDevice.Instance.CurrentFocusMode);
        Run("resume");
        Assert.Equal(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO, CameraDevice.Instance.CurrentFocusMode);

        // With no QCARBehaviour in the scene nothing is set.
        CameraDevice.Instance = new CameraDevice();
        // A scene with only AutoFocus. The fresh CameraDevice above starts with no mode, so any
        // SetFocusMode call would show up.
        Engine.RegisterScene("No tracker", () => new GameObject("Camera").AddComponent<AutoFocus>());
        Engine.LoadScene("No tracker");
        Run("frames 2");
        Assert.Null(CameraDevice.Instance.CurrentFocusMode);
    }

    [Theory]
    [InlineData("01")]
    [InlineData("02")]
    public void MarkerFoundShowsItsPartsAndLostHidesThem(string n)
    {
        LoadMain();
        string[] parts = { "Filter" + n, "Model" + n, "Particle" + n };
        // The movie panel is opened and content 01 is played before the find, so that losing the
        // target can be seen to close and stop them.
        Run("click Marker" + n + " MoviePanel_Show", "click MoviePlayer Contents01_Play", "track ImageTarget" + n + " TRACKED", "frames 3");
        Assert.All(parts, p => Assert.True(Program.Find(p).GetComponent<Renderer>().enabled && Program.Find(p).GetComponent<Collider>().enabled));
        // The first find opens the filter view at scale 1 and brings the movie title in to x 0.
        Assert.Equal(1f, At("Filter" + n).localScale.x);
        Assert.Equal(0f, At("MovieTitle").localPosition.x);

        // Close is brought in first, so that losing the target can be seen to send it back to 130,
        // along with the title to -300, the marker's panel to zero scale and the movie to the
        // black clip.
        Run("click UserInterface Close_Show", "frames 3", "track ImageTarget" + n + " NOT_FOUND", "frames 3");
        Assert.All(parts, p => Assert.False(Program.Find(p).GetComponent<Renderer>().enabled || Program.Find(p).GetComponent<Collider>().enabled));
        Assert.Equal(0f, MoviePanelOf(n).transform.localScale.x);
        AssertMovieStopped();
        Assert.Equal(-300f, At("MovieTitle").localPosition.x);
        Assert.Equal(130f, At("Close").localPosition.x);
    }

    [Fact]
    public void OnlyTheFirstFindOpensTheFilterAndLosingTheModelFallsBackToIt()
    {
        LoadMain();
        // After Filter_Hide, DETECTED is a second find, so the filter is expected to stay closed
        // and the model to stay open.
        Run("track ImageTarget01 TRACKED", "frames 3", "click Marker01 Filter_Hide", "frames 3", "track ImageTarget01 DETECTED", "frames 3");
        Assert.Equal(0f, At("Filter01").localScale.x);
        Assert.Equal(1f, At("Model01").localScale.x);

        // Losing the target while the model shows switches back to the filter view, with the
        // particle active again.
        Run("track ImageTarget01 NOT_FOUND", "frames 3");
        Assert.Equal(1f, At("Filter01").localScale.x);
        Assert.Equal(0f, At("Model01").localScale.x);
        Assert.True(Active("Particle01"));
    }

    /// <summary>
    /// True means the filter view: the logo is on, the filter logo is off, the particle is active,
    /// the filter is at scale 1, the model is at 0, the title is at 0 and Close is at 130. False
    /// mirrors each of these.
    /// </summary>
    static void AssertFilter(string n, bool shown)
    {
        Assert.Equal(shown, Active("EON_Logo" + n));
        Assert.Equal(!shown, Active("Filter_Logo" + n));
        Assert.Equal(shown, Active("Particle" + n));
        Assert.Equal(new Vector3(shown ? 1f : 0f, shown ? 1f : 0f, shown ? 1f : 0f), At("Filter" + n).localScale);
        Assert.Equal(new Vector3(shown ? 0f : 1f, shown ? 0f : 1f, shown ? 0f : 1f), At("Model" + n).localScale);
        Assert.Equal(shown ? 0f : -300f, At("MovieTitle").localPosition.x);
        Assert.Equal(shown ? 130f : 0f, At("Close").localPosition.x);
    }

    [Theory]
    [InlineData("01")]
    [InlineData("02")]
    public void FilterAndModelTakeTurns(string n)
    {
        LoadMain();
        // With the marker's movie panel open, Filter_Hide is expected to shrink that panel to zero
        // scale as well.
        Run("click Marker" + n + " Filter_Show", "click Marker" + n + " MoviePanel_Show", "frames 3", "click Marker" + n + " Filter_Hide", "frames 3");
        AssertFilter(n, false);
        Assert.Equal(0f, MoviePanelOf(n).transform.localScale.x);

        Run("click Marker" + n + " Filter_Show", "frames 3");
        AssertFilter(n, true);
    }

    [Theory]
    [InlineData("Movie01_Click", 0)]
    [InlineData("Movie02_Click", 1)]
    [InlineData("Movie03_Click", 2)]
    public void MovieButtonsOpenThePanelAndPlay(string button, int index)
    {
        LoadMain();
        // Button k plays movie_name[k - 1]; for example, Movie02_Click plays index 1.
        Run("click UserInterface " + button, "frames 3");
        Assert.Equal(new Vector3(1f, 1f, 1f), At("MoviePanel").localScale);
        Assert.Equal(MoviePlayer.control.movie_name[index], Movie().Path);
        Assert.True(Movie().IsPlaying && !Movie().pause);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    [InlineData(5)]
    [InlineData(6)]
    [InlineData(7)]
    [InlineData(8)]
    [InlineData(9)]
    [InlineData(10)]
    public void ContentsPlayTheirMovieAndLoopTheirSound(int index)
    {
        LoadMain();
        AudioSource audio = Program.Find("MoviePlayer").GetComponent<AudioSource>();
        // The "00" format gives two-digit names; for example, index 4 gives "Contents04_Play".
        Run("click MoviePlayer Contents" + index.ToString("00") + "_Play");
        Assert.Equal(MoviePlayer.control.movie_name[index], Movie().Path);
        Assert.True(Movie().IsPlaying && !Movie().pause);
        // Indexes 0 to 2 have no clip in Program's builder, so only 3 to 10 are expected to loop a
        // sound.
        Assert.Equal(index >= 3, audio.isPlaying);
        Assert.Equal(index >= 3 ? MoviePlayer.control.mp3[index] : null, audio.clip);
        Assert.Equal(index >= 3, audio.loop);

        Run("click MoviePlayer Contents" + index.ToString("00") + "_Stop");
        Assert.False(audio.isPlaying);
        AssertMovieStopped();
    }

    [Fact]
    public void NullSoundClipPlaysNoSound()
    {
        LoadMain();
        // This array is the one Program's builder assigned, so the change is seen by the next
        // play.
        MoviePlayer.control.mp3[4] = null;
        Run("click MoviePlayer Contents04_Play");
        Assert.False(Program.Find("MoviePlayer").GetComponent<AudioSource>().isPlaying);
        Assert.True(Movie().IsPlaying);
    }

    static void AssertAt(string name, float x, float z)
    {
        Assert.Equal(new Vector3(x, 0f, z), At(name).localPosition);
    }

    [Fact]
    public void ArrowsMoveBothModelsOnXAndZ()
    {
        LoadMain();
        Run("click Marker01 Filter_Hide", "click Marker02 Filter_Hide", "frames 3");
        // The y of 0.5 set here is expected back at 0 after one arrow click; the later assertions
        // check the whole position.
        At("Model01").localPosition = new Vector3(0f, 0.5f, 0f);
        Run("click UserInterface Right_Btn_Click");
        AssertAt("Model01", 0.015f, 0f);
        AssertAt("Model02", 0.015f, 0f);
        Run("click UserInterface Up_Btn_Click");
        AssertAt("Model01", 0.015f, 0.015f);
        AssertAt("Model02", 0.015f, 0.015f);
        // Each click moves by 0.015. Starting from (0.015, 0.015), Left, Down and Down give x 0
        // and z -0.015.
        Run("click UserInterface Left_Btn_Click", "click UserInterface Down_Btn_Click", "click UserInterface Down_Btn_Click");
        AssertAt("Model01", 0f, -0.015f);
        AssertAt("Model02", 0f, -0.015f);
        // With the filter closed, only the models move.
        AssertAt("Particle01", 0f, 0f);
    }

    [Fact]
    public void ArrowsMoveTheParticlesWhenOnlyTheFilterShows()
    {
        LoadMain();
        // With the filter view showing, the arrows move the particles and leave the models where
        // they were.
        Run("click Marker01 Filter_Show", "click Marker02 Filter_Show", "frames 3", "click UserInterface Left_Btn_Click", "click UserInterface Up_Btn_Click");
        AssertAt("Particle01", -0.015f, 0.015f);
        AssertAt("Particle02", -0.015f, 0.015f);
        AssertAt("Model01", 0f, 0f);
    }

    [Fact]
    public void WidgetsSlideInAndOut()
    {
        LoadMain();
        Run("click UserInterface ControlPanel_Hide", "click UserInterface MovieTitle_Show", "click UserInterface Close_Show", "frames 3");
        // The control panel slides out by its own width of 450, while the title and Close slide in
        // to 0.
        Assert.Equal(new Vector3(-450f, 0f, 0f), At("ControlPanel").localPosition);
        Assert.Equal(new Vector3(0f, 0f, 0f), At("MovieTitle").localPosition);
        Assert.Equal(new Vector3(0f, 0f, 0f), At("Close").localPosition);
        Run("click UserInterface ControlPanel_Show", "click UserInterface MovieTitle_Hide", "click UserInterface Close_Hide", "frames 3");
        Assert.Equal(new Vector3(0f, 0f, 0f), At("ControlPanel").localPosition);
        Assert.Equal(new Vector3(-300f, 0f, 0f), At("MovieTitle").localPosition);
        Assert.Equal(new Vector3(130f, 0f, 0f), At("Close").localPosition);
    }

    [Fact]
    public void AnimationButtonPlaysTheClipBehindThePanelBetweenItsMessages()
    {
        LoadMain();
        Animation model = Program.Find("AniModel").GetComponent<Animation>();
        // The click sends OnClick as a button tap would. Two frames are enough for the start
        // message to slide the control panel out.
        Run("click AniButton OnClick", "frames 2");
        Assert.Equal(-450f, At("ControlPanel").localPosition.x);
        Assert.True(Active("AniPanel"));
        // The panel is expected to be 100 larger than the screen's 1080 by 1920 on each axis.
        Assert.Equal(new Vector3(1180f, 2020f, 0f), At("AniPanel").localScale);
        Assert.True(model.IsPlaying("Open"));
        Assert.True(model["Open"].time > 0f);

        // At 0.1 per frame, the one-second clip has ended well within these frames. The end
        // message then brings the panel back to 0 and hides AniPanel.
        Run("frames 12");
        Assert.False(model.IsPlaying("Open"));
        Assert.False(Active("AniPanel"));
        Assert.Equal(0f, At("ControlPanel").localPosition.x);
    }

    [Fact]
    public void AnimationButtonReversesSkipsEmptyNamesAndWaitsWithNoClip()
    {
        LoadMain();
        AnimationButton button = AnimationButton.aniBtn;
        Animation model = Program.Find("AniModel").GetComponent<Animation>();
        button.playDirection = AnimationOrTween.Direction.Reverse;
        button.StartFunctionName = "";
        Run("click AniButton OnClick", "frames 2");
        // Played in reverse, the clip's time is expected below its length of 1. The empty start
        // name sends no message, so the control panel stays at 0.
        Assert.True(model.IsPlaying("Open") && model["Open"].time < 1f);
        Assert.Equal(0f, At("ControlPanel").localPosition.x);
        Run("frames 12");
        Assert.False(model.IsPlaying("Open") || Active("AniPanel"));

        button.StartFunctionName = "ControlPanel_Hide";
        // With no end name, nothing brings the control panel back after the clip, so it stays at
        // -450.
        button.EndFunctionName = null;
        Run("click AniButton OnClick", "frames 14");
        Assert.False(Active("AniPanel"));
        Assert.Equal(-450f, At("ControlPanel").localPosition.x);

        // With no clip, nothing plays, and AniPanel is expected to stay active because no end is
        // ever reached.
        button.aniClip = null;
        Run("click AniButton OnClick", "frames 14");
        Assert.False(model.IsPlaying("Open"));
        Assert.True(Active("AniPanel"));
    }
}
