using UnityEngine;

public class NaWszelkiWypadek : MonoBehaviour {

    /// <summary>
    /// The player returns to the origin; any other object leaving this trigger is destroyed.
    /// </summary>
    private void OnTriggerExit2D(Collider2D c) {
        if (c.tag == "Player") {
            c.transform.position = Vector3.zero;
        }
        else {
            Destroy(c.gameObject);
        }
    }
}
