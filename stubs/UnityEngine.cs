// Stand-in for the Unity engine (UnityEngine), which can't be had here: only the members that the game
// and its start call. Objects, components, coroutines run frame by frame, input, screen, placeholder
// resources, sound flags, PlayerPrefs kept in a plain text file, and console lines for what a phone
// would do (log, open a URL, vibrate). There is no renderer and no sound device.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
	}

	public class GameObject : Object {
		static readonly List<GameObject> all = new List<GameObject>();
		readonly List<Component> components = new List<Component>();
		public Transform transform = new Transform();
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name){
			this.name = name;
			all.Add(this);
		}

		public GameObject gameObject { get { return this; } }

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>(){
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>(){
			return components.OfType<T>().ToArray();
		}

		public void SetActive(bool value){
			activeSelf = value;
		}

		/// <summary>The newest active object of that name, or null.</summary>
		public static GameObject Find(string name){
			return all.LastOrDefault(o => o.activeSelf && o.name == name);
		}

		internal IEnumerable<Component> Components { get { return components; } }
	}

	public class Transform {
		public Vector3 position;
	}

	public class Component : Object {
		public GameObject gameObject;

		public T GetComponent<T>(){
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>(){
			return gameObject.GetComponents<T>();
		}

		/// <summary>Calls the method of that name, even a private one, on every component of the object.</summary>
		public void SendMessage(string methodName){
			foreach(Component component in gameObject.Components.ToList()){
				MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
				if(method != null){
					Invoke(method, component, null);
				}
			}
		}

		internal static object Invoke(MethodInfo method, object target, object[] args){
			try {
				return method.Invoke(target, args);
			} catch(TargetInvocationException e) {
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}
	}

	public class MonoBehaviour : Component {
		class Routine {
			public IEnumerator body;
			public double resumeAt;
		}

		static readonly List<Routine> waiting = new List<Routine>();
		static double now;

		public void StartCoroutine(IEnumerator routine){
			Step(new Routine { body = routine });
		}

		public void StartCoroutine(string methodName){
			StartCoroutine(methodName, null);
		}

		public void StartCoroutine(string methodName, object value){
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			object[] args = method.GetParameters().Length == 0 ? null : new object[] { value };
			StartCoroutine((IEnumerator)Invoke(method, this, args));
		}

		// Runs the coroutine up to its next yield; a WaitForSeconds resumes it once that much game time
		// has passed, anything else on the next frame.
		static void Step(Routine routine){
			if(!routine.body.MoveNext()){
				return;
			}
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.resumeAt = now + (wait == null ? 0.0 : wait.seconds);
			waiting.Add(routine);
		}

		/// <summary>The end of a frame for the player: resumes the coroutines that are due, then moves game time on by deltaTime.</summary>
		public static void AdvanceFrame(float deltaTime){
			Time.deltaTime = deltaTime;
			foreach(Routine routine in waiting.ToList()){
				if(routine.resumeAt <= now + 1e-6 && waiting.Remove(routine)){
					Step(routine);
				}
			}
			now += deltaTime;
		}

		public static bool CoroutinesWaiting { get { return waiting.Count > 0; } }

		/// <summary>Drops every coroutine, as Unity does when a scene is unloaded.</summary>
		public static void StopAllCoroutinesEverywhere(){
			waiting.Clear();
		}
	}

	public class WaitForSeconds {
		public readonly float seconds;

		public WaitForSeconds(float seconds){
			this.seconds = seconds;
		}
	}

	public static class Time {
		public static float deltaTime;
	}

	public static class Input {
		public static Vector3 mousePosition;
		/// <summary>Set by the player for the one frame in which a touch is released.</summary>
		public static bool mouseButtonUp;

		public static bool GetMouseButtonUp(int button){
			return button == 0 && mouseButtonUp;
		}
	}

	public static class Screen {
		public static int width = 600;
		public static int height = 1024;
	}

	public struct Vector2 {
		public float x;
		public float y;

		public Vector2(float x, float y){
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z){
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a){
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	/// <summary>A placeholder: the game's art is not part of this code, so a sprite is only its resource path.</summary>
	public class Sprite : Object {
	}

	public class Material {
		public Color color = new Color(1f, 1f, 1f, 1f);
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
		public Material material { get; } = new Material();
	}

	public class AudioSource : Component {
		public bool isPlaying { get; private set; }

		public void Play(){
			isPlaying = true;
		}

		public void Stop(){
			isPlaying = false;
		}
	}

	public static class Resources {
		public static T Load<T>(string path) where T : Object, new() {
			return new T { name = path };
		}

		public static void UnloadUnusedAssets(){
		}
	}

	/// <summary>Keys kept in memory and written by Save to a plain text file in the working directory, which the next run reads back.</summary>
	public static class PlayerPrefs {
		const string FILE = "playerprefs.txt";
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		static readonly Dictionary<string, string> strings = new Dictionary<string, string>();

		static PlayerPrefs(){
			if(!File.Exists(FILE)){
				return;
			}
			foreach(string line in File.ReadAllLines(FILE)){
				string[] parts = line.Split('\t', 3);
				if(parts[0] == "int"){
					ints[parts[1]] = int.Parse(parts[2]);
				}else{
					strings[parts[1]] = parts[2];
				}
			}
		}

		public static int GetInt(string key, int defaultValue = 0){
			return ints.TryGetValue(key, out int value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value){
			ints[key] = value;
		}

		public static string GetString(string key){
			return strings.TryGetValue(key, out string value) ? value : "";
		}

		public static void SetString(string key, string value){
			strings[key] = value;
		}

		public static void DeleteAll(){
			ints.Clear();
			strings.Clear();
		}

		public static void Save(){
			File.WriteAllLines(FILE, ints.Select(p => "int\t" + p.Key + "\t" + p.Value)
				.Concat(strings.Select(p => "string\t" + p.Key + "\t" + p.Value)));
		}
	}

	public static class Debug {
		public static void Log(object message){
			Console.Error.WriteLine(message);
		}
	}

	public static class Application {
		public static void OpenURL(string url){
			Console.WriteLine("Application: would open the URL " + url);
		}
	}

	public static class Handheld {
		public static void Vibrate(){
			Console.WriteLine("Handheld: would vibrate");
		}
	}
}
