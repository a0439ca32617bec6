/*
 * Shows a timed penalty message: ShowPenalty fills the text, opens the panel and sets a deadline,
 * and Update hides the panel once the deadline passes.
 */
using UnityEngine;
using UnityEngine.UI;

public class PenaltyPanel : MonoBehaviour
{
    private float timeWhenClose;

    [SerializeField] private Text penaltyText;
    [SerializeField] private GameObject panel;
    [SerializeField] private float showDuration = 3;

    private void Awake()
    {
        panel.SetActive(false);
    }


    public void ShowPenalty(string botType)
    {
        // вывод
        penaltyText.text = botType + " died\nPenalty: 50G";
        // For example, a call at time 10 with showDuration 3 keeps the panel up until 13.
        timeWhenClose = Time.time + showDuration;
        panel.SetActive(true);
    }


    void Update()
    {
        if (Time.time > timeWhenClose) panel.SetActive(false);
    }
}
