/*
 * Plays at most one full-screen splash movie, chosen by the first true flag checked in the order
 * vital, pelderix, titan, whiplash, tFG, then loads the scene at build index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashVideo : MonoBehaviour {

    public bool vitalSplash;
    public bool pelderixSplash;
    public bool titanSplash;
    public bool whiplashSplash;
    public bool tFGSplash;

    // Use this for initialization
    void Start () {
        if (vitalSplash)
        {
           
            // On handheld platforms this call pauses Unity until the movie ends or input cancels
            // it, so the scene load runs after playback; with no flag set, the load happens at
            // once.
            Handheld.PlayFullScreenMovie("Vital.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
        }
        else if(pelderixSplash)
        {
           
            Handheld.PlayFullScreenMovie("PELDERIX.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
        }
        else if(titanSplash)
        {
           
            Handheld.PlayFullScreenMovie("Titan.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
        }
        else if (whiplashSplash)
        {
          
            Handheld.PlayFullScreenMovie("Whiplash.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
        }
        else if (tFGSplash)
        {
        
            Handheld.PlayFullScreenMovie("BRAVAREN.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
        }

        SceneManager.LoadScene(1);
    }

}
