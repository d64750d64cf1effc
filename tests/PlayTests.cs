/*
 * xUnit tests that drive the game through the command interface inherited from Play, checking both
 * the text that Do returns and the live Unity objects it changes. Each test launches with saved
 * settings, starts a level and sends taps, moves and touches. It then checks rope creation and
 * release, which player's hand holds the rope, and how the world spawns ahead and clears behind.
 * Hand and Spawned read scene state that the returned text does not show.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : Play
{
    /// <summary>
    /// Finds the joint on the right hand of the player at that index in newplayers; the tests read
    /// a null connectedBody as no rope held.
    /// </summary>
    static HingeJoint2D Hand(int player) =>
        GameManager.instance.newplayers[player].transform.Find("right_shoulder/right_hand").GetComponent<HingeJoint2D>();

    [Fact]
    public void ATapOnABuildingThrowsTheRopeFromTheHandAndTheNextLetsGo()
    {
        Launch("isTutorial=1");
        StartLevel(1);
        // The rope line is expected to give 11 links starting from the hand's position, and
        // "Dynamic" shows the body has been released to physics.
        string thrown = Do("tap 1000 300", "show");
        Assert.Contains("sound: rope_create 0.3", thrown);
        Assert.Contains("rope: 11 links from (-2.94, 2.32, -0.05)", thrown);
        Assert.Contains("Dynamic", thrown);
        Assert.NotNull(Hand(0).connectedBody);
        Assert.True(GameManager.isTimerPlayable);

        // The release tap lands anywhere, so any tap made while the rope is held lets go.
        string released = Do("tap 100 100", "show");
        Assert.Contains("sound: rope_destroy 0.3", released);
        Assert.Contains("rope: none", released);
        Assert.Null(Hand(0).connectedBody);
    }

    [Fact]
    public void ATapOutsideTheTouchAreaOrOffTheBuildingsMakesNoRope()
    {
        Launch("isTutorial=1");
        StartLevel(1);
        // Each tap covers one of the two cases in the test name, and neither may create a rope.
        Assert.Contains("rope: none", Do("tap 1100 650", "show"));
        Assert.Contains("rope: none", Do("tap 100 300", "show"));
    }

    [Fact]
    public void AfterACharacterChangeTheRopeStartsOnTheNewPlayersHand()
    {
        Launch("isTutorial=1", "player1=1");
        // With player1=1 saved, these clicks should select the second character, so the rope must
        // attach to hand 1 and leave hand 0 free.
        Do("click play", "click next", "click characterBack");
        StartLevel(1);
        Do("tap 1000 300");
        Assert.Null(Hand(0).connectedBody);
        Assert.NotNull(Hand(1).connectedBody);
        Assert.Equal(RigidbodyType2D.Dynamic, GameManager.instance.newplayers[1].GetComponent<Rigidbody2D>().bodyType);
    }

    [Fact]
    public void TheWorldGoesOnAheadByDifficultyAndWhatIsLeftBehindGoes()
    {
        Launch("isTutorial=1", "difficultyTypeIndex=2");
        StartLevel(1);
        Do("tap 1000 300");
        // Moving in steps of 5 up to x = 25 lets spawning keep pace with the player; with
        // difficultyTypeIndex=2 the buildings are hard_building clones.
        foreach (int x in new[] { 0, 5, 10, 15, 20, 25 }) Do("move body " + x + " 3");
        var buildings = Spawned().Where(t => t.name == "hard_building(Clone)").Select(t => t.position.x).ToList();
        Assert.True(buildings.Count > 3);
        // Zipping the list with itself shifted by one gives consecutive gaps; for positions 10, 19
        // and 30 the gaps are 9 and 11, both within 7 to 14. This relies on clones being listed in
        // increasing x.
        Assert.All(buildings.Zip(buildings.Skip(1), (a, b) => b - a), gap => Assert.InRange(gap, 7, 14));
        Assert.Contains(Spawned(), t => t.name.StartsWith("coins_"));
        Assert.Contains("camera: at (25, 3, -10)", Do("show"));
        Do("touch body collider_trigger");
        // Touching the trigger is expected to move the background forward to x = 70.
        Assert.Equal(70, GameObject.Find("background_1").transform.position.x);

        Do("move body 80 3", "wait 0.1");
        // After moving to 80, every remaining clone must lie at x ≥ 50, meaning nothing more than
        // 30 units behind the player survives.
        Assert.All(Spawned(), t => Assert.True(t.position.x + 30 >= 80));
    }

    /// <summary>
    /// Lists the direct children of cloneParent, where spawned world pieces are placed.
    /// </summary>
    static System.Collections.Generic.IEnumerable<Transform> Spawned() => Engine.Children(GameManager.instance.cloneParent.transform);
}
