/*
 * Builds the scene named prototype in code. Register stores Build under that name and Engine.Load
 * runs it after clearing the scene, so Register has to come before the load. Make enters each new
 * object into the scene, and prefabs are taken back out through Engine.Prefab. Set fills private
 * fields by reflection, so whatever a field refers to has to be made before it is set.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// シーン「prototype」を組み立てる（Unityのシーンファイルの中身の代わり）
/// </summary>
public static class Prototype
{
	/// <summary>
	/// シーンを名前で登録する
	/// </summary>
	public static void Register()
	{
		Engine.scenes["prototype"] = Build;
	}

	static void Build()
	{
		var camera = Make("Main Camera").AddComponent<Camera>();
		// With 720 pixels high and orthographic size 5, ScreenToWorldPoint gives 10/720 ≈ 0.0139
		// world units per pixel around the camera at the origin: pixel (1280, 720) maps to about
		// (8.89, 5) and pixel (0, 0) to about (-8.89, -5).
		camera.pixelWidth = 1280;
		camera.pixelHeight = 720;
		camera.orthographicSize = 5;
		Camera.main = camera;

		var player = Make("Player", null, -6, 0);
		player.tag = "Player";
		player.AddComponent<SpriteRenderer>();
		player.AddComponent<BoxCollider2D>();
		Set(player.AddComponent<Player>(), "hpList", new List<GameObject> { Make("Heart1"), Make("Heart2"), Make("Heart3") });

		var gameSystem = Make("GameSystem").AddComponent<GameSystem>();
		Set(gameSystem, "player", player.GetComponent<Player>());
		Set(gameSystem, "debugText", Make("DebugText").AddComponent<Text>());

		//敵のプレハブ
		var enemy = Prefab("Enemy", 8, 0);
		enemy.tag = "Enemy";
		enemy.AddComponent<SpriteRenderer>();
		Polygon(enemy, 0.5f, 0.5f).isTrigger = true;
		enemy.AddComponent<Rigidbody2D>().gravityScale = 0;
		var enemyManager = Make("EnemyManager").AddComponent<EnemyManager>();
		Set(enemyManager, "enemyPrefab", enemy.AddComponent<Enemy>());
		Set(enemyManager, "enemyCountText", Make("EnemyCountText").AddComponent<Text>());

		//線、斬撃、銃のプレハブ
		var line = Prefab("Line");
		line.AddComponent<SpriteRenderer>();
		var zangeki = Prefab("Zangeki");
		zangeki.tag = "Attack";
		zangeki.AddComponent<SpriteRenderer>().color = Color.clear;
		var zangekiCollider = Polygon(zangeki, 1, 0.1f);
		zangekiCollider.isTrigger = true;
		// Physics skips disabled colliders, so copies of this prefab touch nothing until their
		// collider is enabled, and the clear color leaves them invisible.
		zangekiCollider.enabled = false;
		var zyuu = Prefab("Zyuu");
		zyuu.AddComponent<Zyuu>();
		var animator = zyuu.AddComponent<Animator>();
		// At 1/60 s per frame the 0.5 s clip ends after about 30 frames of a copy in the scene.
		// OnAnimationFinish is then sent to every script on that object, Zyuu included.
		animator.clipLength = 0.5f;
		animator.endEvent = "OnAnimationFinish";
		var inputManager = Make("InputManager").AddComponent<InputManager>();
		Set(inputManager, "linePrefab", line.AddComponent<Line>());
		Set(inputManager, "zyuuPrefab", zyuu);
		Set(inputManager, "zangekiPrefab", zangeki.AddComponent<ZangekiEffect>());
		Make("ArrowPool");

		//背景と下地
		var groundManager = Make("GroundManager", Make("Ornament").transform).AddComponent<GroundManager>();
		Set(groundManager, "nowBackGround", BackGround("BackGround", groundManager));
		Set(groundManager, "underGround", Ground("Ground", groundManager));
		Set(groundManager, "backGroundPrefab", new List<GameObject> { Engine.Prefab(BackGround("BackGround1", null)), Engine.Prefab(BackGround("BackGround2", null)) });
		Set(groundManager, "underGroundPrefab", new List<GameObject> { Engine.Prefab(Ground("Ground1", null)), Engine.Prefab(Ground("Ground2", null)) });
	}

	static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0)
	{
		var gameObject = new GameObject(name);
		gameObject.transform.parent = parent;
		// The position is set after the parent, through the world-position setter, so x and y are
		// world coordinates: ChangeRange made at (0, -1) under a Ground at (0, -1) ends up with a
		// local position of zero.
		gameObject.transform.position = new Vector3(x, y, 0);
		return gameObject;
	}

	static GameObject Prefab(string name, float x = 0, float y = 0) => Engine.Prefab(Make(name, null, x, y));

	/// <summary>
	/// 幅width*2、高さheight*2の四角のPolygonCollider2D
	/// </summary>
	static PolygonCollider2D Polygon(GameObject gameObject, float width, float height)
	{
		var collider = gameObject.AddComponent<PolygonCollider2D>();
		collider.points = new[] { new Vector2(-width, -height), new Vector2(width, -height), new Vector2(width, height), new Vector2(-width, height) };
		return collider;
	}

	/// <summary>
	/// 21×10の背景（プレハブにはマネージャーを入れない）
	/// </summary>
	static GameObject BackGround(string name, GroundManager groundManager)
	{
		var backGround = Make(name, groundManager?.transform);
		backGround.AddComponent<BoxCollider2D>().size = new Vector2(21, 10);
		backGround.AddComponent<BackGround>().groundManeger = groundManager;
		return backGround;
	}

	/// <summary>
	/// 幅13の下地、子のChangeRangeにUnderGround
	/// </summary>
	static GameObject Ground(string name, GroundManager groundManager)
	{
		var ground = Make(name, groundManager?.transform, 0, -1);
		var changeRange = Make("ChangeRange", ground.transform, 0, -1);
		changeRange.AddComponent<BoxCollider2D>().size = new Vector2(13, 2);
		var underGround = changeRange.AddComponent<UnderGround>();
		underGround.groundManeger = groundManager;
		underGround.parentGround = ground;
		return ground;
	}

	/// <summary>
	/// Unityのローダーと同じく[SerializeField]のフィールドを入れる
	/// </summary>
	static void Set(object target, string field, object value)
	{
		// The field must be a non-public instance field that GetField finds on the target's type,
		// which excludes private fields of base classes. Otherwise GetField returns null and the
		// call throws NullReferenceException.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}
}
