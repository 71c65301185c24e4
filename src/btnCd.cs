using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class btnCd : MonoBehaviour {
	public Image image;

	public void SetTimer(float seconds)
	{
		StartCoroutine(TimerCoroutine(seconds));
	}

	IEnumerator TimerCoroutine(float seconds)
	{
		// The fill runs down from full to empty as the cooldown passes.
		for (float left = seconds; left > 0; left -= Time.deltaTime)
		{
			image.fillAmount = left / seconds;
			yield return 0;
		}
		image.fillAmount = 0;
	}
}
