using UnityEngine;
using System.Collections.Generic;

public class Animal : MonoBehaviour {
	public enum Side { Ally, Enemy, Neutral }

	public Side side;
	public List<Ability> abilities = new List<Ability>();
	public Animator animator;
	public AudioSource audioSource;

	/// <summary>
	/// Returns the first listed match, subclasses included, or null when there is none.
	/// </summary>
	public T GetAbility<T>() where T : Ability
	{
		foreach (Ability ability in abilities)
		{
			if (ability is T)
			{
				return (T)ability;
			}
		}
		return null;
	}
}
