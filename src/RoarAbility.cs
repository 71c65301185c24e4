/*
 * A howl with a per-level cooldown that keeps itself as its own activator. Each use restores a
 * quarter of maximum endurance and spawns an effect half a unit above the animal that is destroyed
 * after one second.
 */
using UnityEngine;

public class RoarAbility : ActiveAbility {

	Endurance endurance;

	[SerializeField] private btnCd buttonCooldown;
	[SerializeField] private float[] cooldownPerLevel;

    public GameObject bloodd;

	
	protected override void Start()
	{
		base.Start();
		endurance = animal.GetAbility<Endurance>();
		AddActivator(this);
	}
	public override void UpdateLevel()
	{
		base.UpdateLevel();
		coolDown = cooldownPerLevel[level];
	}
	public override void Act()
	{

		base.Act();
		animal.animator.SetTrigger("howl");
		buttonCooldown.SetTimer(cooldownPerLevel[level]);
		endurance.Value += endurance.maxValue * 0.25f;

        GameObject blood = Instantiate(bloodd);
        blood.transform.position = new Vector3(transform.position.x, transform.position.y + 0.5f, transform.position.z);
        
        Destroy(blood, 1f);
    }

}
