/*
 * Spawns goShot copies at this object's position while autoFire is on, waiting intervalFire
 * seconds between volleys. Each volley is aimed along tGracz's z angle plus dodatkowaRotacjaZ. An
 * iloscStrzalow of 1 fires one shot and 3 fires a spread; any other value fires nothing.
 */
using UnityEngine;

public class PunktStrzelania : MonoBehaviour {

	public bool autoFire = true;
	public float dodatkowaRotacjaZ;
	public float intervalFire = 0.2f;
	public Vector3 offsetShot;
	public GameObject goShot;
	float lastFire;

	//prowadzenie strzalu w tym wypadku jest to rotacja gracza
	public Transform tGracz;

	public int iloscStrzalow = 1;

	// Update is called once per frame
	void Update () {
		if( iloscStrzalow == 1 )
			CreateShoot();
		else if( iloscStrzalow == 3 )
			CreateShoot3();
	}

	//1 strzal
	void CreateShoot(){
		// A shot fires only once Time.time is more than intervalFire past the last shot, and that
		// moment becomes the new lastFire.
		if( autoFire == true && lastFire + intervalFire < Time.time ){
			lastFire = Time.time;
			
			Quaternion rotationShot = Quaternion.Euler( 0, 0, tGracz.eulerAngles.z + dodatkowaRotacjaZ );
			
			Instantiate( goShot, this.transform.position, rotationShot );
		}
	}

	//3 strzaly naraz
	void CreateShoot3(){
		if( autoFire == true && lastFire + intervalFire < Time.time ){
			lastFire = Time.time;
			
			Vector3 eulerRotationShot = new Vector3( 0, 0, tGracz.eulerAngles.z + dodatkowaRotacjaZ );
			
			Quaternion rotationShot = Quaternion.Euler( eulerRotationShot );
			
			Instantiate( goShot, this.transform.position, rotationShot );
			
			// Going -15 and then +30 gives three shots at base, base-15 and base+15 degrees.
			eulerRotationShot.z -= 15f;			
			rotationShot = Quaternion.Euler( eulerRotationShot );			
			Instantiate( goShot, this.transform.position, rotationShot );
			
			eulerRotationShot.z += 30f;			
			rotationShot = Quaternion.Euler( eulerRotationShot );			
			Instantiate( goShot, this.transform.position, rotationShot );
		}
	}
}
