using UnityEngine;

public class CustomizeAbillity : Ability {
	public GameObject startModel;
	public int selected;
	public Material[] skins;

	public void SetCustom(int set)
	{
		selected = set;
		// Searches inactive children too; set must be a valid index into skins, or this throws.
		startModel.GetComponentInChildren<Renderer>(true).material = skins[selected];
	}
}
