/*
 * Destroys its game object czas seconds after it starts, which is two seconds by default.
 */
using UnityEngine;

public class NiszczeniePoCzasie : MonoBehaviour {

    public float czas = 2;

    void Start () {
        Destroy(gameObject, czas);
	}
}
