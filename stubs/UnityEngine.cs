// Stand-in for the Unity engine: a GameObject hierarchy with components, the vectors, textures and
// sprites the plugin uses, and the engine's way of calling components (an exception is logged).
using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
	public virtual string name { get; set; } = "";

	/// <summary>
	/// Unity also treats a destroyed object as false; here only null is false.
	/// </summary>
	public static implicit operator bool(Object obj) => obj is not null;

	// Copies a GameObject as NAME(Clone) under parent, with the same kind of transform
	public static GameObject Instantiate(GameObject original, Transform parent)
	{
		// Unlike Unity, which copies every component and child, the copy here gets only a matching
		// transform and no children.
		var copy = new GameObject(original.name + "(Clone)");
		if (original.transform is RectTransform)
			copy.AddComponent<RectTransform>();
		copy.transform.SetParent(parent);
		return copy;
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
	// The engine logs what a component's message throws and goes on
	internal static void Message(Action message)
	{
		try
		{
			message();
		}
		catch (Exception e)
		{
			Debug.Log($"{e.GetType().Name}: {e.Message}");
		}
	}
}

public class GameObject : Object
{
	private static readonly List<GameObject> All = new();
	private readonly List<Component> _components = new();

	public GameObject() : this("New Game Object")
	{
	}

	public GameObject(string name)
	{
		this.name = name;
		All.Add(this);
		AddComponent<Transform>();
	}

	public Transform transform => GetComponent<Transform>();

	public bool activeSelf { get; private set; } = true;

	// Only active objects are found
	public static GameObject Find(string name) => All.FirstOrDefault(o => o.activeSelf && o.name == name);

	public void SetActive(bool value) => activeSelf = value;

	public T GetComponent<T>() => _components.OfType<T>().FirstOrDefault();

	// Runs the component's Awake; a RectTransform replaces the Transform
	public T AddComponent<T>() where T : Component, new()
	{
		var component = new T { gameObject = this };
		if (component is Transform added && GetComponent<Transform>() is { } old)
		{
			_components.Remove(old);
			added.SetParent(old.parent);
			old.SetParent(null);
			foreach (var child in old.Children.ToList())
				child.SetParent(added);
		}

		_components.Add(component);
		// Unity runs Awake only on a MonoBehaviour of an active object; here any component with an
		// Awake method runs it at once.
		var awake = typeof(T).GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (awake != null)
			MonoBehaviour.Message((Action)awake.CreateDelegate(typeof(Action), component));
		return component;
	}
}

public class Transform : Component, IEnumerable
{
	internal readonly List<Transform> Children = new();

	public Transform parent { get; private set; }

	public Vector3 localPosition { get; set; }

	public Vector3 localScale { get; set; } = Vector3.one;

	public void SetParent(Transform newParent)
	{
		// Unity's SetParent keeps the world position by default, which changes local values; here
		// local position and scale stay as they are.
		parent?.Children.Remove(this);
		parent = newParent;
		newParent?.Children.Add(this);
	}

	public Transform Find(string name) => Children.FirstOrDefault(c => c.name == name);

	public IEnumerator GetEnumerator() => Children.ToList().GetEnumerator();
}

public class RectTransform : Transform
{
	public enum Axis
	{
		Horizontal,
		Vertical
	}

	public Vector2 anchoredPosition { get; set; }

	public Vector2 sizeDelta { get; set; }

	// With the anchors at one point the size is the sizeDelta
	public void SetSizeWithCurrentAnchors(Axis axis, float size) =>
		sizeDelta = axis == Axis.Horizontal ? new Vector2(size, sizeDelta.y) : new Vector2(sizeDelta.x, size);
}

public struct Vector2
{
	public float x;
	public float y;

	public Vector2(float x, float y)
	{
		this.x = x;
		this.y = y;
	}

	public static Vector2 zero => new(0, 0);

	public static Vector2 left => new(-1, 0);

	public static Vector2 operator *(Vector2 v, float d) => new(v.x * d, v.y * d);

	public static Vector2 operator /(Vector2 v, float d) => new(v.x / d, v.y / d);
}

public struct Vector3
{
	public float x;
	public float y;
	public float z;

	public Vector3(float x, float y, float z)
	{
		this.x = x;
		this.y = y;
		this.z = z;
	}

	public static Vector3 right => new(1, 0, 0);

	public static Vector3 one => new(1, 1, 1);

	public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);

	public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);

	public static Vector3 operator *(Vector3 v, float d) => new(v.x * d, v.y * d, v.z * d);

	public static Vector3 operator /(Vector3 v, float d) => new(v.x / d, v.y / d, v.z / d);
}

public struct Rect
{
	public Rect(float x, float y, float width, float height)
	{
		this.x = x;
		this.y = y;
		this.width = width;
		this.height = height;
	}

	public float x { get; }

	public float y { get; }

	public float width { get; }

	public float height { get; }
}

public enum TextureFormat
{
	RGBA32 = 4
}

public class Texture2D : Object
{
	public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear)
	{
		this.width = width;
		this.height = height;
	}

	public int width { get; internal set; }

	public int height { get; internal set; }
}

public static class ImageConversion
{
	private static readonly byte[] PngSignature = { 137, 80, 78, 71, 13, 10, 26, 10 };

	// Takes the size from the PNG header; false for data that is no PNG
	public static bool LoadImage(this Texture2D texture, byte[] data)
	{
		if (data.Length < 24 || !data.Take(8).SequenceEqual(PngSignature)) return false;
		texture.width = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(16));
		texture.height = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(20));
		return true;
	}
}

public class Sprite : Object
{
	public Texture2D texture { get; private set; }

	public Rect rect { get; private set; }

	public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new() { texture = texture, rect = rect };
}

public static class Mathf
{
	public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);

	public static float Exp(float power) => MathF.Exp(power);

	public static bool Approximately(float a, float b) => Math.Abs(a - b) <= 1e-6f * Math.Max(1f, Math.Max(Math.Abs(a), Math.Abs(b)));
}

public static class Debug
{
	public static void Log(object message) => Console.WriteLine(message);
}

// Set by the scene
public static class Screen
{
	public static int width { get; set; } = 1920;

	public static int height { get; set; } = 1080;
}
