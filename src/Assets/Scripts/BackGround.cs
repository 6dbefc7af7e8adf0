using UnityEngine;

/// <summary>
/// Removing this tile's collider before asking for a new background makes each tile trigger the
/// swap only once.
/// </summary>
public class BackGround : MonoBehaviour {

    [SerializeField]
    public GroundManager groundManeger;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    private void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            Destroy(gameObject.GetComponent<BoxCollider2D>());
            groundManeger.ChangeBackGround(gameObject);
        }
    }
}
