/*
 * Checks the level objects that react to contact, such as switches, obstacles, enemies,
 * explosions, pickups and hints, plus lightning and the camera. Each test adds a component with
 * Add, which makes a named object and passes the new component through Level.Wire. It lets
 * Engine.Frame run Start, then feeds contacts through Level.Contact, by default with a neutral Box
 * placeholder first and the player or a tagged placeholder after. Results are read from Animator
 * trigger lists, the played lists of audio sources, GameManager points, PlayerPrefs and
 * Engine.objects. Clones finds spawned effects by name and exact position.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ObjectTests : Fresh
{
    static T Add<T>(string name) where T : MonoBehaviour, new()
    {
        return Level.Wire(Level.Make(name).AddComponent<T>());
    }

    /// <summary>
    /// Instantiated objects get "(Clone)" appended to their names. Positions are compared with
    /// Equals, so the expected point must equal the spawned position.
    /// </summary>
    static int Clones(string name, Vector3 at)
    {
        return Engine.objects.Count(o => o.name == name + "(Clone)" && o.transform.position.Equals(at));
    }

    [Fact]
    public void GateSwitchOpensTheGateOnceForThePlayerOnly()
    {
        Level level = Play();
        PrzyciskTrigger gate = Add<PrzyciskTrigger>("GateSwitch");
        // The switch expects a przycisk component on its guzik object, so one is added before the
        // first frame runs Start.
        gate.guzik.AddComponent<przycisk>();
        Engine.Frame();
        Level.Contact(gate.gameObject, Level.Placeholder("Box"));
        Assert.Empty(gate.obiekt.GetComponent<Animator>().triggers);
        // The player touches the switch twice, yet each Animator gets one trigger and each sound
        // plays once, in the order button then gate.
        Level.Contact(gate.gameObject, level.player.gameObject);
        Level.Contact(gate.gameObject, level.player.gameObject);
        Assert.Equal(new[] { "Open" }, gate.obiekt.GetComponent<Animator>().triggers);
        Assert.Equal(new[] { "On" }, gate.guzik.GetComponent<Animator>().triggers);
        Assert.Equal(new[] { gate.przyciskDzwiek, gate.bramaDzwiek }, gate.zrodloDzwiekuPrzycisk.played);
    }

    [Fact]
    public void MotorBeltAndLaserSwitchesFireOnceForAnyContact()
    {
        Level level = Play();
        Wlacznik_silnika motor = Add<Wlacznik_silnika>("MotorSwitch");
        Wlacznik_tasmociagu belt = Add<Wlacznik_tasmociagu>("BeltSwitch");
        wylacznik_lasera laser = Add<wylacznik_lasera>("LaserSwitch");
        MonoBehaviour[] switches = { motor, belt, laser };
        motor.guzik.AddComponent<przycisk>();
        belt.guzik.AddComponent<przycisk>();
        laser.guzik.AddComponent<przycisk>();
        Engine.Frame();
        GameObject box = Level.Placeholder("Box");
        // Concat runs the list twice, giving each switch two contacts with a plain box, so single
        // triggers and sounds prove each fires only once.
        foreach (MonoBehaviour s in switches.Concat(switches))
        {
            Level.Contact(s.gameObject, box);
        }
        Assert.True(motor.wheel.useMotor);
        Assert.Equal(11, Engine.objects.Count(o => o.GetComponent<WheelJoint2D>()?.useMotor == true));
        Assert.Equal(new[] { "OFF" }, laser.laser.GetComponent<Animator>().triggers);
        Assert.Equal(new[] { "ON" }, belt.guzik.GetComponent<Animator>().triggers);
        // The motor and laser switches play through the level's sound source, giving two sounds;
        // the belt switch plays once through its own zrodloDzwiekuPrzycisk.
        Assert.Equal(2, level.sound.played.Count);
        Assert.Single(belt.zrodloDzwiekuPrzycisk.played);
    }

    [Fact]
    public void LiftRunsOnlyWhileThePlayerStaysOnItsSwitch()
    {
        Level level = Play();
        wlacznik_windy lift = Add<wlacznik_windy>("LiftSwitch");
        // The gear starts frozen so that unfreezing on contact and refreezing on exit can both be
        // seen.
        lift.zebatka.freezeRotation = true;
        Engine.Frame();
        // These contacts use OnTriggerStay2D rather than enter, since the lift runs only while the
        // player remains on the switch.
        Level.Contact(lift.gameObject, Level.Placeholder("Box"), "OnTriggerStay2D");
        Assert.False(lift.wheel.useMotor);
        Level.Contact(lift.gameObject, level.player.gameObject, "OnTriggerStay2D");
        Assert.True(lift.wheel.useMotor);
        Assert.False(lift.zebatka.freezeRotation);
        Level.Contact(lift.gameObject, level.player.gameObject, "OnTriggerExit2D");
        Assert.False(lift.wheel.useMotor);
        Assert.True(lift.zebatka.freezeRotation);
    }

    [Fact]
    public void DetonatorLeverBlowsTheDynamiteOnceButNotForEnergy()
    {
        Level level = Play();
        detonator lever = Add<detonator>("Detonator");
        lever.dzwignia.AddComponent<przycisk>();
        // The lever's collider starts as a trigger so that detonating can be seen to turn it into
        // a solid collider.
        lever.dzwignia.GetComponent<Collider2D>().isTrigger = true;
        lever.dynamit.transform.position = new Vector3(3f, 2f);
        Engine.Frame();
        // A placeholder tagged Energy must not set off the detonator, although it does break other
        // obstacles.
        Level.Contact(lever.gameObject, Level.Placeholder("Energy", "Energy"));
        Assert.Empty(lever.dzwignia.GetComponent<Animator>().triggers);
        Level.Contact(lever.gameObject, level.player.gameObject);
        Level.Contact(lever.gameObject, level.player.gameObject);
        Engine.Frame();
        Assert.Equal(new[] { "On" }, lever.dzwignia.GetComponent<Animator>().triggers);
        // One explosion clone appears exactly where the dynamite stood, and the dynamite itself is
        // gone after the frame.
        Assert.Equal(1, Clones("wybuch", new Vector3(3f, 2f)));
        Assert.DoesNotContain(lever.dynamit, Engine.objects);
        Assert.False(lever.dzwignia.GetComponent<Collider2D>().isTrigger);
        Assert.Single(level.sound.played);
    }

    [Fact]
    public void BreakableObstacleWearsDownByImpactsAndEnergyBreaksItAtOnce()
    {
        Level level = Play();
        przeszkodaAnim crate = Add<przeszkodaAnim>("Crate");
        przeszkodaAnim other = Add<przeszkodaAnim>("Crate");
        crate.DoZniszczenia = other.DoZniszczenia = 10f;
        crate.pointsQuantity = other.pointsQuantity = 500;
        Engine.Frame();
        GameObject ball = Level.Placeholder("Ball");
        // The impact strengths build a running total of 2, 3.5, 7.5 and 10.5. No sound is played
        // up to 3.5, the damage states Stan2 and Stan3 appear by 7.5, and the crate breaks only at
        // 10.5, past its DoZniszczenia of 10.
        Level.Contact(crate.gameObject, ball, "OnCollisionEnter2D", 2f);
        Level.Contact(crate.gameObject, ball, "OnCollisionEnter2D", 1.5f);
        Assert.Empty(level.sound.played);
        Level.Contact(crate.gameObject, ball, "OnCollisionEnter2D", 4f);
        Assert.Equal(new[] { "Stan2", "Stan3" }, crate.przeszkoda.GetComponent<Animator>().triggers);
        Assert.Equal(0, level.gm.points);
        Level.Contact(crate.gameObject, ball, "OnCollisionEnter2D", 3f);
        // The second crate breaks on a single Energy contact, so the points come to 2 × 500 = 1000
        // with two explosion clones.
        Level.Contact(other.gameObject, Level.Placeholder("Energy", "Energy"));
        Engine.Frame();
        Assert.Equal(1000, level.gm.points);
        Assert.DoesNotContain(crate.gameObject, Engine.objects);
        Assert.DoesNotContain(other.gameObject, Engine.objects);
        Assert.Equal(2, Engine.objects.Count(o => o.name == "wybuch(Clone)"));
    }

    [Fact]
    public void MetalObstacleGoesOnlyIntoLava()
    {
        Level level = Play();
        przeszkodaMetalowa metal = Add<przeszkodaMetalowa>("Metal");
        Engine.Frame();
        Level.Contact(metal.gameObject, Level.Placeholder("Energy", "Energy"));
        // Neither Energy nor an impact of 9 removes the metal obstacle; only a Lava-tagged contact
        // does, playing pluskLavy.
        Level.Contact(metal.gameObject, Level.Placeholder("Ball"), "OnCollisionEnter2D", 9f);
        Engine.Frame();
        Assert.Contains(metal.gameObject, Engine.objects);
        Level.Contact(metal.gameObject, Level.Placeholder("Lava", "Lava"));
        Engine.Frame();
        Assert.DoesNotContain(metal.gameObject, Engine.objects);
        Assert.Equal(new[] { metal.pluskLavy }, level.sound.played);
    }

    [Theory]
    [InlineData("Dead")]
    [InlineData("Energy")]
    public void EnemyIsDestroyedForPointsByDeadOrEnergy(string tag)
    {
        Level level = Play();
        Zdrowie enemy = Add<Zdrowie>("Enemy");
        enemy.pointsQuantity = 700;
        enemy.przeciwnik.transform.position = new Vector3(4f, 1f);
        Engine.Frame();
        Level.Contact(enemy.gameObject, Level.Placeholder("Box"));
        Assert.Equal(0, level.gm.points);
        Level.Contact(enemy.gameObject, Level.Placeholder("Hazard", tag));
        Engine.Frame();
        Assert.Equal(700, level.gm.points);
        Assert.DoesNotContain(enemy.przeciwnik, Engine.objects);
        // Both counts are non-negative, so a product of 1 means exactly one explosion and one
        // points animation at the enemy's position.
        Assert.Equal(1, Clones("wybuch", new Vector3(4f, 1f)) * Clones("pointsAnim", new Vector3(4f, 1f)));
    }

    [Fact]
    public void AngryEdExplodesOnceWhenThePlayerTouchesIt()
    {
        Level level = Play();
        Angry_Ed ed = Add<Angry_Ed>("AngryEd");
        Engine.Frame();
        Level.Contact(ed.gameObject, Level.Placeholder("Box"));
        Level.Contact(ed.gameObject, level.player.gameObject);
        // Touching twice still yields one Burned trigger, one Active trigger on the delayed blast
        // and one explosion sound.
        Level.Contact(ed.gameObject, level.player.gameObject);
        Assert.Equal(new[] { "Burned" }, ed.ED.GetComponent<Animator>().triggers);
        Assert.Equal(new[] { "Active" }, ed.wybuchOpozniony.GetComponent<Animator>().triggers);
        Assert.Equal(new[] { ed.AudioWybuch }, level.sound.played);
    }

    [Fact]
    public void ExplosionPushesBodiesAwayLessWithDistanceAndNotPastTheRadius()
    {
        GameObject blast = Level.Placeholder("Blast", "ExplosionForce");
        Rigidbody2D[] bodies = new Rigidbody2D[3];
        // Taking the blast at the origin, the bodies sit 5, 8 and 10 units away. The expected
        // speeds fit 3 × (10 − distance) along the line from it: 15 split as (9, 12) at 5 units, 6
        // upward at 8 units, and nothing at 10.
        Vector3[] places = { new Vector3(3f, 4f), new Vector3(0f, 8f), new Vector3(6f, 8f) };
        for (int i = 0; i < 3; i++)
        {
            bodies[i] = Level.Make("Body").AddComponent<Rigidbody2D>();
            bodies[i].gameObject.AddComponent<ExplosionForce2D>();
            bodies[i].transform.position = places[i];
            Level.Contact(bodies[i].gameObject, blast);
        }
        Assert.Equal(9f, bodies[0].velocity.x, 3);
        Assert.Equal(12f, bodies[0].velocity.y, 3);
        Assert.Equal(6f, bodies[1].velocity.y, 3);
        Assert.Equal(Vector3.zero, bodies[2].velocity);
    }

    [Fact]
    public void ReactorDestroyedByAnExplosionEndsTheGameAndOnlyThenOpensLevel27sExit()
    {
        Level level = Play(27);
        GameOver reactor = Add<GameOver>("Reactor");
        reactor.reactor.transform.position = new Vector3(5f, 5f);
        Engine.Frame();
        Collect(level);
        Level.Contact(level.player.gameObject, level.end.gameObject);
        Engine.Frame();
        // On level 27 reaching the exit before the reactor is destroyed neither finishes the
        // level, lights the exit lamp nor shows the GO panel.
        Assert.False(level.gm.finish || level.end.ExitLamp.activeSelf || level.hud.GO.enabled);
        GameObject blast = Level.Placeholder("Blast", "ExplosionForce");
        Level.Contact(reactor.gameObject, blast);
        // The reactor is hit twice, but its 8000 points and its three effect clones are counted
        // once.
        Level.Contact(reactor.gameObject, blast);
        Assert.Equal(8000, level.gm.points);
        Assert.Equal(reactor.reactorDestroyed, reactor.reactorImage.sprite);
        Assert.Equal(3, Clones("pointsAnimation", new Vector3(5f, 5f)) + Clones("energia", new Vector3(5f, 5f)) + Clones("eksplozja", new Vector3(5f, 5f)));
        // Game over comes after a delay: not yet after 149 frames, but done by frame 151. Only
        // then is the exit lamp lit, so a second exit contact completes the level and unlocks
        // level 28.
        Engine.Frame(149);
        Assert.False(level.gm.gameover);
        Engine.Frame(2);
        Assert.True(level.gm.gameover && level.end.ExitLamp.activeSelf && level.hud.GO.enabled);
        Level.Contact(level.player.gameObject, level.end.gameObject);
        Engine.Frame();
        Assert.True(level.hud.LevelCompleted.enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("Unlock28"));
    }

    [Fact]
    public void HiddenStarTouchedByThePlayerIsRecorded()
    {
        Level level = Play();
        HiddenStar star = Level.Make("HiddenStar").AddComponent<HiddenStar>();
        star.HiddenStarNumber = 4;
        Engine.Frame();
        Level.Contact(star.gameObject, Level.Placeholder("Box"));
        // The saved key is HStar followed by HiddenStarNumber, so star 4 writes HStar4, and only
        // for the player.
        Assert.Equal(0, PlayerPrefs.GetInt("HStar4"));
        Level.Contact(star.gameObject, level.player.gameObject);
        Assert.Equal(1, PlayerPrefs.GetInt("HStar4"));
    }

    [Fact]
    public void TreasureShowsThePointsAtItselfAndGoesAfterThreeSeconds()
    {
        Level level = Play();
        ZdobyciePunktow treasure = Add<ZdobyciePunktow>("Treasure");
        treasure.skarb.transform.position = new Vector3(7f, 3f);
        Engine.Frame();
        Level.Contact(treasure.gameObject, level.player.gameObject);
        // The points animation appears at the treasure's own position, and the treasure object
        // still exists after 170 frames but is removed by frame 185.
        Engine.Frame(170);
        Assert.Equal(1, Clones("pointsAnimation", new Vector3(7f, 3f)));
        Assert.Contains(treasure.gameObject, Engine.objects);
        Engine.Frame(15);
        Assert.DoesNotContain(treasure.gameObject, Engine.objects);
    }

    [Fact]
    public void HintsAppearAsThePlayerPassesAndFade()
    {
        Level level = Play();
        InstrukcjaDrag drag = Add<InstrukcjaDrag>("DragHint");
        InstrukcjaCollect collect = Add<InstrukcjaCollect>("CollectHint");
        Engine.Frame();
        Level.Contact(drag.gameObject, level.player.gameObject);
        Level.Contact(collect.gameObject, level.player.gameObject);
        Assert.Equal(new[] { "znikanie" }, drag.Instrukcja.GetComponent<Animator>().triggers);
        Assert.Equal(new[] { "on" }, collect.Instrukcja.GetComponent<Animator>().triggers);
        // The collect hint gets its fading trigger only after one item is collected, after its on
        // trigger.
        Collect(level, 1);
        Assert.Equal(new[] { "on", "znikanie" }, collect.Instrukcja.GetComponent<Animator>().triggers);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void LightningShowsOnlyWhenPiorunActiveIsOne(bool saved)
    {
        if (saved)
        {
            // With no saved value the key reads as unset, so the lightning must stay hidden unless
            // PiorunActive is exactly 1.
            PlayerPrefs.SetInt("PiorunActive", 1);
        }
        Piorun lightning = Add<Piorun>("Storm");
        Engine.Frame();
        Assert.Equal(saved, lightning.piorun.activeSelf);
    }

    [Fact]
    public void CameraKeepsAFixedWidthWhateverTheScreensShape()
    {
        GameObject holder = Level.Make("Main Camera", "MainCamera");
        Camera camera = holder.AddComponent<Camera>();
        holder.AddComponent<FixedWidthCamera>();
        Engine.Frame();
        // Both expected sizes equal 3 × height / width. For 1080 × 1920 that is 3 × 1920 / 1080 ≈
        // 5.3333; 1.6875 means the starting screen's height is 9/16 of its width.
        Assert.Equal(1.6875f, camera.orthographicSize, 4);
        Screen.width = 1080;
        Screen.height = 1920;
        Engine.Frame();
        Assert.Equal(5.3333f, camera.orthographicSize, 4);
    }
}
