/*
 * Puts the animal to sleep at a Home-tagged object, or forces sleep in place. Entering a home
 * registers it as an activator. Act moves the animal onto the home and starts the sleep sequence,
 * while ForcedSleep activates the ability itself and uses the smaller forcedSleepRegen. The sleep
 * coroutine blocks every other active ability, fades to black, pauses game time for about six real
 * seconds, then restores sleepiness and full health before the recorded abilities are unblocked.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SleepAbility : ActiveAbility {
	public Sprite sleepSprite;
	public PlayerTriggerCollider triggerCollider;
	Sleepinness sleepiness;
	Health health;
	public float sleepTime = 5f;
	public float forcedSleepRegen = 30f;
	GameObject home;

	List<Ability> disabledAbilities;
	float timer;

	protected override void Start()
	{
		base.Start();
		health = GetAbility<Health>();
		sleepiness = GetAbility<Sleepinness>();
		triggerCollider.itemCheckers.Add(this);
		// After registering with the trigger collider, the ability's object turns itself off.
		gameObject.SetActive(false);

	}

	public override void Act()
	{
		base.Act();
		animal.transform.position = home.transform.position + Vector3.up;


		LANRIDORFlurry.Instance.pSetEventStr ("Sleep");

		// The deactivator coroutine unblocks the recorded abilities once its wait is over.
		StartCoroutine(SleepCoroutine(10000));
		StartCoroutine(SleepCoroutineDeactivator(10f));
	}


	public override bool CheckItem (GameObject item)
	{
		if (item.CompareTag("Home"))
		{
			home = item;
			AddActivator(home);
			return true;
		}
		return false;
	}

	public override void UncheckItem (GameObject item)
	{
		if (item.CompareTag("Home"))
		{
			RemoveActivator(home);
		}
	}

	public void ForcedSleep()
	{
		AddActivator(this);
		LANRIDORFlurry.Instance.pSetEventStr ("Forced sleep");
		StartCoroutine(SleepCoroutine(forcedSleepRegen));
	}

	IEnumerator SleepCoroutine(float sleepinnessRegen)
	{
		
		button.gameObject.SetActive(false);
		disabledAbilities = new List<Ability>();
		foreach (Ability a in animal.abilities)
		{
			if (a != this)
			{
				if (a.gameObject.activeSelf)
				{
					disabledAbilities.Add(a);
					a.AddDeactivator(this);
					animal.animator.SetTrigger("sleep");
					timer = Time.deltaTime + 5f;
				}
			}
		}
		UIController.Instance.FadeTo(Color.black, 1f);
		yield return new WaitForSeconds(1.5f);
		// With timeScale at 0, WaitForSeconds would never finish, so the wait counts real time
		// instead.
		Time.timeScale = 0f;
		UIController.Instance.ShowProgressBar(sleepSprite, 0f, 1f, 5f, true);
		float startTime = Time.realtimeSinceStartup;
		while (startTime + 6f > Time.realtimeSinceStartup)
		{
			yield return 0;
		}
		Time.timeScale = 1f;

		UIController.Instance.FadeTo(new Color(0,0,0,0), 1f);
		
		
		sleepiness.Regen(sleepinnessRegen);
		health.Value = health.maxValue;
		StartCoroutine(SleepCoroutineDeactivator(5f));
	}

	IEnumerator SleepCoroutineDeactivator(float delay)
	{
		// Abilities stay blocked until the wait is over.
		yield return new WaitForSeconds(delay);
		foreach (Ability a in disabledAbilities)
		{
			a.RemoveDeactivator(this);
		}
		RemoveActivator(this);
	}
}
