using UnityEngine;
using System.Collections;

public class PassiveAbility : Ability {

	protected override void Start()
	{
		base.Start();
		StartCoroutine(ActCoroutine());
	}

	IEnumerator ActCoroutine()
	{
		while (true)
		{
			yield return new WaitForSeconds(refreshTime);
			// While deactivated, the ability skips Act but the loop keeps waiting.
			if (deactivators.Count == 0)
			{
				Act();
			}
		}
	}
}
