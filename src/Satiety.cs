using UnityEngine;

public class Satiety : StatAbility {
}
