/*
 * Drives the animal from moveDirection on each Act tick: y moves it forward or back, x turns it,
 * and both feed the animator. Update runs every frame. It plays or stops the move sound by how far
 * the animal travelled since the last frame. For a neutral animal it also walks slowly forward
 * while the Player-tagged object is within 4 units.
 */
using UnityEngine;

public class MoveAbility : PassiveAbility {
	public float moveSpeed = 1f;
	public float speedMultiplyer = 1f;
	public float rotateSpeed = 90f;
	public float maxMoveBackSpeed = 0.3f;


	public Vector3 moveDirection;
	public bool acceptVelocity;
	public AudioClip moveSound;
	bool moveSoundPlaying;
	Vector3 lastPosition;
	float velocity;
	RiseAbillity riseAbillity;
	public GameObject player;

	protected override void Start()
	{
		base.Start();
		riseAbillity = GetAbility<RiseAbillity>();
	}

	public override void Act()
	{

		base.Act();
		CheckMoveDirection();
		Move();
		UpdateAnimation();
	}

	protected virtual void Update()
	{
		if(moveSound != null)
		{
			// This is the squared distance per frame divided by refreshTime. Separate start (above
			// 0.3) and stop (below 0.2) thresholds keep the sound from flickering around a single
			// cutoff.
			velocity = (lastPosition - animal.transform.position).sqrMagnitude / refreshTime;
			if (velocity > 0.3f)
			{
				if (!moveSoundPlaying)
				{
					animal.audioSource.PlayOneShot (moveSound, 10f);
					moveSoundPlaying = true;
				}
			}
			else if(velocity < 0.2f && animal.audioSource.isPlaying && moveSoundPlaying)
			{
				moveSoundPlaying = false;
				animal.audioSource.Stop();
			}
		}
		lastPosition = animal.transform.position;

		if (animal.side == Animal.Side.Neutral)
		{
			if (player == null)
			{
				player = GameObject.FindGameObjectWithTag("Player");
			}
			float dist = Vector3.Distance (transform.position, player.transform.position);
			if (dist < 4f)
			{
				animal.transform.Translate(Vector3.forward * 0.9f * speedMultiplyer * Time.deltaTime);
				animal.animator.SetFloat("moveForward", 0.1f);
			}
			else
			{
				animal.animator.SetFloat("moveForward", 0);
			}
		}
	}

	protected virtual void Move()
	{
		animal.transform.Translate(Vector3.forward * moveDirection.y * moveSpeed * speedMultiplyer * refreshTime);
		animal.transform.Rotate(Vector3.up * moveDirection.x * rotateSpeed * refreshTime);
	}

	protected virtual void CheckMoveDirection()
	{

		if (moveDirection.y < 0)
		{
			// Backward input is scaled down first; with the default maxMoveBackSpeed, a y of -1
			// becomes -0.3. The vector is then clamped to length 1.
			moveDirection.y *= maxMoveBackSpeed;
		}
		
		if (moveDirection.y > 0.4)
		{
			animal.animator.SetTrigger("run");
		}
		if (moveDirection.magnitude > 1f)
		{
			moveDirection.Normalize();
		}

	}

	protected void UpdateAnimation()
	{
		float x = Mathf.Lerp(animal.animator.GetFloat("moveForward"), moveDirection.y * speedMultiplyer, Time.deltaTime * 12);
		animal.animator.SetFloat("moveForward", x);
		animal.animator.SetFloat("rotate", moveDirection.x);
	}
}
