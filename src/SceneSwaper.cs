/*
 * Loads the next scene in build order and wraps to the first scene after the last one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneSwaper : MonoBehaviour
{
    int curScene;

    private void Awake()
    {
        curScene = SceneManager.GetActiveScene().buildIndex;
    }

    public void NextScene()
    {
        // With five scenes in the build, index 4 wraps to 0.
        if (curScene + 1 <= SceneManager.sceneCountInBuildSettings - 1)
        {
            SceneManager.LoadScene(curScene + 1);
        }
        else
        {
            SceneManager.LoadScene(0);
        }
    }

}
