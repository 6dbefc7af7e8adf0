using UnityEngine;

//下地のScript
public class UnderGround : MonoBehaviour {

    [SerializeField]
    public GroundManager groundManeger;

    [SerializeField]
    public GameObject parentGround;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    private void OnCollisionEnter2D(Collision2D coll)
    {
        if(coll.gameObject.tag == "Player")
        {
            // Pass the parent so the whole tile is replaced and destroyed, not just this child.
            groundManeger.ChangeUnderGround(parentGround);
        }
    }
}
