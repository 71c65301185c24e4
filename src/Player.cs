using UnityEngine;

public class Player : Animal {
	public static Player Instance;

	/// <summary>
	/// Each new build points Instance at the newest wolf.
	/// </summary>
	void Awake()
	{
		Instance = this;
	}
}
