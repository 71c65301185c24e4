using UnityEngine;

public class Sleepinness : StatAbility {

	public void Regen(float amount)
	{
		Value += amount;
	}

	protected override void OnLowValue()
	{
		base.OnLowValue();
		// Running low forces sleep, which needs a SleepAbility on the same animal.
		GetAbility<SleepAbility>().ForcedSleep();
	}
}
