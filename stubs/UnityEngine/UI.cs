// A stand-in for Unity's UI, which is not rebuilt: only the members that the scripts in src/ call.
namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
		public Sprite sprite;
		public Color32 color = new Color32(255, 255, 255, 255);
	}

	public class Text : MonoBehaviour
	{
		public string text;
		public int fontSize;
	}

	public class Button : MonoBehaviour
	{
		/// <summary>
		/// The Image on the button's own object.
		/// </summary>
		public Image image { get { return GetComponent<Image>(); } }
	}

	public class Slider : MonoBehaviour
	{
		public float value;
		public RectTransform handleRect;
	}
}
