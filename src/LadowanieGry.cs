/*
 * Shows a loading screen. After a fixed two-second wait it loads the scene named in
 * nazwaScenyDoZaladowania asynchronously, and each frame until loading is done it sets the bar
 * image's fill from the operation's progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LadowanieGry : MonoBehaviour {

    public Image imgPasek;
    public string nazwaScenyDoZaladowania = "menu";

    private void Start() {
        StartCoroutine(LadowanieNowejSceny());
    }

    IEnumerator LadowanieNowejSceny() {
        yield return new WaitForSeconds(2);
        AsyncOperation async = Application.LoadLevelAsync(nazwaScenyDoZaladowania);

        while (!async.isDone) {
            imgPasek.fillAmount = async.progress;
            yield return null;
        }
    }
}
