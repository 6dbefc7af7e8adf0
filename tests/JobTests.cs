/*
 * xUnit tests that play the game by feeding Program.Command strings (down, move, up, wait,
 * restart) and then checking objects in Engine.objects by name, active state, position, rotation
 * and colour. xUnit makes a new JobTests for every test, so the constructor's reset and
 * Program.Begin run before each one. Touch turns world coordinates into screen pixels, Active
 * picks out live objects by exact name, and Near compares x and y to three decimals.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

//エンジンの代わりはシーンを一つしか持たないので、順に試す
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// ゲームの動きを、プログラムと同じくシーン「prototype」とコマンドで試す
/// </summary>
public class JobTests
{
	public JobTests()
	{
		//前のテストの指は離れている
		Input.touches = new Touch[0];
		Program.Begin();
	}

	static void Run(params string[] commands)
	{
		foreach (var command in commands)
		{
			// Commands run one after another in the given order, so a wait placed before up lets
			// the drag go on over those frames before the finger lifts.
			Program.Command(command);
		}
	}

	/// <summary>
	/// ワールド座標(x, y)へのタッチのコマンド（1ワールド単位は72ピクセル）
	/// </summary>
	static string Touch(string verb, float x, float y) => $"{verb} {640 + 72 * x} {360 + 72 * y}";

	/// <summary>
	/// The list keeps the order of Engine.objects, which the tests index into (lines[4],
	/// slashes[2]); hidden pooled objects and other names such as "Enemy(Clone) piece" are left
	/// out.
	/// </summary>
	static List<GameObject> Active(string name) => Engine.objects.Where(g => g.name == name && g.activeInHierarchy).ToList();

	static void Near(float x, float y, Vector3 position)
	{
		Assert.Equal(x, position.x, 3);
		Assert.Equal(y, position.y, 3);
	}

	[Fact]
	public void DrawingLaysLinesAlongTheDrag()
	{
		Run(Touch("down", 0, 0));
		var first = Assert.Single(Active("Line(Clone)"));
		Assert.Equal(Color.clear, first.GetComponent<SpriteRenderer>().color);
		Assert.Same(GameObject.Find("ArrowPool").transform, first.transform.parent);
		//1フレームに4本まで
		Run(Touch("move", 0, 1));
		var lines = Active("Line(Clone)");
		Assert.Equal(5, lines.Count);
		// The four-per-frame limit stops the last line at 0.64 on this frame, pointing up at 90
		// degrees, and the next frame carries it on to 0.96 with no new input.
		Near(0, 0.64f, lines[4].transform.position);
		Assert.Equal(90, lines[4].transform.eulerAngles.z, 3);
		Run("wait 1");
		Near(0, 0.96f, Active("Line(Clone)").Last().transform.position);
	}

	[Fact]
	public void LiftingAfterADragSlashesAtEveryFifthLine()
	{
		Run(Touch("down", 0, 0), Touch("move", 0, 2), "wait 2", "up");
		Assert.Empty(Active("Line(Clone)"));
		var slashes = Active("Zangeki(Clone)");
		Assert.Equal(3, slashes.Count);
		Near(0, 1.6f, slashes[2].transform.position);
		Assert.Equal(220, slashes[2].transform.eulerAngles.z, 3);
		//(i/5)*0.01秒後に表示し、0.009秒後に消える
		Run("wait 1");
		// One frame later the first two slashes are shown white while the third, with the longest
		// delay, is still clear.
		Assert.Equal(new[] { Color.white, Color.white, Color.clear }, slashes.Select(s => s.GetComponent<SpriteRenderer>().color));
		Assert.True(slashes[0].GetComponent<PolygonCollider2D>().enabled);
		Run("wait 1");
		// After another frame only the third is still active, now white; one frame more and it is
		// gone as well.
		Assert.Equal(slashes[2], Assert.Single(Active("Zangeki(Clone)")));
		Assert.Equal(Color.white, slashes[2].GetComponent<SpriteRenderer>().color);
		Run("wait 1");
		Assert.Empty(Active("Zangeki(Clone)"));
	}

	[Fact]
	public void ASecondTouchReusesTheHiddenLines()
	{
		Run(Touch("down", 0, 0), Touch("move", 0, 1), "up", Touch("down", 2, 0), Touch("move", 2, 1));
		var lines = Engine.objects.Where(g => g.name == "Line(Clone)").ToList();
		// The search skips the active filter, so five Line clones in all shows the second drag
		// reactivated the hidden ones rather than making new ones.
		Assert.Equal(5, lines.Count);
		Assert.All(lines, line => Assert.True(line.activeSelf));
		Near(2, 0.64f, lines[4].transform.position);
	}

	[Fact]
	public void ATapShootsAndTheShotEndsWithItsAnimation()
	{
		Run(Touch("down", 1, 2), "up");
		Near(1, 2, Assert.Single(Active("Zyuu(Clone)")).transform.position);
		// A down and up with no move fires one Zyuu at the touch point, which is still there after
		// 27 frames and gone by 31.
		Run("wait 27");
		Assert.Single(Active("Zyuu(Clone)"));
		Run("wait 4");
		Assert.Empty(Active("Zyuu(Clone)"));
	}

	[Fact]
	public void TheEnemyWalksAtThePlayer()
	{
		var enemy = Assert.Single(Active("Enemy(Clone)"));
		Near(8, 0, enemy.transform.position);
		Run("wait 20");
		// One unit in 20 frames is 0.05 per frame, the same step checked in
		// ASingleSlashHitCutsNothing.
		Near(7, 0, enemy.transform.position);
	}

	[Fact]
	public void ASlashAcrossTheEnemyCutsItIntoFallingPieces()
	{
		// Touch(7.5, -1.6) becomes screen point 1180, 244.8, since the world origin sits at pixel
		// 640, 360.
		Run(Touch("down", 7.5f, -1.6f), Touch("move", 7.5f, 1.6f), "wait 4", "up", "wait 4");
		Assert.Empty(Active("Enemy(Clone)"));
		var pieces = Active("Enemy(Clone) piece");
		Assert.Equal(2, pieces.Count);
		//切られた敵も残りから外れる
		Assert.Equal("10", GameObject.Find("EnemyCountText").GetComponent<Text>().text);
		Assert.All(pieces, piece => Assert.Null(piece.GetComponent<PolygonCollider2D>()));
		Assert.All(pieces, piece => Assert.Null(piece.GetComponent<SlicedSprite>()));
		float y = pieces[0].transform.position.y;
		Run("wait 2");
		Assert.True(pieces[0].transform.position.y < y);
	}

	[Fact]
	public void ASingleSlashHitCutsNothing()
	{
		//斬撃が一つだけなので長さのない線になる
		Run(Touch("down", 7.5f, 0), Touch("move", 7.5f, 0.5f), "up", "wait 5");
		Assert.Empty(Active("Enemy(Clone) piece"));
		var enemy = Assert.Single(Active("Enemy(Clone)"));
		float x = enemy.transform.position.x;
		Run("wait 1");
		// The 0.05-per-frame walk goes on, so the single hit neither cut nor stopped the enemy.
		Assert.Equal(x - 0.05f, enemy.transform.position.x, 3);
	}

	[Fact]
	public void AnEnemyReachingThePlayerCostsAHeartAndThePlayerBlinks()
	{
		var player = GameObject.Find("Player").GetComponent<SpriteRenderer>();
		var enemy = Assert.Single(Active("Enemy(Clone)"));
		Run("wait 262");
		Assert.DoesNotContain(enemy, Engine.objects);
		// Only the third Heart object is hidden, so the hit took one of the three hearts.
		Assert.Equal(new[] { true, true, false }, Engine.objects.Where(g => g.name.StartsWith("Heart")).Select(g => g.activeSelf));
		Run("wait 8");
		Assert.Equal(Color.red, player.color);
		Run("wait 30");
		Assert.Equal(Color.white, player.color);
	}

	[Fact]
	public void TheLastHeartEndsTheGame()
	{
		var player = GameObject.Find("Player");
		player.GetComponent<Player>().playerHP = 1;
		//点滅の終わった後も消えたまま
		Run("wait 300");
		Assert.Equal("GameOver", GameObject.Find("DebugText").GetComponent<Text>().text);
		Assert.Equal(Color.clear, player.GetComponent<SpriteRenderer>().color);
	}

	[Fact]
	public void ThePlayerOnTheBackGroundBringsInTheNext()
	{
		//最初のフレームで、プレイヤーの立つ背景の21右に次の背景
		Assert.Null(GameObject.Find("BackGround").GetComponent<BoxCollider2D>());
		Near(21, 0, GameObject.Find("BackGround2(Clone)").transform.position);
		// Standing at x 21 puts the player on BackGround2, so a frame later BackGround is gone and
		// BackGround1 appears a further 21 along, at 42.
		GameObject.Find("Player").transform.position = new Vector3(21, 0, 0);
		Run("wait 1");
		Assert.Null(GameObject.Find("BackGround"));
		Near(42, 0, GameObject.Find("BackGround1(Clone)").transform.position);
	}

	[Fact]
	public void ThePlayerOnTheChangeRangeBringsInTheNextGround()
	{
		Assert.Null(GameObject.Find("Ground"));
		Near(13, -1, GameObject.Find("Ground2(Clone)").transform.position);
		//次の下地のChangeRangeもマネージャーにつながっている
		GameObject.Find("Player").transform.position = new Vector3(13, 0, 0);
		Run("wait 1");
		Assert.Null(GameObject.Find("Ground2(Clone)"));
		Near(26, -1, GameObject.Find("Ground1(Clone)").transform.position);
	}

	[Fact]
	public void EnemiesComeInAWaveAndItsEndIsGameOver()
	{
		var count = GameObject.Find("EnemyCountText").GetComponent<Text>();
		var debugText = GameObject.Find("DebugText").GetComponent<Text>();
		Assert.Equal("11", count.text);
		//4秒ごとに一体
		Run("wait 235");
		Assert.Single(Active("Enemy(Clone)"));
		Run("wait 10");
		Assert.Equal(2, Active("Enemy(Clone)").Count);
		Assert.Equal("11", count.text);
		Run("wait 30");
		// By now the first enemy has reached the player and left play, so the count falls to 10.
		Assert.Equal("10", count.text);
		//3回目の当たりでもGameOverになるので、最後の一体の前に消しておく
		Run("wait 2345");
		Assert.Equal("1", count.text);
		debugText.text = "";
		Run("wait 20");
		Assert.Equal("", debugText.text);
		Run("wait 40");
		Assert.Equal("0", count.text);
		// DebugText was cleared and stayed empty, so this GameOver comes once the count reaches 0.
		Assert.Equal("GameOver", debugText.text);
	}

	[Fact]
	public void RestartLoadsTheSceneAfresh()
	{
		Run(Touch("down", 0, 0), Touch("move", 0, 1), "wait 270", "up", "restart");
		// The search covers inactive objects too, so even the hidden Line clones are gone after
		// restart.
		Assert.DoesNotContain(Engine.objects, g => g.name == "Line(Clone)");
		Near(8, 0, Assert.Single(Active("Enemy(Clone)")).transform.position);
		Assert.Equal(3, Engine.objects.Count(g => g.name.StartsWith("Heart") && g.activeSelf));
	}

	[Fact]
	public void SakuraRemovesItselfAfterEightFrames()
	{
		new GameObject("Sakura").AddComponent<Sakura>();
		Run("wait 8");
		Assert.Single(Active("Sakura"));
		Run("wait 1");
		Assert.Empty(Active("Sakura"));
	}
}
