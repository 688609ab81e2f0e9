using UnityEngine;
using System.Collections;

/// <summary>
/// Hands out the bonuses at the end of a level: a shield for a set time and an extra life. Its object
/// carries an Animator that GameMaster triggers.
/// </summary>
public class ZarzadzaenieBonusami : MonoBehaviour {

	// the ship's shield, the object holding Tarcza
	public GameObject goTarcza;
	public float czasTarczy = 5f;

	public void Tarcza(){
		StartCoroutine( ieTarcza() );
	}

	IEnumerator ieTarcza(){
		goTarcza.SetActive( true );
		yield return new WaitForSeconds( czasTarczy );
		goTarcza.SetActive( false );
	}

	public void BonusoweZycie(){
		FindObjectOfType<MenagerGracza>().ZmienZycia( 1 );
	}
}
