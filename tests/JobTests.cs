/*
 * Drives each game job through a freshly built wolf scene and checks the result. NewGame wipes
 * saved prefs, builds the scene, runs its first frames and can select a growth stage; Get fetches
 * an ability from the player singleton. Each test then sets inputs or stat values directly,
 * advances simulated time with Scene.Run, and asserts on transforms, animator parameters, UI,
 * stats and saved PlayerPrefs. Every test reads the same global player, scene and prefs, so each
 * starts with NewGame to keep earlier state out.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job, played through the example's scene and frame loop as the start plays it.
public class JobTests
{
	internal static WolfScene NewGame(int stage = 0)
	{
		// Clearing prefs first means the built scene loads stage 0 with nothing bought, not
		// whatever an earlier test saved.
		PlayerPrefs.DeleteAll();
		WolfScene scene = WolfScene.Build();
		// Two tenths of a second of frames let the scene's startup run before any test reads
		// abilities.
		Scene.Run(0.2f);
		if (stage > 0)
		{
			// SetCustom only picks the stage; the following 0.1 s of frames applies its stats and
			// blockers.
			Get<RiseAbillity>().SetCustom(stage);
			Scene.Run(0.1f);
		}
		return scene;
	}

	internal static T Get<T>() where T : Ability
	{
		return Player.Instance.GetAbility<T>();
	}

	[Fact]
	public void MoveDrivesTheWolfItsAnimatorAndItsSound()
	{
		// Stage 2 sets a move speed of 3, which the distances below rely on.
		WolfScene s = NewGame(2);
		MoveAbility move = Get<MoveAbility>();
		move.moveDirection = new Vector3(0f, 1f, 0f);
		Scene.Run(1f);
		// Full forward input for 1 s at speed 3 gives z = 3.
		Assert.Equal(3f, s.wolf.transform.position.z, 3);
		Assert.Equal(1f, s.wolf.animator.GetFloat("moveForward"), 3);
		Assert.True(s.wolf.animator.GetBool("run"));
		Assert.True(s.wolf.audioSource.isPlaying);
		move.moveDirection = new Vector3(0f, -1f, 0f);
		Scene.Run(0.1f);
		// Backing up for 0.1 s moves 0.09, so reverse runs at 0.9 units a second, 30 % of forward
		// speed.
		Assert.Equal(2.91f, s.wolf.transform.position.z, 3);
		move.moveDirection = new Vector3(1f, 1f, 0f);
		Scene.Run(0.1f);
		// The rotate parameter is the x of the normalized input (1, 1), which is 0.707.
		Assert.Equal(0.707f, s.wolf.animator.GetFloat("rotate"), 3);
		Assert.Equal(0.111f, (s.wolf.transform.rotation * Vector3.forward).x, 3);
		move.moveDirection = Vector3.zero;
		// With no input for 0.2 s the footstep sound has stopped.
		Scene.Run(0.2f);
		Assert.False(s.wolf.audioSource.isPlaying);
	}

	[Fact]
	public void NeutralDeerCreepsOnlyWhileTheWolfIsNear()
	{
		WolfScene s = NewGame();
		Scene.Run(1f);
		// The deer stays put while the wolf is idle and far away.
		Assert.Equal(8f, s.deer.transform.position.z);
		Get<MoveAbility>().moveDirection = new Vector3(0f, 1f, 0f);
		Scene.Run(3f);
		Assert.True(s.deer.transform.position.z > 8.1f);
		// The creep keeps its pace whatever the deer's refresh interval.
		s.deer.GetAbility<MoveAbility>().refreshTime = 0.5f;
		float z = s.deer.transform.position.z;
		Scene.Run(1f);
		// 0.9 units in 1 s means the creep is measured per second, not per refresh.
		Assert.Equal(z + 0.9f, s.deer.transform.position.z, 3);
	}

	[Fact]
	public void EnduranceRegeneratesByPaceAndIgnoresChangeWhileDeactivated()
	{
		NewGame();
		Endurance endurance = Get<Endurance>();
		MoveAbility move = Get<MoveAbility>();
		endurance.Value = 50f;
		Scene.Run(1f);
		// Idle regeneration is 10 a second: 50 becomes 60.
		Assert.Equal(60f, endurance.Value, 3);
		move.moveDirection = new Vector3(0f, 0.5f, 0f);
		Scene.Run(1f);
		// Half input halves it to 5 a second; full input adds nothing.
		Assert.Equal(65f, endurance.Value, 3);
		move.moveDirection = new Vector3(0f, 1f, 0f);
		Scene.Run(1f);
		Assert.Equal(65f, endurance.Value, 3);
		endurance.AddDeactivator(this);
		// While a deactivator is held, Change leaves the value untouched; after removing it the
		// same call applies.
		endurance.Change(-30f);
		Assert.Equal(65f, endurance.Value, 3);
		endurance.RemoveDeactivator(this);
		endurance.Change(-30f);
		Assert.Equal(35f, endurance.Value, 3);
	}

	[Fact]
	public void SprintSpeedsUpDrainsEnduranceAndEndsWhenExhausted()
	{
		NewGame();
		SprintAbility sprint = Get<SprintAbility>();
		MoveAbility move = Get<MoveAbility>();
		move.moveDirection = new Vector3(0f, 1f, 0f);
		sprint.Enable();
		Scene.Run(1f);
		Assert.Equal(2f, move.speedMultiplyer);
		Assert.Equal(2f, sprint.rightTrail.time);
		Assert.True(sprint.leftLine.isPlaying);
		// Sprinting drains 5 a second, so 100 becomes 95 after 1 s.
		Assert.Equal(95f, Get<Endurance>().Value, 3);
		// The remaining 95 run out at 5 a second after 19 s, so 19.5 s is enough to reach 0.
		Scene.Run(19.5f);
		Assert.Equal(0f, Get<Endurance>().Value);
		Assert.False(sprint.button.interactable);
		Assert.False(sprint.leftLine.isPlaying);
		Assert.Equal(0f, sprint.rightTrail.time);
		// Low endurance halves the speed that the ended sprint leaves.
		Assert.Equal(0.5f, move.speedMultiplyer);
		move.moveDirection = Vector3.zero;
		Scene.Run(0.2f);
		// The sprint button comes back once the wolf has been idle for 0.2 s.
		Assert.True(sprint.button.interactable);
	}

	[Fact]
	public void RoarHowlsRestoresEnduranceSpawnsBloodAndCoolsDown()
	{
		WolfScene s = NewGame(1);
		RoarAbility roar = Get<RoarAbility>();
		Endurance endurance = Get<Endurance>();
		endurance.Value = 50f;
		// Stage 1 lifts the roar's blocker, so the roar is usable right after NewGame(1).
		Assert.True(roar.active);
		roar.Act();
		Assert.True(s.wolf.animator.GetBool("howl"));
		// A roar adds 25 endurance.
		Assert.Equal(75f, endurance.Value);
		GameObject blood = GameObject.Find("Blood(Clone)");
		Assert.Equal(0.5f, blood.transform.position.y);
		Assert.False(roar.active);
		Scene.Run(1.1f);
		// The spawned blood object is destroyed within 1.1 s.
		Assert.True(blood == null);
		// The cooldown image starts full and empties over about ten seconds, so after 1.1 s it
		// reads close to 0.9.
		Assert.Equal(0.9f, s.roarCooldown.image.fillAmount, 1);
		Scene.Run(9f);
		// By 10.1 s the cooldown has ended and the roar is usable again.
		Assert.True(roar.active);
		Assert.Equal(0f, s.roarCooldown.image.fillAmount);
	}

	[Fact]
	public void PoisonBiteSkipsADestroyedEntryAndPoisonsTheEnemyTickByTick()
	{
		WolfScene s = NewGame();
		PoisonAttackAbility poison = Get<PoisonAttackAbility>();
		GameObject stone = new GameObject("Stone");
		stone.AddComponent<Collider>();
		s.Enter(stone);
		Scene.Run(0.1f);
		// A collider that is not an enemy doesn't arm the bite.
		Assert.False(poison.active);
		s.Enter(s.enemy.gameObject);
		// The stone is destroyed before the next frame, so the bite must skip its destroyed entry
		// to find the enemy.
		Object.Destroy(stone);
		Scene.Run(0.1f);
		Assert.True(poison.active);
		poison.Act();
		// The bite costs 10 endurance and leaves the poison stat at 75, with the enemy bar still
		// full.
		Assert.Equal(90f, Get<Endurance>().Value);
		Assert.Equal(75f, Get<PoisonStat>().Value);
		Assert.Equal(1f, Get<AttackAbility>().enemyHealthBar.fillAmount);
		Health enemyHealth = s.enemy.GetAbility<Health>();
		Scene.Run(1f);
		Assert.Equal(80f, enemyHealth.Value);
		Scene.Run(1f);
		// The poison takes 20 health each one-second tick.
		Assert.Equal(60f, enemyHealth.Value);
	}

	[Fact]
	public void PreyThatDiesInRangeIsFoodUntilItLeaves()
	{
		WolfScene s = NewGame();
		EatAbility eat = Get<EatAbility>();
		s.Enter(s.enemy.gameObject);
		Scene.Run(0.1f);
		Get<PoisonAttackAbility>().Act();
		Scene.Run(4.5f);
		Assert.False(eat.active);
		// The poisoned prey dies between 4.5 s and 5.1 s after the bite, then turns into food in
		// range.
		Scene.Run(0.6f);
		Assert.Equal("food", s.enemy.tag);
		Assert.Same(s.enemy.GetComponent<Food>(), eat.food);
		Assert.True(eat.active);
		// Food in range adds one activator to grabbing.
		Assert.Equal(1, Get<GrabAbility>().GetActivatorsCount());
		s.Exit(s.enemy.gameObject);
		// Leaving range clears the food and turns eating off.
		Assert.Null(eat.food);
		Assert.False(eat.active);
		// Prey that is already dead is food as soon as it comes in range.
		s.Enter(s.enemy.gameObject);
		Assert.True(eat.active);
	}

	[Fact]
	public void SleepAtHomeBlocksTheWolfUntilItWakesRefreshed()
	{
		WolfScene s = NewGame();
		SleepAbility sleep = Get<SleepAbility>();
		MoveAbility move = Get<MoveAbility>();
		Sleepinness sleepiness = Get<Sleepinness>();
		Health health = Get<Health>();
		Assert.False(sleep.gameObject.activeSelf);
		s.Enter(s.den);
		// Sleep becomes usable only once the wolf enters its den.
		Assert.True(sleep.active);
		sleepiness.Value = 50f;
		health.Value = 10f;
		sleep.Act();
		// Lying down lifts the wolf to y = 1.
		Assert.Equal(1f, s.wolf.transform.position.y);
		move.moveDirection = new Vector3(0f, 1f, 0f);
		Scene.Run(2f);
		Assert.Equal(0f, Time.timeScale);
		// While asleep, time stops and the screen fades to black, yet move input is ignored.
		Assert.Equal(1f, UIController.Instance.fadeImage.color.a);
		Scene.Run(8f);
		Assert.Contains(sleep, move.deactivators);
		Assert.Equal(0f, s.wolf.transform.position.z);
		Assert.Equal(sleepiness.maxValue, sleepiness.Value);
		Assert.Equal(health.maxValue, health.Value);
		// After ten seconds the stats are full and the fade clears, but the wolf is still held in
		// place.
		Assert.Equal(0f, UIController.Instance.fadeImage.color.a);
		Scene.Run(3f);
		Assert.Empty(move.deactivators);
		Assert.True(s.wolf.transform.position.z > 0f);
		// Three seconds later the hold is lifted, the wolf moves on its input and the sleep button
		// returns.
		Assert.True(sleep.button.gameObject.activeSelf);
	}

	[Fact]
	public void ExhaustedWolfFallsAsleepWhereItIs()
	{
		NewGame();
		Sleepinness sleepiness = Get<Sleepinness>();
		MoveAbility move = Get<MoveAbility>();
		// Half a point above lowValue drops under it within a second of decay, which forces sleep.
		sleepiness.Value = sleepiness.lowValue + 0.5f;
		Scene.Run(1f);
		Assert.Contains(Get<SleepAbility>(), move.deactivators);
		// Sleep from exhaustion keeps the wolf on the ground, unlike sleeping in the den.
		Assert.Equal(0f, Player.Instance.transform.position.y);
		Scene.Run(9f);
		// Sleep from exhaustion restores sleepiness only to about 50, not to its maximum.
		Assert.InRange(sleepiness.Value, 49f, 50f);
		Scene.Run(6f);
		Assert.Empty(move.deactivators);
	}

	[Fact]
	public void StageChangeAppliesItsStatsModelAndMissions()
	{
		WolfScene s = NewGame();
		RiseAbillity rise = Get<RiseAbillity>();
		// The current model is kept so its deactivation can be checked after the change.
		GameObject oldModel = rise.startModel;
		Assert.True(GhostAlly.Instance.gameObject.activeSelf);
		Assert.Contains(rise, Get<MakeChildAbility>().deactivators);
		rise.SetCustom(2);
		Scene.Run(0.1f);
		Assert.Equal(100f, Get<Health>().maxValue);
		Assert.Equal(3f, Get<MoveAbility>().moveSpeed);
		// Stage 2 gives 100 max health, move speed 3 and damage 10.
		Assert.Equal(10f, Get<AttackAbility>().damage);
		Assert.Empty(Get<MakeChildAbility>().deactivators);
		Assert.False(oldModel.activeSelf);
		Assert.True(rise.startModel.activeSelf);
		// The wolf's animator is swapped to the new model's.
		Assert.Same(rise.startModel.GetComponent<Animator>(), s.wolf.animator);
		Assert.False(GhostAlly.Instance.gameObject.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("mission_Grow"));
		Assert.Equal(1, PlayerPrefs.GetInt("mission"));
		rise.SetCustom(2);
		// Selecting the same stage again doesn't count the grow mission twice.
		Assert.Equal(1, PlayerPrefs.GetInt("mission_Grow"));
		// A stage with no model keeps the live one.
		rise.riseizable[3].model = null;
		rise.SetCustom(3);
		Assert.Same(rise.startModel.GetComponent<Animator>(), s.wolf.animator);
	}

	[Fact]
	public void BuyChargesOnlyAnUnboughtAffordableStage()
	{
		NewGame();
		RiseAbillity rise = Get<RiseAbillity>();
		PlayerPrefs.SetInt("coins", 150);
		// Stage 2 costs more than 150 coins, so the buy fails with no charge and no selection.
		Assert.False(rise.BuyCustom(2));
		Assert.Equal(150, PlayerPrefs.GetInt("coins"));
		Assert.Equal(0, rise.selected);
		Assert.True(rise.BuyCustom(1));
		// Stage 1 costs 100 coins, and buying also selects it.
		Assert.Equal(50, PlayerPrefs.GetInt("coins"));
		Assert.Equal(1, rise.selected);
		Assert.True(rise.riseizable[1].bought);
		PlayerPrefs.SetInt("coins", 150);
		// A stage already bought can't be bought or charged again.
		Assert.False(rise.BuyCustom(1));
		Assert.Equal(150, PlayerPrefs.GetInt("coins"));
	}

	[Fact]
	public void NewStartReadsTheSavedStageAndBoughtFlags()
	{
		NewGame();
		PlayerPrefs.SetInt("coins", 300);
		Get<RiseAbillity>().BuyCustom(3);
		// Rebuilding without clearing prefs must load the saved stage and bought flags.
		WolfScene.Build();
		Scene.Run(0.2f);
		RiseAbillity rise = Get<RiseAbillity>();
		Assert.Equal(3, rise.selected);
		Assert.True(rise.riseizable[3].bought);
		Assert.False(rise.riseizable[2].bought);
		Assert.Equal(100f, Get<Health>().maxValue);
	}

	[Fact]
	public void ResetRiseUnbuysEveryStageAndReturnsToTheFirst()
	{
		NewGame();
		RiseAbillity rise = Get<RiseAbillity>();
		PlayerPrefs.SetInt("coins", 300);
		rise.BuyCustom(1);
		rise.BuyCustom(2);
		rise.ResetRise();
		Assert.Equal(0, rise.selected);
		Assert.False(rise.riseizable[1].bought || rise.riseizable[2].bought);
		// Bought flags are saved under keys built from the class name and the stage index.
		Assert.Equal(0, PlayerPrefs.GetInt("Riseizable_RiseAbillity_2_bought"));
	}

	[Fact]
	public void RestartZeroesTheAllyAndChildCounters()
	{
		NewGame();
		PlayerPrefs.SetInt("alliesCount", 3);
		PlayerPrefs.SetInt("mission_grownChildsCount", 2);
		Get<RiseAbillity>().Restart();
		Assert.Equal(0, PlayerPrefs.GetInt("alliesCount"));
		Assert.Equal(0, PlayerPrefs.GetInt("mission_grownChildsCount"));
	}
}
