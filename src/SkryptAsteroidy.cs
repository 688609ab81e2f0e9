/*
 * Drives an asteroid or enemy body. It gets a random starting velocity and takes damage through
 * ZmienWytrzymalosc. When durability goes below zero, it can trigger camera shakes, then splits
 * into smaller pieces, adds score, spawns an explosion and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkryptAsteroidy : MonoBehaviour {

    public bool duzaAsteroida;

    public float silaVelocityXY = 1;
    public int wytrzymalosc = 1000;
    /// <summary>
    /// Holds the starting durability for scoring, because hits lower the live value. A
    /// 1000-durability asteroid scores 100.
    /// </summary>
    private int wytrzymaloscKopia;
    public int iloscKawalkow = 2;
    public List<GameObject> listaMniejszychAsteroid;
    public GameObject goWybuch;
    public bool trzesEkranem;
    public bool trzesEkranem2;

    Rigidbody2D rb2d;

    void Start() {
        wytrzymaloscKopia = wytrzymalosc;
        rb2d = GetComponent<Rigidbody2D>();
        StartCoroutine(NadajLosoweVelocity(silaVelocityXY));
    }

    IEnumerator NadajLosoweVelocity(float plusMinus) {
        rb2d.velocity = new Vector2(Random.Range(-plusMinus, plusMinus),
                                    Random.Range(-plusMinus, plusMinus));

        // If both velocity components come out below half the maximum, the velocity is raised by
        // 10% ten times over one second, about 2.59 times in total. For example, with
        // silaVelocityXY 1, a velocity of (0.2, -0.3) ends near (0.52, -0.78).
        if (Mathf.Max(Mathf.Abs(rb2d.velocity.x), Mathf.Abs(rb2d.velocity.y)) < silaVelocityXY / 2) {
            int licznik = 10;
            while (licznik > 0) {
                licznik--;
                yield return new WaitForSeconds(0.1f);
                rb2d.velocity *= 1.1f;
            }
        }
    }

    public void ZmienWytrzymalosc(int zmiana) {
        // Below zero it is already destroyed at the frame's end; a second hit changes nothing.
        if (wytrzymalosc < 0) return;
        wytrzymalosc += zmiana;
        // Only a negative total destroys the object; a total of exactly zero leaves it alive.
        if (wytrzymalosc < 0) {
            if (trzesEkranem) {
                Camera.main.GetComponent<Animator>().SetTrigger("trzesMniej");
            }
            if (trzesEkranem2) {
                Camera.main.GetComponent<Animator>().SetTrigger("trzesMniej2");
            }
            ZniszczenieAsteroidy();
        }
    }

    void ZniszczenieAsteroidy() {
        if (duzaAsteroida) {
            // Only big asteroids decrement GameMaster's iloscWrogow.
            FindObjectOfType<GameMaster>().iloscWrogow--;
        }
        if (iloscKawalkow != 0) {
            while (iloscKawalkow > 0) {
                iloscKawalkow--;
                int numer = Random.Range(0, listaMniejszychAsteroid.Count);

                float kat = 30; // kat o jaki maksymalnie bedzie sie roznic nowo zaspawniona asteroida od asteroidy rodzica
                Vector3 rotacja = new Vector3(
                    0,
                    0,
                    Random.Range(transform.eulerAngles.z - kat, transform.eulerAngles.z + kat));

                Instantiate(listaMniejszychAsteroid[numer], transform.position, Quaternion.Euler(rotacja));
            }
        }
        FindObjectOfType<MenagerGracza>().ZmienWynik(wytrzymaloscKopia / 10);
        Instantiate(goWybuch, transform.position, Quaternion.identity);
        Destroy(gameObject);
    }
}
