// Stand-in for the LANRIDORFlurry analytics plug-in: events are written to the log, not sent anywhere.
using UnityEngine;

public class LANRIDORFlurry
{
	public static LANRIDORFlurry Instance = new LANRIDORFlurry();

	public void pSetEventStr(string eventName) => Debug.Log("Analytics event: " + eventName);
	public void pSetEventKeyVal(string eventName, string value) => Debug.Log("Analytics event: " + eventName + ", " + value);
}
