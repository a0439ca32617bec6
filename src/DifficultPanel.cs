/*
 * Locks or unlocks each difficulty button from a saved completion count, and starts the Game scene
 * with the chosen difficulty stored in PlayerPrefs.
 */
using System;
using GBNHZInhouseshow;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class DifficultPanel : MonoBehaviour
{
    [Serializable]
    public class DifficultPlate
    {
        public Button selectButtons;
        public GameObject CoverDifficultButtons;
        public int needToOpen;
        public Text currenttNeedToOpenText;

        public MissionController.Difficult diff;
    }

    [SerializeField]
    private DifficultPlate[] difficultPlates;


    private void OnEnable()
    {
        LoadPrefs();
    }

    private void LoadPrefs()
    {
        foreach (var item in difficultPlates)
        {
            // Reads the counter keyed by this plate's difficulty value minus one. With needToOpen
            // 3 and a count of 1, needToComplete is 2, so the plate is locked, the cover shows and
            // the text asks for 2 more.
            var missionCounts = PlayerPrefs.GetInt("completeLevelcount" + ((int)item.diff - 1), 0);
            var needToComplete    = item.needToOpen - missionCounts;
            item.selectButtons.interactable = needToComplete <= 0;
            // Reads the interactable value set just above, so the cover shows exactly when the
            // button is locked.
            item.CoverDifficultButtons.SetActive(!item.selectButtons.interactable);
            item.currenttNeedToOpenText.text = "Complete previos level " + needToComplete + " times";
        }
    }

    public void PlayDifficult(int dif)
    {
        LANRIDORFlurry.Instance.pSetEventKeyVal("Start Level N", dif.ToString());
        PlayerPrefs.SetInt("SelectedDifficult", dif);
        Managers.LoadingManager.Instance.LoadSceneAsync("Game");
    }
}
