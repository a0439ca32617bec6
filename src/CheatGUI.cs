/*
 * Destroys its own game object on wake, so nothing else in it runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheatGUI : MonoBehaviour
{
	void Awake()
	{
		Destroy(gameObject);
	}
}
