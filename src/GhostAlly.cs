using UnityEngine;

public class GhostAlly : MonoBehaviour {
	public static GhostAlly Instance;

	void Awake()
	{
		// The most recent Awake wins, so a new build replaces the instance.
		Instance = this;
	}
}
