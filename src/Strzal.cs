/*
 * Moves a laser shot forward along its local y axis each frame. A player shot that hits an
 * asteroid spawns a splash angled within 30 degrees of the shot, deals its damage and destroys
 * itself. An enemy shot that hits the player takes one life, and this handler does not destroy the
 * shot.
 */
using UnityEngine;

public class Strzal : MonoBehaviour {

    public bool strzalWroga;
    public GameObject goRozprysk;
    public int zadawaneObrazenia = 10;
    public float speed = 10;

    void Update () {
		transform.Translate(new Vector3(0, speed * Time.deltaTime, 0), Space.Self); // lot Lasera
	}

    void OnTriggerEnter2D(Collider2D c) {
        if (!strzalWroga) {
            if (c.gameObject.tag == "asteroida") {
                float kat = 30; // kat o jaki maksymalnie bedzie sie roznic nowo zaspawniona asteroida od strzalu
                Vector3 rotacja = new Vector3(
                    0,
                    0,
                    Random.Range(transform.eulerAngles.z - kat, transform.eulerAngles.z + kat));

                Instantiate(goRozprysk, transform.position, Quaternion.Euler(rotacja));

                c.GetComponent<SkryptAsteroidy>().ZmienWytrzymalosc(-zadawaneObrazenia);
                Destroy(gameObject);
            }
        }
        else { // jesli pocisk jest wroga
            if (c.tag == "Player") {
                c.GetComponent<MenagerGracza>().ZmienZycia(-1);
            }
        }
    }
}
