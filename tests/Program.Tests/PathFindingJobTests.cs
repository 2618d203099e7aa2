using System.Collections.Generic;
using System.Linq;
using GalreNex;
using UnityEngine;
using Xunit;

/// <summary>
/// The path finders through their scene components. The scenes are engine assets,
/// so each test places what the scene would hold. The engine stand-in's Physics.Raycast hits
/// nothing, so colliders placed as obstacles are not seen by the grids' probes; the search around
/// blocked cells is tested on the grid's own obstacle marks.
/// </summary>
public class PathFindingJobTests
{
    static List<GameObject> Named(string name)
    {
        return Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>().Select(t => t.gameObject).Where(g => g.name == name).ToList();
    }

    // The grid of the scene: 10 x 10 cells of 20 units from the origin, laid out along +x and -z.
    static GridManager PlaceGrid()
    {
        GameObject gridObject = new GameObject("GridManager");
        gridObject.SetActive(false);
        GridManager grid = gridObject.AddComponent<GridManager>();
        grid.numOfColumns = 10;
        grid.numOfRows = 10;
        grid.gridCellSize = 20;
        gridObject.SetActive(true);
        return grid;
    }

    static GameObject Place(string name, Vector3 position)
    {
        GameObject go = new GameObject(name);
        go.transform.position = position;
        return go;
    }

    [Fact]
    public void TheTestSceneFindsTheGridPathFromStartToEndAndThinsIt()
    {
        using (GameHarness game = new GameHarness(startServer: false))
        {
            GridManager grid = PlaceGrid();
            Place("Start", new Vector3(10, 0, -10));
            Place("End", new Vector3(190, 0, -10));
            // A rock between them, as the scene's obstacle layer holds it.
            GameObject rock = GameObject.CreatePrimitive(PrimitiveType.Cube);
            rock.layer = 14;
            rock.transform.position = new Vector3(100, 0, -10);
            rock.transform.localScale = new Vector3(20, 20, 20);
            new GameObject("Test").AddComponent<Test>();
            game.Player.RunFrames(2);

            // The stand-in's raycast does not hit the rock, so the row stays open: ten cells
            // straight along row 0, thinned to its two ends.
            Assert.Equal(100, grid.nodes.Length);
            Assert.DoesNotContain(grid.nodes, n => n.isObstacle);
            List<GameObject> raw = Named("Sphere");
            Assert.Equal(10, raw.Count);
            Assert.Equal(Enumerable.Range(0, 10).Select(c => new Vector3(10 + 20 * c, 0, -10)).ToList(), raw.Select(s => s.transform.position).ToList());
            List<GameObject> thin = Named("Capsule");
            Assert.Equal(new List<Vector3> { new Vector3(10, 0, -10), new Vector3(190, 0, -10) }, thin.Select(s => s.transform.position).ToList());
        }
    }

    [Fact]
    public void TheSearchGoesAroundBlockedCellsAndMovesBlockedEndsOrGivesUp()
    {
        using (GameHarness game = new GameHarness(startServer: false))
        {
            GridManager grid = PlaceGrid();
            // A wall down column 5 from row 0 to row 8: only row 9 passes.
            for (int row = 0; row < 9; row++) grid.nodes[AstarHelpUtil.GetCellIndex(row, 5)].isObstacle = true;

            List<Node> path = Astar.FindPath(new Vector3(10, 0, -10), new Vector3(190, 0, -10));
            Assert.Equal(0, path.First().index);
            Assert.Equal(9, path.Last().index);
            Assert.DoesNotContain(path, n => n.isObstacle);
            Assert.Contains(path, n => n.index == AstarHelpUtil.GetCellIndex(9, 5));
            for (int i = 1; i < path.Count; i++) Assert.True(AstarHelpUtil.IsNeighbourCell(path[i - 1], path[i]));

            // Thinned, each leg is a straight line over open cells.
            List<Node> thin = grid.GetOptimizeNodeList(new List<Node>(path));
            Assert.True(thin.Count < path.Count);
            Assert.Equal(0, thin.First().index);
            Assert.Equal(9, thin.Last().index);
            for (int i = 1; i < thin.Count; i++) Assert.False(grid.IsBetweenTwoNodesHasObstacle(thin[i - 1], thin[i]));

            // A blocked goal is moved to a free cell near it; outside the grid there is no path;
            // a closed wall leaves the goal unreached.
            grid.nodes[9].isObstacle = true;
            List<Node> toBlocked = Astar.FindPath(new Vector3(10, 0, -10), new Vector3(190, 0, -10));
            Assert.NotEmpty(toBlocked);
            Assert.False(toBlocked.Last().isObstacle);
            grid.nodes[9].isObstacle = false;
            Assert.Null(Astar.FindPath(new Vector3(10, 0, -10), new Vector3(500, 0, -10)));
            grid.nodes[AstarHelpUtil.GetCellIndex(9, 5)].isObstacle = true;
            Assert.Null(Astar.FindPath(grid.nodes[0], grid.nodes[9]));
        }
    }

    [Fact]
    public void TheWaypointSceneMarksTheStartAndTheWaypointsToTheTarget()
    {
        using (GameHarness game = new GameHarness(startServer: false))
        {
            GameObject marker = new GameObject("Marker");
            marker.transform.position = new Vector3(0, -100, 0);
            GameObject scene = new GameObject("TestFindWaypoint");
            scene.SetActive(false);
            scene.AddComponent<TestFindWaypoint>().m_prefab = marker;
            scene.SetActive(true);
            game.Player.RunFrames(2);

            // Markers at height 10: the start, then each waypoint; with nothing hit by the
            // stand-in's raycast the way is straight, its one waypoint the target.
            List<Vector3> route = Named("Marker(Clone)").Select(m => m.transform.localPosition).Where(p => p.y == 10).ToList();
            Assert.Equal(new Vector3(2027.685f, 10, 1375.441f), route[0]);
            Assert.Equal(new Vector3(1734.056f, 10, 1475.4f), route.Last());
            // The open cells near the route are marked at height 50 by the cell scan.
            Assert.Contains(Named("Marker(Clone)"), m => m.transform.localPosition.y == 50);
        }
    }
}
