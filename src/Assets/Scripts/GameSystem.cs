using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ゲームの流れを管理
/// </summary>
public class GameSystem : MonoBehaviour
{

	//シングルトン
	public static GameSystem I;

	//--------------------------------インスぺクターで設定する変数--------------------------------//

	/// <summary>
	/// プレイヤー
	/// </summary>
	[SerializeField]
	private Player player;
	/// <summary>
	/// ゲームオーバーやゲームクリアの時にテキストを変更する
	/// </summary>
	[SerializeField]
	private Text debugText;


	//--------------------------------mono関数--------------------------------//

	//初期化
	void Start ()
    {
		I = this;
	}
	
	
	void Update ()
    {
    }


	//--------------------------------自作関数--------------------------------//

	/// <summary>
	/// 敵からゲームオーバーフラグがたったらこの関数に入る
	/// </summary>
	public void LoadScene()
	{
		//シーンをロード
		Application.LoadLevel("prototype");
	}

	/// <summary>
	/// ゲームオーバー用テキストを変更し、プレイヤーを消えるように表示して実質消す
	/// </summary>
	public void GameOver()
	{
		debugText.text = "GameOver";
		// The player stays in the scene and is only made fully transparent. Disabling the
		// component stops its Update and the blink with it.
		player.GetComponent<SpriteRenderer>().color = Color.clear;
		//点滅で白に戻らないようにプレイヤーを止める
		player.enabled = false;
	}

	/// <summary>
	/// プレイヤーの位置を返す
	/// </summary>
	/// <returns></returns>
	public Vector3 GetPlayerPosition()
	{
		return player.ReturnPosition();
	}

	/// <summary>
	/// プレイヤーを返す
	/// </summary>
	/// <returns></returns>
	public Player GetPlayer()
	{
		return player;
	}
}
