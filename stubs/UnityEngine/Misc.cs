// Stand-in for Unity 4's UnityEngine: GUI elements, assets, renderers, camera, terrain, animator, audio and particles (no drawing, no sound).
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Texture : Object {}
	public class Font : Object {}
	public class Mesh : Object {}
	public class AudioClip : Object {}

	public class Material : Object {
		public Texture mainTexture;
		internal Material() {}
		public Material(Material source) {
			name = source.name;
			mainTexture = source.mainTexture;
		}
	}

	public class Renderer : Component {
		Material m;
		// each renderer owns its copy
		public Material material { get => m ??= new Material(); set => m = value; }
		internal override void Cloned() {
			if (!(m is null)) m = new Material(m);
		}
	}

	public class SkinnedMeshRenderer : Renderer {
		public Mesh sharedMesh;
	}

	public class GUIText : Behaviour {
		public string text = "";
		public Font font;
	}

	public class GUITexture : Behaviour {
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
		internal Rect Rect() {
			Vector3 p = transform.position, s = transform.localScale;
			float W = Screen.width, H = Screen.height;
			return new Rect(p.x * W - s.x * W / 2 + pixelInset.x, p.y * H - s.y * H / 2 + pixelInset.y, s.x * W + pixelInset.width, s.y * H + pixelInset.height);
		}
		public bool HitTest(Vector3 screenPosition) {
			var r = Rect();
			return screenPosition.x >= r.x && screenPosition.x < r.x + r.width && screenPosition.y >= r.y && screenPosition.y < r.y + r.height;
		}
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60;
		// perspective, vertical field of view, the screen's aspect: (pixel x, pixel y, depth)
		public Vector3 WorldToScreenPoint(Vector3 p) {
			var l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float W = Screen.width, H = Screen.height, k = MathF.Tan(fieldOfView * MathF.PI / 360) * l.z;
			return new Vector3((l.x / (k * W / H) + 1) * W / 2, (l.y / k + 1) * H / 2, l.z);
		}
	}

	// flat ground at the terrain's height
	public class Terrain : Component {
		public static Terrain activeTerrain;
		internal override void Awoken() => activeTerrain = this;
		public float SampleHeight(Vector3 worldPosition) => transform.position.y;
	}

	public class Animator : Behaviour {
		[NonSerialized] Dictionary<string, int> p = new Dictionary<string, int>();
		List<(string par, string msg, int frames, bool repeat)> ev = new List<(string, string, int, bool)>();
		[NonSerialized] List<float> n = new List<float>();
		public void SetInteger(string name, int value) => p[name] = value;
		public void SetBool(string name, bool value) => p[name] = value ? 1 : 0;
		// the clip's event: while the parameter is set, every `frames` frames (or once) send `message`
		public void AddClipEvent(string parameter, string message, int frames, bool repeat) => ev.Add((parameter, message, frames, repeat));
		// frames count at game speed (timeScale a frame)
		internal void Tick() {
			for (int i = 0; i < ev.Count; i++) {
				if (n.Count <= i) n.Add(0);
				var e = ev[i];
				if (!p.TryGetValue(e.par, out var v) || v == 0) n[i] = 0;
				else if (n[i] >= 0 && (n[i] += Time.timeScale) >= e.frames) {
					n[i] = e.repeat ? n[i] - e.frames : -1;
					gameObject.SendMessage(e.msg);
				}
			}
		}
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop, unlike Unity, where it turns false when the clip ends;
		/// no sound is made.
		/// </summary>
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		/// <summary>
		/// Does nothing, while Unity creates a temporary audio object at that point that plays the
		/// clip and then removes itself.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) {}
	}

	public class ParticleSystem : Component {
		public Color startColor = Color.white;
	}
}
