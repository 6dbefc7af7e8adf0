/*
 * Scrolls the ground and background by spawning the next tile to the right when the player touches
 * the current one. Each list alternates between its first two prefabs, using a counter modulo 2.
 * Each new tile's script is handed this manager, so it can ask for the next tile in turn.
 */
using System.Collections.Generic;
using UnityEngine;

//背景の生成とかするとこ

public class GroundManager : MonoBehaviour {

    //背景のPreFab
    [SerializeField]
    private List<GameObject> backGroundPrefab;

    //今の背景(子の親)
    [SerializeField]
    private GameObject nowBackGround;
    [SerializeField]
    private GameObject oldBackGround;
    //下地のPreFab
    [SerializeField]
    private List<GameObject> underGroundPrefab;
    private int nowBackGroundCount;

    //今の下地(子の親)
    [SerializeField]
    private GameObject underGround;
    private int nowUnderCount;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void ChangeUnderGround(GameObject ob)
    {
        nowUnderCount++;
        underGround = Instantiate(underGroundPrefab[nowUnderCount%2], transform);
        Vector3 addPos = new Vector3(13, 0,0);
        underGround.transform.position = ob.transform.position +  addPos;

        // The new ground's "ChangeRange" child must carry UnderGround; setting parentGround lets
        // it hand the whole tile back to be destroyed.
        var under = underGround.transform.Find("ChangeRange").gameObject.GetComponent<UnderGround>();

        under.groundManeger = this;
        under.parentGround = underGround;
        Destroy(ob);
    }

    public void ChangeBackGround(GameObject backGround)
    {
        nowBackGroundCount++;
        // Only two backgrounds exist at once: the older one is destroyed, and the next is placed
        // 21 units to the right of the current one.
        Destroy(oldBackGround);
        oldBackGround = nowBackGround;
        nowBackGround = Instantiate(backGroundPrefab[nowBackGroundCount % 2], this.transform);
        nowBackGround.transform.position = oldBackGround.transform.position + new Vector3(21, 0, 0);
        BackGround background =  nowBackGround.GetComponent<BackGround>();
        background.groundManeger = this;
    }
}
