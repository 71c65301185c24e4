/*
 * Refills the stat on each Act tick, slows the refill while the animal moves, and halves the
 * movement speed while the stat is low.
 */
using UnityEngine;

public class Endurance : StatAbility {
	MoveAbility moveAbility;
	AttackAbility attackAbility;
	public float regenRate = 10f;

	protected override void Start()
	{
		moveAbility = GetAbility<MoveAbility>();
		attackAbility = GetAbility<AttackAbility>();
		base.Start();
	}

	public override void Act()
	{
		base.Act();
		float regen = regenRate;
		float moveDir = Mathf.Abs(moveAbility.moveDirection.y);
		// With a regenRate of 10, a |y| of 0.3 gives 5 per second, a |y| of 0.8 gives nothing, and
		// standing still gives the full 10, each scaled by refreshTime.
		if (moveDir > 0)
		{
			if (moveDir > 0.5f)
			{
				regen = 0;
			}
			else
			{
				regen /= 2;
			}
		}
		Value += regen * refreshTime;
	}

	public void Change(float change)
	{
		// Outside changes are dropped while any deactivator is registered.
		if (deactivators.Count < 1)
		{
			Value += change;
		}
	}

	protected override void OnLowValue()
	{
		base.OnLowValue();
		moveAbility.speedMultiplyer *= 0.5f;
	}
	protected override void OnNormalValue()
	{
		base.OnNormalValue();
		if (moveAbility != null)
		{
			moveAbility.speedMultiplyer *= 2f;
		}
	}
	
}
