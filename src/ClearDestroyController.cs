/*
 * Removes the clear-screen coins, named clearCoin, when they hit this object.
 */
using UnityEngine;

public class ClearDestroyController : MonoBehaviour {
		
	void  OnCollisionEnter (Collision collision) {  
		if(collision.gameObject.name == "clearCoin"){
			Destroy(collision.gameObject);
		}
	}
}
