/*
 * Shows the top score saved in PlayerPrefs under topScore, or 0 if none is saved, in the attached
 * Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class WynikiGry : MonoBehaviour {

    public Text txtTopScore;

    void Start() {
        txtTopScore = GetComponent<Text>();
        txtTopScore.text = "Top Score: " + PlayerPrefs.GetInt("topScore", 0);
    }
}
