using UnityEngine;

public class SprawdzenieWersji : MonoBehaviour {

    void Start() { // pozwala wlacznic/wylaczac przyciski w zaleznosci od wersji
        // Keeps this object active only on handheld devices.
        if (SystemInfo.deviceType == DeviceType.Handheld) {
            gameObject.SetActive(true);
        }
        else {
            gameObject.SetActive(false);
        }
    }
}
