using UnityEngine;

public class SuperAttackAbility : ActiveAbility {
}
