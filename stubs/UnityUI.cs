// Stand-in for Unity's UI and event system (UnityEngine.UI, UnityEngine.EventSystems): the state
// of texts, images and toggles, and the pointer click that the host sends.
namespace UnityEngine.UI {

	public class Text : Component {
		public string text = "";
	}

	public class Image : Component {
		public Color color = Color.white;
		public Sprite sprite;
	}

	public class Toggle : Component {
		public bool isOn;
	}
}

namespace UnityEngine.EventSystems {

	public class PointerEventData {
		public int clickCount;
	}

	public interface IPointerClickHandler {
		void OnPointerClick (PointerEventData eventData);
	}
}
