using UnityEngine;

public class RiseShop : MonoBehaviour {
}
