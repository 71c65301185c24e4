/*
 * Turns dead enemy animals into food for the eat ability. When an enemy enters the trigger,
 * CheckItem tags a dead one as food and hands it to EatAbility at once, and remembers a living one
 * in itemsToCheck. Act polls those remembered healths and converts any that reach zero.
 * UncheckItem forgets the enemy and clears the food if EatAbility held it.
 */
using UnityEngine;
using System.Collections.Generic;

public class PredatorAbility : PassiveAbility {
	public PlayerTriggerCollider triggerCollider;
	public bool playerCanMoveAnimals;

	EatAbility eatAbility;
	GrabAbility grabAbility;
	List<Health>itemsToCheck;

	protected override void Start ()
	{
		base.Start ();
		eatAbility = animal.GetAbility<EatAbility>();
		grabAbility = GetAbility<GrabAbility>();
		triggerCollider.itemCheckers.Add(this);
		itemsToCheck = new List<Health>();
	}
	public override void Act ()
	{
		base.Act ();
		foreach (Health h in itemsToCheck)
		{
			if (h != null)
			{
				if (h.Value == 0)
				{
					Animal a = h.animal;
					a.tag = "food";
					eatAbility.food = Food.Check (a.gameObject);
					eatAbility.CheckItem(a.gameObject);
					if (grabAbility != null)
					{
						grabAbility.CheckItem(a.gameObject);
					}
				}
			}
			else
			{
				// A destroyed entry is removed and the loop stops, because changing a list during
				// foreach would throw. The remaining entries are checked on the next tick.
				itemsToCheck.Remove(h);
				break;
			}
		}
	}

	public override bool CheckItem (GameObject item)
	{
		Animal otherAnimal = item.GetComponentInChildren<Animal>(true);

		if (otherAnimal != null)
		{
			if (otherAnimal.side != animal.side)
			{
				Health otherAnimalHealth = otherAnimal.GetAbility<Health>();
				if (otherAnimalHealth != null)
				{
					if (otherAnimalHealth.Value == 0)
					{

						otherAnimal.tag = "food";
						eatAbility.food = Food.Check (item);
						eatAbility.CheckItem(item);
						return true;
					}
					else
					{
						itemsToCheck.Add(otherAnimalHealth);
					}
				}
			}
		}
		return false;
	}

	public override void UncheckItem (GameObject item)
	{
		base.UncheckItem (item);
		if (eatAbility.RemoveActivator(item))
		{
			eatAbility.food = null;
		}
		Animal otherAnimal = item.GetComponentInChildren<Animal>(true);
		if (otherAnimal != null)
		{
			if (otherAnimal.side != animal.side)
			{
				Health h = otherAnimal.GetAbility<Health> ();
				if (h != null)
				{
					itemsToCheck.Remove(h);
				}
			}
		}
	}
}
