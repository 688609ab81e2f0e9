// One short test for each thing the game does for a player, through the scenes that the start
// builds, then the rules that those rest on.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a scene through Host and checks what the stubs print into one writer; parallel
/// runs are off for the assembly because Console, SystemInfo, Time, Input and the PlayerPrefs file
/// are static and shared between tests.
/// </summary>
public class Testy
{
    /// <summary>
    /// Collects all output of one test; a second Uruchom keeps writing into it, so Pokazano also
    /// finds lines from earlier runs in the same test.
    /// </summary>
    readonly StringWriter wyjscie = new StringWriter();

    void Uruchom(string scena, DeviceType urzadzenie = DeviceType.Desktop)
    {
        Console.SetOut(wyjscie);
        // The device type is set before the scene starts, since the menu layout and the touch
        // controls are checked right after Uruchom returns.
        SystemInfo.deviceType = urzadzenie;
        Sceny.Zarejestruj();
        Host.Start(scena);
        // One 0.02 s frame, the frame length the timing comments below count in, so objects made
        // at start have run once before a test looks at them.
        Host.Run(0.02f);
    }

    bool Pokazano(string linia) => wyjscie.ToString().Contains(linia);
    /// <summary>
    /// Exact name match: clones carry the "(Clone)" suffix that Instantiate adds.
    /// </summary>
    static GameObject[] Obiekty(string nazwa) => Host.Objects.Where(g => g.name == nazwa).ToArray();
    /// <summary>
    /// Single also asserts that there is exactly one object of that name.
    /// </summary>
    static GameObject Obiekt(string nazwa) => Obiekty(nazwa).Single();
    static GameMaster Master => Object.FindObjectOfType<GameMaster>();
    static Transform Gracz => Obiekt("Gracz").transform;
    /// <summary>
    /// i = 3 gives zycie03; a life counts as shown while its Image is enabled and its object is
    /// active in the hierarchy.
    /// </summary>
    static bool Zycie(int i) => Obiekt("zycie0" + i).GetComponent<Image>().isActiveAndEnabled;

    /// <summary>
    /// The first entry of listaMniejszychAsteroid on the first prefab in GameMaster's
    /// listaAsteroid; its clones are named MalaAsteroida(Clone).
    /// </summary>
    static GameObject MalaAsteroida => Master.listaAsteroid[0].GetComponent<SkryptAsteroidy>().listaMniejszychAsteroid[0];
    /// <summary>
    /// Turns off automatic fire, so the ship's shots cannot change the asteroid counts that the
    /// test checks.
    /// </summary>
    static void BezStrzelania() => Object.FindObjectOfType<PunktStrzelania>().autoFire = false;

    /// <summary>
    /// kat is the rotation about z, in degrees.
    /// </summary>
    static GameObject Wstaw(GameObject prefab, float x, float y, float kat = 0) =>
        Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.Euler(0, 0, kat));

    [Fact]
    public void Ladowanie_po_dwoch_sekundach_pokazuje_postep_i_wczytuje_menu()
    {
        Uruchom("ladowanie");
        // Uruchom already ran 0.02 s, so at 1.92 s nothing has been filled; by 2.12 s the bar line
        // stamped 2.04 and the menu load are both in the output.
        Host.Run(1.9f);
        Assert.False(Pokazano("fillAmount"));
        Host.Run(0.2f);
        Assert.True(Pokazano("2.04 imgPasek fillAmount 0.30"));
        Assert.True(Pokazano("Scene menu"));
    }

    [Fact]
    public void Menu_zalezy_od_urzadzenia()
    {
        Uruchom("menu");
        Assert.Empty(Obiekty("mobile").Concat(Obiekty("napisMobilny")));
        Assert.Equal(-60, ((RectTransform)Obiekt("quit").transform).anchoredPosition.y);
        Assert.Equal(-120, ((RectTransform)Obiekt("cedris").transform).anchoredPosition.y);

        // On a handheld the mobile objects exist and quit moves down from -60 to -120, the place
        // cedris has on desktop.
        Uruchom("menu", DeviceType.Handheld);
        Assert.Single(Obiekty("mobile"));
        Assert.Single(Obiekty("napisMobilny"));
        Assert.Equal(-120, ((RectTransform)Obiekt("quit").transform).anchoredPosition.y);
    }

    [Fact]
    public void Menu_pokazuje_najlepszy_wynik()
    {
        // Without the stored file the top score reads 0; SetInt then makes the next menu start
        // show 42.
        File.Delete("PlayerPrefs.txt");
        Uruchom("menu");
        Assert.True(Pokazano("txtTopScore text \"Top Score: 0\""));
        PlayerPrefs.SetInt("topScore", 42);
        Uruchom("menu");
        Assert.True(Pokazano("txtTopScore text \"Top Score: 42\""));
    }

    [Fact]
    public void Przyciski_menu()
    {
        Uruchom("menu");
        // Set to 0 first, to show that loading a scene through the button puts timeScale back to
        // 1.
        Time.timeScale = 0;
        // True only when an active WczytajPoziom with a public WczytajScene was found and called.
        Assert.True(ExecuteEvents.Execute("WczytajPoziom", "WczytajScene", "gra"));
        // The load shows up only after the next frame.
        Host.Run(0.02f);
        Assert.True(Pokazano("Scene gra"));
        Assert.Equal(1, Time.timeScale);

        Uruchom("menu");
        ExecuteEvents.Execute("WczytajPoziom", "OtworzURL", "https://example.com/autorzy");
        // Wyjscie takes no parameter, so Execute passes no argument and the null is dropped.
        ExecuteEvents.Execute("WczytajPoziom", "Wyjscie", null);
        Assert.True(Pokazano("URL https://example.com/autorzy"));
        Assert.True(Pokazano("Quit") && Host.quit);
    }

    [Fact]
    public void Muzyka_gra_utwory_po_kolei_i_przetrwa_wczytanie_menu()
    {
        Uruchom("menu");
        var muzyka = Object.FindObjectOfType<MenagerMuzyki>();
        Host.Run(20);
        ExecuteEvents.Execute("WczytajPoziom", "WczytajScene", "menu");
        Host.Run(20);
        // Each play line splits on spaces into the time stamp first and the clip name fourth.
        var odtworzenia = wyjscie.ToString().Split('\n').Where(l => l.Contains("MenagerMuzyki play")).Select(l => l.Split(' ')).ToList();
        Assert.True(odtworzenia.Count > 5);
        // Every play starts one clip length after the previous one, to 2 decimal places, across
        // the menu reload too, so the music runs on without a gap or a restart.
        for (int i = 1; i < odtworzenia.Count; i++)
            Assert.Equal(float.Parse(odtworzenia[i - 1][0]) + muzyka.listaUtworow.First(u => u.name == odtworzenia[i - 1][3]).length,
                         float.Parse(odtworzenia[i][0]), 2);
        // After the reload, the manager found before it is still the only one.
        Assert.Same(muzyka, Object.FindObjectsOfType<MenagerMuzyki>().Single());

        // The menu is started again and the surviving manager's track list emptied: in the next
        // second no new play line appears, counting occurrences as the split pieces minus one.
        Host.Start("menu");
        Object.FindObjectOfType<MenagerMuzyki>().listaUtworow.Clear();
        Host.Run(1);
        Assert.Equal(odtworzenia.Count, wyjscie.ToString().Split("MenagerMuzyki play").Length - 1);
    }

    [Fact]
    public void Poziomy_i_koniec_poziomu()
    {
        Uruchom("gra");
        BezStrzelania();
        // Level 1 starts with one large asteroid and has three after 2 s, with a bonus on the edge
        // at x = ±18 or y = ±11.
        Assert.Single(Obiekty("DuzaAsteroida(Clone)"));
        Host.Run(2);
        Assert.Equal(3, Obiekty("DuzaAsteroida(Clone)").Length);
        var bonus = Obiekt("Bonus(Clone)").transform.position;
        Assert.True(Math.Abs(bonus.x) == 18 || Math.Abs(bonus.y) == 11);
        // Five more seconds add neither asteroids nor bonuses.
        Host.Run(5);
        Assert.Equal(3, Obiekty("DuzaAsteroida(Clone)").Length);
        Assert.Single(Obiekty("Bonus(Clone)"));

        // Losing a life first lets the output show icon zycie03 being enabled again when the level
        // ends.
        Object.FindObjectOfType<MenagerGracza>().ZmienZycia(-1);
        foreach (var a in Obiekty("DuzaAsteroida(Clone)"))
            a.GetComponent<SkryptAsteroidy>().ZmienWytrzymalosc(-100);
        // Two frames after every large asteroid is gone the level is over: shield on, the third
        // life back, the bonus trigger, the message, and no small asteroid left.
        Host.Run(0.04f);
        Assert.True(Pokazano("Tarcza active True") && Pokazano("zycie03 enabled True") && Pokazano("ZarzadzaenieBonusami trigger v0"));
        Assert.True(Pokazano("txtWiadomosc text \"Level 1 completed\""));
        Assert.Empty(Obiekty("MalaAsteroida(Clone)"));
        // Level 2 is announced 1.5 s after the end, its sound plays 3 s later, and 5.1 s after
        // that it has four large asteroids, three bonuses and one enemy.
        Host.Run(1.5f);
        Assert.True(Pokazano("txtWiadomosc text \"Level 2\\nfor 3 seconds\""));
        Host.Run(3);
        Assert.True(Pokazano("GameMaster play nowyPoziom"));
        Host.Run(5.1f);
        Assert.Equal(4, Obiekty("DuzaAsteroida(Clone)").Length);
        Assert.Equal(3, Obiekty("Bonus(Clone)").Length);
        Assert.Single(Object.FindObjectsOfType<SkryptWroga>());

        // Level 2 ends 150 frames into the counting: level 3 counts anew and does not end at once.
        Host.Run(2.94f);
        foreach (var a in Object.FindObjectsOfType<SkryptAsteroidy>())
            a.ZmienWytrzymalosc(-100);
        Host.Run(4.6f);
        Assert.True(Pokazano("Level 2 completed"));
        Assert.False(Pokazano("Level 3 completed"));
        Assert.Single(Obiekty("DuzaAsteroida(Clone)"));
    }

    [Fact]
    public void Poziom_konczy_sie_tez_gdy_zostala_mniej_niz_dwie_asteroidy()
    {
        Uruchom("gra");
        Host.Run(2.1f);
        // All large asteroids but one are removed after 2.1 s; the level still ends, between 0.5 s
        // and 3 s after the removal.
        foreach (var a in Obiekty("DuzaAsteroida(Clone)").Skip(1))
            Object.Destroy(a);
        Host.Run(0.5f);
        Assert.False(Pokazano("Level 1 completed"));
        Host.Run(2.5f);
        Assert.True(Pokazano("Level 1 completed"));
    }

    [Fact]
    public void Pauza_zatrzymuje_i_wznawia_gre()
    {
        Uruchom("gra");
        // The key takes effect in the next frame; the asteroid's position is read after that and
        // must not change over a whole second.
        Host.Key(KeyCode.Escape);
        Host.Run(0.02f);
        var asteroida = Obiekt("DuzaAsteroida(Clone)").transform.position;
        Host.Run(1);
        Assert.True(Pokazano("imgPauza active True"));
        Assert.Equal(asteroida, Obiekt("DuzaAsteroida(Clone)").transform.position);
        // A second Escape resumes: the pause image is hidden, timeScale is 1 again and the
        // asteroid moves.
        Host.Key(KeyCode.Escape);
        Host.Run(0.1f);
        Assert.True(Pokazano("imgPauza active False") && Time.timeScale == 1);
        Assert.NotEqual(asteroida, Obiekt("DuzaAsteroida(Clone)").transform.position);
    }

    [Fact]
    public void Sterowanie_klawiatura_i_mysza()
    {
        Uruchom("gra");
        // With the mouse at (1280, 360) the ship turns to 270 degrees.
        Input.mousePosition = new Vector3(1280, 360, 0);
        Host.Axis("Horizontal", 1);
        Host.Run(1);
        var statek = Gracz.GetComponent<Rigidbody2D>();
        Assert.Equal(10, statek.velocity.x, 3);
        Assert.Equal(270, Gracz.eulerAngles.z, 1);
        // One frame of the opposite axis takes 2 off the speed of 10 reached in a second.
        Host.Axis("Horizontal", -1);
        Host.Run(0.02f);
        Assert.Equal(8, statek.velocity.x, 3);
    }

    [Fact]
    public void Sterowanie_dotykowe()
    {
        Uruchom("gra", DeviceType.Handheld);
        Assert.True(Pokazano("Sterowanie active True") && Pokazano("Lewo active True"));
        // A touch, the same finger 100 pixels to the right 0.1 s later, then lifted.
        Host.Touch(new Vector2(600, 300));
        Host.Run(0.1f);
        Host.Touch(new Vector2(700, 300));
        Host.Run(0.02f);
        Host.Lift();
        Host.Run(1);
        // Half of the keys' push, whole while the finger drags, dying away after it lifts: 0.1 x (1 + 0.9 + ... + 0.9^33, the last above the cutoff).
        Assert.Equal(0.972, Gracz.GetComponent<Rigidbody2D>().velocity.x, 3);

        // Holding the Lewo button for 0.5 s turns the ship to 90 degrees.
        ExecuteEvents.Execute("RuchGracza", "PointerDownLewo", null);
        Host.Run(0.5f);
        ExecuteEvents.Execute("RuchGracza", "PointerUpLewo", null);
        Host.Run(0.1f);
        Assert.Equal(90, Gracz.eulerAngles.z, 1);

        Input.mousePosition = new Vector3(1130, 189, 0);
        // A press whose position changes between two frames turns the ship to 180 degrees.
        Host.Press(true);
        Host.Run(0.02f);
        Input.mousePosition = new Vector3(1091, 230, 0);
        Host.Run(0.02f);
        Assert.Equal(180, Gracz.eulerAngles.z, 1);
    }

    [Fact]
    public void Gracz_strzela_a_strzal_uszkadza_asteroide()
    {
        Uruchom("gra");
        Input.mousePosition = new Vector3(640, 720, 0);
        // The test counts on large asteroids starting at 40 durability and losing 10 a hit, so (40
        // - wytrzymalosc) / 10 is the number of hits.
        var asteroida = Wstaw(Master.listaAsteroid[0], 0, 4).GetComponent<SkryptAsteroidy>();
        Host.Run(0.4f);
        Assert.NotEmpty(Obiekty("Rozprysk(Clone)"));
        Host.Run(0.6f);
        // Fired at 0.22, 0.44, 0.66 and 0.88 s: the interval is checked once a frame of 0.02 s.
        Assert.Equal(4, Object.FindObjectsOfType<Strzal>().Length + (40 - asteroida.wytrzymalosc) / 10);
        Assert.True(asteroida.wytrzymalosc < 40);
    }

    [Fact]
    public void Potrojny_strzal_leci_pod_katami_minus_15_0_i_15_stopni()
    {
        Uruchom("gra");
        // Three shots a volley: the first three Strzal objects face 0, 345 (that is -15) and 15
        // degrees.
        Object.FindObjectOfType<PunktStrzelania>().iloscStrzalow = 3;
        Input.mousePosition = new Vector3(640, 720, 0);
        Host.Run(0.3f);
        var katy = Object.FindObjectsOfType<Strzal>().Select(s => (int)Math.Round(s.transform.eulerAngles.z)).ToList();
        Assert.Equal(new[] { 0, 345, 15 }, katy.Take(3));
    }

    [Fact]
    public void Asteroida_rozpada_sie_ponizej_zera()
    {
        File.Delete("PlayerPrefs.txt");
        Uruchom("gra");
        var asteroida = Wstaw(Master.listaAsteroid[0], 5, 5).GetComponent<SkryptAsteroidy>();
        Host.Run(0.02f);
        // A placed asteroid has a velocity after its first frame.
        Assert.NotEqual(Vector2.zero, asteroida.GetComponent<Rigidbody2D>().velocity);
        // Forty off brings it to exactly 0, which does not break it; only going below zero does.
        asteroida.ZmienWytrzymalosc(-40);
        Host.Run(0.02f);
        Assert.False(asteroida == null);
        // Two shots hit it in the same frame: it breaks up once.
        var p = asteroida.transform.position;
        Wstaw(Object.FindObjectOfType<PunktStrzelania>().goShot, p.x, p.y);
        Wstaw(Object.FindObjectOfType<PunktStrzelania>().goShot, p.x, p.y);
        Host.Run(0.02f);
        Assert.True(asteroida == null);
        // One break-up gives two small asteroids, one explosion and 4 points; the score never
        // reaches 8, so the second hit scores nothing.
        Assert.Equal(2, Obiekty("MalaAsteroida(Clone)").Length);
        Assert.Single(Obiekty("Wybuch(Clone)"));
        Assert.True(Pokazano("txtWynik text \"4\"") && Pokazano("MainCamera trigger trzesMniej"));
        Assert.False(Pokazano("txtWynik text \"8\""));
        Host.Run(1.02f);
        // The explosion's sound plays at a pitch starting with 0.9, 1.0 or 1.1, and the explosion
        // object is gone after a second.
        Assert.Matches(@"Wybuch\(Clone\) play wybuch pitch (0\.9|1\.[01])", wyjscie.ToString());
        Assert.Empty(Obiekty("Wybuch(Clone)"));
    }

    [Fact]
    public void Wrogowie_wedruja_strzelaja_i_taranuja()
    {
        Uruchom("gra");
        BezStrzelania();
        var wrog = Wstaw(Master.listaWrogow[0], 10, 5);
        var wrog3 = Wstaw(Master.listaWrogow[1], -10, 5);
        // wrog3 follows the ship passed to UstawGracza; wrog is left to move on its own.
        wrog3.GetComponent<SkryptWroga>().UstawGracza(Gracz);
        Input.mousePosition = new Vector3(1280, 720, 0);
        Host.Run(1.6f);
        Assert.NotEqual(new Vector3(10, 5, 0), wrog.transform.position);
        var p = wrog3.transform.position;
        // It starts sqrt(125) ≈ 11.18 from the ship at the origin and closes 2 units a second:
        // 11.18 - 3.2 ≈ 7.98 after 1.6 s.
        Assert.Equal(Math.Sqrt(125) - 2 * 1.6, Math.Sqrt(p.x * p.x + p.y * p.y), 2);
        // The follower faces the ship, not the mouse, with the sprite's +180.
        Assert.Equal(Mathf.Atan2(-p.y, -p.x) * Mathf.Rad2Deg + 180, wrog3.transform.eulerAngles.z, 1);
        Assert.Equal(4, Obiekty("StrzalWroga(Clone)").Length);
        var strzalWroga = Object.FindObjectOfType<StrzelanieWroga>().goShot;
        Object.Destroy(wrog3);

        var pocisk = Object.FindObjectOfType<PunktStrzelania>().goShot;
        wrog.transform.rotation = Quaternion.identity;
        var w = wrog.transform.position;
        // Two of the ship's shots facing 180 degrees, 0.3 below and 1.1 above the enemy:
        // durability 20 and a single player shot remain afterwards.
        Wstaw(pocisk, w.x, w.y - 0.3f, 180);
        Wstaw(pocisk, w.x, w.y + 1.1f, 180);
        Host.Run(0.02f);
        Assert.Equal(20, wrog.GetComponent<SkryptAsteroidy>().wytrzymalosc);
        Assert.Single(Object.FindObjectsOfType<Strzal>(), s => !s.strzalWroga);

        // An enemy shot placed on the ship takes icon zycie03; the enemy ramming the ship a frame
        // later takes zycie02 and is destroyed.
        Wstaw(strzalWroga, 0, 0);
        Host.Run(0.02f);
        Assert.False(Zycie(3));
        wrog.transform.rotation = Quaternion.identity;
        wrog.transform.position = new Vector3(0, -1.2f, 0);
        Host.Run(0.02f);
        Assert.False(Zycie(2));
        Assert.True(wrog == null);
    }

    [Fact]
    public void Zycia_wynik_i_koniec_gry()
    {
        File.Delete("PlayerPrefs.txt");
        Uruchom("gra");
        var asteroida = Wstaw(MalaAsteroida, 8, 8).GetComponent<SkryptAsteroidy>();
        Host.Run(0.02f);
        // Destroying a small asteroid scores 1 and stores 1 as topScore at once.
        asteroida.ZmienWytrzymalosc(-100);
        Assert.True(Pokazano("txtWynik text \"1\"") && PlayerPrefs.GetInt("topScore", 0) == 1);
        // Icons go 03, 02, 01; a hit during the 3.5 s shield after a hit costs nothing.
        for (int trafienie = 1; trafienie <= 4; trafienie++)
        {
            // Each round an asteroid placed on the ship at (3, 0) costs a life and sends the ship
            // back to the origin, where a second asteroid costs nothing.
            Gracz.position = new Vector3(3, 0, 0);
            Wstaw(MalaAsteroida, 3, 0);
            Host.Run(0.02f);
            Assert.Equal(Vector3.zero, Gracz.position);
            Wstaw(MalaAsteroida, 0, 0);
            Host.Run(0.02f);
            // After hit k the icons numbered up to 3 - k are still shown; only the fourth hit ends
            // the game.
            Assert.Equal(new[] { 1, 2, 3 }.Select(i => i <= 3 - trafienie), new[] { 1, 2, 3 }.Select(Zycie));
            Assert.Equal(trafienie == 4, Pokazano("End of the game"));
            Host.Run(3.6f);
        }
        // Half a second after the end the menu loads, and the next game shows the stored top
        // score.
        Host.Run(0.5f);
        Assert.True(Pokazano("Scene menu"));
        Uruchom("gra");
        Assert.True(Pokazano("txtNajlepszyWynik text \"Top Score: 1\""));
    }

    [Fact]
    public void Tarcza_niszczy_asteroidy_gdy_jest_wlaczona()
    {
        Uruchom("gra");
        // With the shield on, an asteroid placed 1.2 units from the ship is destroyed within a
        // frame; after 5 s the shield is off and the same placement survives.
        Object.FindObjectOfType<ZarzadzaenieBonusami>().Tarcza();
        var asteroida = Wstaw(Master.listaAsteroid[0], 1.2f, 0);
        Host.Run(0.02f);
        Assert.True(asteroida == null);
        Host.Run(5);
        Assert.True(Pokazano("Tarcza active False"));
        asteroida = Wstaw(Master.listaAsteroid[0], 1.2f, 0);
        Host.Run(0.02f);
        Assert.False(asteroida == null);
    }

    [Fact]
    public void Przejscie_przez_krawedz_i_strefa_bezpieczenstwa()
    {
        Uruchom("gra");
        // Past the right edge the asteroid comes back near x = -17.05, and the ship past the top
        // comes back near y = -10.8.
        var asteroida = Wstaw(Master.listaAsteroid[0], 18.3f, 0);
        Gracz.position = new Vector3(0, 11.3f, 0);
        Host.Run(0.02f);
        Assert.InRange(asteroida.transform.position.x, -17.1f, -17f);
        Assert.Equal(-10.8f, Gracz.position.y, 1);

        var wrog = Wstaw(Master.listaWrogow[0], 0, 5);
        // An enemy shot at x = 22.5, beyond the edges, is gone within 0.3 s.
        var strzal = Wstaw(Object.FindObjectOfType<StrzelanieWroga>().goShot, 22.5f, 0, -90);
        Object.Destroy(wrog);
        Host.Run(0.3f);
        Assert.True(strzal == null);
        // A ship at x = 30 is put back at the origin, and exactly one NaWszelkiWypadek object
        // exists.
        Gracz.position = new Vector3(30, 0, 0);
        Host.Run(0.02f);
        Assert.Equal(Vector3.zero, Gracz.position);
        Assert.Single(Obiekty("NaWszelkiWypadek"));
    }
}
