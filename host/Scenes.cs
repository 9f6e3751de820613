using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	/// <summary>The scene builders, by the names the game loads, and the helpers they build with.
	/// A builder makes the objects a scene file would hold, wired the way the scripts look them up.</summary>
	public static partial class Scenes
	{
		static bool registered;
		static GameObject placeholders;

		public static void Register()
		{
			if (registered) return;
			registered = true;
			RegisterMenus();
			RegisterGamePlay();
			RegisterClassic();
			RegisterRunner();
		}

		static partial void RegisterMenus();
		static partial void RegisterGamePlay();
		static partial void RegisterClassic();
		static partial void RegisterRunner();

		public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.SetParent(parent, false);
			go.transform.localPosition = new Vector3(x, y, z);
			return go;
		}

		/// <summary>A UI element: a RectTransform at (x, y) in screen pixels below the parent, of the given size.</summary>
		public static GameObject UI(string name, Transform parent = null, float x = 0, float y = 0, float width = 100, float height = 50)
		{
			GameObject go = new GameObject(name, typeof(RectTransform));
			if (parent != null) go.transform.SetParent(parent, false);
			go.transform.localPosition = new Vector3(x, y, 0);
			((RectTransform)go.transform).sizeDelta = new Vector2(width, height);
			return go;
		}

		public static Text Label(string name, Transform parent = null, string text = "", float x = 0, float y = 0)
		{
			Text label = UI(name, parent, x, y).AddComponent<Text>();
			label.text = text;
			return label;
		}

		public static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

		public static T Asset<T>(string name) where T : UnityEngine.Object, new()
		{
			T asset = new T();
			asset.name = name;
			return asset;
		}

		/// <summary>Takes a built object out of the scene: a prefab, not live until instantiated.</summary>
		public static T Prefab<T>(T obj) where T : UnityEngine.Object { return Engine.Prefab(obj); }

		/// <summary>Fills the unset public fields of engine types (and the empty slots of engine-type arrays)
		/// with blank placeholders: assets, or objects holding the component, off screen. Fields the
		/// scripts set themselves ([HideInInspector]) are left alone.</summary>
		public static T Fill<T>(T component) where T : Component
		{
			foreach (FieldInfo f in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (f.IsDefined(typeof(HideInInspector)) || f.DeclaringType.Namespace?.StartsWith("UnityEngine") == true) continue;
				if (f.FieldType.IsArray && IsEngineType(f.FieldType.GetElementType()) && f.GetValue(component) is Array array)
				{
					for (int i = 0; i < array.Length; i++)
						if (array.GetValue(i) as UnityEngine.Object == null) array.SetValue(Placeholder(f.FieldType.GetElementType(), f.Name + i), i);
				}
				else if (IsEngineType(f.FieldType) && f.GetValue(component) as UnityEngine.Object == null)
					f.SetValue(component, Placeholder(f.FieldType, f.Name));
			}
			return component;
		}

		static bool IsEngineType(Type t)
		{
			return typeof(UnityEngine.Object).IsAssignableFrom(t) && t.Namespace != null && t.Namespace.StartsWith("UnityEngine") && !typeof(MonoBehaviour).IsAssignableFrom(t) || t == typeof(Text) || t == typeof(Image) || t == typeof(RawImage) || t == typeof(Button) || t == typeof(InputField) || t == typeof(ScrollRect);
		}

		static object Placeholder(Type type, string name)
		{
			if (!typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject))
			{
				UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(type);
				asset.name = name;
				return asset;
			}
			if (placeholders == null) placeholders = Obj("Placeholders", null, -100000, -100000);
			bool ui = typeof(Graphic).IsAssignableFrom(type) || typeof(RectTransform) == type || typeof(Selectable).IsAssignableFrom(type) || type == typeof(ScrollRect);
			GameObject go = ui ? UI(name, placeholders.transform) : Obj(name, placeholders.transform);
			if (type == typeof(GameObject)) return go;
			return go.GetComponent(type) ?? go.AddComponent(type);
		}
	}
}
