using UnityEngine;

/// <summary>
/// 斬撃を演出する
/// </summary>
public class ZangekiEffect : MonoBehaviour {

	private float setActiveTime;
	private float deletsTime;
	
	private float totalTime;

	//仮置き
	private bool nowDraw;

	// Use this for initialization
	void Start () {
		// Start runs after SetZangeki, which is called right after Instantiate, so the times set
		// there are kept.
		totalTime = 0;
		nowDraw = false;
	}
	
	// Update is called once per frame
	void Update () {
		//時間を足し続ける
		totalTime += Time.deltaTime;

		//描画が行われていないかつ、表示する時間を過ぎたら表示する
		if (!nowDraw && setActiveTime < totalTime)
		{
			//描画が行われたら重複を防ぐ為にフラグをたてる
			nowDraw = true;
			//描画
			gameObject.GetComponent<SpriteRenderer>().color = Color.white;
			//当たり判定をつける
			gameObject.GetComponent<PolygonCollider2D>().enabled = true;
		}
		//ある程度経過してから消去する
		else if (nowDraw && totalTime > deletsTime)
		{
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// 斬撃の位置、角度、表示時間を設定する
	/// </summary>
	/// <param name="position"></param>
	/// <param name="rotation"></param>
	public void SetZangeki(Vector3 position,Vector3 rotation,int count)
	{
		//位置調整
		transform.localPosition = position;

		//角度調整
		transform.eulerAngles = rotation + new Vector3(0, 0, 130);

		//count5毎にこれを生成するので5で割る
		setActiveTime = (count / 5) * 0.01f;

		//表示を始めてから消えるまでの時間
		deletsTime =  0.009f + setActiveTime;
	}
}
