using UnityEngine;
using UnityEngine.UI;

public class AttackAbility : ActiveAbility {
	public float damage;
	public float[] perLevelDamage;
	public Image enemyHealthBar;

	protected override void Start()
	{
		base.Start();
		// It activates itself, so it stays active until something deactivates it.
		AddActivator(this);
	}

	public void ShowEnemyHealth(float fraction)
	{
		enemyHealthBar.fillAmount = fraction;
	}
}
