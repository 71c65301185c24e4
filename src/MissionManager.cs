using UnityEngine;

public class MissionManager : MonoBehaviour {
	public static MissionManager Instance;

	void Awake()
	{
		Instance = this;
	}

	public void NextLevelMission()
	{
		// Counts up from 0 when the key has never been saved.
		PlayerPrefs.SetInt("mission", PlayerPrefs.GetInt("mission") + 1);
	}
}
