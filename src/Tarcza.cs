/*
 * Cuts durability by 10000 on colliders tagged asteroida entering this trigger.
 */
using UnityEngine;

public class Tarcza : MonoBehaviour {
	void OnTriggerEnter2D(Collider2D c){
		if( c.tag == "asteroida"){
			c.GetComponent<SkryptAsteroidy>().ZmienWytrzymalosc( -10000 );
		}
	}
}
