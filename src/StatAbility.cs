using UnityEngine;

public class StatAbility : PassiveAbility {
	public float maxValue = 100f;
	public float lowValue = 20f;
	// Loss per second.
	public float decrease;
	float value;
	bool low;

	public float Value
	{
		get
		{
			return value;
		}
		set
		{
			this.value = Mathf.Clamp(value, 0f, maxValue);
			// Called only when the threshold is crossed, so the two calls alternate.
			if (!low && this.value <= lowValue)
			{
				low = true;
				OnLowValue();
			}
			else if (low && this.value > lowValue)
			{
				low = false;
				OnNormalValue();
			}
		}
	}

	protected override void Start()
	{
		base.Start();
		Value = maxValue;
	}

	public override void Act()
	{
		base.Act();
		Value -= decrease * refreshTime;
	}

	protected virtual void OnLowValue()
	{
	}

	protected virtual void OnNormalValue()
	{
	}
}
