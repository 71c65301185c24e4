using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class UIController : MonoBehaviour {
	public static UIController Instance;
	public Image fadeImage;
	public Image progressBar;

	void Awake()
	{
		Instance = this;
	}

	public void FadeTo(Color color, float seconds)
	{
		StartCoroutine(FadeCoroutine(fadeImage.color, color, seconds));
	}

	IEnumerator FadeCoroutine(Color from, Color to, float seconds)
	{
		for (float time = 0; time < seconds; time += Time.deltaTime)
		{
			fadeImage.color = Color.Lerp(from, to, time / seconds);
			yield return 0;
		}
		// Ends exactly on the target colour, and does so at once when seconds is zero or less.
		fadeImage.color = to;
	}

	public void ShowProgressBar(Sprite sprite, float from, float to, float seconds, bool unscaled)
	{
		progressBar.sprite = sprite;
		progressBar.gameObject.SetActive(true);
		StartCoroutine(ProgressCoroutine(from, to, seconds, unscaled));
	}

	IEnumerator ProgressCoroutine(float from, float to, float seconds, bool unscaled)
	{
		// Unscaled uses real time, so the bar still fills while the time scale is zero.
		float start = unscaled ? Time.realtimeSinceStartup : Time.time;
		for (float time = 0; time < seconds; time = (unscaled ? Time.realtimeSinceStartup : Time.time) - start)
		{
			progressBar.fillAmount = Mathf.Lerp(from, to, time / seconds);
			yield return 0;
		}
		progressBar.fillAmount = to;
		// The bar hides itself at the end; the next call shows it again.
		progressBar.gameObject.SetActive(false);
	}
}
