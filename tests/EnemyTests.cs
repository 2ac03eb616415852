/*
 * Drives a fresh game scene through Play and checks the octopus enemies: when they spawn, how they
 * move and face, how damage, flashes and death show, and how deaths count down to clearing the
 * level. Octopuses is read again after every wait because spawns and deaths change the set.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class EnemyTests
{
    /// <summary>
    /// A new query on each read, so it reflects every spawn and destruction up to the last frame.
    /// </summary>
    private static EnemyAI[] Octopuses => Engine.Live<EnemyAI>().ToArray();

    [Fact]
    public void SpawnerSendsItsOctopusesOneByOneAfterItsDelayToChaseAndFaceTheDuck()
    {
        Play.Game();
        GameScene.OctopusPrefab.GetComponent<Hitbox>().DamageOnEnter = 0;
        // At 60 frames per second, 4.9 s is 294 frames with no octopus and 0.2 s more is 12 frames
        // in which exactly one appears, so the first spawn lands between those two times.
        Play.For(4.9f);
        Assert.Empty(Octopuses);
        Play.For(.2f);
        EnemyAI octopus = Octopuses.Single();
        Vector3 offset = GameScene.Duck.position - octopus.transform.position;
        Play.For(1);
        // Over one second the distance shrinks by 3, checked to two decimal places.
        Assert.Equal(offset.magnitude - 3, (GameScene.Duck.position - octopus.transform.position).magnitude, 2);
        Vector3 aim = GameScene.Duck.position + Vector3.back * 9 - octopus.transform.position;
        Assert.True(Vector3.Dot(octopus.transform.rotation * Vector3.forward, aim.normalized) > .999f);
        Assert.Contains("OctopusWalk", Play.Sounds);

        Play.For(10);
        Assert.Equal(3, Octopuses.Length);
        Assert.All(Octopuses, o => Assert.True(o.Target == GameScene.Duck && o.ClearCondition != null));
        Assert.Equal("3", GameScene.EnemiesLeftText.text);
    }

    [Fact]
    public void OctopusesHurtOnContactAndAHurtOctopusShowsTheDamageFlashesAndDiesOnce()
    {
        Play.Game();
        Play.For(14);
        Assert.True(GameScene.Duck.GetComponent<Damageable>().Health < 100);
        Assert.Contains("Time lost.", Play.Log);

        Damageable health = Octopuses[0].GetComponent<Damageable>();
        Play.For(.2f);
        // After these three calls, one of them with a negative amount, the checks below need
        // health 3 and a shown number of 1.
        health.SubtractHealth(1);
        health.SubtractHealth(1);
        health.SubtractHealth(-5);
        Assert.Equal(3, health.Health);
        TMP_Text number = health.transform.children[0].GetComponent<TMP_Text>();
        Assert.Equal("1", number.text);
        Material material = health.GetComponent<Renderer>().material;
        Play.For(.1f);
        Assert.True(material.color.g < 1);

        Play.For(1.2f);
        Assert.Equal("", number.text);
        Assert.Equal(1, material.color.g);
        health.SubtractHealth(5);
        Play.For(.2f);
        // This second lethal hit must not count another death, so the counter reads 2, not 1.
        health.SubtractHealth(5);
        Assert.Equal("2", GameScene.EnemiesLeftText.text);
    }

    [Fact]
    public void EachDeathCountsDownAndShakesTheCameraAndTheLastClearsTheLevelOnce()
    {
        Play.Game();
        GameScene.OctopusPrefab.GetComponent<Hitbox>().DamageOnEnter = 0;
        Play.For(15.1f);
        EnemyAI first = Octopuses[0];
        Transform shaker = Camera.main.transform.parent;
        // The counter drops at once, but the body lingers without its NavMeshAgent until the later
        // wait removes it.
        first.GetComponent<Damageable>().SubtractHealth(10);
        Assert.Equal("2", GameScene.EnemiesLeftText.text);
        Play.For(.1f);
        Assert.True(shaker.localPosition != Vector3.zero);
        Assert.Null(first.GetComponent<NavMeshAgent>());
        Assert.False(first == null);

        Play.For(1.2f);
        Assert.True(shaker.localPosition == Vector3.zero);
        // Unity's equality reports the destroyed object as null.
        Assert.True(first == null);
        Assert.DoesNotContain("Level clear!", Play.Log);
        foreach (EnemyAI octopus in Octopuses) octopus.GetComponent<Damageable>().SubtractHealth(10);
        Assert.Equal("0", GameScene.EnemiesLeftText.text);
        Assert.True(Timer.IsPaused);
        // A repeated death report after the level is cleared must not log the message a second
        // time.
        first.ClearCondition.EnemyDied();
        Assert.Equal(1, Play.Count("Level clear!"));
    }
}
