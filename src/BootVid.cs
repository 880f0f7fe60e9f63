/*
 * Plays the VideoPlayer on the same GameObject and, when the clip reaches its end, loads the scene
 * after the active one in build order; if no player is attached it only logs an error.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Video;

public class BootVid : MonoBehaviour
{
    private VideoPlayer video;

    void Start()

    {
        video = GetComponent<VideoPlayer>();

        if (video != null)
        {
            // loopPointReached fires when playback reaches the end of the clip, and it is the only
            // path to the scene change.
            video.loopPointReached += OnMovieEnded;
            video.Play();
        }
        else
        {
            Debug.LogError("No VideoPlayer component found on this GameObject.");
        }
    }

    private void OnMovieEnded(VideoPlayer vp)
    {
        LoadNextScene();
    }

    private void LoadNextScene()
    {

        int nextSceneIndex = SceneManager.GetActiveScene().buildIndex + 1;

        
        // Example: from build index 0 this loads index 1; from the last index the count is
        // reached, so only a warning is logged and the scene stays.
        if (nextSceneIndex < SceneManager.sceneCountInBuildSettings)
        {
            SceneManager.LoadScene(nextSceneIndex);
        }
        else
        {
            Debug.LogWarning("Next scene index is out of bounds. Ensure you have added scenes to the build settings.");
        }
    }

}
