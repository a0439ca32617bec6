/*
 * Moves the camera to the stored point for an item id, pulled back by a fixed offset, 3.3 along z
 * by default.
 */
using UnityEngine;

public class ItemCameraController : MonoBehaviour
{
	[SerializeField]
	private Vector3[] itemsPoints;

	[SerializeField]
	private Vector3 offset = new Vector3(0f,0f,3.3f);

	public void LookAtItem(int id)
	{
		transform.localPosition = itemsPoints[id]-offset;
	}
}
