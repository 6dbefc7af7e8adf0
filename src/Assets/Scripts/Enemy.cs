/*
 * Moves an enemy toward the player every frame and cuts it with SpriteSlicer2D when objects tagged
 * "Attack" pass through it. Trigger contacts record the stroke's first and latest points, and
 * Update makes the cut once the latest point stops changing. Touching the player instead removes
 * the enemy from EnemyManager's list, starts the player's damage blink and destroys it.
 */
using UnityEngine;
using System.Collections.Generic;

/*
 * EnemyにつくScript
 * このファイルは概念整理のため、仮で名前はつけていますが正規のではありません
 */
public class Enemy : MonoBehaviour
{
	//Enemyの体力
	private int hp;
	
	//今回触れたスライサーの始点と終点、古い座標保存(スライスしたか確かめるため)
	private Vector3 sliceStratPosition , sliceEndPosition ,oldPostion;

	//当たったかどうかのフラグ
	private bool isHit;

	//デバッグ用
	private int testCount;

	/// <summary>
	/// Enemyの体力を返す
	/// </summary>
	public int HP
	{
		get { return hp; }
	}

	//--------------------------------mono関数--------------------------------//

	//初期化
	void Start ()
    {
		hp = 1;
		isHit = false;
		sliceStratPosition = sliceEndPosition = Vector3.zero;
	}
	
	
	void Update ()
    {
		//プレイヤーの方向に向いて進む
		Vector3 v = GameSystem.I.GetPlayerPosition() - transform.localPosition;
		// Dividing by the planar distance gives a fixed step of 0.05 units per frame: with v = (3,
		// 4), dis is 5 and the move is (0.03, 0.04).
		float dis = Mathf.Sqrt(Mathf.Pow(v.x, 2f) + Mathf.Pow(v.y, 2f));
		float speed = 0.05f;
		transform.localPosition += new Vector3(v.x * (speed / dis), v.y * (speed / dis), 0);

        /*
         * 初めてセンスするとそれは始点となりスライス開始になる。当たり続けると終点にセットし続ける。
         * Enemyを過ぎるときにスライスを開始し、終点から始点を引くことで動いた距離を求める。
         * 距離を倍にして始点に足し引くことで、最大限まで伸ばせるようにする。
         * 
         * もしスライスする前に始点と終点がおなじなら始点を記憶(これがないとGameObjectが始点として向かうため
         * スライスするときだけVector2で座標を受け渡す)
         * */
		if (isHit == true)
		{
			//古い座標と終点の座標が一緒なら
			if (oldPostion == sliceEndPosition)
            {
				// Reaching here means no new Attack contact has moved the end point since the
				// previous frame, so the stroke is treated as finished.
				testCount++;
				List<SpriteSlicer2DSliceInfo> spriteSlicer2Ds = new List<SpriteSlicer2DSliceInfo>();
				Vector3 t = sliceEndPosition;
				// Both ends are pushed outward by the stroke's own length: start (0,0) and end
				// (1,0) become (-1,0) and (2,0).
				sliceEndPosition += sliceEndPosition - sliceStratPosition;
				sliceStratPosition += t - sliceEndPosition;
				SpriteSlicer2D.SliceSprite(sliceStratPosition, sliceEndPosition, this.gameObject, true, 5, ref spriteSlicer2Ds);
				//当たってる判定を切る
				isHit = false;
				// CheckEnemyList runs once per slice result, but only the first call finds this
				// enemy in the list.
				foreach (SpriteSlicer2DSliceInfo info in spriteSlicer2Ds)
				{
					//切られたのでリストから外す
					EnemyManager.I.CheckEnemyList(this);
					foreach (GameObject ob in info.ChildObjects)
					{
						ob.GetComponent<Rigidbody2D>().gravityScale = 1;
						Destroy(ob.GetComponent<SlicedSprite>());
						Destroy(ob.GetComponent<PolygonCollider2D>());
					}
				}
            }
            //一つ前の座標保存
            oldPostion = sliceEndPosition;
        }
    }

	//--------------------------------------------自作関数--------------------------------------------//

	/// <summary>
	/// 今の位置を返す
	/// </summary>
	/// <returns></returns>
	public Vector3 GetPosition()
    {
        return gameObject.transform.localPosition;
    }

	//--------------------------------------------当たり判定関数--------------------------------------------//

	/// <summary>
	/// 当たり判定
	/// </summary>
	/// <param name="c"></param>
	private void OnTriggerEnter2D(Collider2D c)
    {
        
        if (c.tag == "Attack")
        {
			// A zero start doubles as "not recorded yet", so only the first contact of a stroke
			// sets it.
			if (sliceStratPosition == Vector3.zero)
			{
				sliceStratPosition = c.transform.position;
			}

			//スライサーを解除したときに確実にスライスが起こる様に終点を入れておく
			sliceEndPosition = c.transform.position;

			//スライスしたか判断するために当たったかどうを保存
			isHit = true;
		}
        else if (c.tag == "Player")
        {
			EnemyManager.I.CheckEnemyList(this);
			Debug.Log("プレイヤーと当たりました");
			GameSystem.I.GetPlayer().hasDamage = true;
			Destroy(gameObject);
		}
    }

    
}
