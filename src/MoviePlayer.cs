/*
 * Plays videos on MoviePanel's MobileMovieTexture. Entries 3 to 10 also play a looping audio clip
 * on this object's audio source. Each ContentsNN_Play and ContentsNN_Stop pair uses index NN of
 * movie_name (and of mp3). They go through MoviePathPlay or MoviePathStop, which both fetch
 * m_movieTexture again from the target. With black set, the black video is loaded and paused
 * before a new path plays, and it is loaded, paused and stopped after a stop. The static control
 * field, set in Awake, is how the marker and interface scripts reach this instance.
 */
using UnityEngine;


public class MoviePlayer : MonoBehaviour {
    const string BlackScreen = "00. Movie/Black.ogv";
    MobileMovieTexture m_movieTexture;

    public GameObject MoviePanel;
    /// <summary>
    /// Indices 0 to 10 are read, so movie_name needs at least 11 entries; mp3 is read only at 3 to
    /// 10, yet also needs 11 entries.
    /// </summary>
    public string[] movie_name;
    public AudioClip[] mp3;

    public static MoviePlayer control;

    void Awake() {
        control = this;
    }

    // Use this for initialization
    void Start() {
        // The black path is passed as the movie too, so at start the panel plays the black video.
        MoviePathPlay(MoviePanel, BlackScreen, true);
    }

    void MoviePathPlay(GameObject target, string path, bool black) {
        m_movieTexture = target.GetComponent<MobileMovieTexture>();
        // The black video is played and paused first; the requested path then replaces it and
        // plays.
        if (black) {
            m_movieTexture.Path = BlackScreen;
            m_movieTexture.Play();
            m_movieTexture.pause = true;
        }
        m_movieTexture.Path = path;
        m_movieTexture.Play();
    }

    void MoviePathStop(GameObject target, string path, bool black) {
        m_movieTexture = target.GetComponent<MobileMovieTexture>();
        // The current video is stopped before the black one is loaded, paused and stopped again.
        m_movieTexture.Stop();
        if (black) {
            m_movieTexture.Path = BlackScreen;
            m_movieTexture.Play();
            m_movieTexture.pause = true;
            m_movieTexture.Stop();
        }
    }

    void SoundPathPlay(AudioClip clip, bool loop) {
        // A null clip leaves the audio source as it was, so an empty mp3 slot is skipped without
        // error.
        if (clip != null) {
            gameObject.audio.clip = clip;
            gameObject.audio.loop = loop;
            gameObject.audio.Play();
        }
    }

    void SoundPathStop() {
        // Stops whatever clip the audio source holds, whichever entry started it.
        gameObject.audio.Stop();
    }

    /// <summary>
    /// Entries 0 to 2 are video only; MarkerEvent_01 and MarkerEvent_02 stop exactly these three in
    /// MoviePanel_Hide.
    /// </summary>
    public void Contents00_Play() {
        MoviePathPlay(MoviePanel, movie_name[0], true);
    }

    public void Contents00_Stop() {
        MoviePathStop(MoviePanel, movie_name[0], true);
    }

    public void Contents01_Play() {
        MoviePathPlay(MoviePanel, movie_name[1], true);
    }

    public void Contents01_Stop() {
        MoviePathStop(MoviePanel, movie_name[1], true);
    }

    public void Contents02_Play() {
        MoviePathPlay(MoviePanel, movie_name[2], true);
    }

    public void Contents02_Stop() {
        MoviePathStop(MoviePanel, movie_name[2], true);
    }

    public void Contents03_Play() {
        MoviePathPlay(MoviePanel, movie_name[3], true);
        // The audio loops because loop is true.
        SoundPathPlay(mp3[3], true);
    }

    public void Contents03_Stop() {
        // The sound is stopped before the video on every audio entry.
        SoundPathStop();
        MoviePathStop(MoviePanel, movie_name[3], true);
    }

    public void Contents04_Play() {
        MoviePathPlay(MoviePanel, movie_name[4], true);
        SoundPathPlay(mp3[4], true);
    }

    public void Contents04_Stop() {
        SoundPathStop();
        MoviePathStop(MoviePanel, movie_name[4], true);
    }

    public void Contents05_Play() {
        MoviePathPlay(MoviePanel, movie_name[5], true);
        SoundPathPlay(mp3[5], true);
    }

    public void Contents05_Stop() {
        SoundPathStop();
        MoviePathStop(MoviePanel, movie_name[5], true);
    }

    public void Contents06_Play() {
        MoviePathPlay(MoviePanel, movie_name[6], true);
        SoundPathPlay(mp3[6], true);
    }

    public void Contents06_Stop() {
        SoundPathStop();
        MoviePathStop(MoviePanel, movie_name[6], true);
    }

    public void Contents07_Play() {
        MoviePathPlay(MoviePanel, movie_name[7], true);
        SoundPathPlay(mp3[7], true);
    }

    public void Contents07_Stop() {
        SoundPathStop();
        MoviePathStop(MoviePanel, movie_name[7], true);
    }

    public void Contents08_Play() {
        MoviePathPlay(MoviePanel, movie_name[8], true);
        SoundPathPlay(mp3[8], true);
    }

    public void Contents08_Stop() {
        SoundPathStop();
        MoviePathStop(MoviePanel, movie_name[8], true);
    }

    public void Contents09_Play() {
        MoviePathPlay(MoviePanel, movie_name[9], true);
        SoundPathPlay(mp3[9], true);
    }

    public void Contents09_Stop() {
        SoundPathStop();
        MoviePathStop(MoviePanel, movie_name[9], true);
    }

    public void Contents10_Play() {
        MoviePathPlay(MoviePanel, movie_name[10], true);
        SoundPathPlay(mp3[10], true);
    }

    public void Contents10_Stop() {
        SoundPathStop();
        MoviePathStop(MoviePanel, movie_name[10], true);
    }

}
