using UnityEngine;

public class Mission {

	public static void Progress(TaskType task, int amount)
	{
		// A missing key reads as 0, so the first progress stores just the amount.
		string key = "mission_" + task;
		PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key) + amount);
	}
}
