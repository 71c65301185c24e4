/// <summary>
/// Its names form PlayerPrefs keys: Grow is saved under mission_Grow.
/// </summary>
public enum TaskType { Grow }
