// Stand-in for the Unity engine's rendering, physics and animation components. Nothing is drawn or
// simulated here: they hold the state that the game reads and writes, and the host sets isVisible.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material {
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Renderer : Component {
		public Material material = new Material();
		public bool isVisible;

		internal override void CopyFrom(Component original, Dictionary<Object, Object> map) {
			Renderer r = (Renderer)original;
			material.color = r.material.color;
			isVisible = r.isVisible;
		}
	}

	public class Collider : Component {
	}

	public enum WrapMode {
		Once = 1
	}

	public class AnimationState {
		public float speed = 1;
		public WrapMode wrapMode;
	}

	public class Animation : Behaviour {
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public bool isPlaying { get; private set; }

		public AnimationState this[string name] {
			get {
				AnimationState state;
				if (!states.TryGetValue(name, out state)) {
					state = states[name] = new AnimationState();
				}
				return state;
			}
		}

		public bool Play(string animation) {
			isPlaying = this[animation] != null;
			return isPlaying;
		}

		public void Stop() {
			isPlaying = false;
		}
	}
}
