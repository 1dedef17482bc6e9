/*
 * Drives level 1 of the gameplay scene through the engine's frame loop and checks what attacks,
 * throws, hits, pedestrians and traffic do at given times. Enter sets the static character and
 * level before the scene opens, then caches the game manager, the chosen hand and the car objects
 * that the later steps use, so every test calls it first. Timings are checked by running
 * PlayerLoop to just before and just after each expected switch. Forces are checked with Near,
 * against the push direction scaled by a fixed factor.
 */
using System.Linq;
using SWS;
using UnityEngine;
using Xunit;
using static Levels;

public class GamePlayTests : Play
{
    /// <summary>
    /// Set by Enter and read by the test that called it; they refer to objects of the scene opened
    /// last.
    /// </summary>
    GameManager manager;
    GameObject hand, car, body;

    // GamePlay of level 1 with character `counter`; frames run until the traffic has started.
    void Enter(int counter)
    {
        // Both statics are set before Open because the scene reads them as it loads; counter also
        // indexes the hand array below, so only 0 to 2 are valid.
        PlayerSelection.counter = counter;
        LevelController.levelLoaded = 1;
        Open(3);
        manager = Find<GameManager>("GameManager");
        // The array order follows counter: 0 picks _1hand, 1 picks _2hand and 2 picks _3hand.
        hand = new[] { manager._1hand, manager._2hand, manager._3hand }[counter];
        car = GameObject.Find("Car(Clone)");
        body = GameObject.Find("CarBody");
    }

    /// <summary>
    /// The tolerance is relative to the expected length: for an expected magnitude of 300000 the
    /// vectors may differ by up to 3, and an expected zero vector needs an exact match.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude <= expected.magnitude * 1e-5f, expected + " != " + actual);

    [Theory]
    [InlineData(0, 0.5f)]
    [InlineData(1, 0.3f)]
    [InlineData(2, 1f)]
    public void AnAttackTurnsTheSelectedHandOnAtItsTimeAndOffAtOneAndAHalfSeconds(int type, float on)
    {
        Enter(type);
        Animator animator = GameObject.Find("Player").GetComponent<Animator>();
        manager.Click_On_Attack(type);
        Assert.Equal(type, Shared.Attacktype);
        Assert.True(animator.GetBool("Attack"));
        Assert.Equal(type, animator.GetFloat("attacktype"));
        // Runs to 50 ms before the switch time and then 100 ms past it, so the hand must turn on
        // inside that window; for type 1 this is between 0.25 and 0.35 seconds.
        PlayerLoop.Run(on - 0.05f);
        Assert.False(hand.activeSelf);
        PlayerLoop.Run(0.1f);
        Assert.True(hand.activeSelf);
        Assert.False(animator.GetBool("Attack"));
        // Brings the time since the click to (on - 0.05) + 0.1 + (1.45 - on) = 1.5 seconds for
        // every type, and by then the hand must be off again.
        PlayerLoop.Run(1.45f - on);
        Assert.False(hand.activeSelf);
    }

    [Fact]
    public void AThrowSetsThrowForATenthOfASecondWithTheHandOnUntilOneAndAHalfSeconds()
    {
        Enter(0);
        Animator animator = GameObject.Find("Player").GetComponent<Animator>();
        manager.Click_On_throw();
        // A throw is recorded as attack type 3, one past the three hand attack types.
        Assert.Equal(3, Shared.Attacktype);
        // The checks at 0.05 and 0.15 seconds bracket the 0.1-second Throw flag, and the checks at
        // 1.45 and 1.55 seconds bracket the hand turning off.
        PlayerLoop.Run(0.05f);
        Assert.True(animator.GetBool("Throw"));
        Assert.True(hand.activeSelf);
        PlayerLoop.Run(0.1f);
        Assert.False(animator.GetBool("Throw"));
        PlayerLoop.Run(1.3f);
        Assert.True(hand.activeSelf);
        PlayerLoop.Run(0.1f);
        Assert.False(hand.activeSelf);
    }

    [Fact]
    public void AHandHitStopsTheCarPlaysAClipAndPushesIt()
    {
        Enter(0);
        manager.Click_On_Attack(0);
        PlayerLoop.Run(0.6f);
        // The push runs from the hand to the body, lifted by 0.1. It is sampled before Collide
        // because the hit moves the body, and both velocity and angular velocity must equal it
        // times 300000.
        Vector3 push = body.transform.position - hand.transform.position + new Vector3(0, 0.1f, 0);
        Collide(hand, body);
        Rigidbody rigidbody = body.GetComponent<Rigidbody>();
        Assert.False(rigidbody.isKinematic);
        Near(push * 300000, rigidbody.velocity);
        Near(push * 300000, rigidbody.angularVelocity);
        // Single also asserts that the body has exactly one child transform, and that child's
        // rigidbody must be released as well.
        Assert.False(body.transform.Cast<Transform>().Single().GetComponent<Rigidbody>().isKinematic);
        Assert.False(body.GetComponent<disturbedTafic>().firstAttack);
        AudioSource audio = body.GetComponent<AudioSource>();
        Assert.Equal(1, audio.oneShots);
        Assert.Contains(audio.lastOneShot, hand.GetComponent<Attack>().carHit);
        Assert.Equal(body.transform.position, GameObject.Find("HitEffect(Clone)").transform.position);
        Assert.False(hand.activeSelf);
        // The car is sampled after the hit and must not move over the next half second, so its
        // path movement has stopped.
        Vector3 stopped = car.transform.position;
        PlayerLoop.Run(0.5f);
        Assert.Equal(stopped, car.transform.position);
    }

    [Theory]
    [InlineData(1, 1.1f, 3)]
    [InlineData(2, -10, 18)]
    public void EachAttackTypePushesTheCarItsOwnWay(int type, float lift, float times)
    {
        // Type 1 lifts the push by 1.1 and scales it by 3 times 100000, while type 2 adds -10 and
        // scales it by 18 times 100000; after five more seconds only type 2 has removed CarDoor.
        Enter(0);
        manager.Click_On_Attack(type);
        PlayerLoop.Run(1.1f);
        Vector3 push = body.transform.position - hand.transform.position + new Vector3(0, lift, 0);
        Collide(hand, body);
        Near(push * times * 100000, body.GetComponent<Rigidbody>().velocity);
        PlayerLoop.Run(5);
        Assert.Equal(type == 2, GameObject.Find("CarDoor") == null);
    }

    [Fact]
    public void TheStrongAttackPushesAMentalCarStraightDownOnce()
    {
        Enter(0);
        GameObject van = GameObject.Find("VanBody");
        // The van holds the mental flag: a strong hit gives it fixed straight-down vectors
        // whatever the hand's position, and clearing the flag marks the push as spent.
        manager.Click_On_Attack(2);
        PlayerLoop.Run(1.1f);
        Collide(hand, van);
        Rigidbody rigidbody = van.GetComponent<Rigidbody>();
        Assert.Equal(new Vector3(0, -600000, 0), rigidbody.velocity);
        Assert.Equal(new Vector3(0, -450000, 0), rigidbody.angularVelocity);
        Assert.False(van.GetComponent<disturbedTafic>().mental);
    }

    [Fact]
    public void AThrowGrabsTheCarAndThrowsItHalfASecondLater()
    {
        Enter(0);
        manager.Click_On_throw();
        PlayerLoop.Run(0.05f);
        // A Collide at 0.05 seconds falls within the throw; the car becomes the hand's child with
        // a trigger collider and a kinematic body, so it moves with the hand.
        Collide(hand, body);
        Assert.Equal(hand.transform, car.transform.parent);
        Assert.True(car.GetComponent<BoxCollider>().isTrigger);
        Assert.True(body.GetComponent<Rigidbody>().isKinematic);
        Assert.True(hand.activeSelf);
        // The direction is sampled while the car is still held; half a second later the car is
        // released and pushed by that vector times 1800000, and spins at half that factor.
        Vector3 push = car.transform.position - hand.transform.position;
        PlayerLoop.Run(0.5f);
        Assert.Null(car.transform.parent);
        Assert.False(car.GetComponent<BoxCollider>().isTrigger);
        Near(push * 1800000, body.GetComponent<Rigidbody>().velocity);
        Near(push * 900000, body.GetComponent<Rigidbody>().angularVelocity);
    }

    [Fact]
    public void AHandHitOnTheWallLeavesAnEffectAndOnAPedestrianStopsAndRemovesIt()
    {
        Enter(0);
        manager.Click_On_Attack(0);
        PlayerLoop.Run(0.6f);
        GameObject wall = GameObject.Find("Wall");
        // The wall hit only places the effect at the wall's position and turns the hand off.
        Collide(hand, wall);
        Assert.Equal(wall.transform.position, GameObject.Find("HitEffect(Clone)").transform.position);
        Assert.False(hand.activeSelf);

        GameObject walker = GameObject.Find("Pedestrian");
        // A hit pedestrian stops animating; 3.4 seconds later it has lost its minimap item but
        // still exists, and by 3.5 seconds its object is gone.
        Collide(hand, walker);
        Assert.False(walker.GetComponent<Animator>().enabled);
        PlayerLoop.Run(3.4f);
        Assert.Null(walker.GetComponent<bl_MiniMapItem>());
        Assert.NotNull(GameObject.Find("Pedestrian"));
        PlayerLoop.Run(0.1f);
        Assert.Null(GameObject.Find("Pedestrian"));
    }

    [Fact]
    public void EachHandTouchSetsAFireOnTheCarAndOtherTouchesDoNot()
    {
        Enter(0);
        // OnTriggerEnter is sent directly rather than through physics; each of the two hand
        // touches adds its own Fire(Clone) child, and the wall adds none.
        body.SendMessage("OnTriggerEnter", hand.GetComponent<Collider>());
        body.SendMessage("OnTriggerEnter", hand.GetComponent<Collider>());
        body.SendMessage("OnTriggerEnter", GameObject.Find("Wall").GetComponent<Collider>());
        Assert.Equal(2, body.transform.Cast<Transform>().Count(t => t.name == "Fire(Clone)"));
    }

    [Theory]
    [InlineData(30, "Walk", 2)]
    [InlineData(10, "Run", 4)]
    [InlineData(2, "Shock", 2)]
    public void APedestrianWalksRunsOrStopsInShockByItsDistanceToThePlayer(float distance, string state, float speed)
    {
        Enter(0);
        GameObject walker = GameObject.Find("Pedestrian");
        GameObject player = GameObject.Find("Player");
        // 30 units away the pedestrian walks at speed 2, 10 units away it runs at 4, and 2 units
        // away it is in Shock with its speed left at 2; 50 ms of frames let it react.
        player.transform.position = walker.transform.position + new Vector3(distance, 0, 0);
        PlayerLoop.Run(0.05f);
        Assert.True(walker.GetComponent<Animator>().GetBool(state));
        Assert.Equal(speed, walker.GetComponent<splineMove>().speed);
        Vector3 was = walker.transform.position;
        PlayerLoop.Run(0.1f);
        // Only in Shock does the position stay the same over 100 ms, and then the pedestrian's
        // rotation is the turn from forward to the player's direction.
        Assert.Equal(state == "Shock", was.Equals(walker.transform.position));
        if (state == "Shock")
            Assert.Equal(Quaternion.FromToRotation(Vector3.forward, player.transform.position - was), walker.transform.rotation);
    }

    [Fact]
    public void TouchingThePlayerTurnsThePedestrianRound()
    {
        Enter(0);
        GameObject walker = GameObject.Find("Pedestrian");
        PlayerLoop.Run(0.5f);
        float x = walker.transform.position.x;
        // The x position is sampled after half a second, and touching the player must make x
        // smaller half a second later.
        Collide(walker, GameObject.Find("Player"));
        PlayerLoop.Run(0.5f);
        Assert.True(walker.transform.position.x < x);
    }

    [Fact]
    public void EachCarStartsAtItsOwnWaypointAndMovesAlongThePath()
    {
        // More loads than the path has waypoints for two cars each.
        for (int load = 0; load <= 30; load++)
            Enter(0);
        // Both movers come from the last load, and their start points must still differ.
        splineMove[] movers = { car.GetComponent<splineMove>(), GameObject.Find("Van(Clone)").GetComponent<splineMove>() };
        Assert.NotEqual(movers[0].startPoint, movers[1].startPoint);
        Transform[] waypoints = GameObject.Find("Path").GetComponent<PathManager>().waypoints;
        foreach (splineMove mover in movers)
        {
            Assert.Equal(splineMove.LoopType.pingPong, mover.loopType);
            Assert.Equal(DG.Tweening.AxisConstraint.Z, mover.lockRotation);
            Assert.Equal(2, mover.speed);
            // Each car ping-pongs along the path with rotation locked on Z at speed 2, starting
            // within 0.1 of its start waypoint.
            Assert.True(Vector3.Distance(waypoints[mover.startPoint].position, mover.transform.position) < 0.1f);
        }
        Vector3 was = car.transform.position;
        PlayerLoop.Run(1);
        // At speed 2 the car covers 2 units in one second, compared to three decimal places.
        Assert.Equal(2, Vector3.Distance(was, car.transform.position), 3);
    }
}
