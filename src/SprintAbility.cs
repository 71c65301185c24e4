/*
 * A sprint that outside code turns on and off with Enable and Disable. These multiply, and later
 * divide, each listed MoveAbility's speed multiplier by the current level's factor, and start or
 * stop the speed lines and trails. Act drains endurance each tick while sprinting. Once endurance
 * reaches zero, Act makes the button non-interactable and ends the sprint.
 */
using UnityEngine;
using UnityEngine.UI;

public class SprintAbility : PassiveAbility {
	private bool isSprintActivated;
	[SerializeField] private MoveAbility[] moveAbilitys;
	Endurance endurance;
	public float enduranceDecrease = 5;
	float startTime;
	public Button button;

	public ParticleSystem leftLine;
	public ParticleSystem rightLine;
	public TrailRenderer leftTrail;
	public TrailRenderer rightTrail;

	public float[] perLevelSpeedMultipliers;

	public GameObject speed;
	
	protected override void Start()
	{
		base.Start();
		endurance = GetAbility<Endurance>();
	}
	
	public void Enable()
	{
		// isSprintActivated makes the multiplier apply once and be removed once. The level must
		// stay the same between Enable and Disable for the division to undo the multiplication.
		if (!isSprintActivated && endurance.Value > 0)
		{
			isSprintActivated = true;
			if (moveAbilitys.Length > 1)
			{
				for (int i = 0; i < moveAbilitys.Length; i++)
				{
					moveAbilitys[i].speedMultiplyer *= perLevelSpeedMultipliers[level];


				}
			}
			else
			{
				moveAbilitys[0].speedMultiplyer *= perLevelSpeedMultipliers[level];
			}




			if (leftLine != null)
			{
				leftLine.Play();
			}
			if (rightLine != null)
			{
				rightLine.Play();
			}
			if (leftTrail != null)
			{
				leftTrail.time = 2f;
			}
			if (rightTrail != null)
			{
				rightTrail.time = 2f;
			}
		}
	}

	public void Disable()
	{
		if (isSprintActivated)
		{
			if (moveAbilitys.Length > 1)
			{
				for (int i = 0; i < moveAbilitys.Length; i++)
				{
					moveAbilitys[i].speedMultiplyer /= perLevelSpeedMultipliers[level];
					
				}
			}
			else
			{
				moveAbilitys[0].speedMultiplyer /= perLevelSpeedMultipliers[level];
			}
			active = false;

			if (leftLine != null)
			{
				leftLine.Stop();
			}
			if (rightLine != null)
			{
				rightLine.Stop();
			}
			if (leftTrail != null)
			{
				leftTrail.time = 0f;
			}
			if (rightTrail != null)
			{
				rightTrail.time = 0f;
			}
			isSprintActivated = false;
		}
	}

	public override void Act()
	{
		base.Act();
		if (inMenu)
			return;
		if (isSprintActivated)
		{
			speed.SetActive(true);
			animal.animator.SetTrigger("run");
			// The drain goes through Change, so it is skipped while Endurance has any deactivator.
			endurance.Change(-enduranceDecrease * refreshTime);
		}
		else
		{
			speed.SetActive(false);
		}
		if (endurance.Value <= 0)
		{
			button.interactable = false;
			Disable();
		}
		else
		{
			button.interactable = true;
		}
	}
}
