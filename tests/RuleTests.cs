/*
 * Checks the blocking rules that the job tests rest on, reusing JobTests' NewGame and Get. Stage
 * changes add and remove deactivators, and crossing a stat threshold scales speed.
 */
using UnityEngine;
using Xunit;
using static JobTests;

// The rules that the jobs rest on.
public class RuleTests
{
	[Fact]
	public void StagesBlockTheirAbilitiesAndADoubleBlockLiftsOnce()
	{
		NewGame();
		RiseAbillity rise = Get<RiseAbillity>();
		Assert.False(Get<RoarAbility>().active);
		Assert.Contains(rise, Get<GrabAbility>().deactivators);
		// Stage 0 adds the super attack's blocker twice; stage 1 removes it once.
		Assert.Contains(rise, Get<SuperAttackAbility>().deactivators);
		rise.SetCustom(1);
		Scene.Run(0.1f);
		Assert.True(Get<RoarAbility>().active);
		Assert.Empty(Get<GrabAbility>().deactivators);
		Assert.Empty(Get<SuperAttackAbility>().deactivators);
		rise.SetCustom(4);
		Scene.Run(0.1f);
		// Stage 4 blocks attacking, sprinting, eating and drinking.
		foreach (Ability ability in new Ability[] { Get<AttackAbility>(), Get<SprintAbility>(), Get<EatAbility>(), Get<DrinkAbility>() })
		{
			Assert.Contains(rise, ability.deactivators);
		}
		Assert.False(Get<AttackAbility>().active);
	}

	[Fact]
	public void StatThresholdHalvesAndRestoresSpeedOnceEachWay()
	{
		NewGame();
		Endurance endurance = Get<Endurance>();
		MoveAbility move = Get<MoveAbility>();
		endurance.Value = 10f;
		// Two drops below the threshold halve the speed once, and two rises back above it restore
		// it once.
		endurance.Value = 5f;
		Assert.Equal(0.5f, move.speedMultiplyer);
		endurance.Value = 50f;
		endurance.Value = 60f;
		Assert.Equal(1f, move.speedMultiplyer);
	}
}
