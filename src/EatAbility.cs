using UnityEngine;

public class EatAbility : ActiveAbility {
	public Food food;

	public override bool CheckItem(GameObject item)
	{
		// Only food-tagged items activate eating; the item itself is the activator key.
		if (item.CompareTag("food"))
		{
			AddActivator(item);
			return true;
		}
		return false;
	}
}
