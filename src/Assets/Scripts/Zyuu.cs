/*
 * Removes its own GameObject when its OnAnimationFinish method is called.
 */
using UnityEngine;

public class Zyuu : MonoBehaviour {

	public Zyuu()
    {

    }

	void OnAnimationFinish()
    {
        Destroy(gameObject);
    }
	
}
