/*
 * On wake, gives the gun's renderer the materials of the skin saved under the selectedItem
 * preference.
 */
using UnityEngine;

public class GunSkinChanger : MonoBehaviour
{
	[SerializeField]
	MeshRenderer meshrenderer;
	[SerializeField]
	Skin[] skins;

	[System.Serializable]
	public struct Skin
	{
		public Material[] materials;
	}

	void Awake()
	{
		LoadPrefs ();
	}

	void LoadPrefs()
	{
		// Defaults to skin 0; an index outside the skins array throws.
		int id = PlayerPrefs.GetInt ("selectedItem", 0);
		meshrenderer.materials = skins [id].materials;
	}
		
}
