// Stand-in for the Unity engine (UnityEngine): scenes, resources, application settings,
// PlayerPrefs kept in a file, the log, settable input and the plain components (camera,
// renderers, audio, animation) that keep their values. Nothing is drawn or played.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Host.LoadScene(sceneName); }
	}
}

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Type[] art = { typeof(Sprite), typeof(AudioClip), typeof(Texture), typeof(Texture2D), typeof(Font), typeof(Material) };

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type type)
		{
			Object found;
			// A stored resource of the wrong type gives null, as in Unity. However, a path that
			// was never stored gives a new, empty asset of any art type and caches it; Unity
			// returns null for a missing path.
			if (Host.resources.TryGetValue(path, out found)) return type.IsInstanceOfType(found) ? found : null;
			if (!art.Contains(type)) return null;
			found = (Object)Activator.CreateInstance(type);
			found.name = path;
			Host.resources[path] = found;
			return found;
		}
		public static T[] LoadAll<T>(string path) where T : Object
		{
			return Host.resources.Where(r => r.Key.StartsWith(path + "/")).Select(r => r.Value).OfType<T>().ToArray();
		}
		public static Object[] FindObjectsOfTypeAll(Type type) { return Host.Find(type, true); }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

	public static class Application
	{
		/// <summary>
		/// Always true in this stub; Unity gives false outside play mode.
		/// </summary>
		public static bool isPlaying { get { return true; } }
		public static string version { get { return "1.0"; } }
		public static RuntimePlatform platform
		{
			get
			{
				RuntimePlatform p;
				// The platform comes from the UNITY_PLATFORM environment variable, and Android is
				// used when it is unset or unparsable. Unity reports the real platform.
				return Enum.TryParse(Environment.GetEnvironmentVariable("UNITY_PLATFORM") ?? "", true, out p) ? p : RuntimePlatform.Android;
			}
		}
		public static string persistentDataPath
		{
			get
			{
				var path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				// Reads PERSISTENT_DATA_PATH, falls back to a folder in the user profile and
				// creates the folder, unlike Unity's fixed per-app path.
				if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".program-game");
				Directory.CreateDirectory(path);
				return path;
			}
		}
		/// <summary>
		/// Only logs the URL; Unity opens it in the browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
		public static void LoadLevel(string name) { Host.LoadScene(name); }
		public static void Quit() { Host.Quit(); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }
		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (System.IO.File.Exists(File))
						foreach (var line in System.IO.File.ReadAllLines(File))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0) values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
						}
				}
				return values;
			}
		}
		internal static void Reload() { values = null; }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { int v; return Values.ContainsKey(key) && int.TryParse(Values[key], out v) ? v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0); }
		public static float GetFloat(string key, float defaultValue)
		{
			float v;
			return Values.ContainsKey(key) && float.TryParse(Values[key], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v) ? v : defaultValue;
		}
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Values.ContainsKey(key) ? Values[key] : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
		public static void SetFloat(string key, float value) { Values[key] = value.ToString("R", System.Globalization.CultureInfo.InvariantCulture); }
		public static void SetString(string key, string value) { Values[key] = value ?? ""; }
		public static void Save()
		{
			// Keys and values are stored escaped, one tab-separated pair per line; nothing reaches
			// the file until Save runs.
			System.IO.File.WriteAllLines(File, Values.Select(p => Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value)));
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public enum KeyCode { None = 0, A = 97, C = 99, D = 100, K = 107, S = 115, W = 119, X = 120, Z = 122, Keypad1 = 257, Keypad2 = 258, Escape = 27 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	/// <summary>Input as settable state: a test or the start presses and releases, then runs a frame.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static Vector2 mouseScrollDelta;
		public static List<Touch> touchList = new List<Touch>();
		static readonly HashSet<int> buttons = new HashSet<int>(), buttonsDown = new HashSet<int>(), buttonsUp = new HashSet<int>();
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();

		public static Touch[] touches { get { return touchList.ToArray(); } }
		public static int touchCount { get { return touchList.Count; } }
		public static Touch GetTouch(int index) { return touchList[index]; }
		public static bool GetMouseButtonDown(int button) { return buttonsDown.Contains(button); }
		public static bool GetMouseButtonUp(int button) { return buttonsUp.Contains(button); }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }

		public static void SetMouseButton(int button, bool pressed)
		{
			if (pressed && buttons.Add(button)) buttonsDown.Add(button);
			if (!pressed && buttons.Remove(button)) buttonsUp.Add(button);
		}
		public static void SetKey(KeyCode key, bool pressed)
		{
			if (pressed) keys.Add(key);
			else if (keys.Remove(key)) keysUp.Add(key);
		}
		/// <summary>
		/// Down, up and scroll states last only until the host ends the frame, mirroring Unity's
		/// per-frame reset.
		/// </summary>
		internal static void EndFrame() { buttonsDown.Clear(); buttonsUp.Clear(); keysUp.Clear(); mouseScrollDelta = Vector2.zero; }
		internal static void Reset() { EndFrame(); buttons.Clear(); keys.Clear(); touchList.Clear(); mousePosition = Vector3.zero; }
	}

	public static class Screen
	{
		public static int width = 750;
		public static int height = 1334;
	}

	public static class SystemInfo
	{
		public static int graphicsMemorySize { get { return 1024; } }
	}

	public static class GUI
	{
		/// <summary>
		/// Always false and draws nothing, whereas Unity draws the button and reports clicks.
		/// </summary>
		public static bool Button(Rect position, string text) { return false; }
	}

	public class Camera : Behaviour
	{
		public static Camera main;
		public float orthographicSize = 5;
		public bool orthographic = true;

		float UnitsPerPixel { get { return 2 * orthographicSize / Screen.height; } }
		/// <summary>
		/// Assumes an unrotated orthographic camera, with the view height at 2 × orthographicSize
		/// units; Unity applies the camera's full projection.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			var c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, p.z + c.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			var c = transform.position;
			return new Vector3((p.x - c.x) / UnitsPerPixel + Screen.width / 2f, (p.y - c.y) / UnitsPerPixel + Screen.height / 2f, p.z - c.z);
		}
	}

	public class Canvas : Behaviour
	{
		public int sortingOrder;
		/// <summary>
		/// Does nothing in this stub.
		/// </summary>
		public static void ForceUpdateCanvases() { }
	}
	public class CanvasGroup : Behaviour { public float alpha = 1; public bool interactable = true; }
	public class CanvasRenderer : Component { public float alpha = 1; public void SetAlpha(float a) { alpha = a; } public float GetAlpha() { return alpha; } }

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
		public static Shader Find(string name) { Shader s; if (!shaders.TryGetValue(name, out s)) shaders[name] = s = new Shader { name = name }; return s; }
	}
	public class Texture : Object { public int width = 64, height = 64; }
	public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }
	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) { this.width = width; this.height = height; }
		/// <summary>
		/// These do nothing: no pixels are read or uploaded, unlike Unity.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
	}
	public class Sprite : Object { public Rect rect = new Rect(0, 0, 64, 64); public Texture2D texture; }
	public class Font : Object { }
	public class AudioClip : Object { public float length; }

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		readonly Dictionary<string, object> properties = new Dictionary<string, object>();
		public Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; color = source.color; name = source.name; foreach (var p in source.properties) properties[p.Key] = p.Value; }
		public float GetFloat(string n) { object v; return properties.TryGetValue(n, out v) && v is float ? (float)v : 0; }
		public void SetFloat(string n, float value) { properties[n] = value; }
		public void SetColor(string n, Color value) { properties[n] = value; }
		public void SetTexture(string n, Texture value) { properties[n] = value; }
	}

	public class Renderer : Component
	{
		Material shared;
		public bool enabled = true;
		public int sortingOrder, sortingLayerID;
		public string sortingLayerName = "Default";
		public Material material { get { return shared ?? (shared = new Material { name = "Default" }); } set { shared = value; } }
	}
	public class SpriteRenderer : Renderer { public Sprite sprite; public Color color = Color.white; public bool flipX; }
	public class MeshRenderer : Renderer { }
	public class TextMesh : Component { public string text = ""; public Font font; public Color color = Color.white; }
	public class ParticleSystem : Component { public bool isPlaying; public void Play() { isPlaying = true; } public void Stop() { isPlaying = false; } }
	public class BoxCollider2D : Behaviour { }
	public class PolygonCollider2D : Behaviour { }

	public class AudioListener : Behaviour { public static float volume = 1; }
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop, even after the clip's length has passed; in Unity it
		/// turns false when a non-looping clip ends.
		/// </summary>
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
	}

	public class AnimationClip : Object { public float length = 1; }
	public class RuntimeAnimatorController : Object { public AnimationClip[] animationClips = new AnimationClip[0]; }
	public struct AnimatorStateInfo
	{
		internal string state;
		public bool IsName(string name) { return state == name; }
	}
	public class Animator : Behaviour
	{
		public float speed = 1;
		public RuntimeAnimatorController runtimeAnimatorController;
		string state = "";
		/// <summary>
		/// Only records the state name. No time passes, so a state never ends or moves on as it
		/// would in Unity.
		/// </summary>
		public void Play(string stateName, int layer, float normalizedTime) { state = stateName; }
		public void CrossFade(string stateName, float transitionDuration) { state = stateName; }
		public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime) { state = stateName; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { state = state }; }
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, int i) { fields.Add(new KeyValuePair<string, string>(fieldName, i.ToString())); }
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}

	/// <summary>A web request that really posts the form; isDone turns true when the answer is in.</summary>
	public class WWW
	{
		readonly System.Threading.Tasks.Task<string> request;
		public WWW(string url, WWWForm form)
		{
			var client = new System.Net.Http.HttpClient { Timeout = TimeSpan.FromSeconds(10) };
			request = client.PostAsync(url, new System.Net.Http.FormUrlEncodedContent(form.fields)).ContinueWith(t => t.Result.EnsureSuccessStatusCode().Content.ReadAsStringAsync().Result);
		}
		public bool isDone { get { return request.IsCompleted; } }
		public string error { get { return request.IsFaulted ? request.Exception.GetBaseException().Message : null; } }
		public string text { get { return request.Status == System.Threading.Tasks.TaskStatus.RanToCompletion ? request.Result : ""; } }
	}
}
