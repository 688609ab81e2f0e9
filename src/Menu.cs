/*
 * On any device that is not handheld, hides the mobile button and places the quit and cedris
 * buttons at anchored positions (0, -60) and (0, -120).
 */
using UnityEngine;
using UnityEngine.UI;

public class Menu : MonoBehaviour {

    public Button start;
    public Button mobile;
    public Button quit;
    public Button cedris;

    void Start() {
        if (SystemInfo.deviceType != DeviceType.Handheld) {
            mobile.gameObject.SetActive(false);
            quit.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -60);
            cedris.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -120);
        }
    }
}
