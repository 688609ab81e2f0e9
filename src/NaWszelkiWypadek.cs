using UnityEngine;

public class NaWszelkiWypadek : MonoBehaviour {

    /// <summary>
    /// The player returns to the origin; any other tagged object leaving this trigger destroys this
    /// object.
    /// </summary>
    private void OnTriggerExit2D(Collider2D c) {
        if (c.tag == "Player") {
            c.transform.position = Vector3.zero;
        }
        else {
            Destroy(gameObject);
        }
    }
}
