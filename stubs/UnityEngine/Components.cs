// Stand-in for the Unity engine's built-in components: camera, rendering, particles, animator and audio.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Camera : Behaviour {
		public static Camera main {
			get {
				foreach(GameObject go in GameObject.FindGameObjectsWithTag("MainCamera")) {
					Camera camera = go.GetComponent<Camera>();
					if(camera != null) return camera;
				}
				return null;
			}
		}

		/// <summary>One world unit per pixel, centred on the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(p.x - Screen.width / 2f + c.x, p.y - Screen.height / 2f + c.y, 0);
		}

		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(p.x - c.x + Screen.width / 2f, p.y - c.y + Screen.height / 2f, 0);
		}
	}

	public class Texture : Object {
		public int width, height;
		public Texture(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object {
		public Sprite(string name) { this.name = name; }
	}

	public class Material : Object {
		public Color color = Color.white;
		public Texture mainTexture;
		Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
		public Material() { }
		public Material(Material source) {
			color = source.color;
			mainTexture = source.mainTexture;
			scales = new Dictionary<string, Vector2>(source.scales);
		}
		public void SetTextureScale(string name, Vector2 scale) { scales[name] = scale; }
		public Vector2 GetTextureScale(string name) { return scales.TryGetValue(name, out Vector2 s) ? s : new Vector2(1, 1); }
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer {
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class ParticleSystem : Component {
		public bool enableEmission = true;
		public bool loop = true;
		public void Clear() { }
	}

	public struct AnimatorStateInfo {
		internal string state;
		public float normalizedTime;
		public bool IsName(string name) { return state == name; }
	}

	public class Animator : Behaviour {
		internal string state = "";
		internal float time;
		public void Play(string stateName) { state = stateName; time = 0; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) {
			return new AnimatorStateInfo { state = state, normalizedTime = time / 1f };
		}
	}

	public class AudioClip : Object {
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		bool playing;
		float time;
		public bool isPlaying { get { return playing; } }

		public void Play() {
			playing = true;
			time = 0;
			PlayClipAtPoint(clip, transform.position);
		}
		public void Stop() { playing = false; }

		internal void Advance(float seconds) {
			if(!playing || loop || clip == null) return;
			time += seconds;
			if(time >= clip.length) playing = false;
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) {
			Console.WriteLine("sound: " + (clip == null ? "" : clip.name));
		}
	}
}
