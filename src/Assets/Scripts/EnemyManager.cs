/*
 * Spawns enemies from a prefab, one at start and then one every four seconds until ten more have
 * been made. It keeps a list of live enemies and a UI count of spawns left plus enemies alive.
 * Enemies leave the list through CheckEnemyList, and once no spawns remain and the list is empty,
 * it calls GameSystem.GameOver.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// EnemyのPrefabの管理とGameOverの管理
/// </summary>
public class EnemyManager : MonoBehaviour {

	//シングルトン
	public static EnemyManager I;

	//--------------------------------インスペで設定する変数--------------------------------//

	//敵
	[SerializeField]
	private Enemy enemyPrefab;

	/// <summary>
	/// 敵の残りをいれる変数
	/// </summary>
	[SerializeField]
	private Text enemyCountText;

	//--------------------------------作成する変数--------------------------------//

	/// <summary>
	/// 時間をためる変数
	/// </summary>
	private float totalTime;

	/// <summary>
	/// if分で判定する用のList
	/// </summary>
	List<Enemy> enemy = new List<Enemy>();

	//--------------------------------調整用変数--------------------------------//

	/// <summary>
	/// EnemyManagar.Itemにsetで入れてもらう変数
	/// </summary>
	private float enemyGenerationTime = 4;

	//Enemyを生成する最大数
	private int generationCount = 10;

	//--------------------------------mono--------------------------------//
	void Start ()
    {
        // Other scripts reach this manager through I, so calls made before this Start has run find
        // it unset.
        I = this;
		totalTime = 0;
		generationCount = 10;
		enemy.Add(Instantiate(enemyPrefab));
		// With ten spawns left and one enemy alive, the text reads 11.
		enemyCountText.text = (generationCount + enemy.Count).ToString();
	}
	
	
	void Update ()
    {
		//生成する時間が来たら、最大数に達するまで敵を増やす
		totalTime += Time.deltaTime;
		if (totalTime >= enemyGenerationTime && generationCount > 0)
		{
			totalTime = 0;
			generationCount--;
			enemy.Add(Instantiate(enemyPrefab));
			enemyCountText.text = (generationCount + enemy.Count).ToString();
		}
	}

	//--------------------------------自作関数--------------------------------//

	/// <summary>
	/// 引数で受け取ったエネミーを配列から除外する
	/// </summary>
	/// <param name="deleteEnemy"></param>
	public void CheckEnemyList(Enemy deleteEnemy)
	{
		//Enemyの数だけ検査
		for (int i = 0; i < enemy.Count; i++)
		{
			//数だけ検査してあるEnemyからGameSystemから引数で送られたのと一緒だったら
			if (deleteEnemy == enemy[i])
			{
				// Remove shifts the later entries down by one, and the loop keeps going after a
				// match.
				enemy.Remove(enemy[i]);
				enemyCountText.text = (generationCount + enemy.Count).ToString();
				//もし、最大生成数分通り過ぎており、もう戦うべき敵がいないならGameOver確定なのでいろいろ変更 この時点ではenmyからリスト上から除外されているはず

				if (generationCount == 0 && enemy.Count == 0)
				{
					GameSystem.I.GameOver();
				}
			}
		}
	}
}
