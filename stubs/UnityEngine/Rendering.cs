// Engine stand-in (Unity): what the renderer and the speaker would show. Nothing is drawn or
// played; the host reads these to show what is in view and what sounds.
namespace UnityEngine {
	public class Texture : Object {
		public int width, height;
	}

	/// <summary>Holds its pixels.</summary>
	public class Texture2D : Texture {
		Color[] pixels;
		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}
		public Color GetPixel(int x, int y) { return pixels[y * width + x]; }
		public void SetPixel(int x, int y, Color c) { pixels[y * width + x] = c; }
		public void Apply() { }
	}

	public class Shader : Object {
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object {
		public Shader shader;
		public Color color = Color.white;
		public Material(Shader shader) { this.shader = shader; }
	}

	public class Renderer : Behaviour {
		public Material sharedMaterial;
		bool own_material;
		/// <summary>The renderer's own copy, named "name (Instance)", made on first use.</summary>
		public Material material {
			get {
				if (!own_material && sharedMaterial != null) {
					sharedMaterial = Instantiate(sharedMaterial);
					sharedMaterial.name = sharedMaterial.name.Replace("(Clone)", " (Instance)");
				}
				own_material = true;
				return sharedMaterial;
			}
			set {
				sharedMaterial = value;
				own_material = true;
			}
		}
	}
	public class MeshRenderer : Renderer { }

	public class Camera : Behaviour {
		public float farClipPlane = 1000;
	}
	public class FlareLayer : Behaviour { }
	public class Light : Behaviour { }

	public enum TextAlignment { Center }
	public enum TextAnchor { MiddleCenter }

	public class TextMesh : Component {
		public string text;
		public TextAlignment alignment;
		public TextAnchor anchor;
		public float characterSize = 1, lineSpacing = 1;
		public int fontSize;
		public Color color = Color.white;
	}

	public class AudioClip : Object {
		public float length;
		public AudioClip(string name, float length) {
			this.name = name;
			this.length = length;
		}
	}

	/// <summary>"Plays" its clip for the clip's length in game time, or on and on when looping.</summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool playOnAwake = true, loop;
		public float volume = 1, pitch = 1, spatialBlend;
		bool playing;
		float play_started;
		public void Play() {
			playing = clip != null;
			play_started = Time.time;
		}
		public void Stop() { playing = false; }
		public bool isPlaying { get { return playing && (loop || Time.time - play_started < clip.length); } }
	}

	public static class AudioListener {
		public static float volume = 1;
		public static bool pause;
	}
}

namespace UnityEngine.UI {
	/// <summary>Holds the namespace that show_settings names; nothing in it is used.</summary>
	class Graphic { }
}
