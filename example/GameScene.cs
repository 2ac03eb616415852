// The scene "Game", built in code as its scene file would hold it: Unity's part, played by the host.
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Builds every object of the game scene in code, assigning serialized fields through Inspector's
/// Set and hooking UnityEvents to listeners through On. The layers and their collision matrix come
/// first. Then come the listener targets, audio, the HUD, the dice prefab, the duck, the camera,
/// the octopus prefab, the spawner with its clear condition, and last the event objects. The public
/// statics hand the duck, dice, texts, music, pause button and prefabs to the host. Objects marked
/// isPrefab stay out of play until they are instantiated. When the zero-seconds timer event fires,
/// the scene is loaded and built again.
/// </summary>
public static class GameScene
{
    // What the status line reads; set anew each time the scene is built.
    public static TMP_Text TimerText, EnemiesLeftText, ConsoleText;
    public static Transform Duck;
    public static Damageable DuckHealth;
    public static PlayerDice Dice;
    public static AudioSource Music;
    public static GameObject PauseButton, DicePrefab, OctopusPrefab;

    /// <summary>
    /// Appended to LayerMask.names when missing; every layer named below must be here, since Layer
    /// looks each one up by name.
    /// </summary>
    private static readonly string[] Layers = { "Player", "Enemy", "Dice", "DiceDisabled", "Collector" };
    /// <summary>
    /// Each entry is a pair of layers that collide, in either order; every other pair is set to
    /// ignore, including a layer paired with itself.
    /// </summary>
    private static readonly string[] Touching = { "Player Enemy", "Dice Enemy", "Collector DiceDisabled" };

    private static int Layer(string name) => LayerMask.NameToLayer(name);
    private static AudioClip Clip(string name) => new() { name = name };
    private static TMP_Text Text(string name) => new GameObject(name).AddComponent<TMP_Text>();

    // A renderer and a flash from red to white on it.
    private static DamageFlash Flash(GameObject target) => target.AddComponent<DamageFlash>().Set("renderer", target.AddComponent<Renderer>()).Set("duration", .3f)
        .Set("gradient", new Gradient { colorKeys = new[] { new GradientColorKey(new Color(1, 0, 0), 0), new GradientColorKey(Color.white, 1) } });

    public static void Build()
    {
        // Except appends only names not yet present, so building again on a reload adds no
        // duplicates.
        LayerMask.names.AddRange(Layers.Except(LayerMask.names));
        foreach (string a in Layers)
        {
            foreach (string b in Layers)
            {
                // Runs over all 25 ordered pairs and checks both spellings, so the matrix is
                // symmetric. Dice with Enemy finds "Dice Enemy" and collides, while Player with
                // Dice finds neither "Player Dice" nor "Dice Player" and is ignored.
                Physics2D.IgnoreLayerCollision(Layer(a), Layer(b), !Touching.Contains($"{a} {b}") && !Touching.Contains($"{b} {a}"));
            }
        }

        // These are plain instances, not components added to an object; they serve as listener
        // targets for the On calls below.
        TimerUtility timer = new();
        DebugUtility debug = new();
        SceneUtility scenes = new();

        GameObject sfx = new("SFX");
        SFXManager sounds = sfx.AddComponent<SFXManager>().Set("audioSource", sfx.AddComponent<AudioSource>());
        sounds.ButtonHover = Clip("ButtonHover");
        sounds.ButtonDown = Clip("ButtonDown");
        sounds.ButtonUp = Clip("ButtonUp");
        foreach (string sound in new[] { "DuckWalk", "OctopusWalk", "RollDice", "Hitmarker" })
        {
            // Each of these four sounds gets a one-clip list under the field of the same name, and
            // the clip is a bare AudioClip carrying only that name.
            sounds.Get(sound).Set("items", new[] { Clip(sound) });
        }

        GameObject musicObject = new("Music");
        Music = musicObject.AddComponent<AudioSource>();
        Music.clip = Clip("Music");
        // The source is kept in Music so the host can read its playback time; the time-change
        // events below move that playback.
        AdaptiveMusic music = musicObject.AddComponent<AdaptiveMusic>().Set("audioSource", Music);

        // HUD
        TimerText = Text("Timer");
        TimerText.gameObject.AddComponent<TimerDisplay>().Set("timerText", TimerText);
        // Five icon objects, "Die icon 1" to "Die icon 5", form the display's dice array in that
        // order.
        GameObject[] icons = Enumerable.Range(1, 5).Select(i => new GameObject($"Die icon {i}")).ToArray();
        DiceDisplay display = new GameObject("Dice Display").AddComponent<DiceDisplay>().Set("dice", icons);
        EnemiesLeftText = Text("Enemies Left");
        ConsoleText = Text("Console");
        // set_text is the setter behind TMP_Text.text, so the string the log event carries
        // replaces the console text.
        ConsoleText.gameObject.AddComponent<ConsoleOutput>().On("onLogRecieved", ConsoleText, "set_text");
        PauseButton = new GameObject("Pause Button");
        // The host clicks this button to pause or resume the timer.
        PauseButton.AddComponent<Button>().On("onClick", timer, "TogglePauseState");
        PauseButton.AddComponent<ButtonsSounds>();

        // The dice prefab
        DicePrefab = new GameObject("Dice") { layer = Layer("Dice"), isPrefab = true };
        Rigidbody2D dieBody = DicePrefab.AddComponent<Rigidbody2D>();
        // A damping of 3 makes a die lose speed over time instead of keeping it.
        dieBody.linearDamping = 3;
        DicePrefab.AddComponent<CircleCollider2D>();
        DiceHitbox hitbox = DicePrefab.AddComponent<DiceHitbox>().Set("rb", dieBody);
        hitbox.Damage = new float[] { 1, 2, 3, 4 };
        hitbox.SpareTime = new float[] { 5, 10 };

        // The duck
        GameObject duck = new("Duck") { layer = Layer("Player") };
        Duck = duck.transform;
        Rigidbody2D duckBody = duck.AddComponent<Rigidbody2D>();
        duck.AddComponent<CircleCollider2D>();
        duck.AddComponent<PlayerController>().Set("rb", duckBody);
        duck.AddComponent<FlipAnimation>().Set("animator", duck.AddComponent<Animator>());
        // PlayerDice receives the dice prefab and the HUD's dice display built above.
        Dice = duck.AddComponent<PlayerDice>().Set("dicePrefab", DicePrefab).Set("diceDisplay", display);
        DamageFlash duckFlash = Flash(duck);
        // A hit both subtracts time from the timer and flashes the duck; secondsOfInvincibility is
        // one second here.
        DuckHealth = duck.AddComponent<Damageable>().Set("secondsOfInvincibility", 1f)
            .On("OnTakeDamage", timer, "SubtractTime").On("OnTakeDamage", duckFlash, "Flash");
        DuckHealth.MaxHealth = 100;
        // The collector is a child trigger on its own layer, which Touching pairs only with
        // DiceDisabled. Any dice it reports within radius 1.5 go back to the duck through
        // ReturnDice.
        GameObject collector = new("Collector") { layer = Layer("Collector") };
        collector.transform.SetParent(Duck);
        CircleCollider2D pickUp = collector.AddComponent<CircleCollider2D>();
        pickUp.isTrigger = true;
        pickUp.radius = 1.5f;
        collector.AddComponent<DiceCollector>().On("onCollectDice", Dice, "ReturnDice");

        // The camera rig: it follows between the pointer and the duck; its child shakes.
        GameObject rig = new("Camera Rig");
        rig.AddComponent<GoInbetweenMouseAndPlayer>().Player = Duck;
        GameObject shaker = new("Camera Shaker");
        shaker.transform.SetParent(rig.transform);
        shaker.AddComponent<CameraShaker>();
        GameObject cameraObject = new("Main Camera");
        cameraObject.transform.SetParent(shaker.transform);
        // At z -10 the camera looks toward the plane at z 0; as the shaker's child it moves with
        // the shake's local offset while the rig does the following.
        cameraObject.transform.localPosition = new(0, 0, -10);
        // An orthographic size of 10 shows 10 units above and below the view's center.
        cameraObject.AddComponent<Camera>().orthographicSize = 10;

        // The octopus prefab; the agent comes after EnemyAI, so it walks to this frame's target.
        OctopusPrefab = new GameObject("Octopus") { layer = Layer("Enemy"), isPrefab = true };
        EnemyAI enemy = OctopusPrefab.AddComponent<EnemyAI>().Set("minimumStepSpeed", 1f);
        NavMeshAgent agent = OctopusPrefab.AddComponent<NavMeshAgent>();
        agent.speed = 3;
        enemy.Set("agent", agent);
        OctopusPrefab.AddComponent<Rigidbody2D>();
        OctopusPrefab.AddComponent<CircleCollider2D>().radius = 1;
        DamageFlash octopusFlash = Flash(OctopusPrefab);
        TMP_Text damageText = Text("Damage");
        // Because the text is a child of the prefab, it is copied with each octopus, and
        // Instantiate points the copy's listeners at that octopus's own text and flash.
        damageText.transform.SetParent(OctopusPrefab.transform);
        damageText.transform.localPosition = new(0, 1.5f, 0);
        DamageAnimation damageAnimation = damageText.gameObject.AddComponent<DamageAnimation>().Set("text", damageText);
        // Death calls EnemyAI.Die; a hit shows the damage text and flashes, with a tenth of a
        // second of invincibility after it.
        Damageable octopusHealth = OctopusPrefab.AddComponent<Damageable>().Set("secondsOfInvincibility", .1f)
            .On("OnTakeDamage", damageAnimation, "Animate").On("OnTakeDamage", octopusFlash, "Flash").On("OnDeath", enemy, "Die");
        octopusHealth.MaxHealth = 4;
        OctopusPrefab.AddComponent<Hitbox>().DamageOnEnter = 5;

        GameObject spawnerObject = new("Spawner");
        spawnerObject.transform.position = new(15, 10, 0);
        EnemySpawner spawner = spawnerObject.AddComponent<EnemySpawner>();
        // The spawner's only option is the octopus prefab.
        spawner.Get("enemiesOptions").Set("items", new[] { OctopusPrefab });
        ClearCondition clear = new GameObject("Clear Condition").AddComponent<ClearCondition>()
            .Set("enemySpawners", new[] { spawner }).Set("enemiesLeft", new[] { EnemiesLeftText })
            .On("onClear", debug, "Log", "Level clear!").On("onClear", timer, "Pause");
        // Set only after the clear condition exists, since the spawner and the clear condition
        // refer to each other; the duck is the spawner's target.
        spawner.Set("target", Duck).Set("clearCondition", clear);

        GameObject events = new("Events");
        // Runs the timer's Reset when the scene starts, so each new load begins with the timer
        // reset.
        events.AddComponent<OnStart>().On("start", timer, "Reset");
        // Any time gained or lost moves the music's playback to match the timer, and logs the
        // change.
        events.AddComponent<TimeChangeEvents>()
            .On("onAdd", music, "SetPlaybackLocationToTimer").On("onAdd", debug, "Log", "Time added.")
            .On("onSubtract", music, "SetPlaybackLocationToTimer").On("onSubtract", debug, "Log", "Time lost.");
        events.AddComponent<PauseEvents>().On("onPause", debug, "Log", "Paused.").On("onResume", debug, "Log", "Resumed.");
        // Warns at 10 seconds left and logs once the time is back above 10.
        events.AddComponent<TimerEvent>().Set("secondsRemaining", 10f)
            .On("atOrBelowTime", debug, "LogWarning", "10 seconds left!").On("aboveTime", debug, "Log", "More than 10 seconds left.");
        // At zero, loading "Game" again runs Build anew, so every object is rebuilt and the
        // statics above point at the new ones.
        events.AddComponent<TimerEvent>().Set("secondsRemaining", 0f).On("atOrBelowTime", scenes, "LoadScene", "Game");
    }
}
