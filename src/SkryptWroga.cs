/*
 * Moves an enemy in one of two ways. When following is on and a player Transform is set, it moves
 * toward the player and faces them. Otherwise it heads to random points within x ±18 and y ±11,
 * and on arrival it picks a new point and a random rotation. Hits from objects tagged pocisk pass
 * their damage to the SkryptAsteroidy on the same object.
 */
using UnityEngine;

public class SkryptWroga : MonoBehaviour {

    public bool podazajDoGracza;
    public Transform tGracz;
    public float szybkosc = 2;
    /// <summary>
    /// The first wandering target is the origin.
    /// </summary>
    Vector3 v3Cel = Vector3.zero;

    void Update() {
        if ((tGracz != null) & (podazajDoGracza)) {
            transform.position = Vector3.MoveTowards(transform.position, tGracz.position, szybkosc * Time.deltaTime);

            // While following, the enemy faces the player; the +180 flips it to suit the sprite.
            Vector3 dir = tGracz.position - transform.position;
            dir.Normalize();
            float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.Euler(0, 0, angle + 180); // dostosowanie asteroidy
        }
        else {
            transform.position = Vector3.MoveTowards(transform.position, v3Cel, szybkosc * Time.deltaTime);

            // Only the y coordinate is compared, so a new target is chosen as soon as y matches
            // the current target's y.
            if (transform.position.y == v3Cel.y) {
                NowaRotacja();
                v3Cel = NowyCel();
            }
        }
    }

    void OnTriggerEnter2D(Collider2D c) {
        if (c.tag == "pocisk") {
            ZmienWytrzymalosc(-c.GetComponent<Strzal>().zadawaneObrazenia);

        }
    }

    public void UstawGracza(Transform t) { // przekazanie Transform z Menagera do Wrog (to)
        tGracz = t;
    }

    public void ZmienWytrzymalosc(int zmiana) {
        GetComponent<SkryptAsteroidy>().ZmienWytrzymalosc(zmiana);
    }

    Vector3 NowyCel() { // wylosowanie nowych wspolrzednych celu
        float rangeX = 18;
        float rangeY = 11;
        return new Vector3(Random.Range(-rangeX, rangeX), Random.Range(-rangeY, rangeY), 0);
    }

    void NowaRotacja() {
        transform.rotation = Quaternion.Euler(0, 0, Random.Range(0, 360));
    }
}
