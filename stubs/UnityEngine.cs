// Stand-in for the Unity engine (UnityEngine), not Unity itself: it draws nothing, keeps objects,
// their hierarchy and values, and runs time in frames when the host calls Engine.Pass.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		/// <summary>
		/// Prints at most two decimals and drops trailing zeros; Unity's Vector3 prints a fixed
		/// number of decimals.
		/// </summary>
		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Quaternion
	{
		public static Quaternion identity => default;
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>
		/// The rotation is ignored here, while Unity applies it to the copy.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy					= (GameObject)Instantiate(original);
			copy.transform.position			= position;
			return copy;
		}

		// копия объекта с детьми и компонентами; ссылки на части оригинала ведут на части копии, как у префаба
		public static Object Instantiate(Object original)
		{
			// Unlike in Unity, no Awake or OnEnable runs on the copy; its scripts only wait for
			// Start in a later Pass.
			var map							= new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy					= Copy((GameObject)original, map);
			foreach (Component component in map.Values.OfType<Component>())
				for (Type type = component.GetType(); type != typeof(Object); type = type.BaseType)
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (field.GetValue(component) is object value && map.TryGetValue(value, out object part))
							field.SetValue(component, part);
			copy.transform.parentField		= null;
			return copy;
		}

		static GameObject Copy(GameObject original, Dictionary<object, object> map)
		{
			GameObject copy					= (GameObject)original.MemberwiseClone();
			map[original]					= copy;
			copy.components					= original.components.ConvertAll(component => {
				Component part				= (Component)component.MemberwiseClone();
				map[component]				= part;
				if (part is MonoBehaviour behaviour)
					Engine.starting.Add(behaviour);
				return part;
			});
			copy.transform.children			= original.transform.children.ConvertAll(child => Copy(child.gameObject, map).transform);
			return copy;
		}

		// по истечении времени объект покидает родителя
		public static void Destroy(Object obj, float t = 0f)
		{
			// Only detaches the object from its parent, and only a GameObject can be passed; Unity
			// destroys the object, or removes a component that is passed in.
			Engine.After(t, () => ((GameObject)obj).transform.SetParent(null));
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component
	{
		public void Invoke(string methodName, float time)
		{
			Engine.After(time, () => Call(methodName));
		}

		int stops;

		// идет до первого yield, WaitForSeconds продолжает его по прошествии времени
		public void StartCoroutine(IEnumerator routine) => Resume(routine, stops);

		public void StopAllCoroutines() => stops++;

		void Resume(IEnumerator routine, int run)
		{
			// A yield of anything but WaitForSeconds, null included, is due at once, so inside
			// Pass the routine resumes in the same frame; Unity waits for the next frame.
			if (run == stops && routine.MoveNext())
				Engine.After((routine.Current as WaitForSeconds)?.seconds ?? 0, () => Resume(routine, run));
		}

		internal void Call(string method)
		{
			GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components	= new List<Component>();
		public bool activeSelf { get; private set; } = true;

		public GameObject()
		{
			AddComponent<Transform>();
		}

		public Transform transform => (Transform)components[0];
		/// <summary>
		/// Only sets the flag: children keep their own activeSelf and no OnEnable or OnDisable
		/// runs, unlike Unity's hierarchy activation.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		// RectTransform заменяет собой Transform объекта
		public T AddComponent<T>() where T : Component, new()
		{
			T component						= new T { gameObject = this };
			if (component is RectTransform rect && components.Count > 0)
				rect.Take(transform);
			else
				components.Add(component);
			if (component is MonoBehaviour behaviour)
				Engine.starting.Add(behaviour);
			return component;
		}
	}

	public class Transform : Component
	{
		internal Transform parentField;
		internal List<Transform> children	= new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale			= Vector3.one;

		public Transform parent { get => parentField; set => SetParent(value); }
		public int childCount => children.Count;
		/// <summary>
		/// Matches direct children by exact name only; Unity's Find also accepts a path of names
		/// joined by '/'.
		/// </summary>
		public Transform Find(string childName) => children.Find(child => child.name == childName);

		internal Vector3 lossyScale => parentField == null ? localScale : Scale(parentField.lossyScale, localScale);

		public Vector3 position
		{
			get => parentField == null ? localPosition : parentField.position + Scale(parentField.lossyScale, localPosition);
			set
			{
				Vector3 origin				= parentField == null ? Vector3.zero : parentField.position;
				Vector3 scale				= parentField == null ? Vector3.one : parentField.lossyScale;
				localPosition				= new Vector3((value.x - origin.x) / scale.x, (value.y - origin.y) / scale.y, (value.z - origin.z) / scale.z);
			}
		}

		public void SetParent(Transform newParent, bool worldPositionStays = true)
		{
			Vector3 world					= position;
			parentField?.children.Remove(this);
			parentField						= newParent;
			newParent?.children.Add(this);
			if (worldPositionStays)
				position					= world;
		}

		public void SetAsFirstSibling()
		{
			parentField.children.Remove(this);
			parentField.children.Insert(0, this);
		}

		public void SetAsLastSibling()
		{
			parentField.children.Remove(this);
			parentField.children.Add(this);
		}

		static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
	}

	public class RectTransform : Transform
	{
		public Vector2 pivot, anchorMin, anchorMax, sizeDelta;
		public Vector3 anchoredPosition3D { get => localPosition; set => localPosition = value; }

		// встать на место прежнего Transform объекта
		internal void Take(Transform old)
		{
			(parentField, children, localPosition, localScale) = (old.parentField, old.children, old.localPosition, old.localScale);
			if (parentField != null)
				parentField.children[parentField.children.IndexOf(old)] = this;
			children.ForEach(child => child.parentField = this);
			gameObject.components[0]		= this;
		}
	}

	public class Sprite : Object
	{
		public Vector2 size					= new Vector2(100, 100);
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class CanvasGroup : Component
	{
		public float alpha					= 1;
		public bool blocksRaycasts			= true;
	}

	public class Canvas : Component
	{
		public string sortingLayerName;
		public int sortingOrder;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// ассеты, которые хост регистрирует (как их импортирует редактор), и текстовые из папки Resources рядом с программой
	public static class Resources
	{
		static readonly Dictionary<string, List<Object>> assets = new Dictionary<string, List<Object>>();

		public static void Add(string path, Object asset)
		{
			if (!assets.ContainsKey(path))
				assets[path]				= new List<Object>();
			assets[path].Add(asset);
		}

		public static Object Load(string path) => Load(path, typeof(Object));
		public static Object Load(string path, Type type) => LoadAll(path, type).FirstOrDefault();

		public static Object[] LoadAll(string path, Type type)
		{
			string file						= Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			if (!assets.ContainsKey(path) && File.Exists(file))
				Add(path, new TextAsset { name = path, text = File.ReadAllText(file) });
			return assets.GetValueOrDefault(path, new List<Object>()).Where(type.IsInstanceOfType).ToArray();
		}
	}

	// время хоста: каждый кадр запускает Start новых скриптов, Invoke, корутины, Destroy, затухания и твины
	public static class Engine
	{
		public const float FRAME			= 0.02f;
		public static float Now { get; private set; }

		internal static readonly List<MonoBehaviour> starting = new List<MonoBehaviour>();
		static readonly List<(float due, Action act)> timers = new List<(float, Action)>();
		static readonly List<Func<float, bool>> updates = new List<Func<float, bool>>();

		internal static void After(float seconds, Action act) => timers.Add((Now + seconds, act));
		internal static void EachFrame(Func<float, bool> update) => updates.Add(update);

		// прокрутить время кадрами
		public static void Pass(float seconds)
		{
			for (float end = Now + seconds - FRAME / 2; Now < end; )
			{
				Now							+= FRAME;
				foreach (MonoBehaviour behaviour in starting.FindAll(b => b.gameObject.activeSelf))
				{
					starting.Remove(behaviour);
					behaviour.Call("Start");
				}
				for (var timer = Due(); timer.act != null; timer = Due())
				{
					timers.Remove(timer);
					timer.act();
				}
				foreach (Func<float, bool> update in updates.ToArray())
					if (!update(FRAME))
						updates.Remove(update);
			}
		}

		static (float due, Action act) Due() => timers.Where(t => t.due <= Now + 0.001f).OrderBy(t => t.due).FirstOrDefault();
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Component
	{
		public Color color					= new Color(1, 1, 1, 1);
		int fade;

		// плавно к прозрачности за время, сразу при нуле
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			// Changes color.a itself; Unity's CrossFadeAlpha fades the CanvasRenderer's alpha and
			// leaves color as it is.
			int id							= ++fade;
			float from						= color.a, time = 0;
			if (duration <= 0)
			{
				color.a						= alpha;
				return;
			}
			Engine.EachFrame(dt => {
				if (id != fade)
					return false;
				time						= Math.Min(time + dt, duration);
				color.a						= from + (alpha - from) * time / duration;
				return time < duration;
			});
		}
	}

	public class Image : Graphic
	{
		public Sprite sprite;

		public void SetNativeSize()
		{
			if (sprite != null && transform is RectTransform rect)
				rect.sizeDelta				= sprite.size;
		}
	}

	public class Text : Graphic
	{
		public string text;
	}
}
