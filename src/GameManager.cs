using UnityEngine;

namespace LANRIDOR
{
	public class GameManager : MonoBehaviour {
		public static GameManager Instance;

		void Awake()
		{
			Instance = this;
		}

		// The saved coins pay the price only when they cover it.
		public bool Buy(int price)
		{
			int coins = PlayerPrefs.GetInt("coins");
			if (coins < price)
			{
				return false;
			}
			PlayerPrefs.SetInt("coins", coins - price);
			return true;
		}
	}
}
