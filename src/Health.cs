using UnityEngine;
using System.Collections;

public class Health : StatAbility {

	public void PoisonDamage(float duration, float ticks, float damage)
	{
		StartCoroutine(PoisonCoroutine(duration, ticks, damage));
	}

	IEnumerator PoisonCoroutine(float duration, float ticks, float damage)
	{
		// Hits floor(duration / ticks) times: 1 s at 0.5 s hits twice.
		for (float time = ticks; time <= duration; time += ticks)
		{
			yield return new WaitForSeconds(ticks);
			Value -= damage;
		}
	}
}
