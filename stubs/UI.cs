// Stand-in for UnityEngine.UI: the button and the image that the game's scripts and UI classes use.
namespace UnityEngine.UI
{
	public class Button : Component
	{
		public bool interactable = true;
	}

	public class Image : Component
	{
		public Color color;
		public Sprite sprite;
		public float fillAmount;
	}
}
