/*
 * Switches menu screens: each Panel pairs a GameState with a set of objects, and SetGameState
 * activates only the objects of panels whose state matches. Awake shows the loading canvas until
 * the GBNHZinit load callback hides it, and starts in the menu state.
 */
using UnityEngine;

public class UI_MenuController : MonoBehaviour
{
    public GameState state;
    public enum GameState
    {
        menu,
        shop,
        difficult
    };

    public Panel[] panels;
    [System.Serializable]
    public class Panel
    {
        public GameState state;
        public GameObject[] gameObjects;
        public Vector2 initialSize;
    }

    [SerializeField] private GameObject canvasLoading;

    private void Awake()
    {
        canvasLoading.SetActive(true);

        GBNHZinit.AddOnLoadListener(OnLoad);
        
        SetGameState(GameState.menu);
    }

    void OnLoad(bool ok) {
        canvasLoading.SetActive(false); 
    }

    private void OnDestroy()
    {
        GBNHZinit.RemoveOnLoadListener(OnLoad);
    }

    public void OpenShop()
    {
        SetGameState(GameState.shop);

    }

    public void OpenMenu()
    {
        SetGameState(GameState.menu);
      
    }

    public void OpenDifficult()
    {
       SetGameState(GameState.difficult);
     
    }

    public void SetGameState(GameState _state)
    {
        state = _state;
        // Null entries are skipped, and an object listed under several panels ends up with the
        // setting from the last one.
        foreach (Panel panel in panels)
        {
            foreach (GameObject g in panel.gameObjects)
            {
                if(g != null) g.SetActive(panel.state == state);
            }
        }
    }


}
