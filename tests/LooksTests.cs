/*
 * Exercises scripts that move, turn, fade or animate single objects: a patrolling enemy, a traffic
 * car, the boat's wake and side walls, swimming controls, root motion, the target arrow,
 * camera-facing text, homing particles, a screen fade and animator state saving. Most tests build
 * their objects by hand with At and Square, advance time with Engine.Step or Engine.Run, then
 * compare positions, destinations, rotations or flags. The remaining ones load a level through
 * GameTest.Level so they can use the scene's own objects and singletons. Enemy and Car load scene
 * 0 and take one step before returning, so the first waypoint is already chosen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Invector.CharacterController.Actions;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

/// <summary>Characters, vehicles and looks.</summary>
public class LooksTests : GameTest
{
    /// <summary>
    /// Places a named object on the ground plane (y = 0), optionally under a parent; a null parent
    /// leaves it at the scene root.
    /// </summary>
    static GameObject At(string name, float x, float z, GameObject parent = null)
    {
        var go = new GameObject(name);
        go.transform.parent = parent?.transform;
        go.transform.position = new Vector3(x, 0, z);
        return go;
    }

    /// <summary>
    /// The four corners of a 10 by 10 square, in walking order (10,0), (10,10), (0,10), (0,0).
    /// Consecutive waypoints are 10 apart, including the step from index 3 back to 0.
    /// </summary>
    static GameObject[] Square(GameObject parent = null)
    {
        return new[] { At("0", 10, 0, parent), At("1", 10, 10, parent), At("2", 0, 10, parent), At("3", 0, 0, parent) };
    }

    /// <summary>
    /// The enemy starts at the square's centre (5,5), about 7.07 from every corner, so it has no
    /// waypoint within reach at the start.
    /// </summary>
    static NavMeshAgent Enemy(out GameObject[] points)
    {
        Load(0);
        points = Square();
        var enemy = At("Enemy", 5, 5);
        var agent = enemy.AddComponent<NavMeshAgent>();
        // The waypoints are assigned before the first step, so the AI has them when it picks its
        // first destination.
        enemy.AddComponent<EnemyAI>().target = points;
        Engine.Step(0.1f);
        return agent;
    }

    /// <summary>
    /// Finds which waypoint the agent is heading for by comparing positions within 1e-3;
    /// Array.FindIndex returns -1 when none matches.
    /// </summary>
    static int Heading(GameObject[] points, NavMeshAgent agent)
    {
        return Array.FindIndex(points, p => Vector3.Distance(p.transform.position, agent.destination) < 1e-3f);
    }

    [Fact]
    public void EnemyPatrolsItsFourWaypointsInOrderWrappingToZero()
    {
        var agent = Enemy(out var points);
        var visited = new List<int> { Heading(points, agent) };
        // Only changes of heading are recorded, so six entries cover more than a full lap; the
        // 200-step cap (20 s of game time) ends the loop if the enemy stalls.
        for (int i = 0; i < 200 && visited.Count < 6; i++)
        {
            Engine.Step(0.1f);
            if (Heading(points, agent) != visited.Last())
            {
                visited.Add(Heading(points, agent));
            }
        }
        // Starting at, say, 2, the expected order is 2, 3, 0, 1, 2, 3: each entry is the previous
        // one plus one, wrapped modulo 4.
        Assert.Equal(Enumerable.Range(visited[0], 6).Select(i => i % 4), visited);
    }

    [Fact]
    public void EnemyReachesAWaypointWithinOneUnit()
    {
        var agent = Enemy(out var points);
        // With the agent disabled it no longer moves, so the hand-placed positions below stay put
        // while the AI decides.
        agent.enabled = false;
        int k = Heading(points, agent);
        agent.transform.position = points[k].transform.position + new Vector3(0, 0, 1.1f);
        Engine.Step(0.1f);
        Assert.Equal(k, Heading(points, agent));
        // Being 1.1 away keeps the heading, while 0.9 away moves it on; the enemy therefore counts
        // a waypoint as reached within one unit, and index 3 wraps to 0.
        agent.transform.position = points[k].transform.position + new Vector3(0, 0, 0.9f);
        Engine.Step(0.1f);
        Assert.Equal((k + 1) % 4, Heading(points, agent));
    }

    [Fact]
    public void EnemyHealthShowsCurrentOverMax()
    {
        var bar = new GameObject("Health");
        bar.AddComponent<Image>();
        // 30 of 120 gives 0.25. Image.fillAmount clamps to 0..1, so a current health above the
        // maximum would still read 1.
        bar.AddComponent<EnemyHealth>().showCurrentHealth(30, 120);
        Assert.Equal(0.25f, bar.GetComponent<Image>().fillAmount);
    }

    static NavMeshTrafficAI Car(out GameObject[] route)
    {
        Load(0);
        // The route's four corners are children of wpp; waypoints only gets four empty slots here,
        // and destinations are later checked against those children.
        var wpp = new GameObject("Route");
        route = Square(wpp);
        var car = new GameObject("Car") { tag = "Traffic" };
        car.AddComponent<NavMeshAgent>().enabled = false;
        var traffic = car.AddComponent<NavMeshTrafficAI>();
        traffic.wpp = wpp;
        traffic.waypoints = new GameObject[4];
        // A wheel child lets the stop and resume test check that its rotation freezes along with
        // the car.
        new GameObject("Wheel").AddComponent<SWSWheelRotation>().transform.parent = car.transform;
        Engine.Step(0.1f);
        return traffic;
    }

    [Fact]
    public void TrafficFollowsTheRouteAndLoops()
    {
        var traffic = Car(out var route);
        var agent = traffic.GetComponent<NavMeshAgent>();
        // The first destination is route[1], not route[0], so nextWayPointIndex starts at 1.
        Assert.Equal(route[1].transform.position, agent.destination);
        var heading = new List<int> { traffic.nextWayPointIndex };
        for (int i = 0; i < 200 && heading.Count < 6; i++)
        {
            Engine.Step(0.1f);
            if (traffic.nextWayPointIndex != heading.Last())
            {
                heading.Add(traffic.nextWayPointIndex);
            }
        }
        // The index counts up to 4, one past the last waypoint, before wrapping to 0. After the
        // lap the destination is route[1] again.
        Assert.Equal(new[] { 1, 2, 3, 4, 0, 1 }, heading);
        Assert.Equal(route[1].transform.position, agent.destination);

        // The agent is disabled so the car stays where it is placed. Standing 3.1 short of the
        // waypoint keeps index 1, while 2.9 short advances it, so the traffic arrival radius lies
        // between those two values, wider than the enemy's one unit.
        agent.enabled = false;
        traffic.transform.position = route[1].transform.position + new Vector3(0, 0, -3.1f);
        Engine.Step(0.1f);
        Assert.Equal(1, traffic.nextWayPointIndex);
        traffic.transform.position = route[1].transform.position + new Vector3(0, 0, -2.9f);
        Engine.Step(0.1f);
        Assert.Equal(2, traffic.nextWayPointIndex);
    }

    [Fact]
    public void TrafficStopsForACharacterAndResumesToItsWaypoint()
    {
        var traffic = Car(out var route);
        var agent = traffic.GetComponent<NavMeshAgent>();
        var wheel = traffic.GetComponentsInChildren<SWSWheelRotation>().Single();
        // A collider tagged Player stands in the car's way; it is passed as the trigger argument
        // below.
        var person = new GameObject("Person") { tag = "Player" }.AddComponent<CapsuleCollider>();
        // One second of driving first, so the wheel is already turning when its rotation is
        // compared across a step.
        Engine.Run(1f);
        var spin = wheel.transform.rotation;
        Engine.Step(0.1f);
        Assert.NotEqual(spin, wheel.transform.rotation);

        // While a Player stays in the trigger, the car disables its agent and its wheel; over a
        // whole second neither its position nor the wheel's rotation changes.
        traffic.gameObject.SendMessage("OnTriggerStay", person);
        var stopped = traffic.transform.position;
        spin = wheel.transform.rotation;
        Engine.Run(1f);
        Assert.False(agent.enabled || wheel.enabled);
        Assert.Equal(stopped, traffic.transform.position);
        Assert.Equal(spin, wheel.transform.rotation);

        // Leaving the trigger re-enables both at once and re-aims at the waypoint the car was
        // heading for.
        traffic.gameObject.SendMessage("OnTriggerExit", person);
        Assert.True(agent.enabled && wheel.enabled);
        Assert.Equal(route[traffic.nextWayPointIndex].transform.position, agent.destination);
        Engine.Step(0.1f);
        Assert.NotEqual(stopped, traffic.transform.position);

        // At index 3, standing on route[3], one step takes the index to 4. Resuming from there
        // must aim at route[0], so the resume path wraps 4 to waypoint 0 instead of indexing past
        // the array.
        traffic.nextWayPointIndex = 3;
        traffic.transform.position = route[3].transform.position;
        Engine.Step(0.1f);
        Assert.Equal(4, traffic.nextWayPointIndex);
        traffic.gameObject.SendMessage("OnTriggerExit", person);
        Assert.Equal(route[0].transform.position, agent.destination);
    }

    [Fact]
    public void BoatLeavesWakeRingsAndShowsSideWallsWhileKinematic()
    {
        Level(2);
        // Player index 2 is the boat on level 2.
        var boat = Player(2);
        int Rings() => Engine.SceneObjects.Count(g => g.name == "WaterRing(Clone)");
        // The side walls are up while the boat is still kinematic.
        Assert.True(GameObject.Find("SideWalls").activeSelf);
        boat.GetComponent<RCC_CarControllerV3>().speed = 5;
        // At speed 5, two seconds leave 9 to 11 rings, about one every 0.2 s. The newest ring sits
        // at the boat's first child.
        Engine.Run(2f);
        Assert.InRange(Rings(), 9, 11);
        var ring = Engine.SceneObjects.Last(g => g.name == "WaterRing(Clone)");
        AssertNear(boat.transform.GetChild(0).position, ring.transform.position);
        boat.GetComponent<RCC_CarControllerV3>().speed = 0;
        // After two seconds at speed 0 only one or two rings remain, so old rings disappear over
        // time and almost none are added while stopped.
        Engine.Run(2f);
        Assert.InRange(Rings(), 1, 2);

        // Once the boat's rigidbody is no longer kinematic, one step hides the side colliders.
        boat.GetComponent<Rigidbody>().isKinematic = false;
        Engine.Step(0.1f);
        Assert.False(boat.GetComponent<BoatSiderCollider>().sideColliders.activeSelf);
    }

    [Fact]
    public void SwimmersTreadWaterSwimUpDownAndRunByRootMotion()
    {
        Level(1);
        // The level 1 swimmer at level child path (0, 2) starts out treading water.
        Assert.True(LevelChild(1, 0, 2).GetComponent<Animator>().GetBool("isTreadingWater"));
        // These flags are static, so they are cleared by hand before the buttons are checked.
        vSwimming.isswimUp = vSwimming.isswimDown = false;
        GamePlayUI._instance.su.GetComponent<SwimmingUpDown>().swimUp();
        Assert.True(vSwimming.isswimUp);
        Assert.False(vSwimming.isswimDown);
        GamePlayUI._instance.sd.GetComponent<SwimmingUpDown>().swimDown();
        Assert.True(vSwimming.isswimDown);

        var runner = new GameObject("Runner");
        // With Running at 2 and a 0.5 s step, root motion is expected to move the runner exactly 1
        // unit along +z.
        runner.AddComponent<Animator>().SetFloat("Running", 2f);
        runner.AddComponent<RootMotionScript>();
        Engine.Step(0.5f);
        runner.SendMessage("OnAnimatorMove");
        AssertNear(new Vector3(0, 0, 1), runner.transform.position);
    }

    [Fact]
    public void ArrowFacesItsTargetAndItsHeadMovesDownForOneSecond()
    {
        Level(1);
        var arrow = LookingTarget._instance.transform;
        var swimmer = LevelChild(1, 0, 2);
        // (3,0,4) has length 5, so the expected facing (0.6, 0, 0.8) is that direction normalised.
        swimmer.transform.position = new Vector3(3, 0, 4);
        Engine.Step(0.1f);
        AssertNear(new Vector3(0.6f, 0, 0.8f), arrow.forward);
        // With no target the arrow keeps its last heading, even though the swimmer has moved to
        // the other side.
        LookingTarget._instance.target = null;
        swimmer.transform.position = new Vector3(-3, 0, 0);
        Engine.Step(0.1f);
        AssertNear(new Vector3(0.6f, 0, 0.8f), arrow.forward);

        var head = arrow.GetChild(0);
        // The head sinks for about one second, ending between -1.01 and -0.85, and then stays
        // exactly where it stopped.
        Engine.Run(1f);
        float y = head.position.y;
        Assert.InRange(y, -1.01f, -0.85f);
        Engine.Run(1f);
        Assert.Equal(y, head.position.y);
    }

    [Fact]
    public void TextFacesTheMainCameraAndParticlesTurnTowardTheirTarget()
    {
        Level(1);
        var camera = Camera.main.transform;
        // With the camera yawed 90°, the text's forward must equal the camera's back direction and
        // its up the camera's up.
        camera.rotation = Quaternion.Euler(0, 90, 0);
        var text = GamePlaymanager._instance.arrowtext.transform;
        Engine.Step(0.1f);
        AssertNear(camera.rotation * Vector3.back, text.forward);
        AssertNear(camera.up, text.up);

        var particle = new GameObject("Particle").AddComponent<TranslateParticle>();
        // The goal is on +x. After one 0.1 s step the particle has turned 1 radian away from +z,
        // so turning is limited per step; on the next step it reaches +x, which is π/2 (about
        // 1.571 rad) from +z.
        particle.target = At("Goal", 10, 0);
        Engine.Step(0.1f);
        Assert.Equal(1f, MathF.Acos(particle.transform.forward.z), 3);
        Engine.Step(0.1f);
        AssertNear(Vector3.right, particle.transform.forward);
    }

    [Fact]
    public void CameraFadeFadesInThenHides()
    {
        Level(1);
        var fade = Camera.main.GetComponent<CameraFade>();
        // The coroutine is started by name with 0.5 as its argument, and the fade image is
        // switched on at once.
        fade.StartCoroutine("ScreenFadeInOut", 0.5f);
        Assert.True(fade.screenFade.enabled);
        Engine.Run(1f);
        // Alpha is near 0.5 after one second and at least 1 after 2.2 s, while the image stays
        // enabled; half a second later the image is hidden.
        Assert.InRange(fade.screenFade.color.a, 0.45f, 0.6f);
        Engine.Run(1.2f);
        Assert.True(fade.screenFade.color.a >= 1f);
        Assert.True(fade.screenFade.enabled);
        Engine.Run(0.5f);
        Assert.False(fade.screenFade.enabled);
    }

    [Fact]
    public void SaveOrRestoreStateKeepsLayerStatesUnderAnOverrideController()
    {
        var animated = new GameObject("Animated");
        var animator = animated.AddComponent<Animator>();
        // A plain controller that is already in layer 0 state 42 at normalised time 0.4 before
        // SaveOrRestoreState runs.
        var controller = new RuntimeAnimatorController();
        animator.runtimeAnimatorController = controller;
        animator.Play(42, 0, 0.4f);
        var state = animated.AddComponent<SaveOrRestoreState>();
        Engine.Step(0.1f);
        // After one step the animator holds an override controller that wraps the original one,
        // and the layer 0 state and time survive the swap.
        var overrides = Assert.IsType<AnimatorOverrideController>(animator.runtimeAnimatorController);
        Assert.Same(controller, overrides.runtimeAnimatorController);
        Assert.Equal(42, animator.GetCurrentAnimatorStateInfo(0).nameHash);
        Assert.Equal(0.4f, animator.GetCurrentAnimatorStateInfo(0).normalizedTime);

        var clip = new AnimationClip();
        // ChangeClip puts the clip into the override under the given state name.
        state.ChangeClip(clip, "Run");
        Assert.Same(clip, overrides["Run"]);
    }
}
