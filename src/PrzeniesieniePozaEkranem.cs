/*
 * Wraps objects across the screen edges. A trigger at an edge mirrors an entering object's
 * coordinate through the origin on its axis, then shifts it inward by a margin. The flags choose
 * the edge, and they are checked in the order top, bottom, right.
 */
using UnityEngine;

public class PrzeniesieniePozaEkranem : MonoBehaviour {

    public bool gora, prawa, dol, lewa;

    void OnTriggerEnter2D(Collider2D c) {
        // Untagged colliders are left where they are.
        if (c.tag != "Untagged") {
            // The margin is 0.5 units, or 1.25 for asteroids. For example, an asteroid entering
            // the top trigger at y 10 moves to y -8.75.
            float poprawka = 0.5f;
            if (c.tag == "asteroida") {
                poprawka *= 2.5f;
            }

            if (gora) {
                c.transform.position = new Vector3(c.transform.position.x, -c.transform.position.y + poprawka,
                                                    c.transform.position.z);
            }
            else if (dol) {
                    c.transform.position = new Vector3(c.transform.position.x, -c.transform.position.y - poprawka,
                                                        c.transform.position.z);
            }
            else if (prawa) {
                c.transform.position = new Vector3(-c.transform.position.x + poprawka, c.transform.position.y,
                                                    c.transform.position.z);
            }
            else {
                    c.transform.position = new Vector3(-c.transform.position.x - poprawka, c.transform.position.y,
                                                        c.transform.position.z);
            }
        }
    }

}
