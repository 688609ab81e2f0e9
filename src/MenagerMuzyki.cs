/*
 * Keeps one background music player alive across scene loads and plays random clips from the list
 * back to back. Awake keeps the first instance with DontDestroyOnLoad and destroys later copies.
 * Start begins the random coroutine only when the list has clips and the AudioSource is not
 * already playing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenagerMuzyki : MonoBehaviour {

    public List<AudioClip> listaUtworow;
    int numerUtworu;

    static MenagerMuzyki instancja { get; set; }

    void Awake() {
        if (instancja == null) {
            instancja = this;
            DontDestroyOnLoad(transform.gameObject);
        }
        else {
            Destroy(transform.gameObject);
        }
    }

    void Start () {
		if ((listaUtworow.Count != 0) & (!GetComponent<AudioSource>().isPlaying)) {
            StartCoroutine(GraMuzykeWTleLosowo());
        }
	}

    IEnumerator GraMuzykeWTle() {
        while (true) {
            if (numerUtworu == listaUtworow.Count) {
                numerUtworu = 0;
            }

            GetComponent<AudioSource>().PlayOneShot(listaUtworow[numerUtworu]);
            yield return new WaitForSeconds(listaUtworow[numerUtworu].length);
            numerUtworu++;
        }
    }

    IEnumerator GraMuzykeWTleLosowo() {
        while (true) {
            // Integer Random.Range excludes its upper bound, so the index stays within the list.
            // The same clip can be picked twice in a row.
            numerUtworu = Random.Range(0, listaUtworow.Count);
            GetComponent<AudioSource>().PlayOneShot(listaUtworow[numerUtworu]);
            // Waiting for the clip's full length stops the next clip from overlapping this one.
            yield return new WaitForSeconds(listaUtworow[numerUtworu].length);
        }
    }
}
