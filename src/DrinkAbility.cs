using UnityEngine;

public class DrinkAbility : ActiveAbility {
}
