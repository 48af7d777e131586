/*
 * Runs the path example components on generated paths. A path is built from waypoint objects, and
 * then a follower, a placer and a spawner run on it. Their transforms are compared with the points
 * the path itself reports at given distances. Positions are compared within a tolerance, not for
 * exact equality.
 */
using System.Linq;
using PathCreation;
using PathCreation.Examples;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class PathExampleTests : EngineTest
{
    /// <summary>
    /// Three waypoints forming a V in the XZ plane: from the origin up to (5,0,5) and down to
    /// (10,0,0).
    /// </summary>
    static readonly Vector3 A = Vector3.zero, B = new Vector3(5, 0, 5), C = new Vector3(10, 0, 0);

    /// <summary>A generated path through waypoints, as the host's `add` and `call` make it, after its first frame.</summary>
    static PathCreator Generate(params Vector3[] points)
    {
        // The waypoints are assigned after AddComponent but before the first step, so they are in
        // place when that frame runs. The PathCreator is read from the same object.
        var example = Add<GeneratePathExample>("Path");
        example.waypoints = points.Select(p => new GameObject("Waypoint") { transform = { position = p } }.transform).ToArray();
        Engine.Step();
        return example.GetComponent<PathCreator>();
    }

    static PathFollower Follow(PathCreator path, float speed, EndOfPathInstruction end = EndOfPathInstruction.Loop)
    {
        var follower = Add<PathFollower>("Follower");
        follower.pathCreator = path;
        follower.speed = speed;
        follower.endOfPathInstruction = end;
        return follower;
    }

    /// <summary>
    /// Passes when the two points are less than the tolerance apart (0.05 by default); the failure
    /// message names both.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.05f) => Assert.True((expected - actual).magnitude < tolerance, $"{actual} is not near {expected}");

    [Fact]
    public void PathFollowerMovesAlongThePathAtItsSpeedFacingAlongItAndKeepsToAChangedPath()
    {
        var path = Generate(A, B, C);
        var follower = Follow(path, 5);
        // At speed 5 for one second, the follower covers 5 units, so it should stand at the path's
        // point at distance 5.
        Engine.RunSeconds(1);
        Near(path.path.GetPointAtDistance(5), follower.transform.position);
        // The vector from distance 4.9 to 5.1 approximates the tangent. A dot product above 0.999
        // puts the follower's forward within about 2.6 degrees of it.
        var ahead = path.path.GetPointAtDistance(5.1f) - path.path.GetPointAtDistance(4.9f);
        Assert.True(Vector3.Dot(ahead.normalized, follower.transform.forward) > 0.999f);

        // the same road the other way: the follower carries on from where it is
        var at = follower.transform.position;
        // The reversed bezier traces the same road, so after one step the follower is still within
        // 0.2 of where it was instead of jumping.
        path.bezierPath = new BezierPath(new[] { C, B, A });
        Engine.Step();
        Near(at, follower.transform.position, 0.2f);
    }

    [Fact]
    public void PathPlacerPlacesItsPrefabAtItsSpacingAndPlacingAgainReplacesThem()
    {
        var path = Generate(A, B, C);
        var placer = Add<PathPlacer>("Placer");
        placer.pathCreator = path;
        placer.spacing = 4;
        placer.TriggerUpdate();
        var placed = Enumerable.Range(0, placer.holder.transform.childCount).Select(i => placer.holder.transform.GetChild(i)).ToList();
        // Objects sit at distance 0 and then every 4 units up to the length. For example, a length
        // of 14.5 gives (int)3.625 + 1 = 4 objects.
        Assert.Equal((int)(path.path.length / 4) + 1, placed.Count);
        Assert.All(placed.Select((t, i) => (t, i)), p => Near(path.path.GetPointAtDistance(p.i * 4), p.t.position));

        placer.spacing = 2;
        placer.TriggerUpdate();
        Assert.Equal((int)(path.path.length / 2) + 1, placer.holder.transform.childCount);
        // Every object from the first placement now compares equal to null, which is Unity's test
        // for a destroyed object, so placing again replaced them rather than adding to them.
        Assert.All(placed, t => Assert.True(t == null));
    }

    [Fact]
    public void PathSpawnerMakesAPathAndAFollowerOnItAtEachSpawnPoint()
    {
        var spawner = Add<PathSpawner>("Spawner");
        spawner.spawnPoints = new[] { Vector3.zero, new Vector3(0, 0, 20) }.Select(p => new GameObject("Point") { transform = { position = p } }.transform).ToArray();
        // The prefab follower is given speed 1 and no path of its own.
        spawner.followerPrefab.speed = 1;
        spawner.followerPrefab.pathCreator = null;
        Engine.RunSeconds(1);
        // The prefab is itself a PathFollower in the scene, so it is left out of the count.
        var followers = Object.FindObjectsOfType<PathFollower>().Where(f => f != spawner.followerPrefab).ToList();
        Assert.Equal(2, followers.Count);
        // Zip pairs spawn points with followers in the order they were found. Each path is
        // parented to, and placed at, its point, and after one second at speed 1 its follower
        // stands at distance 1.
        Assert.All(spawner.spawnPoints.Zip(followers), p =>
        {
            var path = p.Second.pathCreator;
            Assert.Equal(p.First, path.transform.parent);
            Assert.Equal(p.First.position, path.transform.position);
            Near(path.path.GetPointAtDistance(1), p.Second.transform.position);
        });
    }

    [Fact]
    public void AtTheEndAFollowerReversesAsSet()
    {
        var path = Generate(A, B, C);
        var reverse = Follow(path, 10, EndOfPathInstruction.Reverse);
        var past = 3f;
        // Running for length plus 3 at speed 10 carries the follower 3 units past the end. With
        // Reverse it comes back, so it should stand at distance length minus 3.
        Engine.RunSeconds((path.path.length + past) / 10);
        Near(path.path.GetPointAtDistance(path.path.length - past), reverse.transform.position, 0.2f);
    }
}
