/*
 * Shows one consumable in the UI: SetInfo writes the count, price and name into three labels
 * assigned in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConsumableSlot : MonoBehaviour
{
	[SerializeField]
	private Text countText;

	[SerializeField]
	private Text consumableName;

	[SerializeField]
	private Text priceText;

	public void SetInfo(int count, int newPrice, string newName)
	{
		priceText.text = newPrice.ToString();
		countText.text = count.ToString();
		consumableName.text = newName;
	}
}
