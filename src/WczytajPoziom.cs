/*
 * Button actions for loading a scene, opening a link and quitting. Loading a scene first resets
 * timeScale to 1, so the next scene starts at normal speed.
 */
using UnityEngine;

public class WczytajPoziom : MonoBehaviour {

    public void WczytajScene(string nazwa) {
        Time.timeScale = 1;
        Application.LoadLevel(nazwa);
    }

    public void OtworzURL(string link) {
        Application.OpenURL(link);
    }

    public void Wyjscie() {
        Application.Quit();
    }
}
