// Unityエンジンの代わり（本物のUnityではない）：シーンの読み込み、フレーム、2D物理、メッセージ
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// シーンにあるGameObject（子も入る、プレハブは入らない）
		/// </summary>
		public static List<GameObject> objects = new List<GameObject>();

		/// <summary>
		/// 名前ごとのシーンの組み立て
		/// </summary>
		public static Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action>();

		internal static List<Object> destroyed = new List<Object>();
		static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

		/// <summary>
		/// シーンを空にして組み立て直す
		/// </summary>
		public static void Load(string name)
		{
			objects.Clear();
			destroyed.Clear();
			started.Clear();
			contacts.Clear();
			scenes[name]();
		}

		/// <summary>
		/// シーンから外してプレハブにする
		/// </summary>
		public static GameObject Prefab(GameObject prefab)
		{
			Remove(prefab);
			return prefab;
		}

		/// <summary>
		/// 1フレーム：Start、Update、物理、アニメーションの終わり、Destroy
		/// </summary>
		public static void Frame()
		{
			var behaviours = Components<MonoBehaviour>().Where(b => b.enabled).ToList();
			foreach (var behaviour in behaviours)
			{
				if (started.Add(behaviour))
				{
					Call(behaviour, "Start", null);
				}
			}
			foreach (var behaviour in behaviours)
			{
				Call(behaviour, "Update", null);
			}
			Physics();
			foreach (var animator in Components<Animator>().Where(a => a.enabled))
			{
				animator.time += Time.deltaTime;
				if (animator.time >= animator.clipLength && animator.time - Time.deltaTime < animator.clipLength)
				{
					Send(animator.gameObject, animator.endEvent, null);
				}
			}
			foreach (var obj in destroyed)
			{
				if (obj is GameObject gameObject)
				{
					Remove(gameObject);
					gameObject.transform.parentTransform?.children.Remove(gameObject.transform);
				}
				else
				{
					((Component)obj).gameObject.components.Remove((Component)obj);
				}
			}
			destroyed.Clear();
		}

		/// <summary>
		/// 重力で落とし、重なり始めたコライダーの両方にメッセージを送る
		/// </summary>
		static void Physics()
		{
			foreach (var body in Components<Rigidbody2D>())
			{
				// Bodies only fall in this stub and nothing stops them at a non-trigger collider,
				// unlike Unity, whose physics pushes colliding bodies apart.
				body.fallSpeed += 9.81f * body.gravityScale * Time.deltaTime;
				body.transform.position -= new Vector3(0, body.fallSpeed * Time.deltaTime, 0);
			}
			var colliders = Components<Collider2D>().Where(c => c.enabled).ToList();
			var bounds = colliders.Select(c => c.Bounds()).ToList();
			var touching = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					if (bounds[i].min.x >= bounds[j].max.x || bounds[j].min.x >= bounds[i].max.x || bounds[i].min.y >= bounds[j].max.y || bounds[j].min.y >= bounds[i].max.y)
					{
						continue;
					}
					//シーンの順は変わらないので、組はいつも(a, b)の順
					touching.Add((a, b));
					if (contacts.Contains((a, b)))
					{
						continue;
					}
					// Any overlapping pair gets these messages here, with or without a
					// Rigidbody2D, unlike Unity, which sends them only when at least one of the
					// two has one.
					if (a.isTrigger || b.isTrigger)
					{
						Send(a.gameObject, "OnTriggerEnter2D", b);
						Send(b.gameObject, "OnTriggerEnter2D", a);
					}
					else
					{
						Send(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
						Send(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
					}
				}
			}
			contacts = touching;
		}

		static List<T> Components<T>() => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();

		static void Remove(GameObject gameObject)
		{
			objects.Remove(gameObject);
			foreach (var child in gameObject.transform.children)
			{
				Remove(child.gameObject);
			}
		}

		/// <summary>
		/// メッセージを名前でGameObjectのスクリプトすべてに送る
		/// </summary>
		static void Send(GameObject target, string message, object argument)
		{
			foreach (var behaviour in target.components.OfType<MonoBehaviour>().ToList())
			{
				Call(behaviour, message, argument);
			}
		}

		/// <summary>
		/// Unityと同じく、例外は表示してフレームを続ける
		/// </summary>
		static void Call(MonoBehaviour behaviour, string message, object argument)
		{
			var method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try
			{
				method?.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { argument });
			}
			catch (TargetInvocationException e)
			{
				System.Console.WriteLine(e.InnerException);
			}
		}
	}
}
