using UnityEngine;
using System.Collections.Generic;

public class Ability : MonoBehaviour {
	public Animal animal;
	public int level;
	// Seconds between Acts; the same as a frame, so a passive ability acts once a frame.
	public float refreshTime = 0.1f;
	public bool playerAbility;
	public bool inMenu;
	public bool active;
	public List<object> deactivators = new List<object>();
	protected List<object> activators = new List<object>();

	protected virtual void Awake()
	{
		// Listed at Awake, so GetAbility works in every Start.
		animal = GetComponentInParent<Animal>();
		animal.abilities.Add(this);
	}

	protected virtual void Start()
	{
		playerAbility = animal == Player.Instance;
		UpdateLevel();
		UpdateState();
	}

	public virtual void Act()
	{
	}

	public virtual void UpdateLevel()
	{
	}

	public virtual void UpdateState()
	{
		// Active needs at least one activator and no deactivator; a single deactivator outweighs
		// any number of activators.
		active = activators.Count > 0 && deactivators.Count == 0;
	}

	public T GetAbility<T>() where T : Ability
	{
		return animal.GetAbility<T>();
	}

	public virtual bool CheckItem(GameObject item)
	{
		return false;
	}

	public virtual void UncheckItem(GameObject item)
	{
	}

	public void AddActivator(object activator)
	{
		AddOnce(activators, activator);
	}

	public bool RemoveActivator(object activator)
	{
		bool removed = activators.Remove(activator);
		UpdateState();
		return removed;
	}

	public int GetActivatorsCount()
	{
		return activators.Count;
	}

	public void AddDeactivator(object deactivator)
	{
		AddOnce(deactivators, deactivator);
	}

	public void RemoveDeactivator(object deactivator)
	{
		deactivators.Remove(deactivator);
		UpdateState();
	}

	/// <summary>
	/// A key is listed at most once, so one Remove clears it; the state refreshes even for a
	/// repeated key.
	/// </summary>
	void AddOnce(List<object> keys, object key)
	{
		if (!keys.Contains(key))
		{
			keys.Add(key);
		}
		UpdateState();
	}
}
