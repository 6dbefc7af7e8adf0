using UnityEngine;

public class Line : MonoBehaviour {

	/// <summary>
	/// Set together with localPosition by InputManager, which reads it to measure spacing and
	/// direction.
	/// </summary>
	public Vector3 originPosition;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// 斬撃を演出するやつ
	/// </summary>
	/// <param name="obj"></param>
	/// <param name="rotation"></param>
	public void Zangeki(ZangekiEffect obj, Vector3 rotation, int count)
	{
		//作成したForZangeki
		ZangekiEffect playObj = Instantiate(obj);
		//ぶんしん配置
		playObj.SetZangeki(transform.localPosition, rotation,count);
	}

	/// <summary>
	/// 座標をadd分だけ加算する関数
	/// </summary>
	/// <param name="addVec"></param>
	public void AddPosition(Vector3 addVec)
	{
		// This moves in world space, unlike the localPosition set by InputManager.
		gameObject.transform.position += addVec;
	}
}
