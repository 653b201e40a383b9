using UnityEngine;


/// <summary>
/// Plays movies on MoviePanel's MobileMovieTexture. Indexes 0 to 2 play a movie only; 3 to 10 also
/// loop a matching sound on this object's AudioSource.
/// </summary>
public class MoviePlayer : MonoBehaviour {
    const string BlackScreen = "00. Movie/Black.ogv";
    MobileMovieTexture m_movieTexture;

    public GameObject MoviePanel;
    public string[] movie_name;
    public AudioClip[] mp3;

    public static MoviePlayer control;

    void Awake() {
        control = this;
    }

    // Use this for initialization
    void Start() {
        // At start the black clip is both the placeholder and the requested path, so it loads
        // paused and then plays.
        MoviePathPlay(MoviePanel, BlackScreen, true);
    }

    void MoviePathPlay(GameObject target, string path, bool black) {
        m_movieTexture = target.GetComponent<MobileMovieTexture>();
        // The black clip is loaded and paused before the requested path is set and played.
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
        m_movieTexture.Stop();
        // After stopping, the black clip is loaded and stopped, so the texture is left holding it.
        if (black) {
            m_movieTexture.Path = BlackScreen;
            m_movieTexture.Play();
            m_movieTexture.pause = true;
            m_movieTexture.Stop();
        }
    }

    void SoundPathPlay(AudioClip clip, bool loop) {
        // A null clip plays no sound. This object needs an AudioSource.
        if (clip != null) {
            gameObject.audio.clip = clip;
            gameObject.audio.loop = loop;
            gameObject.audio.Play();
        }
    }

    void SoundPathStop() {
        gameObject.audio.Stop();
    }

    public void Contents00_Play() {
        int num = 0;
        // movie_name needs at least 11 entries for Contents10.
        MoviePathPlay(MoviePanel, movie_name[num], true);
    }

    public void Contents00_Stop() {
        int num = 0;
        MoviePathStop(MoviePanel, movie_name[num], true);
    }

    public void Contents01_Play() {
        int num = 1;
        MoviePathPlay(MoviePanel, movie_name[num], true);
    }

    public void Contents01_Stop() {
        int num = 1;
        MoviePathStop(MoviePanel, movie_name[num], true);
    }

    public void Contents02_Play() {
        int num = 2;
        MoviePathPlay(MoviePanel, movie_name[num], true);
    }

    public void Contents02_Stop() {
        int num = 2;
        MoviePathStop(MoviePanel, movie_name[num], true);
    }

    public void Contents03_Play() {
        int num = 3;
        MoviePathPlay(MoviePanel, movie_name[num], true);
        // mp3 needs at least 11 entries. Entries 0 to 2 are never played.
        SoundPathPlay(mp3[num], true);
    }

    public void Contents03_Stop() {
        int num = 3;
        // Stops whichever clip is on the shared AudioSource, not only this index's sound.
        SoundPathStop();
        MoviePathStop(MoviePanel, movie_name[num], true);
    }

    public void Contents04_Play() {
        int num = 4;
        MoviePathPlay(MoviePanel, movie_name[num], true);
        SoundPathPlay(mp3[num], true);
    }

    public void Contents04_Stop() {
        int num = 4;
        SoundPathStop();
        MoviePathStop(MoviePanel, movie_name[num], true);
    }

    public void Contents05_Play() {
        int num = 5;
        MoviePathPlay(MoviePanel, movie_name[num], true);
        SoundPathPlay(mp3[num], true);
    }

    public void Contents05_Stop() {
        int num = 5;
        SoundPathStop();
        MoviePathStop(MoviePanel, movie_name[num], true);
    }

    public void Contents06_Play() {
        int num = 6;
        MoviePathPlay(MoviePanel, movie_name[num], true);
        SoundPathPlay(mp3[num], true);
    }

    public void Contents06_Stop() {
        int num = 6;
        SoundPathStop();
        MoviePathStop(MoviePanel, movie_name[num], true);
    }

    public void Contents07_Play() {
        int num = 7;
        MoviePathPlay(MoviePanel, movie_name[num], true);
        SoundPathPlay(mp3[num], true);
    }

    public void Contents07_Stop() {
        int num = 7;
        SoundPathStop();
        MoviePathStop(MoviePanel, movie_name[num], true);
    }

    public void Contents08_Play() {
        int num = 8;
        MoviePathPlay(MoviePanel, movie_name[num], true);
        SoundPathPlay(mp3[num], true);
    }

    public void Contents08_Stop() {
        int num = 8;
        SoundPathStop();
        MoviePathStop(MoviePanel, movie_name[num], true);
    }

    public void Contents09_Play() {
        int num = 9;
        MoviePathPlay(MoviePanel, movie_name[num], true);
        SoundPathPlay(mp3[num], true);
    }

    public void Contents09_Stop() {
        int num = 9;
        SoundPathStop();
        MoviePathStop(MoviePanel, movie_name[num], true);
    }

    public void Contents10_Play() {
        int num = 10;
        MoviePathPlay(MoviePanel, movie_name[num], true);
        SoundPathPlay(mp3[num], true);
    }

    public void Contents10_Stop() {
        int num = 10;
        SoundPathStop();
        MoviePathStop(MoviePanel, movie_name[num], true);
    }

}
