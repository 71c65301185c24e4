using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// Builds the scene that Unity would load: the player wolf with each ability on its own child object,
// its UI, the managers, a den, an enemy and a neutral deer. Private [SerializeField] fields are set by
// reflection, as Unity's loader does. A second build is a new start: PlayerPrefs stay.
public class WolfScene
{
	public Player wolf;
	public Animal enemy;
	public Animal deer;
	public GameObject den;
	public GameObject trigger;
	public btnCd roarCooldown;

	public static WolfScene Build()
	{
		Scene.Clear();
		WolfScene scene = new WolfScene();
		UIController ui = Make<UIController>("UI");
		ui.fadeImage = Make<Image>("Fade");
		ui.progressBar = Make<Image>("ProgressBar");
		Make<LANRIDOR.GameManager>("GameManager");
		Make<MissionManager>("MissionManager");
		Make<GhostAlly>("GhostAlly");
		scene.den = Make<Collider>("Den").gameObject;
		scene.den.tag = "Home";
		scene.den.transform.position = new Vector3(-5f, 0f, 0f);

		// Player's Awake sets Player.Instance, which each ability's Start compares against to set
		// playerAbility.
		Player wolf = scene.wolf = Spawn<Player>("Wolf", Animal.Side.Ally, Vector3.zero);
		wolf.tag = "Player";
		// One shared trigger; poison, predator and sleep all read what enters it.
		PlayerTriggerCollider trigger = Child(wolf.gameObject, "Trigger").AddComponent<PlayerTriggerCollider>();
		scene.trigger = trigger.gameObject;
		MoveAbility move = Add<MoveAbility>(wolf);
		move.moveSound = new AudioClip();
		Add<Endurance>(wolf);
		SprintAbility sprint = Add<SprintAbility>(wolf);
		Set(sprint, "moveAbilitys", new MoveAbility[] { move });
		sprint.perLevelSpeedMultipliers = new float[] { 2f };
		sprint.button = Make<Button>("SprintButton");
		sprint.speed = new GameObject("SpeedEffect");
		sprint.leftLine = Make<ParticleSystem>("LeftLine");
		sprint.rightLine = Make<ParticleSystem>("RightLine");
		sprint.leftTrail = Make<TrailRenderer>("LeftTrail");
		sprint.rightTrail = Make<TrailRenderer>("RightTrail");
		RoarAbility roar = Add<RoarAbility>(wolf);
		btnCd roarCooldown = scene.roarCooldown = Make<btnCd>("RoarCooldown");
		roarCooldown.image = roarCooldown.gameObject.AddComponent<Image>();
		Set(roar, "buttonCooldown", roarCooldown);
		Set(roar, "cooldownPerLevel", new float[] { 10f });
		roar.bloodd = new GameObject("Blood");
		PoisonAttackAbility poison = Add<PoisonAttackAbility>(wolf);
		Set(poison, "triggerCollider", trigger);
		Set(poison, "poisonDmgLevels", new float[] { 20f });
		Add<PredatorAbility>(wolf).triggerCollider = trigger;
		SleepAbility sleep = Add<SleepAbility>(wolf);
		sleep.triggerCollider = trigger;
		sleep.button = Make<Button>("SleepButton");
		sleep.sleepSprite = new Sprite();
		AttackAbility attack = Add<AttackAbility>(wolf);
		attack.perLevelDamage = new float[] { 10f };
		attack.enemyHealthBar = Make<Image>("EnemyHealthBar");
		Add<EatAbility>(wolf);
		Add<GrabAbility>(wolf);
		Add<DrinkAbility>(wolf);
		Add<MakeChildAbility>(wolf);
		Add<SuperAttackAbility>(wolf);
		Add<CustomizeAbillity>(wolf).skins = new Material[] { new Material() };
		Add<Health>(wolf);
		Add<Satiety>(wolf);
		Add<Thirst>(wolf);
		Add<PoisonStat>(wolf);
		Add<Sleepinness>(wolf).decrease = 1f;
		// Last, so that the abilities that activate themselves have started when it first blocks them.
		RiseAbillity rise = Add<RiseAbillity>(wolf);
		rise.startModel = Child(wolf.gameObject, "Model");
		rise.ghostDeactiveteAbility = new Ability[] { attack, sprint };
		rise.riseizable = new Riseizable[5];
		Transform mouth = Child(wolf.gameObject, "Mouth").transform;
		for (int i = 0; i < rise.riseizable.Length; i++)
		{
			GameObject model = Make<Animator>("StageModel" + i).gameObject;
			model.AddComponent<Renderer>();
			// The price is 100 times the index, so stage 3 costs 300; only stages 2 and 3 can make
			// children.
			rise.riseizable[i] = new Riseizable { price = 100 * i, changeModel = true, model = model, mouthPositionRise = mouth, canMakeChild = i == 2 || i == 3 };
		}

		scene.enemy = Spawn<Animal>("Enemy", Animal.Side.Enemy, new Vector3(2f, 0f, 0f));
		Add<Health>(scene.enemy);
		// Eight units straight ahead, so a wolf walking forward comes near it.
		scene.deer = Spawn<Animal>("Deer", Animal.Side.Neutral, new Vector3(0f, 0f, 8f));
		Add<MoveAbility>(scene.deer);
		return scene;
	}

	// What Unity's physics would do when something enters or leaves the wolf's trigger.
	public void Enter(GameObject other)
	{
		// The other object must carry a Collider, as Spawn and Make<Collider> give it, or null is
		// sent.
		trigger.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
	}

	public void Exit(GameObject other)
	{
		trigger.SendMessage("OnTriggerExit", other.GetComponent<Collider>());
	}

	static T Spawn<T>(string name, Animal.Side side, Vector3 position) where T : Animal, new()
	{
		T animal = Make<T>(name);
		animal.transform.position = position;
		animal.gameObject.AddComponent<Collider>();
		animal.side = side;
		animal.animator = animal.gameObject.AddComponent<Animator>();
		animal.audioSource = animal.gameObject.AddComponent<AudioSource>();
		return animal;
	}

	static T Make<T>(string name) where T : Component, new()
	{
		return new GameObject(name).AddComponent<T>();
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		// The parent setter keeps the world position, so the child is put back on its parent's
		// origin afterwards.
		child.transform.localPosition = Vector3.zero;
		return child;
	}

	static T Add<T>(Animal animal) where T : Ability, new()
	{
		// Each ability sits on its own child named after its type; its Awake looks upward for the
		// animal.
		return Child(animal.gameObject, typeof(T).Name).AddComponent<T>();
	}

	static void Set(object target, string field, object value)
	{
		// The name must match a private instance field exactly; otherwise GetField gives null and
		// SetValue throws.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}
}
