using UnityEngine;
using UnityEngine.UI;

public class ActiveAbility : Ability {
	public Button button;
	public float coolDown;
	bool coolingDown;
	float coolDownEnd;

	protected virtual void Update()
	{
		if (coolingDown && Time.time >= coolDownEnd)
		{
			coolingDown = false;
			UpdateState();
		}
	}

	public override void Act()
	{
		coolingDown = true;
		coolDownEnd = Time.time + coolDown;
		UpdateState();
	}

	public override void UpdateState()
	{
		base.UpdateState();
		active = active && !coolingDown;
		// The ability is shown while something activates it, and its button while it can be used.
		gameObject.SetActive(GetActivatorsCount() > 0);
		if (button != null)
		{
			button.gameObject.SetActive(active);
		}
	}
}
