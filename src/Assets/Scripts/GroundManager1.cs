/*
 * Places the next ground tile 16 units to the right of the given one and destroys the given one,
 * cycling through all ground prefabs in order.
 */
using System.Collections.Generic;
using UnityEngine;

public class GroundManager1 : MonoBehaviour {

    [SerializeField]
    private List<GameObject> BackGroundPrefab;
    [SerializeField]
    private List<GameObject> UnderGroundPrefab;

    //今の背景(子の親)
    private const int nowBackGroundCount = 3;
    private List<GameObject> nowBackGround;


    //今の下地
    private GameObject nowUnderGround;
    private int nowUnderGroundCount;

    //デバッグ用
    [SerializeField]
    private GameObject Player;

    //下地のずらす幅
    private float UnderGroundInterVal = 16;
    

	// Use this for initialization
	void Start () {
        nowUnderGround = GameObject.Find("Ornament/GroundManager/Ground");
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void ChangeUnderGround(GameObject ob)
    {
        nowUnderGroundCount++;
        // The counter is raised before indexing, so the first call uses index 1; with three
        // prefabs the order is 1, 2, 0, 1 and so on.
        nowUnderGround = Instantiate(UnderGroundPrefab[nowUnderGroundCount % UnderGroundPrefab.Count], this.transform);
        nowUnderGround.transform.position = ob.transform.position + new Vector3(UnderGroundInterVal, 0, 0);
        Destroy(ob);

    }
}
