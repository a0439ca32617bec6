/*
 * Loads scenes asynchronously and shows an optional loading panel while the load runs. Instance
 * finds a LoadingManager in the scene on first access and caches it; OnDestroy clears the cache so
 * the next access searches again. Both LoadSceneAsync overloads reset the time scale before
 * loading, while ReloadScene restarts the active scene by build index and leaves the time scale as
 * it is.
 */
using UnityEngine;

namespace Managers
{
    using UnityEngine.SceneManagement;

    public class LoadingManager : MonoBehaviour
    {
        private static LoadingManager instance;

        public static LoadingManager Instance
        {
            get
            {
                // Unity's null check also matches a destroyed object, so a stale reference
                // triggers a new search; the result is still null if no manager exists.
                if (instance == null)
                {
                    instance = FindObjectOfType<LoadingManager>();
                }

                return instance;
            }
        }

        [SerializeField] private GameObject loadingPanel;

        private void OnDestroy()
        {
            instance = null;
        }

        public void LoadSceneAsync(string scene_name)
        {
            // Time scale persists across scene loads, so a paused game would otherwise stay paused
            // in the new scene.
            Time.timeScale = 1;
            SceneManager.LoadSceneAsync(scene_name);

            // Without an assigned panel the load still starts, just with nothing shown.
            if (loadingPanel != null)
            {
                loadingPanel.SetActive(true);
            }
        }

        public void LoadSceneAsync(int buildIndex)
        {
            Time.timeScale = 1;
            SceneManager.LoadSceneAsync(buildIndex);

            if (loadingPanel != null)
            {
                loadingPanel.SetActive(true);
            }
        }

        public void ReloadScene()
        {
            SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex);

            if (loadingPanel != null)
            {
                loadingPanel.SetActive(true);
            }
        }
    }
}
