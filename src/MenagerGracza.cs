/*
 * Keeps the score and the best score, which is saved under topScore in PlayerPrefs, and shows
 * lives as three images. ZmienZycia shakes the camera and restarts the shield timer for every
 * change. A loss turns off one life image, or ends the game when none is lit. OnCollisionEnter2D
 * costs a life and moves the ship to the origin when an asteroid hits while the shield is off.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MenagerGracza : MonoBehaviour {

	public Image zycie01;
	public Image zycie02;
	public Image zycie03;
	public Text txtWynik;
	public Text txtNajlepszyWynik;
	public Text txtRestart;
	public Text txtRestartOdliczanie;
	int wynik = 0;
	int najlepszyWynik;

	public Transform tKamera;
	// Use this for initialization
	void Start () {
		najlepszyWynik = PlayerPrefs.GetInt( "topScore", 0 );
	}
	
	public void ZmienWynik(int zmiana){
		wynik = wynik + zmiana;
		txtWynik.text = wynik.ToString();

		// The best score is saved each time the running score passes it.
		if( wynik > najlepszyWynik){
			najlepszyWynik = wynik;
			PlayerPrefs.SetInt( "topScore", najlepszyWynik );
			txtNajlepszyWynik.text = "Top Score: " + najlepszyWynik;
		}
	}

	public void ZmienZycia(int zmiana){

		tKamera.GetComponent<Animator>().SetTrigger("trzes");

		GetComponent<Animator>().SetTrigger("wlaczTarcze");
		// Stopping by name leaves wlaczonaTarcza true if a shield was running. The new run then
		// sees true and starts a fresh 3-second shield. So a second hit gives 3 s, while a first
		// hit gives 3.5 s.
		StopCoroutine( "ieTarcza" );
		StartCoroutine( "ieTarcza", 3.5f);

		//utrata zyc
		if( zmiana < 0){
			// Lives go out from image 03 down to 01. A loss with all three already out ends the
			// game.
			if( zycie03.isActiveAndEnabled == true ) zycie03.enabled = false;
			else if( zycie02.isActiveAndEnabled == true ) zycie02.enabled = false;
			else if( zycie01.isActiveAndEnabled == true ) zycie01.enabled = false;
			else KoniecGry();
		}

		//dodanie zyc
		else if( zmiana > 0){
			// Lives come back from image 01 upward. With all three lit, a gain does nothing.
			if( zycie01.isActiveAndEnabled == false ) zycie01.enabled = true;
			else if( zycie02.isActiveAndEnabled == false ) zycie02.enabled = true;
			else if( zycie03.isActiveAndEnabled == false ) zycie03.enabled = true;
		}
	}

	bool wlaczonaTarcza = false;
	bool zabity;
	/// <summary>
	/// The zabity flag keeps the end coroutine from starting twice.
	/// </summary>
	void KoniecGry(){
		if( !zabity )
			StartCoroutine( ieKoniecGry() );
	}

	IEnumerator ieKoniecGry(){

		zabity = true;

		txtRestart.transform.parent.GetComponent<Animator>().SetTrigger("pokaz");

		txtRestart.text = "End of the game \nfor 3 seconds";
		yield return new WaitForSeconds(4);
		// The menu scene loads 4 seconds after the message appears.
		Application.LoadLevel("menu");
	}

	public IEnumerator ieTarcza(float czasDzialania){

		//jesli tarcza jest juz wlaczona to wyloacz i wlacz ponownie na czas 3 sek
		if( wlaczonaTarcza == true ){
			wlaczonaTarcza = false;
			StartCoroutine( "ieTarcza", 3f );

			yield break;
		}
		//jesli tarcza nie jest wlaczona to wlacz i czekaj na czas
		else{
			wlaczonaTarcza = true;
			yield return new WaitForSeconds( czasDzialania );
			wlaczonaTarcza = false;
		}

	}

	void OnCollisionEnter2D(Collision2D c){
		if( wlaczonaTarcza == false ){
			if( c.gameObject.tag == "asteroida" ){
				ZmienZycia( -1 );

				//telepotacja na pozycje 0,0
				transform.position = Vector3.zero;
			}
		}
	}
}
