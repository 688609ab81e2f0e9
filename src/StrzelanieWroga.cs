/*
 * Fires enemy shots at a fixed interval, aimed along tWrog's z rotation plus dodatkowaRotacjaZ,
 * from this object's position. Update chooses one shot or a three-shot spread from iloscStrzalow;
 * any other count fires nothing. lastFire holds the last firing time, so the next volley waits
 * until more than intervalFire seconds have passed.
 */
using UnityEngine;

public class StrzelanieWroga : MonoBehaviour {

    public Transform tWrog;
    public GameObject goShot;
    public float intervalFire = 1;
    private float lastFire;
    public int iloscStrzalow = 1;
    public Vector3 offsetShot;
    public float dodatkowaRotacjaZ; // jesli jest 90, to rotacja strzalu +90

    void Update() {
        if (iloscStrzalow == 1) {
            CreateShoot();
        }
        else if (iloscStrzalow == 3) {
            CreateShoot3();
        }
    }

	void CreateShoot() {
        if ((lastFire + intervalFire) < Time.time) {
            lastFire = Time.time;
            Quaternion rotacja = Quaternion.Euler(0, 0, tWrog.eulerAngles.z + dodatkowaRotacjaZ);
            Instantiate(goShot, transform.position, rotacja);
        }
    }

    void CreateShoot3() {
        if ((lastFire + intervalFire) < Time.time) {
            lastFire = Time.time;
            Vector3 wektorRotacji = new Vector3(0, 0, tWrog.eulerAngles.z + dodatkowaRotacjaZ);
            Quaternion rotacja = Quaternion.Euler(wektorRotacji);
            Instantiate(goShot, transform.position, rotacja);

            // This builds the spread: the center shot, then one at -15 degrees, then adding 30
            // gives one at +15. For example, a base of 90 fires at 90, 75 and 105.
            wektorRotacji.z -= 15;

            rotacja = Quaternion.Euler(wektorRotacji);
            Instantiate(goShot, transform.position, rotacja);

            wektorRotacji.z += 30;

            rotacja = Quaternion.Euler(wektorRotacji);
            Instantiate(goShot, transform.position, rotacja);
        }
    }
}
