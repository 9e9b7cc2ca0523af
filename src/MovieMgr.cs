/*
 * Plays the full-screen intro movie on black with hidden controls, then loads the scene at build
 * index 1.
 */
using LitJson;

using UnityEngine;
using UnityEngine.UI;


public class MovieMgr : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        Handheld.PlayFullScreenMovie("Movie/company.mp4", Color.black, FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode.Fill);
        Application.LoadLevel(1);
    }
}
