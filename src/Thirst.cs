using UnityEngine;

public class Thirst : StatAbility {
}
