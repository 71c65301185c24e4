/*
 * A poison strike that is usable only while the attack ability is active, the poison stat covers
 * its cost, and the trigger holds at least one living enemy. CheckItem registers such enemies as
 * activators when they enter the trigger, and UncheckItem removes them. Act pays the endurance and
 * poison costs, then applies level-based poison damage to opposite-side animals in the collider.
 */
using UnityEngine;

public class PoisonAttackAbility : ActiveAbility {
	[SerializeField] private PlayerTriggerCollider triggerCollider;
	[SerializeField] private float poisonDuration = 5f;
	[SerializeField] private float poisonTicks = 1f;
	[SerializeField] private float[] poisonDmgLevels;
	[SerializeField] private float enduranceCost = 10f;
	[SerializeField] private float poisonCost = 25f;

	AttackAbility attackAbility;
	Endurance endurance;
	PoisonStat poisonStat;

	protected override void Start ()
	{
		base.Start ();
		UpdateState();
		triggerCollider.itemCheckers.Add(this);
		attackAbility = GetAbility<AttackAbility>();
		endurance = GetAbility<Endurance>();
		poisonStat = GetAbility<PoisonStat>();
	}
	protected override void Update()
	{
		base.Update();
		// Rechecked every frame: the ability blocks itself whenever any of the three conditions
		// fails and unblocks when all of them hold.
		if (attackAbility.active && poisonStat.Value >= poisonCost && GetActivatorsCount() > 0)
		{
			RemoveDeactivator(this);
		}
		else
		{
			AddDeactivator(this);
		}
	}
	public override void Act()
	{	
		base.Act ();
		if (endurance.Value >= enduranceCost && poisonStat.Value >= poisonCost)
		{
			endurance.Value -= enduranceCost;
			poisonStat.Value -= poisonCost;
			animal.animator.SetTrigger("specialAttack");
			// A destroyed entry is skipped, so targets listed after it are still poisoned.
			foreach (GameObject go in triggerCollider.collidedObjects)
			{
				if (go == null)
				{
					continue;
				}
				Animal otherAnimal = go.GetComponent<Animal>();
				if (otherAnimal != null)
				{
					if (otherAnimal.side != animal.side)
					{
						Health otherAnimalHealth = otherAnimal.GetAbility<Health>();
						if (otherAnimalHealth != null)
						{
							// poisonDmgLevels is indexed by level, so it needs an entry for every
							// level the ability can reach.
							otherAnimalHealth.PoisonDamage(poisonDuration, poisonTicks, poisonDmgLevels[level]);
							// For the player, the first poisoned target's health fraction is shown
							// and the loop stops, so only one enemy is hit. For other animals,
							// every enemy in range is poisoned.
							if (playerAbility)
							{
								attackAbility.ShowEnemyHealth(otherAnimalHealth.Value / otherAnimalHealth.maxValue);
								break;
							}
						}
					}
				}
			}
		}

	}
		
	public override bool CheckItem (GameObject item)
	{
		Animal otherAnimal = item.GetComponent<Animal>();
		if (otherAnimal != null)
		{
			if (otherAnimal.side != animal.side)
			{
				Health otherAnimalHealth = otherAnimal.GetAbility<Health>();
				if (otherAnimalHealth != null)
				{
					if (otherAnimalHealth.Value > 0)
					{
						AddActivator(item);
						return true;
					}
				}
			}
		}
		return false;
	}
	public override void UncheckItem (GameObject item)
	{
		RemoveActivator(item);
	}
}
