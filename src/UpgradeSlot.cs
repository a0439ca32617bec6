/*
 * Fills one upgrade row with a name, a cost and a level bar made of segment images.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeSlot : MonoBehaviour
{
    public Text upgradeName;
    public GameObject upgradeButton;
    public Text costText;
    public GameObject moneySymbol;

    public Image[] segments;
    public Sprite activeSegment;
    public Sprite notActiveSegment;




    public void SetSlot(int lvl, int newCost, string newUpgradeName)
    {
        upgradeName.text = newUpgradeName;
        costText.text = newCost.ToString();
       // A cost of zero or less hides both the cost text and the money symbol.
       costText.gameObject.SetActive(newCost > 0);
        moneySymbol.gameObject.SetActive(newCost > 0);
        SetSegmentsActive(lvl);
    }

    void SetSegmentsActive(int counts)
    {
        for (int a = 0; a < segments.Length; a++)
        {
            // Level 3 on five segments lights segments 0 to 2 and dims 3 and 4, a level above the
            // count lights all of them, and zero or less lights none.
            if (a < counts)
            {
                segments[a].sprite = activeSegment;
            }
            else
            {
                segments[a].sprite = notActiveSegment;
            }
        }
    }
}
