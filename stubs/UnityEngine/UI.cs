// Stand-in for Unity's UI components (UnityEngine.UI) and an empty UnityEngine.SocialPlatforms.
namespace UnityEngine.UI
{
	public class Text : Behaviour {
		public string text = "";
	}

	public class Slider : Behaviour {
		public float value;
	}

	public class Image : Behaviour {
		public Sprite overrideSprite;
	}

	public class Button : Behaviour {
		public Image image { get { return GetComponent<Image>(); } }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform {
	}
}
