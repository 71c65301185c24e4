using UnityEngine;

public class GrabAbility : ActiveAbility {
	public Transform mouth;
	public GameObject foodInMouth;

	/// <summary>
	/// Toggles: it drops what it holds, or else takes the first food in range.
	/// </summary>
	public override void Act()
	{
		base.Act();
		if (foodInMouth != null)
		{
			foodInMouth.transform.parent = null;
			foodInMouth = null;
		}
		else if (GetActivatorsCount() > 0)
		{
			// Activators come only from CheckItem, so each one is a GameObject.
			foodInMouth = (GameObject)activators[0];
			foodInMouth.transform.parent = mouth;
			foodInMouth.transform.position = mouth.position;
		}
	}

	public override bool CheckItem(GameObject item)
	{
		if (item.CompareTag("food"))
		{
			AddActivator(item);
			return true;
		}
		return false;
	}
}
