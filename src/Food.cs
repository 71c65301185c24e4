using UnityEngine;

public class Food : MonoBehaviour {

	/// <summary>
	/// Never returns null: a Food component is added first if the item has none.
	/// </summary>
	public static Food Check(GameObject item)
	{
		Food food = item.GetComponent<Food>();
		if (food == null)
		{
			food = item.AddComponent<Food>();
		}
		return food;
	}
}
