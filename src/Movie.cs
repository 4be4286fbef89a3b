/*
 * Plays the intro video on start in landscape-only auto-rotation and loads the Flow_version scene
 * once playback reaches its end.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

public class Movie : MonoBehaviour
{
    public VideoPlayer vp;
    public void Awake()
    {
        Application.runInBackground = true;
        // Forces landscape right first, then allows auto-rotation limited to the two landscape
        // orientations.
        Screen.orientation = ScreenOrientation.LandscapeRight;
        Screen.orientation = ScreenOrientation.AutoRotation;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;
        vp.loopPointReached += Vp_loopPointReached;
        vp.Play();
    }

    private void Vp_loopPointReached(VideoPlayer source)
    {
        Debug.Log("播放完毕,跳转version");
        SceneManager.LoadScene("Flow_version");
    }
}
