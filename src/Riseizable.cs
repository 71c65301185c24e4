/*
 * Riseizable describes one growth stage: its price, purchase state, model or material, mouth
 * point, breeding permission, and how its model is swapped in. RiseAbillity manages the current
 * stage. Start reads the saved selection (and, for the player, the purchase flags) from
 * PlayerPrefs. SetCustom then swaps the model, rewires the animator and mouth point, blocks
 * breeding where the stage forbids it, and treats the last stage as the ghost stage. Update
 * reapplies health, speed and damage whenever selected changes.
 */
using UnityEngine;

[System.Serializable]
public class Riseizable {
	public int price;
	public bool bought;
	public bool changeModel;
	public GameObject model;
	public Transform mouthPositionRise;
	public bool changeMaterial;
	public Material material;
	public bool canMakeChild;
	public float persentWorkStatOfBase;
	public bool changeByInstantiating = true;
}

public class RiseAbillity : Ability {

	/// <summary>
	/// Starts at -1 so the first Update after Start applies the stage stats for any loaded stage
	/// index.
	/// </summary>
	private int prevSelect = -1;
	public GameObject startModel;
	public int selected;
	public CustomizeAbillity customizeAbillity;
	RiseShop riseShop;
	GrabAbility grabAbility;
	RoarAbility roar;
	public MoveAbility move;
	SprintAbility sprint;
	SuperAttackAbility superAttack;

	public Ability[] ghostDeactiveteAbility;
	public Riseizable[] riseizable;

	MakeChildAbility makeChildAbility;

	EatAbility eatAbility;
	DrinkAbility drinkAbility;

	public AttackAbility attack;

	Health playerHealth;
	Satiety playerSatiety;
	Sleepinness playerSleep;
	Thirst playerThirst;

	public bool ghostActive;

	void Update()
	{
		if (prevSelect != selected)
		{
			// Stage 0 sets 50 health, a speed of 1.5 and half the per-level damage; for example, a
			// perLevelDamage of 20 at the current level gives 10. Only stage 0 blocks roar, grab
			// and super attack.
			if (selected == 0)
			{
				playerHealth.maxValue = 50;
				playerHealth.Value = 50;
				move.moveSpeed = 1.5f;
				attack.damage = attack.perLevelDamage[attack.level] / 2;
				superAttack.AddDeactivator(this);
				count = 1;
			}
			if (selected == 0)
			{
				roar.AddDeactivator(this);
				grabAbility.AddDeactivator(this);
				superAttack.AddDeactivator(this);
			}
			else
			{
				roar.RemoveDeactivator(this);
				grabAbility.RemoveDeactivator(this);
				superAttack.RemoveDeactivator(this);
			}
			if (selected == 1)
			{
				playerHealth.maxValue = 75;
				playerHealth.Value = 75;
				move.moveSpeed = 2.25f;
				attack.damage = attack.perLevelDamage[attack.level] / 1.25f;
				attack.damage = 7.5f;
				count = 1;
			}
			if (selected == 2 || selected == 3)
			{
				playerHealth.maxValue = 100;
				playerHealth.Value = 100;
				move.moveSpeed = 3;
				attack.damage = attack.perLevelDamage[attack.level];
				count = 1;
			}
			// Stage 4 also refills satiety, sleep and thirst to their maxima, then uses the same
			// health, speed and damage as stages 2 and 3.
			if (selected == 4)
			{
				playerHealth.Value = playerHealth.maxValue;
				playerSatiety.Value = playerSatiety.maxValue;
				playerSleep.Value = playerSleep.maxValue;
				playerThirst.Value = playerThirst.maxValue;

				playerHealth.maxValue = 100;
				playerHealth.Value = 100;
				move.moveSpeed = 3;
				attack.damage = attack.perLevelDamage[attack.level];
				count = 1;
			}
			prevSelect = selected;
		}
	}

	protected override void Start()
	{
		base.Start();
		move = GetAbility<MoveAbility>();
		attack = GetAbility<AttackAbility>();
		superAttack = GetAbility<SuperAttackAbility>();
		sprint = GetAbility<SprintAbility>();
		playerHealth = GetAbility<Health>();
		playerSatiety = GetAbility<Satiety>();
		playerSleep = GetAbility<Sleepinness>();
		playerThirst = GetAbility<Thirst>();

		customizeAbillity = GetAbility<CustomizeAbillity>();
		grabAbility = GetAbility<GrabAbility>();
		eatAbility = GetAbility<EatAbility>();
		drinkAbility = GetAbility<DrinkAbility>();
		roar = GetAbility<RoarAbility>();
		riseShop = GetComponent<RiseShop>();
		makeChildAbility = GetAbility<MakeChildAbility>();
		CheckGhostPartner();
		// Only the player's instance loads purchase flags. Stage 0 is always marked bought and is
		// never stored, so loading starts at index 1.
		if (animal == Player.Instance)
		{
			// The key includes the runtime type name, so each subclass keeps its own saved
			// selection.
			selected = PlayerPrefs.GetInt("Riseizable_" + GetType() + "_selected");
			riseizable[0].bought = true;
			for (int i = 1; i < riseizable.Length; i++)
			{
				riseizable[i].bought = PlayerPrefs.GetInt("Riseizable_" + GetType() + "_" + i + "_bought") != 0;
			}
		}
		else
		{
			selected = PlayerPrefs.GetInt("Riseizable_" + GetType() + "_selected");
		}

		SetCustom (selected);
	}
	
	public virtual void SetCustom(int set)
	{	
		int prevSelected = PlayerPrefs.GetInt("Riseizable_" + GetType() + "_selected");
		if (set < riseizable.Length)
		{
			selected = set;

			grabAbility.mouth = riseizable[selected].mouthPositionRise;
			if (grabAbility.foodInMouth != null)
			{
				grabAbility.Act();
			}
			if (riseizable[selected].changeModel)
			{
				// Non-instantiating stages toggle preplaced models: every stage's model is hidden
				// and the selected one is shown, so every entry needs a model assigned.
				if (!riseizable[selected].changeByInstantiating)
				{
					foreach (Riseizable rise in riseizable)
					{
						rise.model.SetActive(false);
					}
					riseizable [selected].model.SetActive(true);
				}
				else if (riseizable[selected].model == null)
				{
					Debug.Log("There is no model!");
				}
				else
				{
					// Instantiating stages clone the prefab at the current model's position,
					// rotation, parent and scale. The old model is then destroyed, and the clone
					// becomes startModel for the next swap.
					GameObject go = Instantiate(riseizable[selected].model, startModel.transform.position, startModel.transform.rotation);
					go.transform.parent = startModel.transform.parent;
					go.transform.localScale = startModel.transform.localScale;
					startModel.SetActive(false);
					Destroy(startModel);
					startModel = go;
				}
				
				
			}
			// The Animator and the skin belong to the live model: the copy where stages instantiate.
			GameObject liveModel = riseizable[selected].changeByInstantiating ? startModel : riseizable[selected].model;
			Player.Instance.animator = liveModel.GetComponentInChildren<Animator>();

			customizeAbillity.startModel = liveModel;
			if (selected < riseizable.Length - 1)
			{
				customizeAbillity.SetCustom(customizeAbillity.selected);
			}
			if (!riseizable[selected].canMakeChild)
			{
				makeChildAbility.AddDeactivator(this);
			}
			else
			{
				makeChildAbility.RemoveDeactivator(this);
			}



			// The last stage blocks the listed abilities plus grab, eat and drink; any other stage
			// unblocks them.
			if (selected == riseizable.Length - 1)
			{
				SetGhost(true);
			}
			else
			{
				SetGhost(false);
			}
			CheckGhostPartner();
		}

		SavePlayerPrefs();
		{
			int currentSelected = PlayerPrefs.GetInt("Riseizable_" + GetType() + "_selected");
			// If the saved stage changed outside the menu, it counts as one Grow mission step and
			// advances the mission level; reselecting the same stage does not.
			if(prevSelected != currentSelected && !inMenu){
				Mission.Progress(TaskType.Grow, 1);
				MissionManager.Instance.NextLevelMission();

			}
		}
	}

	public static int count;
	public void Restart()
	{
		PlayerPrefs.SetInt("alliesCount", 0);
		PlayerPrefs.SetInt("childsCount", 0);
		PlayerPrefs.SetInt("grownChildsCount", 0);
		PlayerPrefs.SetInt("mission_alliesCount", 0);
		PlayerPrefs.SetInt("mission_childsCount", 0);
		PlayerPrefs.SetInt("mission_grownChildsCount", 0);

	}

	public virtual bool BuyCustom(int index)
	{
		Riseizable custom = riseizable[index];
		// Buys only an unowned stage whose price GameManager.Buy accepts. On success that stage is
		// selected; otherwise the current stage is reapplied.
		if (!custom.bought && LANRIDOR.GameManager.Instance.Buy(custom.price))
		{
			custom.bought = true;
			LANRIDORFlurry.Instance.pSetEventKeyVal("Buy Item", "Wolf rise" + index);
			selected = index;
			SetCustom(selected);
			return true;
		}
		SetCustom(selected);
		return false;
	}

	public void ResetRise()
	{
		// Unmarks every stage after stage 0 and returns to stage 0. SetCustom runs once per pass,
		// and not at all when only one stage exists.
		for (int i = 1; i < riseizable.Length; i++)
		{
			riseizable[i].bought = false;
			selected = 0;
			SetCustom(selected);
		}
		SavePlayerPrefs();
	}

	void SetGhost(bool activateGhost)
	{
		for (int i = 0; i < ghostDeactiveteAbility.Length; i++)
		{
			if (activateGhost)
			{

				ghostDeactiveteAbility[i].AddDeactivator(this);
			}
			else
			{

				ghostDeactiveteAbility[i].RemoveDeactivator(this);
			}
		}
	
		if (activateGhost)
		{
			grabAbility.AddDeactivator(this);
			eatAbility.AddDeactivator(this);
			drinkAbility.AddDeactivator(this);
		}
		else
		{
			grabAbility.RemoveDeactivator(this);
			eatAbility.RemoveDeactivator(this);
			drinkAbility.RemoveDeactivator(this);
		}


	}

	void CheckGhostPartner()
	{
		// The ally is shown 1 to 1.5 units off the player on x and z when it is inactive and stage
		// 0 is selected. It is hidden when a later stage is selected while it is active.
		if (!ghostActive && GhostAlly.Instance != null)
		{
			if (selected == 0)
			{
				GhostAlly.Instance.gameObject.SetActive(true);
				GhostAlly.Instance.gameObject.transform.position = Player.Instance.transform.position + new Vector3(Random.Range(1f, 1.5f), 0, Random.Range(1f, 1.5f));
				ghostActive = true;
			}
		}
		else if (selected != 0 && GhostAlly.Instance != null)
		{
			GhostAlly.Instance.gameObject.SetActive(false);
			ghostActive = false;
		}
	}

	public void SavePlayerPrefs()
	{
		// Only the player writes. The keys match those read in Start, with each bought flag stored
		// as 1 or 0 from index 1 on.
		if (playerAbility)
		{
			PlayerPrefs.SetInt("Riseizable_" + GetType() + "_selected", selected);

			for (int i = 1; i < riseizable.Length; i++)
			{
				PlayerPrefs.SetInt("Riseizable_" + GetType() + "_" + i + "_bought", riseizable[i].bought ? 1 : 0);
			}
		}
	}
}
