using System;
using UnityEngine;

// The start: builds the scene and plays each job of the wolf once, doing only what Unity's input and
// physics would do, and prints a line a job with the values that the game's own code left after each step.
public static class Program
{
	public static void Main()
	{
		WolfScene scene = WolfScene.Build();
		// Runs 0.2 s so every ability's Start has run before the first reading.
		Scene.Run(0.2f);
		Player wolf = scene.wolf;
		RiseAbillity rise = wolf.GetAbility<RiseAbillity>();
		MoveAbility move = wolf.GetAbility<MoveAbility>();
		Endurance endurance = wolf.GetAbility<Endurance>();
		SprintAbility sprint = wolf.GetAbility<SprintAbility>();
		RoarAbility roar = wolf.GetAbility<RoarAbility>();
		PoisonAttackAbility poison = wolf.GetAbility<PoisonAttackAbility>();
		EatAbility eat = wolf.GetAbility<EatAbility>();
		SleepAbility sleep = wolf.GetAbility<SleepAbility>();
		Health health = wolf.GetAbility<Health>();
		Sleepinness sleepiness = wolf.GetAbility<Sleepinness>();
		Health enemyHealth = scene.enemy.GetAbility<Health>();

		Play("Life stages (SetCustom 2)", () => $"stage {rise.selected}, max health {health.maxValue}, move speed {move.moveSpeed}, roar blocked {roar.deactivators.Count > 0}, Grow progress {PlayerPrefs.GetInt("mission_Grow")}",
			() => { rise.SetCustom(2); Scene.Run(0.1f); });
		Play("Move (forward 1 s, then stop)", () => $"z {wolf.transform.position.z:0.##}, moveForward {wolf.animator.GetFloat("moveForward"):0.##}, move sound {wolf.audioSource.isPlaying}",
			() => Walk(move, 1f, 1f), () => Walk(move, 0f, 0.3f));
		Play("Neutral creep (wolf walks 1 s toward the deer)", () => $"deer z {scene.deer.transform.position.z:0.##}",
			() => Walk(move, 1f, 1f));
		// Sprinting costs 5 endurance a second, so after the first second leaves 95, the next 20 s
		// empty it.
		Play("Sprint (Enable, run until exhausted)", () => $"speed x{move.speedMultiplyer}, trail {sprint.leftTrail.time}, endurance {endurance.Value:0.#}, button interactable {sprint.button.interactable}",
			() => { sprint.Enable(); Walk(move, 1f, 1f); }, () => Scene.Run(20f));
		Play("Endurance (stand still 3 s)", () => $"endurance {endurance.Value:0.#}, speed x{move.speedMultiplyer}, sprint button interactable {sprint.button.interactable}",
			() => Walk(move, 0f, 3f));
		Play("Roar (press, then 10 s)", () => $"endurance {endurance.Value:0.#}, roar active {roar.active}, cooldown fill {scene.roarCooldown.image.fillAmount:0.##}",
			() => { roar.Act(); Scene.Run(0.5f); }, () => Scene.Run(10f));
		// The enemy enters first: the bite needs a target in the trigger, or poison stays
		// inactive.
		Play("Poison attack (enemy enters, press, 1 s)", () => $"poison active {poison.active}, enemy health {enemyHealth.Value}, poison {wolf.GetAbility<PoisonStat>().Value}",
			() => { scene.Enter(scene.enemy.gameObject); Scene.Run(0.1f); }, () => { poison.Act(); Scene.Run(1f); });
		// The bite left 80 health and 20 goes each second, so 4.1 s kills the enemy while it is in
		// range.
		Play("Predator (prey dies in range, then leaves)", () => $"enemy health {enemyHealth.Value}, tag {scene.enemy.tag}, eat active {eat.active}, food {eat.food != null}",
			() => Scene.Run(4.1f), () => { scene.Exit(scene.enemy.gameObject); Scene.Run(0.1f); });
		Play("Sleep at home (enter den, press, wait)", () => $"y {wolf.transform.position.y}, sleep shown {sleep.gameObject.activeSelf}, move blocked {move.deactivators.Count > 0}, time scale {Time.timeScale}, sleepiness {sleepiness.Value:0.#}",
			() => { scene.Enter(scene.den); Scene.Run(0.1f); }, () => { sleep.Act(); Scene.Run(2f); }, () => Scene.Run(13f));
		Play("Forced sleep (leave den, stay awake)", () => $"sleepiness {sleepiness.Value:0.#}, move blocked {move.deactivators.Count > 0}, health {health.Value}",
			() => { scene.Exit(scene.den); Scene.Run(80f); }, () => Scene.Run(15f));
		// Stage 3 costs 300 coins, 100 per stage index; with fewer saved, nothing is charged or
		// bought.
		Play("Buy a stage (BuyCustom 3 with the saved coins)", () => $"coins {PlayerPrefs.GetInt("coins")}, stage {rise.selected}, stage 3 bought {rise.riseizable[3].bought}",
			() => rise.BuyCustom(3));
		// A second build keeps PlayerPrefs, so the stage bought above comes back on the new wolf.
		Play("Save and load (new start)", () => $"stage {Player.Instance.GetAbility<RiseAbillity>().selected}, wolf y {Player.Instance.transform.position.y}",
			() => { WolfScene.Build(); Scene.Run(0.2f); });
		// The rebuild made a new wolf; the old reference would still point at the cleared one.
		rise = Player.Instance.GetAbility<RiseAbillity>();
		Play("Reset stages", () => $"stage {rise.selected}, stage 2 bought {rise.riseizable[2].bought}",
			() => rise.ResetRise());
		Play("Restart", () => $"allies {PlayerPrefs.GetInt("alliesCount")}, children {PlayerPrefs.GetInt("childsCount")}",
			() => rise.Restart());
	}

	static void Walk(MoveAbility move, float forward, float seconds)
	{
		// The y of moveDirection is the forward input: 1 walks ahead, 0 stands still.
		move.moveDirection = new Vector3(0f, forward, 0f);
		Scene.Run(seconds);
	}

	/// <summary>
	/// One line per job: the state before any step, then after each step, joined by arrows.
	/// </summary>
	static void Play(string job, Func<string> state, params Action[] steps)
	{
		string line = job + ": " + state();
		foreach (Action step in steps)
		{
			step();
			line += " -> " + state();
		}
		Console.WriteLine(line);
	}
}
