// Stand-in for the MobileMovieTexture video renderer: no decoding and no movie files. It keeps its path
// and whether the movie plays, is paused or is stopped.
using UnityEngine;

public class MobileMovieTexture : MonoBehaviour
{
    public string Path { get; set; }
    public bool pause { get; set; }
    public bool IsPlaying { get; private set; }

    // Starts the current path from the start, not paused.
    public void Play()
    {
        IsPlaying = true;
        pause = false;
    }

    public void Stop()
    {
        IsPlaying = false;
    }
}
