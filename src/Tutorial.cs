/*
 * Shows one tutorial panel at a time under a root panel, passing 0 to cam.TimeSetNow while a panel
 * is open and 1 when it closes. It keeps a showing-now flag and an already-shown flag per id, and
 * the flag arrays must be at least as long as the largest id used.
 */
using System.Linq;
using UnityEngine;

public class Tutorial : MonoBehaviour {
    public static Tutorial instance;
    [SerializeField]
    private GameObject[] tutorials;
    [SerializeField]
    private bool[] alreadyShowedTutorials, showingNow;

    [SerializeField]
    private GameObject rootPanel;
    [SerializeField]
    private AS_ActionCamera cam;
    // Use this for initialization
    void Awake()
    {
        instance = this;
    }
    public void ShowTutorial(int id) // показывает обучение
    {

      rootPanel.SetActive(true);
        for (int i = 0; i < tutorials.Length; i++)
        {
            // Every panel except id is hidden, so only one is visible.
            tutorials[i].SetActive(i == id);

        }
        showingNow[id] = true;
        cam.TimeSetNow(0);

    }
    public void CloseTutorial(int id)    // убрает обучение
    {
        showingNow[id] = false;
            for (int i = 0; i < tutorials.Length; i++)
            {
                tutorials[i].SetActive(false);

            }
        cam.TimeSetNow(1);
            rootPanel.SetActive(false);

            // The already-shown flag is set only on close, not on show.
            alreadyShowedTutorials[id] = true;
        
    }
    public bool isTutorialAlreadyShowed(int id)//   уже показывалось?      
    {
        return alreadyShowedTutorials[id];
    }
    public bool isTutorialShowingNow(int id)//        сейчас показывается?
    {
        return showingNow[id];
    }
    public bool isAnyTutorialShowingNow() // показывается ли сейчас какое то из обучалок?
    {
        // True if any id's showing-now flag is still set.
        return showingNow.Any(show => show);
    }
}
