/*
 * Runs a grid A* search over the shared node array in GridManager and turns its result into a
 * shorter list of waypoints. The Vector3 entry point maps world positions to cells and moves a
 * blocked start or goal to a nearby free cell. It then calls the node search, which resets every
 * node, expands the lowest-F node until the goal is taken, and walks parent links back to the
 * start. FindOptimizePath drops nodes whose two path neighbours lie on opposite sides and stores
 * the positions in GridManager for drawing. All search state lives on the shared Node objects, so
 * one search must finish before the next starts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GalreNex;
public class Astar
{
    public Astar()
    { }
    public static List<Node> FindPath(Node start, Node goal)
    {
        // The searched list feeds the green debug rays in GridManager.OnDrawGizmos.
        GridManager.instance.listPathSearched.Clear();
        // Every node is cleared because G, H, parent and the neighbour fields stay on the shared
        // nodes from the previous search, and a stale parent would lead CalculatePath along an old
        // route.
        for (int i = 0; i < GridManager.instance.nodes.Length; i++)
        {
            Node node = GridManager.instance.nodes[i];
            node.G = 0;
            node.H = 0;
            node.neighbourDistance = 0;
            node.parent = null;
            node.neightbourValue = 0;
        }
        PriorityQueue openList = new PriorityQueue();
        openList.Push(start);
        start.G = 0;
        start.H = GetManhattanLength(start, goal);
        PriorityQueue closedList = new PriorityQueue();
        Node node1 = null;
        int count = 0;
        while (openList.Length != 0)
        {
            // Caps expansions at 5001; when the cap is hit, node1 is the last expanded node and
            // the goal check after the loop returns null.
            if (count++ > 5000)
            {
                Debug.Log("openlist to large");
                break;
            }
            // First sorts by F and does not remove the node, so it is removed at the bottom of
            // this iteration.
            node1 = openList.First();
            GridManager.instance.listPathSearched.Add(node1);
            if (node1.index == goal.index)
            {
                return CalculatePath(node1);
            }
            // Obstacles are already filtered out here, and each returned node has
            // neighbourDistance set relative to node1, which the cost line below reads.
            ArrayList neighbours = GridManager.instance.GetValidNeighbours(node1);
            foreach (Node test in neighbours)
            {
                if (closedList.Contains(test))
                {
                    continue;
                }
                if (test.isObstacle)
                {
                    continue;
                }
                // The step cost is 1 or 1.4 cells; with CELL_SIZE 20, a diagonal step from G 40
                // gives 40 + 28 = 68.
                float cost = node1.G + test.neighbourDistance * AstarHelpUtil.CELL_SIZE;
                // H is the Manhattan distance in world units, e.g. 3 rows and 2 columns away with
                // CELL_SIZE 20 gives 100.
                test.H = GetManhattanLength(test, goal);
                if (!openList.Contains(test))
                {
                    test.parent = node1;
                    test.G = cost;
                    openList.Push(test);
                }
                else
                {
                    float tG = test.G;
                    // Changing G on a node already in the open list is enough, because First
                    // re-sorts the whole list on every call.
                    if (cost <= tG)
                    {
                        test.G = cost;
                        test.parent = node1;
                    }
                }
            }

            closedList.Push(node1);
            openList.Remove(node1);

        }
        // Reached when the open list empties or the expansion cap is hit.
        if (node1.index != goal.index)
        {
            Debug.LogError("Goal Not Found");
            return null;
        }
        return CalculatePath(node1);
    }

    public static List<Node> FindPath(Vector3 start, Vector3 goal)
    {
        // Both points must be inside the grid; otherwise null is returned, unlike the empty list
        // returned below for blocked cases.
        int startCellIndex = AstarHelpUtil.GetCellIndex(start);
        int endCellIndex = AstarHelpUtil.GetCellIndex(goal);
        if (startCellIndex == AstarHelpUtil.CELL_INDEX_INVALID || endCellIndex == AstarHelpUtil.CELL_INDEX_INVALID)
        {
            return null;
        }

        Node startNode = GridManager.instance.nodes[startCellIndex];
        Node endNode = GridManager.instance.nodes[endCellIndex];
        // When both cells are blocked, the result is an empty path.
        if (endNode.isObstacle && startNode.isObstacle)
        {
            return new List<Node>();
        }
        if (startNode.isObstacle)
        {
            // Walks the straight line toward the goal and takes the first free cell, or null if
            // there is none.
            startNode = AstarHelpUtil.GetNearestCellWhenStarNodeObstacle(startNode, endNode);
        }

        if (endNode.isObstacle)
        {
            // Uses the possibly replaced start and walks back from the goal toward it.
            endNode = AstarHelpUtil.GetNearestCellWhenEndNodeObstacle(startNode, endNode);
        }
        if (startNode == null || endNode == null)
        {
            return new List<Node>();
        }
        return FindPath(startNode, endNode);
    }













    /// <summary>
    /// key selects the slot in dictFinalPath, so several paths can be kept and drawn at once; a
    /// repeated key replaces the earlier path.
    /// </summary>
    public static List<Vector3> FindOptimizePath(Vector3 start, Vector3 goal, int key = 0)
    {
        float time = Time.realtimeSinceStartup;
        List<Node> rough = FindPath(start, goal);

        time = Time.realtimeSinceStartup - time;
        // A null rough path becomes an empty list here, so the loop below simply adds nothing.
        rough = GetOptimizeNodeList(rough);
        List<Vector3> finalList = new List<Vector3>();
        foreach (Node node in rough)
        {
            finalList.Add(node.Position);
        }
        GridManager.instance.finalPath = finalList;
        GridManager.instance.dictFinalPath[key] = finalList;
        return finalList;
    }

    /// <summary>
    /// For each node, sums the GetNeighbourIndex codes of every other path node adjacent to it.
    /// Codes of opposite neighbours add to 10 (4+6, 2+8, 1+9, 3+7), so a node whose path neighbours
    /// sit directly across from each other lies mid-line and is dropped, while a corner such as 4+2
    /// = 6 stays. Endpoints have one neighbour, worth at most 9, and stay. This relies on FindPath
    /// having zeroed neightbourValue.
    /// </summary>
    public static List<Node> GetOptimizeNodeList(List<Node> roughNodelist)
    {

        // Stored before the checks, so the blue debug rays show the raw path even when it is null.
        GridManager.instance.listRoughNode = roughNodelist;
        List<Node> finalNodelist = new List<Node>();
        if (roughNodelist == null)
        {
            return finalNodelist;
        }
        // Fewer than three nodes have no middle node to drop.
        if (roughNodelist.Count < 3)
        {
            return roughNodelist;
        }
        foreach (Node node1 in roughNodelist)
        {
            foreach (Node node2 in roughNodelist)
            {
                if (node2 == node1)
                {
                    continue;
                }
                if (AstarHelpUtil.IsNeighbourCell(node1, node2))
                {
                    node1.neightbourValue += AstarHelpUtil.GetNeighbourIndex(node1, node2);
                }
            }
        }
        foreach (Node node in roughNodelist)
        {
            if (node.neightbourValue == 10)
            {
                continue;
            }
            finalNodelist.Add(node);
        }
        return finalNodelist;
    }









    /// <summary>
    /// Follows parent links from the goal to the start, whose parent FindPath left null, then
    /// reverses the list so it runs from start to goal; stops after 10001 nodes.
    /// </summary>
    private static List<Node> CalculatePath(Node node)
    {
        List<Node> list = new List<Node>();
        int count = 0;
        while (node != null)
        {
            if (count++ > 10000)
            {
                Debug.Log("calculatepath to large");
                break;
            }
            list.Add(node);
            node = node.parent;
        }
        list.Reverse();

        return list;
    }
    private static int GetManhattanLength(Node curNode, Node goalNode)
    {
        int cellIndex = curNode.index;
        int otherCellIndex = goalNode.index;
        return AstarHelpUtil.GetManhattanLength(cellIndex, otherCellIndex);
    }
}
