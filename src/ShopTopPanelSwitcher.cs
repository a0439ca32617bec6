/*
 * Switches shop tabs: SelectPanel hides every panel and resets every button sprite, then shows
 * panel id and highlights its button, and Awake opens tab 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopTopPanelSwitcher : MonoBehaviour
{
    public Image[] buttonsImages;
    public GameObject[] panels;
    public Sprite activatedImage;
    public Sprite notActivatedImage;

    private void Awake()
    {
        SelectPanel(0);
    }

    public void SelectPanel(int id)
    {
        // The loop bound comes from buttonsImages, so panels needs at least as many entries.
        for (int a = 0; a < buttonsImages.Length; a++)
        {
            panels[a].SetActive(false);
            buttonsImages[a].sprite = notActivatedImage;
        }

        panels[id].SetActive(true);
        buttonsImages[id].sprite = activatedImage;
    }
}
