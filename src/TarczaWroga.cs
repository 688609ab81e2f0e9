/*
 * Destroys entering objects tagged pocisk. When the player enters, it takes one life from the
 * player and deals 10000 damage to the parent's SkryptAsteroidy.
 */
using UnityEngine;

public class TarczaWroga : MonoBehaviour {

    void OnTriggerEnter2D(Collider2D c) {
        if (c.tag == "pocisk") {
            Destroy(c.gameObject);
        }
        else if (c.tag == "Player") {
            c.GetComponent<MenagerGracza>().ZmienZycia(-1);
            transform.parent.GetComponent<SkryptAsteroidy>().ZmienWytrzymalosc(-10000);
        }
    }
}
