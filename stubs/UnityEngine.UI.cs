// Stand-in for UnityEngine.UI, the engine's UI: only the members the game's scripts call.
namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = new Color(1, 1, 1);
		public Material material;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Text : Graphic
	{
		public string text = "";
	}
}
