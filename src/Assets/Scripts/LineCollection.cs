/*
 * Stores the arrow pool object passed to SetArrowPool, along with a list of Line objects and the
 * same spacing and count constants that InputManager uses for touch lines.
 */
using System.Collections.Generic;
using UnityEngine;

public class LineCollection : MonoBehaviour {

    GameObject arrowPool;
	private int touchListActiveCount;
	const int ZangekiCount = 100;

	const float c_distanceLinePoint = 0.16f;

	List<Line> touchLine = new List<Line>();
	private float touchLenght = 10f;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void SetArrowPool(GameObject arrow)
    {
        arrowPool = arrow;
    }

	public void UpDateTouch(Touch touch)
    {
		

    }
	
}
