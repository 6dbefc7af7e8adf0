/*
 * Tracks the player's three hit points, hiding one HP icon per enemy trigger contact and calling
 * GameSystem.GameOver at zero. Separately, when Enemy sets hasDamage, Update blinks the sprite
 * between white and red and clears the flag after half a second.
 */
using System.Collections.Generic;
using UnityEngine;

//プレイヤーのHPとかダメージのエフェクトとか

public class Player : MonoBehaviour
{
	//test
	public int playerHP;
	private const int MaxHp = 3;
	//点滅の間隔
	private const float blinkInterval = 0.1f;
	[SerializeField]
	private List<GameObject> hpList;
	
	//プレイヤーがダメージをくらったとき起動する
	public bool hasDamage;
	//ダメージを受けたときに一定時間点滅させるのに使う
	private SpriteRenderer spriteRenderer;

	//点滅する時間
	private float damageSaveTime;

	//画面に出てくる時間
	private float totalTime;
	
	//初期化
	void Start ()
	{
		//HPの初期化
		playerHP = MaxHp;
		spriteRenderer = this.gameObject.GetComponent<SpriteRenderer>();
	}

	//Update毎にうごくやつ
	void Update ()
    {
		//動く関数
		MovePlayer();
		
	}

	//ダメージをくらったときの処理を呼ぶ
	private void MovePlayer()
    {
		if (hasDamage)
		{
			DamageEffect();
		}
		
	}

	//ダメージを受けた時の待機状態
	private void DamageEffect()
	{
		
		//感覚的に半分半分がちょうどよかった
		float effectTime = 0.5f;

		//経過時間を足す
		damageSaveTime += Time.deltaTime;
		// totalTime bounds the whole blink, while damageSaveTime resets at every colour toggle to
		// time each 0.1-second step.
		totalTime += Time.deltaTime;

		//スプライトを白と赤に交互に変更 
		if (damageSaveTime > blinkInterval)
		{
			if (spriteRenderer.color == Color.white)
			{
				spriteRenderer.color = Color.red;
			}
			else
			{
				spriteRenderer.color = Color.white;
			}
			//経過時間を初期化
			damageSaveTime = 0;
		}

		//点滅し終わったらフラグをおろす
		if (totalTime > effectTime)
		{
			// Resetting both timers and the colour lets the next hit start a fresh blink from
			// white.
			hasDamage = false;
			damageSaveTime = 0;
			totalTime = 0;
			spriteRenderer.color = Color.white;
		}
	}

	/// <summary>
	/// Playerの位置を返す
	/// </summary>
	/// <returns></returns>
	public Vector3 ReturnPosition()
    {
		return gameObject.transform.localPosition;
    }

	/// <summary>
	/// xポジションだけ返す
	/// </summary>
	/// <returns></returns>
	public float RetuenLocalPositionX()
	{
		return gameObject.transform.localPosition.x;
	}

	/// <summary>
	/// HPを削る
	/// </summary>
	private void DamegeHP()
	{
		Debug.Log("ダメージをくらいました" + playerHP);

		//ダメージくらった数だけ削る
		playerHP -= 1;
		// hpList is indexed by the HP after the hit, so the first hit hides entry 2; the list
		// needs at least MaxHp entries.
		hpList[playerHP].SetActive(false);
		//ただし０になるとゲームオーバー
		if (playerHP == 0)
		{
			GameSystem.I.GameOver();
		}
	}

	/// <summary>
	/// あたり判定
	/// </summary>
	/// <param name="c"></param>
	private void OnTriggerEnter2D(Collider2D c)
	{
		//Enemyに当たるとHpが削られる
		if (c.tag == "Enemy")
		{
			Debug.Log("enemyとあたりました");
			DamegeHP();
		}
	}
}
