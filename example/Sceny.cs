// The host's part: the three scenes, built from the real scripts of src/ as the engine's scene files
// would hold them (objects have no art). The start and the tests both use it.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene in code: a builder runs inside Host.Load once the previous scene's objects are
/// gone, and what it makes becomes the scene, except objects passed to Host.Prefab, which serve
/// only as templates.
/// </summary>
public static class Sceny
{
    /// <summary>
    /// The keys are the names that Host.Start and scene loads use; "menu" must match
    /// nazwaScenyDoZaladowania below, and a second registration replaces the builder.
    /// </summary>
    public static void Zarejestruj()
    {
        Host.scenes["ladowanie"] = ScenaLadowania;
        Host.scenes["menu"] = ScenaMenu;
        Host.scenes["gra"] = ScenaGry;
    }

    static void ScenaLadowania()
    {
        var ladowanie = Dodaj<LadowanieGry>("LadowanieGry");
        ladowanie.imgPasek = Dodaj<Image>("imgPasek");
        ladowanie.nazwaScenyDoZaladowania = "menu";
    }

    static void ScenaMenu()
    {
        var menu = Dodaj<Menu>("Menu");
        // The buttons stack 60 units apart: y 0, -60, -120, -180.
        menu.start = Przycisk("start", 0);
        menu.mobile = Przycisk("mobile", -60);
        menu.quit = Przycisk("quit", -120);
        menu.cedris = Przycisk("cedris", -180);
        Dodaj<Text>("txtTopScore").gameObject.AddComponent<WynikiGry>();
        Dodaj<WczytajPoziom>("WczytajPoziom");
        var muzyka = Dodaj<AudioSource>("MenagerMuzyki").gameObject.AddComponent<MenagerMuzyki>();
        muzyka.listaUtworow = new List<AudioClip> { Klip("utwor1", 4), Klip("utwor2", 6), Klip("utwor3", 9) };
        Dodaj<SprawdzenieWersji>("napisMobilny");
    }

    static void ScenaGry()
    {
        // The prefabs, kept out of the scene.
        var wybuch = new GameObject("Wybuch");
        wybuch.AddComponent<AudioSource>().clip = Klip("wybuch", 1);
        wybuch.AddComponent<LosowanieEfektowDzwieku>();
        wybuch.AddComponent<NiszczeniePoCzasie>().czas = 1;
        // Taken out of the scene before any asteroid or enemy gets it as goWybuch, so they only
        // ever hold the template.
        Host.Prefab(wybuch);
        var mala = Asteroida("MalaAsteroida", 0.6f, 10, 3, wybuch);
        mala.iloscKawalkow = 0;
        mala.trzesEkranem2 = true;
        var duza = Asteroida("DuzaAsteroida", 1, 40, 2, wybuch);
        // Chained, so both flags are true; duza's list holds mala's prefab, while mala keeps an
        // empty list.
        duza.duzaAsteroida = duza.trzesEkranem = true;
        duza.listaMniejszychAsteroid.Add(mala.gameObject);

        // Host.Prefab returns its argument, so making and removing fit in one step; components
        // added afterwards still land on the template.
        var strzalWroga = Host.Prefab(new GameObject("StrzalWroga"));
        Zderzacz(strzalWroga, 0.3f, 0.3f, true);
        var strzal = strzalWroga.AddComponent<Strzal>();
        strzal.strzalWroga = true;
        strzal.speed = 8;
        // The two enemies share the shot and explosion prefabs and differ in name, iloscStrzalow
        // (1 and 3) and podazajDoGracza.
        var wrogowie = new List<GameObject> { Wrog("Wrog", 1, false, strzalWroga, wybuch), Wrog("Wrog3", 3, true, strzalWroga, wybuch) };

        var rozprysk = Host.Prefab(new GameObject("Rozprysk"));
        rozprysk.AddComponent<NiszczeniePoCzasie>().czas = 0.3f;
        var pocisk = Host.Prefab(new GameObject("Strzal") { tag = "pocisk" });
        Zderzacz(pocisk, 0.3f, 0.3f, true);
        strzal = pocisk.AddComponent<Strzal>();
        strzal.goRozprysk = rozprysk;
        // The ship's shot flies at 20, the enemies' at 8; strzal is reused now that the enemy shot
        // is set.
        strzal.speed = 20;
        pocisk.AddComponent<NiszczeniePoCzasie>().czas = 1;

        // The scene.
        var kamera = Dodaj<Camera>("MainCamera");
        kamera.gameObject.tag = "MainCamera";
        kamera.transform.position = new Vector3(0, 0, -10);
        kamera.gameObject.AddComponent<Animator>();

        var gracz = new GameObject("Gracz") { tag = "Player" };
        gracz.AddComponent<Rigidbody2D>();
        Zderzacz(gracz, 1, 1, false);
        gracz.AddComponent<Animator>();
        var ruch = gracz.AddComponent<RuchGracza>();
        ruch.szybkosc = 500;
        var menager = gracz.AddComponent<MenagerGracza>();
        menager.zycie01 = Dodaj<Image>("zycie01");
        menager.zycie02 = Dodaj<Image>("zycie02");
        menager.zycie03 = Dodaj<Image>("zycie03");
        menager.txtWynik = Dodaj<Text>("txtWynik");
        menager.txtNajlepszyWynik = Dodaj<Text>("txtNajlepszyWynik");
        menager.txtNajlepszyWynik.gameObject.AddComponent<WynikiGry>();
        menager.txtRestart = Dodaj<Text>("txtRestart", Dodaj<Animator>("Restart").transform);
        menager.tKamera = kamera.transform;
        var punkt = Dodaj<PunktStrzelania>("PunktStrzelania", gracz.transform, 0.8f);
        punkt.tGracz = gracz.transform;
        punkt.goShot = pocisk;
        var tarcza = Dodaj<Tarcza>("Tarcza", gracz.transform).gameObject;
        // Starts inactive; bonusy.goTarcza below lets ZarzadzaenieBonusami switch it on for
        // czasTarczy seconds, 5 by default.
        Zderzacz(tarcza, 3, 3, true);
        tarcza.SetActive(false);

        var dzwiekPoziomu = Dodaj<AudioSource>("GameMaster");
        dzwiekPoziomu.clip = Klip("nowyPoziom", 2);
        var master = dzwiekPoziomu.gameObject.AddComponent<GameMaster>();
        master.tGracz = gracz.transform;
        master.listaAsteroid = new List<GameObject> { duza.gameObject };
        master.listaWrogow = wrogowie;
        master.listaBonusow = new List<GameObject> { Host.Prefab(new GameObject("Bonus")) };
        master.imgTlo = Dodaj<Image>("imgTlo");
        master.imgTlo.gameObject.AddComponent<Animator>();
        master.txtWiadomosc = Dodaj<Text>("txtWiadomosc");
        master.imgPauza = Dodaj<Image>("imgPauza");
        // Inactive, so Host.Objects and the "show" command leave it out until it is switched on.
        master.imgPauza.gameObject.SetActive(false);
        var bonusy = Dodaj<Animator>("ZarzadzaenieBonusami").gameObject.AddComponent<ZarzadzaenieBonusami>();
        bonusy.goTarcza = tarcza;

        // The edges, just outside the spawn points, and the safety area around them.
        Krawedz("Gora", 0, 12.1f, 44, 1).gora = true;
        // The top and bottom strips, 44 by 1, span x -22 to 22 at y ±12.1; the side strips, 1 by
        // 30, span y -15 to 15 at x ±19.1.
        Krawedz("Dol", 0, -12.1f, 44, 1).dol = true;
        Krawedz("Prawa", 19.1f, 0, 1, 30).prawa = true;
        Krawedz("Lewa", -19.1f, 0, 1, 30).lewa = true;
        // This 46 by 32 box spans x ±23 and y ±16, so it encloses every strip, whose farthest
        // reaches are x ±22 and y ±15.
        Zderzacz(Dodaj<NaWszelkiWypadek>("NaWszelkiWypadek").gameObject, 46, 32, true);

        var sterowanie = Dodaj<CNThrowableTouchpad>("Sterowanie");
        sterowanie.ParentCamera = kamera;
        sterowanie.gameObject.AddComponent<RotatableGuiItem>().tGracz = gracz.transform;
        Dodaj<SprawdzenieWersji>("Lewo", sterowanie.transform).gameObject.AddComponent<Button>();
        Dodaj<SprawdzenieWersji>("Prawo", sterowanie.transform).gameObject.AddComponent<Button>();
        ruch.tSterowanieEkranem = sterowanie.transform;
        ruch.MovementJoystick = sterowanie;
    }

    /// <summary>
    /// Makes a new object holding one new T; with no parent it is a root, which the next Load
    /// removes unless it is kept.
    /// </summary>
    static T Dodaj<T>(string nazwa, Transform rodzic = null, float y = 0) where T : Component, new()
    {
        var go = new GameObject(nazwa);
        go.transform.parent = rodzic;
        go.transform.position = new Vector3(0, y, 0);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// RectTransform is requested up front so that go.transform is one and the cast below succeeds.
    /// </summary>
    static Button Przycisk(string nazwa, float y)
    {
        var go = new GameObject(nazwa, typeof(RectTransform), typeof(Button));
        ((RectTransform)go.transform).anchoredPosition = new Vector2(0, y);
        return go.GetComponent<Button>();
    }

    static AudioClip Klip(string nazwa, float dlugosc) => new AudioClip { name = nazwa, length = dlugosc };

    /// <summary>
    /// A pair with a trigger in it gets OnTriggerEnter2D and OnTriggerExit2D from Host; two solid
    /// boxes get only OnCollisionEnter2D.
    /// </summary>
    static void Zderzacz(GameObject go, float szerokosc, float wysokosc, bool wyzwalacz)
    {
        var zderzacz = go.AddComponent<Collider2D>();
        zderzacz.size = new Vector2(szerokosc, wysokosc);
        zderzacz.isTrigger = wyzwalacz;
    }

    /// <summary>
    /// A prefab with tag "asteroida", a Rigidbody2D and a solid square of side rozmiar; its list
    /// starts empty, not null, so callers can Add to it, as duza does.
    /// </summary>
    static SkryptAsteroidy Asteroida(string nazwa, float rozmiar, int wytrzymalosc, float szybkosc, GameObject wybuch)
    {
        var go = Host.Prefab(new GameObject(nazwa) { tag = "asteroida" });
        go.AddComponent<Rigidbody2D>();
        Zderzacz(go, rozmiar, rozmiar, false);
        var skrypt = go.AddComponent<SkryptAsteroidy>();
        skrypt.wytrzymalosc = wytrzymalosc;
        skrypt.silaVelocityXY = szybkosc;
        skrypt.goWybuch = wybuch;
        skrypt.listaMniejszychAsteroid = new List<GameObject>();
        return skrypt;
    }

    // An enemy: it wanders, or follows the ship, and fires from a child point; its shield is in front.
    static GameObject Wrog(string nazwa, int iloscStrzalow, bool podazaj, GameObject strzal, GameObject wybuch)
    {
        var go = new GameObject(nazwa) { tag = "wrog" };
        go.AddComponent<Rigidbody2D>();
        // A trigger, unlike an asteroid's solid box, so every contact of an enemy comes as a
        // trigger message.
        Zderzacz(go, 1.2f, 1.2f, true);
        go.AddComponent<SkryptWroga>().podazajDoGracza = podazaj;
        var skrypt = go.AddComponent<SkryptAsteroidy>();
        skrypt.duzaAsteroida = true;
        skrypt.wytrzymalosc = 30;
        skrypt.iloscKawalkow = 0;
        skrypt.silaVelocityXY = 0;
        skrypt.goWybuch = wybuch;
        var punkt = Dodaj<StrzelanieWroga>("PunktStrzelaniaWroga", go.transform, 0.8f);
        punkt.tWrog = go.transform;
        punkt.goShot = strzal;
        punkt.iloscStrzalow = iloscStrzalow;
        punkt.intervalFire = 1.5f;
        Zderzacz(Dodaj<TarczaWroga>("TarczaWroga", go.transform, 1.1f).gameObject, 1.6f, 0.4f, true);
        // Called last, once the children exist, so Hierarchy takes the shooting point and the
        // shield out of the scene along with it.
        return Host.Prefab(go);
    }

    static PrzeniesieniePozaEkranem Krawedz(string nazwa, float x, float y, float szerokosc, float wysokosc)
    {
        var krawedz = Dodaj<PrzeniesieniePozaEkranem>(nazwa);
        krawedz.transform.position = new Vector3(x, y, 0);
        Zderzacz(krawedz.gameObject, szerokosc, wysokosc, true);
        return krawedz;
    }
}
