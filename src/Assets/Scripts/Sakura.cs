using UnityEngine;

//桜プレハブにセットするスクリプト
public class Sakura : MonoBehaviour {

	//カウント管理用変数
	private int count;

	// Use this for initialization
	void Start () {
		count = 0;
	}
	
	// Update is called once per frame
	void Update () {

		//毎フレームカウント数を＋し8を超えたら削除
		count++;
		// Destroyed on the ninth Update, so its lifetime depends on frame rate.
		if (count > 8)
		{
			Destroy(gameObject);
		}
	}
}
