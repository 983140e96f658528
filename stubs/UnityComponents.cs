// Stand-in for Unity's (UnityEngine) sound, sprite, collider and layout components. Nothing is
// heard or drawn; they keep the state the scripts set.
using System;

namespace UnityEngine {

	public class AudioSource : Component {
		private bool playing;

		public bool isPlaying {
			get { return playing; }
		}

		public void Play () {
			playing = true;
		}

		public void Stop () {
			playing = false;
		}
	}

	public class Sprite : Object {
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
	}

	public class Collider2D : Component {
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2 (1f, 1f);
		public Vector2 offset;

		// The box is moved, turned and scaled with its object.
		internal bool Holds (Vector2 point) {
			Vector2 d = point - (Vector2)transform.position;
			double turn = -transform.rotation.eulerAngles.z * Math.PI / 180.0;
			double x = (d.x * Math.Cos (turn) - d.y * Math.Sin (turn)) / transform.localScale.x;
			double y = (d.x * Math.Sin (turn) + d.y * Math.Cos (turn)) / transform.localScale.y;
			return Math.Abs (x - offset.x) <= size.x / 2 && Math.Abs (y - offset.y) <= size.y / 2;
		}
	}

	public class RectTransform : Component {
		public Vector2 sizeDelta;
		public Vector2 anchoredPosition;
	}
}
