/*
 * Turns the first touch into a chain of pooled Line sprites laid 0.16 units apart along the
 * finger's path. On release it plays a slash effect along the chain, or, for a tap that placed no
 * segments, spawns the zyuu prefab at the touch point. Lines are parented to the "ArrowPool"
 * object and reused by toggling them active. New ones are made only when the pool runs short.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// タッチの管理
/// </summary>
public class InputManager : MonoBehaviour
{
	[SerializeField]
	/// <summary>
	/// レンダー用ライン
	/// </summary>
	private Line linePrefab;

	[SerializeField]
	/// <summary>
	/// デバッグ用
	/// </summary>
	private Text text;
	[SerializeField]
	/// <summary>
	/// シューゲージツールパーティクル
	/// </summary>
	private GameObject zyuuPrefab;
	[SerializeField]
	/// <summary>
	/// さくこーど
	/// </summary>
	private ZangekiEffect zangekiPrefab;

	[SerializeField]
	/// <summary>
	/// 弓回してEnemySlice
	/// </summary>
	private GameObject SliceTestObject;

	private GameObject arrowPool;

	/// <summary>
	/// 斬撃数制限
	/// </summary>
	private const int ZangekiCount = 100;

	const float c_distanceLinePoint = 0.16f;

	/// <summary>
	/// Number of lines in the current stroke; it is also the index of the next slot to fill, and
	/// touches stop being read once it reaches ZangekiCount.
	/// </summary>
	private int touchListActiveCount;
	private int oldTouchCount;

	List<Line> touchLine = new List<Line>();

	List<LineCollection> touchTotalLine = new List<LineCollection>();

	private float touchLenght = 10f;

	void Start()
    {
		oldTouchCount = 0;
		arrowPool = GameObject.Find("ArrowPool");
	}

	void Update()
	{
		//新しいTouchが入力され、ZangekiEffectの最大数が超えていなかったとき
		if (Input.touchCount > 0 && ZangekiCount > touchListActiveCount)
		{
			// Only the first touch is read; other fingers are ignored.
			Vector3 pos = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
			//配列なかtouchListActiveCountが０なら最初に入った場合
			if (touchListActiveCount == 0)
			{
				//配列ないが０なら(最初に弓からボールが出てくるを演出する。初期化する)
				if (touchLine.Count > 0)
				{
					touchLine[0].gameObject.SetActive(true);
				}
				//すべて終わり、Arrowが空の時
				else
				{
					//配列の内の０を作成開始位置にする その値から引いていけば正確に位置がつかめる(杓の演出の始点)
					touchLine.Add(Instantiate(linePrefab, arrowPool.transform));
					//杓いっぱんに出てくる演出をしない配列が回ったとき
					touchLine[0].GetComponent<SpriteRenderer>().color = Color.clear;
				}
				//１を足す
				touchListActiveCount = 1;
				//作った位置に設定
				touchLine[0].transform.localPosition = touchLine[0].originPosition = new Vector3(pos.x,pos.y,0);
			}
			//もしすべて終わったことが続かなかったとき
			else
			{
				//何本線を出すか
				for (int i = 0; i < 4; i++)
				{
					//anchorPos = 現在のタッチ座標 - 最後に置いた線の座標
					Vector2 anchorPos = pos - touchLine[touchListActiveCount - 1].originPosition;

					//距離をとる
					float dis = Vector2.Distance(Vector2.zero, anchorPos);

					//距離が設定値を超えていたら
					if(dis > c_distanceLinePoint)
					{
						//配列が増えてないとき
						if (touchLine.Count > touchListActiveCount)
						{
							//配列を表示可能に
							touchLine[touchListActiveCount].gameObject.SetActive(true);
							touchListActiveCount++;
						}
						//配列が時間によって増えたとき
						else
						{
							//配列を増やし、＋１
							touchLine.Add(Instantiate(linePrefab, arrowPool.transform));
							touchListActiveCount++;
						}
						//単位ベクトルに直して、値を小さくして線によって線をまばらにしないように
						anchorPos = anchorPos.normalized;
						// Each new segment sits exactly 0.16 units from the last one, and the loop
						// adds up to four per frame. A 0.5-unit move gives three segments: 0.5,
						// 0.34 and 0.18 all exceed 0.16, then 0.02 stops the loop.
						anchorPos *= c_distanceLinePoint;

						//前回の位置に作成した距離単位ベクトルを足していく
						touchLine[touchListActiveCount - 1].transform.localPosition = touchLine[touchListActiveCount - 1].originPosition = touchLine[touchListActiveCount - 2].originPosition + new Vector3(anchorPos.x,anchorPos.y,0);

						//回転させるためにQuaterniyonを作成
						Quaternion qu;
						//座標引く前回の座標
						Vector2 dir = touchLine[touchListActiveCount - 2].originPosition;
						qu = new Quaternion();
						// Turns the segment to face along the step from the previous point, using
						// atan2 of the difference converted to degrees.
						qu.eulerAngles = new Vector3(0, 0, Mathf.Atan2(touchLine[touchListActiveCount - 1].originPosition.y - dir.y, touchLine[touchListActiveCount - 1].originPosition.x - dir.x) * Mathf.Rad2Deg);
						touchLine[touchListActiveCount - 1].transform.rotation = qu;
					}
					else
					{
						break;
					}
				}
			}
		}
		//線状態のタッチ入力がなくなったとき
		else if (Input.touchCount == 0 && touchListActiveCount > 0)  
        {
			//線状態のタッチ入力がなくするときに何も表示しないと寂しいので演出を追加した
			//線を表示していたとき
			if (touchListActiveCount > 1)
			{
				// Every fifth line (0, 5, 10 and so on) gets a slash effect; its index delays the
				// slash by 0.01 s per group of five, so the slashes appear in stroke order.
				for (int i = 0; i < touchListActiveCount; i++)
				{
					//５個おきに描画する
					if (i % 5 == 0)
					{
						//最後のタッチ座標から作られた
						touchLine[i].Zangeki(zangekiPrefab, touchLine[i].transform.localEulerAngles, i);
					}
					//表示可能性を失わせる
					touchLine[i].gameObject.SetActive(false);
				}
				//線状態の配列をリセット
				touchListActiveCount = 0;
			}
			else
			{
				//タッチが離れた後なので、タッチ開始時に保存した座標を使う
				Vector3 inputPos = touchLine[0].originPosition;
				// A single line means the finger never moved 0.16 units from where it landed, so
				// this counts as a tap.
				GameObject ob = Instantiate(zyuuPrefab);
				ob.transform.localPosition = new Vector3(inputPos.x, inputPos.y, 0);
				touchListActiveCount = 0;
			}
        }
	}
}
