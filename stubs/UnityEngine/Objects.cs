// Unityエンジンの代わり（本物のUnityではない）：GameObjectとコンポーネント
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class SerializeField : System.Attribute
	{
	}

	/// <summary>
	/// A destroyed object does not compare equal to null in this stub, unlike Unity, which
	/// overloads == so that it does.
	/// </summary>
	public class Object
	{
		public string name;

		/// <summary>
		/// コンポーネントと子ごとに複製してシーンに置く（コンポーネントを渡すと複製の同じコンポーネントを返す）
		/// </summary>
		public static T Instantiate<T>(T original, Transform parent = null) where T : Object
		{
			var source = original as GameObject ?? ((Component)(object)original).gameObject;
			var copy = source.Copy(parent);
			copy.name = source.name + "(Clone)";
			return original is GameObject ? (T)(object)copy : (T)(object)copy.components[source.components.IndexOf((Component)(object)original)];
		}

		/// <summary>
		/// フレームの終わりに消す
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj != null)
			{
				Engine.destroyed.Add(obj);
			}
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		/// <summary>
		/// No Awake or OnEnable is sent when a component is added, and Engine never calls Awake,
		/// unlike Unity, which calls both at once on an active object.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		/// <summary>
		/// アクティブなものを名前か「親/子」のパスで探す
		/// </summary>
		public static GameObject Find(string name) => Engine.objects.Find(g => g.activeInHierarchy && ("/" + g.Path()).EndsWith("/" + name));

		string Path() => transform.parent == null ? name : transform.parent.gameObject.Path() + "/" + name;

		internal GameObject Copy(Transform parent)
		{
			var copy = (GameObject)MemberwiseClone();
			copy.components = components.Select(c => c.Copy(copy)).ToList();
			copy.transform = (Transform)copy.components[0];
			copy.transform.children = new List<Transform>();
			copy.transform.parentTransform = parent;
			parent?.children.Add(copy.transform);
			Engine.objects.Add(copy);
			foreach (var child in transform.children)
			{
				child.gameObject.Copy(copy.transform);
			}
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		internal Component Copy(GameObject owner)
		{
			// Fields are copied as they are, so a reference to another object in the copied
			// hierarchy still points at the original, unlike Unity, which points it at the clone's
			// counterpart.
			var copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	/// <summary>
	/// 位置は親の位置＋localPosition、回転はオイラー角のまま（親の回転は掛けない）
	/// </summary>
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 eulerAngles;
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform == null ? value : value - parentTransform.position;
		}

		public Transform parent
		{
			get => parentTransform;
			set
			{
				var world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}

		public Vector3 localEulerAngles { get => eulerAngles; set => eulerAngles = value; }

		public Quaternion rotation { get => new Quaternion { eulerAngles = eulerAngles }; set => eulerAngles = value.eulerAngles; }

		public Transform Find(string name) => children.Find(c => c.gameObject.name == name);

		public Vector3 TransformPoint(Vector3 point) => position + Turn(point, eulerAngles.z);

		public Vector3 InverseTransformPoint(Vector3 point) => Turn(point - position, -eulerAngles.z);

		static Vector3 Turn(Vector3 p, float degrees)
		{
			float cos = System.MathF.Cos(degrees / Mathf.Rad2Deg), sin = System.MathF.Sin(degrees / Mathf.Rad2Deg);
			return new Vector3(p.x * cos - p.y * sin, p.x * sin + p.y * cos, p.z);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class SpriteRenderer : Component
	{
		public Color color = Color.white;
	}

	public class Rigidbody2D : Component
	{
		public float gravityScale = 1;
		internal float fallSpeed;
	}

	/// <summary>
	/// 当たり判定は輪郭の外接矩形が重なるかどうかだけ
	/// </summary>
	public abstract class Collider2D : Behaviour
	{
		public bool isTrigger;

		internal abstract Vector2[] Outline();

		internal (Vector2 min, Vector2 max) Bounds()
		{
			var world = Outline().Select(p => (Vector2)transform.TransformPoint(p)).ToList();
			return (new Vector2(world.Min(p => p.x), world.Min(p => p.y)), new Vector2(world.Max(p => p.x), world.Max(p => p.y)));
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);

		internal override Vector2[] Outline() => new[] { size * 0.5f, size * -0.5f, new Vector2(size.x, -size.y) * 0.5f, new Vector2(-size.x, size.y) * 0.5f };
	}

	public class PolygonCollider2D : Collider2D
	{
		public Vector2[] points = new Vector2[0];

		internal override Vector2[] Outline() => points;
	}

	public class Collision2D
	{
		public GameObject gameObject;
	}

	/// <summary>
	/// 正投影のカメラ
	/// </summary>
	public class Camera : Behaviour
	{
		public static Camera main;
		public int pixelWidth, pixelHeight;
		public float orthographicSize;

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float unit = orthographicSize * 2 / pixelHeight;
			return transform.position + new Vector3((position.x - pixelWidth / 2f) * unit, (position.y - pixelHeight / 2f) * unit, position.z);
		}
	}

	/// <summary>
	/// 決まった長さのクリップを一度流し、終わりのイベントを名前で送る
	/// </summary>
	public class Animator : Behaviour
	{
		public float clipLength;
		public string endEvent;
		internal float time;
	}

	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static int touchCount => touches.Length;
	}

	public static class Time
	{
		/// <summary>
		/// A fixed 1/60 s, unlike Unity, where deltaTime is the measured time of the last frame.
		/// </summary>
		public static float deltaTime => 1f / 60;
	}

	public static class Debug
	{
		public static void Log(object message) => System.Console.WriteLine(message);
	}

	public static class Application
	{
		public static void LoadLevel(string name) => Engine.Load(name);
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}
}
