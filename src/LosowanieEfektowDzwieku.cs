/*
 * On start, shifts the attached AudioSource's pitch randomly within ±10% and its volume within
 * ±20% of their set values, then plays it.
 */
using UnityEngine;

public class LosowanieEfektowDzwieku : MonoBehaviour {

    private void Start() {
        AudioSource audio = GetComponent<AudioSource>();

        float tone = audio.pitch;
        audio.pitch = Random.Range(tone - 0.1f * tone, tone + 0.1f * tone);

        float volume = audio.volume;
        audio.volume = Random.Range(volume - volume * 0.2f, volume + volume * 0.2f);

        audio.Play();
    }

}
