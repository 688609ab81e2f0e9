/*
 * Runs the level cycle. NowyPoziom raises the level, starts spawn coroutines for asteroids,
 * bonuses and, on even levels, enemies at random edge points, and sets the target count
 * iloscWrogow. Update counts frames, checks the remaining SkryptAsteroidy objects every 151
 * frames, and starts KoniecPoziomu once when the count reaches zero. KoniecPoziomu clears the
 * board, shows the level messages and calls NowyPoziom again, closing the loop. Escape toggles
 * pause through Time.timeScale and the pause image.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameMaster : MonoBehaviour {

	public Transform tGracz;
	public List<GameObject> listaAsteroid;
	public Image imgTlo;
	public Text txtWiadomosc;

	public List<GameObject> listaWrogow;
	public List<GameObject> listaBonusow;

	public Image imgPauza;
	bool wlaczonaPauza = false;

	int intPoziom = 0;

	public int iloscWrogow;
	int sprawdzajCoLiczbeklatek;
	// Use this for initialization
	void Start () {
		NowyPoziom();
	}
	
	// Update is called once per frame
	void Update () {

		//sprawdzenei czy skonczyly sie asteroidy
		if( iloscWrogow == 0){
			// -1 marks the level as ending. The end coroutine starts only once, and the frame
			// counter stops until NowyPoziom sets the new count and restarts it.
			iloscWrogow = -1;
			StartCoroutine( KoniecPoziomu() );
		}
		else {
			// While the level is ending, the counter is frozen, so no asteroid check runs during
			// the end sequence.
			if( iloscWrogow != -1) sprawdzajCoLiczbeklatek += 1;

			if( sprawdzajCoLiczbeklatek > 150)
			{
				sprawdzajCoLiczbeklatek = 0;
				// With fewer than two asteroid scripts left, the level counts as cleared, so one
				// remaining asteroid is enough to end it.
				SkryptAsteroidy[] tabSkryptyAsteroid = FindObjectsOfType<SkryptAsteroidy>();
				if (tabSkryptyAsteroid.Length < 2){
					iloscWrogow = 0;
				}
			}
		}

		// Time.timeScale 0 also halts the WaitForSeconds waits in the spawn and level-end
		// coroutines. Update keeps running, so Escape can still unpause.
		if( Input.GetKeyDown(KeyCode.Escape) && imgPauza != null ){
			if( wlaczonaPauza == true ){
				wlaczonaPauza = false;
				Time.timeScale = 1;
				imgPauza.gameObject.SetActive( false );
			}
			else{
				wlaczonaPauza = true;
				Time.timeScale = 0;
				imgPauza.gameObject.SetActive( true );
			}
		}
	}

	void NowyPoziom(){
		// The pre-increment raises the level before it is used, so level 1 gets 3 asteroids and 1
		// bonus. Coroutines are started by name.
		StartCoroutine( "SpawnAsteroid", ++intPoziom + 2);
		StartCoroutine( "SpawnBonusow", intPoziom);

		// Enemies come only on even levels, half the level number of them, so level 2 gets 1 and
		// level 6 gets 3.
		if( intPoziom % 2 == 0 ){
			StartCoroutine( "SpawnWrogow", intPoziom/2 );
		}

		// For level 4 this is 6 asteroids plus 2 enemies, giving 8; level 3 has 5 asteroids alone.
		iloscWrogow = intPoziom + 2 + (intPoziom % 2 == 0 ? intPoziom/2 : 0);
		// Restarting the frame counter delays the first asteroid check by another 151 frames.
		sprawdzajCoLiczbeklatek = 0;
	}

	/// <summary>
	/// Random.Range(0,4) with ints gives 0 to 3, one per board edge. For 2, the point is x = 18
	/// with y somewhere in -11 to 11.
	/// </summary>
	Vector3 MiejsceOdrodzenia(){
		float plansza_x = 18f;
		float plansza_y = 11f;

		Vector3 miejsce = Vector3.zero;
		int krawedz = Random.Range(0,4);

		//top
		if( krawedz == 0 ){
			miejsce.y = plansza_y;
			miejsce.x = Random.Range(-plansza_x, plansza_x); 
		}
		//bottom
		else if( krawedz == 1 ){
			miejsce.y = -plansza_y;
			miejsce.x = Random.Range(-plansza_x, plansza_x); 
		}
		//right
		else if( krawedz == 2 ){
			miejsce.x = plansza_x;
			miejsce.y = Random.Range(-plansza_y, plansza_y); 
		}
		//left
		else {
			miejsce.x = -plansza_x;
			miejsce.y = Random.Range(-plansza_y, plansza_y); 
		}
		return miejsce;
	}

	IEnumerator KoniecPoziomu(){

		// The scene must hold a ZarzadzaenieBonusami object, since each call here looks it up
		// again.
		FindObjectOfType<ZarzadzaenieBonusami>().Tarcza();
		FindObjectOfType<ZarzadzaenieBonusami>().BonusoweZycie();

		FindObjectOfType<ZarzadzaenieBonusami>().transform.GetComponent<Animator>().SetTrigger("v0");

		imgTlo.GetComponent<Animator>().SetTrigger("pokaz");
		txtWiadomosc.text = "Level " + intPoziom + " completed";

		// Leftover asteroids are destroyed so none carry into the next level.
		SkryptAsteroidy[] tabSkryptyAsteroid = FindObjectsOfType<SkryptAsteroidy>();
		foreach (SkryptAsteroidy skryptAsteroida in tabSkryptyAsteroid){
			Destroy(skryptAsteroida.gameObject);
		}

		yield return new WaitForSeconds(1.5f);

		imgTlo.GetComponent<Animator>().SetTrigger("pokaz");
		txtWiadomosc.text = "Level " + (intPoziom+1) + "\nfor 3 seconds";
		yield return new WaitForSeconds(3f);
		GetComponent<AudioSource>().Play();
		// NowyPoziom replaces the -1 marker with the new count, which lets Update count frames
		// again.
		NowyPoziom();
	}

	//spawnowanie asteroid
	IEnumerator SpawnAsteroid(int ilosc){
		// The first asteroid spawns at once and each next one 1 second later.
		while( ilosc > 0 ){

			ilosc -= 1;
			int numer = Random.Range(0, listaAsteroid.Count );
			Instantiate( listaAsteroid[numer], MiejsceOdrodzenia(), Quaternion.identity );
			
			yield return new WaitForSeconds(1f);
		}
	}

	//spawnowanie wrogow
	IEnumerator SpawnWrogow(int ilosc){
		while( ilosc > 0 ){

			ilosc -= 1;
			int numer = Random.Range(0, listaWrogow.Count );
			GameObject go = Instantiate( listaWrogow[numer], MiejsceOdrodzenia(), Quaternion.identity );
			// Each enemy prefab must carry SkryptWroga, which receives the player transform.
			go.GetComponent<SkryptWroga>().UstawGracza(tGracz);
			
			yield return new WaitForSeconds(5f);
		}
	}

	//spawnowanie bonusow
	IEnumerator SpawnBonusow(int ilosc){
		while( ilosc > 0 ){
			
			ilosc -= 1;
			int numer = Random.Range(0, listaBonusow.Count );
			Instantiate( listaBonusow[numer], MiejsceOdrodzenia(), Quaternion.identity );
			
			yield return new WaitForSeconds(5f);
		}
	}
}
