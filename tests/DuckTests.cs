/*
 * Drives the duck with host input through the Play helpers and checks walking, facing and leaning,
 * the camera rig, dice throws, what thrown dice do to an enemy and to the timer, and picking up
 * stopped dice. Die builds a thrown die by setting the hitbox's damage and spare-time faces on the
 * prefab before calling Instantiate, so the test relies on the copy carrying them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DuckTests
{
    private static Transform Duck => GameScene.Duck;

    private static GameObject Die(Vector3 at, Vector2 velocity, float[] damage, float[] spareTime)
    {
        GameScene.DicePrefab.GetComponent<DiceHitbox>().Set("Damage", damage).Set("SpareTime", spareTime);
        GameObject die = Object.Instantiate(GameScene.DicePrefab, at, Quaternion.identity);
        die.GetComponent<Rigidbody2D>().linearVelocity = velocity;
        return die;
    }

    [Fact]
    public void WalkEasesToTheCappedSpeedWithStepSoundsAndStopsWhenDisabled()
    {
        Play.Game();
        Input.axes["Horizontal"] = Input.axes["Vertical"] = 1;
        Play.For(.9f);
        Rigidbody2D body = Duck.GetComponent<Rigidbody2D>();
        // Both axes at 1 must still end at a speed of 15, so a diagonal is capped rather than
        // summed.
        Assert.Equal(15, body.linearVelocity.magnitude, 2);
        Assert.Equal(3, Play.Sounds.Count(s => s == "DuckWalk"));

        Duck.GetComponent<PlayerController>().enabled = false;
        // Disabling the controller must zero the velocity at once, with no frame stepped.
        Assert.True(body.linearVelocity == Vector2.zero);
    }

    [Fact]
    public void DuckFacesItsWayLeansAndAnimatesOnlyWhileMovingSideways()
    {
        Play.Game();
        Animator animator = Duck.GetComponent<Animator>();
        Input.axes["Horizontal"] = 1;
        Play.For(.1f);
        Assert.True(Duck.localScale.x < 0 && animator.enabled);
        // Moving right flips the x scale negative and leans the duck 45 degrees about y, so
        // forward becomes (1, 0, 1) normalized.
        Assert.True(Duck.rotation * Vector3.forward == new Vector3(1, 0, 1).normalized);

        Input.axes["Horizontal"] = 0;
        Input.axes["Vertical"] = 1;
        Play.For(.1f);
        // With only vertical input, the duck keeps its last facing but stops animating.
        Assert.True(Duck.localScale.x < 0 && !animator.enabled);
        Input.axes["Horizontal"] = -1;
        Play.For(.1f);
        Assert.True(Duck.localScale.x > 0);
    }

    [Fact]
    public void CameraRigSitsBetweenTheClampedPointerAndTheDuck()
    {
        Play.Game();
        Transform rig = Camera.main.transform.parent.parent;
        Input.mousePosition = new(5000, 9000, 0);
        Play.For(1);
        // The off-screen pointer is clamped to the top-right corner, (1920, 1080), and the rig
        // sits 80% of the way from that world point to the duck.
        Vector3 expected = Vector3.Lerp(Camera.main.ScreenToWorldPoint(new(1920, 1080, 10)), Duck.position, .8f);
        Assert.True(rig.position == expected && rig.position.x > 0);
    }

    [Fact]
    public void ThrowSendsADieTowardThePointerThatSlowsAndDisablesAndNoneWithoutDice()
    {
        Play.Game();
        // 540 is half of 1080, so the y term of ScreenToWorldPoint is 0 and the die must fly
        // straight along +x.
        Input.mousePosition = new(1920, 540, 0);
        GameScene.DicePrefab.GetComponent<DiceHitbox>().SpareTime = new float[0];
        Play.For(1);
        Input.buttonsUp.Add("Fire1");
        Play.For(1 / 60f);
        Rigidbody2D die = Engine.Live<Rigidbody2D>().Single(b => b.name == "Dice");
        Assert.Equal(4, GameScene.Dice.NumberOfDice);
        Assert.Equal(4, ((GameObject[])GameScene.Dice.Get("diceDisplay").Get("dice")).Count(icon => icon.activeSelf));
        Assert.True(die.linearVelocity.normalized == new Vector2(1, 0));
        Assert.Contains("RollDice", Play.Sounds);

        Play.For(2);
        Assert.True(die.transform.position.x > 5 && die.linearVelocity.magnitude < 2);
        Assert.Null(die.GetComponent<DiceHitbox>());
        Assert.Equal(LayerMask.NameToLayer("DiceDisabled"), die.gameObject.layer);
        Assert.True(die.transform.localScale == Vector3.one * .5f);

        GameScene.Dice.NumberOfDice = 0;
        Input.buttonsUp.Add("Fire1");
        Play.For(1 / 60f);
        Assert.Equal(0, GameScene.Dice.NumberOfDice);
        Assert.Single(Engine.Live<Rigidbody2D>(), b => b.name == "Dice");
    }

    [Fact]
    public void DamageFacesHurtWhatTheyHitWhileSpareTimeFacesAddTimeAndHurtNothing()
    {
        Play.Game();
        GameObject octopus = Object.Instantiate(GameScene.OctopusPrefab, new(8, 0, 0), Quaternion.identity);
        octopus.GetComponent<EnemyAI>().Target = Duck;
        Damageable health = octopus.GetComponent<Damageable>();
        Play.For(.5f);
        GameObject spare = Die(octopus.transform.position, new(30, 0), new float[0], new float[] { 7 });
        // The spare-time face must already have added 7 s before any further frame: 60 + 7 - 0.5 =
        // 66.5.
        Assert.Equal(60 + 7 - .5f, Timer.SecondsRemaining, 1);
        Play.For(.2f);
        Assert.Equal(4, health.Health);
        Assert.Null(spare.GetComponent<DiceHitbox>());

        Die(octopus.transform.position, new(30, 0), new float[] { 3 }, new float[0]);
        Play.For(.2f);
        Assert.Equal(1, health.Health);
    }

    [Fact]
    public void StoppedDiceArePickedUpButDiceInFlightAreNot()
    {
        Play.Game();
        // The first die sits on the duck but is still moving, so it must not be picked up; only
        // the stopped die at x 4 counts once the duck walks onto it.
        Die(Duck.position, new(30, 0), new float[] { 1 }, new float[0]).layer = LayerMask.NameToLayer("DiceDisabled");
        GameObject stopped = Die(new(4, 0, 0), Vector2.zero, new float[] { 1 }, new float[0]);
        Play.For(.1f);
        Assert.Equal(5, GameScene.Dice.NumberOfDice);

        Input.axes["Horizontal"] = 1;
        Play.For(.5f);
        Assert.Equal(6, GameScene.Dice.NumberOfDice);
        Assert.True(stopped == null);
    }
}
