using UnityEngine;

public class MakeChildAbility : ActiveAbility {
}
