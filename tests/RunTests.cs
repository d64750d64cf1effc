/*
 * xUnit tests for pickups and obstacles on level 2, which the helpers reach by moving the player
 * along the road. Reach walks the body forward until a named object lies ahead. LayRoadUntil keeps
 * triggering the two road pieces until a matching road item spawns. The tests check the force and
 * magnet timers, the rocket flight followed by the umbrella, and the cooldown on obstacle sounds.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests : Play
{
    /// <summary>Moves the player on until an object of that name lies ahead; returns where it is.</summary>
    Vector3 Reach(string name)
    {
        // Steps x by 5 from 0 to 1995, which is 400 moves, and keeps the height at 3. Only an
        // object ahead of the current x counts, so one already passed is skipped.
        for (int x = 0; x < 2000; x += 5)
        {
            Do("move body " + x + " 3");
            GameObject found = GameObject.Find(name);
            if (found != null && found.transform.position.x > x) return found.transform.position;
        }
        throw new Xunit.Sdk.XunitException("no " + name + " ahead");
    }

    /// <summary>Lets the player meet the road stretches in turn until a road item of that sort lies on the road.</summary>
    destroySelf LayRoadUntil(System.Func<destroySelf, bool> wanted)
    {
        for (int i = 0; ; i++)
        {
            // i % 2 + 1 alternates 1, 2, 1, 2, so the two road pieces are touched in turn and each
            // touch may spawn more items.
            Do("touch body road_" + (i % 2 + 1));
            destroySelf found = Engine.Children(GameManager.instance.cloneParent.transform).Select(t => t.GetComponent<destroySelf>())
                .FirstOrDefault(d => d != null && wanted(d));
            if (found != null) return found;
        }
    }

    void PlayLevelTwo()
    {
        Launch("isTutorial=1", "unlock_level=2");
        StartLevel(2);
        Do("tap 1000 300");
    }

    [Fact]
    public void MagnetPullsNearCoinsAndForceCountsDownOnItsSlider()
    {
        PlayLevelTwo();
        Reach("Force(Clone)");
        string force = Do("touch body Force(Clone)", "wait 4", "show");
        Assert.Contains("sound: power_up 1", force);
        Assert.Contains("force: slider", force);
        // After the 4 s wait about 6 remains on the slider, so the further 6.1 s wait must carry
        // it past its end.
        Assert.InRange(Power.instance.slider_force.value, 5.9f, 6.1f);
        Assert.True(Power.instance.char_force_everyone[0].activeSelf);
        Assert.DoesNotContain("force: slider", Do("wait 6.1", "show"));
        Assert.False(Power.instance.char_force_everyone[0].activeSelf);

        Reach("Magnet(Clone)");
        Do("touch body Magnet(Clone)");
        Assert.True(Power.isMegnet);
        Vector3 coin = Reach("coin");
        // The player stops 3 units short of the coin; with the magnet on, the coin should have
        // been pulled back toward the player within 0.1 s.
        Do("move body " + (coin.x - 3) + " " + coin.y, "wait 0.1");
        Assert.True(GameObject.Find("coin").transform.position.x < coin.x);
    }

    [Fact]
    public void TheRocketFliesWithTheCameraThenTheUmbrellaOpens()
    {
        PlayLevelTwo();
        Vector3 start = Reach("Rocket(Clone)");
        // The body is moved onto the rocket before touching it, so the flight starts from the
        // rocket's own position.
        string flying = Do("move body " + start.x + " " + start.y, "touch body Rocket(Clone)", "wait 1", "show");
        Assert.Contains("sound: aircraft 0.6", flying);
        Assert.Contains("body hidden", flying);
        Assert.InRange(Power.instance.slider_rocket.value, 3.9f, 4.1f);
        Vector3 rocket = GameManager.instance.rocket.transform.position;
        Assert.True(rocket.x > start.x + 4);
        // The camera is expected to follow the rocket's x and y, keeping z at -10.
        Assert.Contains("camera: at " + new Vector3(rocket.x, rocket.y, -10), flying);

        // The slider showed about 4 left, so waiting 4.1 s ends the flight.
        Do("wait 4.1");
        Assert.False(GameManager.instance.rocket.activeSelf);
        Assert.True(Player.activeSelf);
        Assert.True(Player.transform.position.x > rocket.x);
        Assert.True(GameManager.instance.isUmbrela_active());
        // A negative gravity scale pulls the gravity hand object upward while the umbrella is
        // open.
        Assert.Equal(-8, GameManager.instance.gravityHandObject.GetComponent<Rigidbody2D>().gravityScale);
    }

    [Fact]
    public void AnObstacleHitPlaysItsSoundOncePerCooldownWithItsEffect()
    {
        PlayLevelTwo();
        destroySelf obstacle = LayRoadUntil(d => d.soundType != SoundType.none);
        // Two touches in a row must produce exactly one sound line, because the second touch falls
        // inside the cooldown.
        string hits = Do("touch body " + obstacle.name, "touch body " + obstacle.name);
        Assert.Equal(1, Count(hits, "sound: "));
        Assert.Contains("_collide_effect(Clone)", Do("show"));
        // After 3.5 s the cooldown has passed, so a fresh touch sounds once more.
        Assert.Equal(1, Count(Do("wait 3.5", "touch body " + obstacle.name), "sound: "));

        // Left behind during its cooldown, the obstacle still ends it: the next of its kind sounds.
        SoundType kind = obstacle.soundType;
        // Moving 31 past the obstacle puts it more than 30 units behind, where clones are removed.
        Do("move body " + (obstacle.transform.position.x + 31) + " 3", "wait 3.5");
        // Unity's overloaded == makes a destroyed object compare equal to null.
        Assert.True(obstacle == null);
        // The position filter keeps only items within the 30-unit window, so the match is a newly
        // spawned item and not the removed one.
        destroySelf next = LayRoadUntil(d => d.soundType == kind && d.transform.position.x > Player.transform.position.x - 30);
        Assert.Equal(1, Count(Do("touch body " + next.name), "sound: "));
    }
}
