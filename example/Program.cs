// The engine's part, in place of Unity loading the app's two scenes: builds the objects that the scenes
// hold, adds the scripts from src/ to them with their fields wired, starts in "01. Loading", and runs the
// frames and the user's and tracker's events read from standard input, a line at a time.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        // Formatting that depends on culture, such as the floats concatenated into show's output,
        // then follows the invariant culture and not the machine's locale.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        // Must come before any LoadScene, which looks the builder up by name and only logs "not in
        // the build" for a name it lacks.
        Register();
        Engine.LoadScene("01. Loading");
        string line;
        // Runs until the end of input, when ReadLine gives null; each line is one command.
        while ((line = Console.ReadLine()) != null)
        {
            // A failing command is printed as its exception's type name and message, and the loop
            // goes on. Exceptions thrown inside script methods are already caught and logged by
            // Engine.Call, so they do not reach here.
            try
            {
                Execute(line);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.GetType().Name + ": " + e.Message);
            }
        }
    }

    public static void Register()
    {
        Engine.RegisterScene("01. Loading", BuildLoading);
        Engine.RegisterScene("02. Main", BuildMain);
    }

    /// <summary>
    /// The first object with this name in creation order, or null when there is none.
    /// Engine.Objects holds only the current scene, because LoadScene clears it before building.
    /// </summary>
    public static GameObject Find(string name)
    {
        return Engine.Objects.FirstOrDefault(o => o.name == name);
    }

    // One line: frames N, click OBJECT METHOD, track TARGET STATUS, pause, resume or show.
    public static void Execute(string line)
    {
        // Empty entries are dropped, so repeated spaces do not count as words. A blank line gives
        // no words, falls past every branch and prints nothing, because the last branch needs at
        // least one word.
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length > 0 ? words[0] : "";
        // Looked up only for three-word lines. The click and track branches below rely on the null
        // check in the branch that reports a missing object.
        GameObject target = words.Length == 3 ? Find(words[1]) : null;
        int frames;
        // A count that is not an integer, such as "frames 2.5", falls through to "Not understood".
        // A negative count runs no frames.
        if (words.Length == 2 && command == "frames" && int.TryParse(words[1], out frames))
        {
            for (int i = 0; i < frames; i++)
            {
                Engine.Frame();
            }
        }
        else if (words.Length == 1 && (command == "pause" || command == "resume"))
        {
            // "pause" passes true and "resume" passes false to every script's OnApplicationPause.
            Engine.Pause(command == "pause");
        }
        else if (words.Length == 1 && command == "show")
        {
            foreach (GameObject o in Engine.Objects)
            {
                Console.WriteLine(Describe(o));
            }
        }
        else if (words.Length == 3 && (command == "click" || command == "track") && target == null)
        {
            // Tested before the click and track branches, which would otherwise dereference a null
            // target.
            Console.WriteLine("No object named " + words[1]);
        }
        else if (words.Length == 3 && command == "click")
        {
            // As NGUI's button message does on a tap.
            target.SendMessage(words[2], target, SendMessageOptions.RequireReceiver);
        }
        else if (words.Length == 3 && command == "track" && target.GetComponent<TrackableBehaviour>() &&
                 Enum.GetNames(typeof(TrackableBehaviour.Status)).Contains(words[2]))
        {
            // Reached only when the object has a TrackableBehaviour and the third word is exactly
            // one of the Status names. The comparison is case-sensitive, so "track ImageTarget01
            // tracked" is not understood. SetStatus tells the handlers only when the status
            // actually changes.
            target.GetComponent<TrackableBehaviour>().SetStatus((TrackableBehaviour.Status)Enum.Parse(typeof(TrackableBehaviour.Status), words[2]));
        }
        else if (words.Length > 0)
        {
            // Also catches known commands with the wrong number of words, such as "frames" alone.
            Console.WriteLine("Not understood: " + line);
        }
    }

    /// <summary>
    /// Builds one line per object from its local position and scale plus one piece per recognised
    /// component, in the order the components were added. A component that matches no case adds
    /// nothing. For example, the untouched movie panel prints "MoviePanel active=True position=(0,
    /// 0, 0) scale=(0, 0, 0) movie= stopped", because a null Path concatenates as empty. The focus
    /// piece reads "unset" while the camera device has no mode.
    /// </summary>
    static string Describe(GameObject o)
    {
        string text = o.name + " active=" + o.activeSelf + " position=" + o.transform.localPosition + " scale=" + o.transform.localScale;
        foreach (Component c in o.Components)
        {
            text += c switch
            {
                Renderer r => " renderer=" + r.enabled,
                Collider k => " collider=" + k.enabled,
                MobileMovieTexture m => " movie=" + m.Path + " " + (!m.IsPlaying ? "stopped" : m.pause ? "paused" : "playing"),
                AudioSource a => " audio=" + (a.clip ? a.clip.name : "none") + (a.isPlaying ? " playing" : " stopped") + (a.loop ? " loop" : ""),
                UISlider s => " slider=" + s.sliderValue,
                QCARBehaviour _ => " focus=" + (CameraDevice.Instance.CurrentFocusMode?.ToString() ?? "unset"),
                Animation n => " animation=" + (n.clip && n.IsPlaying(n.clip.name) ? "playing" : "stopped"),
                _ => ""
            };
        }
        return text;
    }

    /// <summary>
    /// The loading scene: the manager script gets the background and the bar, and the bar carries
    /// the UISlider whose sliderValue show prints.
    /// </summary>
    static void BuildLoading()
    {
        LoadingManeger loading = new GameObject("Loading").AddComponent<LoadingManeger>();
        loading.background = new GameObject("Background");
        loading.progressBar = new GameObject("ProgressBar");
        loading.progressBar.AddComponent<UISlider>();
    }

    static void BuildMain()
    {
        GameObject camera = new GameObject("ARCamera");
        camera.AddComponent<QCARBehaviour>();
        camera.AddComponent<AutoFocus>();

        GameObject moviePanel = new GameObject("MoviePanel");
        // The panel starts at zero scale and has no parent, so it never gets a Renderer or a
        // Collider.
        moviePanel.transform.localScale = new Vector3(0f, 0f, 0f);
        moviePanel.AddComponent<MobileMovieTexture>();
        MoviePlayer player = new GameObject("MoviePlayer").AddComponent<MoviePlayer>();
        player.gameObject.AddComponent<AudioSource>();
        player.MoviePanel = moviePanel;
        // Eleven paths, indexes 0 to 10, with two-digit numbers; for example, index 3 gives "01.
        // Movie/Movie03.ogv".
        player.movie_name = Enumerable.Range(0, 11).Select(i => "01. Movie/Movie" + i.ToString("00") + ".ogv").ToArray();
        // The same length as movie_name, so index i pairs a movie with its sound. Indexes 0 to 2
        // have no clip, and 3 to 10 get clips named Sound03 to Sound10.
        player.mp3 = Enumerable.Range(0, 11).Select(i => i < 3 ? null : new AudioClip { name = "Sound" + i.ToString("00") }).ToArray();

        // The tracker component and the marker event script share one object named ImageTarget01.
        GameObject target01 = Target<ImageMarkerEvent_01>("01");
        MarkerEvent_01 marker01 = new GameObject("Marker01").AddComponent<MarkerEvent_01>();
        marker01.Filter = Part("Filter01", target01, 0f, true);
        marker01.Model = Part("Model01", target01, 0f, true);
        marker01.Particle = Part("Particle01", target01, 1f, false);
        marker01.EON_Logo = new GameObject("EON_Logo01");
        // Given no target, so the logo has no Renderer or Collider and is shown or hidden only
        // through SetActive.
        marker01.Filter_Logo = Part("Filter_Logo01", null, 1f, false);
        marker01.MoviePanel = moviePanel;

        GameObject target02 = Target<ImageMarkerEvent_02>("02");
        MarkerEvent_02 marker02 = new GameObject("Marker02").AddComponent<MarkerEvent_02>();
        marker02.Filter = Part("Filter02", target02, 0f, true);
        marker02.Model = Part("Model02", target02, 0f, true);
        marker02.Particle = Part("Particle02", target02, 1f, false);
        marker02.EON_Logo = new GameObject("EON_Logo02");
        marker02.Filter_Logo = Part("Filter_Logo02", null, 1f, false);
        // Marker 01 shares the MoviePlayer's panel, while marker 02 gets a separate panel of its
        // own that starts active at zero scale.
        marker02.MoviePanel = Part("MoviePanel02", null, 0f, true);

        UserInterface ui = new GameObject("UserInterface").AddComponent<UserInterface>();
        // The width goes into x scale and the second argument is the starting x: ControlPanel at
        // 0, MovieTitle at -300 and Close at 130. These are also the positions the tests expect
        // after ControlPanel_Show, MovieTitle_Hide and Close_Hide.
        ui.ControlPanel = Widget("ControlPanel", 450f, 0f);
        ui.MovieTitle = Widget("MovieTitle", 300f, -300f);
        ui.Close = Widget("Close", 120f, 130f);
        // The same Model objects the markers hold, so a change made through either script is
        // visible to the other.
        ui.model01 = marker01.Model;
        ui.model02 = marker02.Model;

        // With the fixed deltaTime of 0.1 and a speed of 1, the clip ends after ten frames of
        // Advance.
        AnimationClip clip = new AnimationClip { name = "Open", length = 1f };
        Animation animation = new GameObject("AniModel").AddComponent<Animation>();
        // The state is named after the clip, so Animation["Open"] and IsPlaying("Open") find it.
        animation.AddClip(clip, clip.name);
        AnimationButton button = new GameObject("AniButton").AddComponent<AnimationButton>();
        button.AniPanel = Part("AniPanel", null, 1f, false);
        button.AniModelTarget = animation;
        button.aniClip = clip;
        // The control panel slides out while the clip plays and back in when it ends.
        button.StartTarget = ui.gameObject;
        // Both message targets are the UserInterface object, so these names must be methods of a
        // script on it.
        button.StartFunctionName = "ControlPanel_Hide";
        button.EndTarget = ui.gameObject;
        button.EndFunctionName = "ControlPanel_Show";
    }

    /// <summary>
    /// Both components are woken only after the whole scene is built, in the order they were added.
    /// T's Awake therefore already finds the TrackableBehaviour on its object.
    /// </summary>
    static GameObject Target<T>(string number) where T : Component, new()
    {
        GameObject target = new GameObject("ImageTarget" + number);
        target.AddComponent<TrackableBehaviour>();
        target.AddComponent<T>();
        return target;
    }

    // An object with its scale; under an image target it has a Renderer and a Collider, off until found.
    static GameObject Part(string name, GameObject target, float scale, bool active)
    {
        GameObject part = new GameObject(name);
        part.transform.localScale = new Vector3(scale, scale, scale);
        // Deactivating only clears activeSelf: the object stays in Engine.Objects, Find and show
        // still reach it, and its components drop out of Engine.Components.
        part.SetActive(active);
        if (target != null)
        {
            // Once parented, the part's activeInHierarchy also depends on the target's.
            part.transform.parent = target.transform;
            // Both start disabled; the tests expect them enabled once the target is tracked.
            part.AddComponent<Renderer>().enabled = false;
            part.AddComponent<Collider>().enabled = false;
        }
        return part;
    }

    // A UI widget whose x scale is its width in pixels, as in NGUI.
    static GameObject Widget(string name, float width, float x)
    {
        // The height of 40 and the z scale of 1 are fixed for every widget.
        GameObject widget = new GameObject(name);
        widget.transform.localScale = new Vector3(width, 40f, 1f);
        widget.transform.localPosition = new Vector3(x, 0f, 0f);
        return widget;
    }
}
