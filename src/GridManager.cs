/*
 * Scene component that owns the grid of Node objects, marks blocked cells by raycasting, and
 * supplies neighbours and line-of-sight path smoothing to the search. Awake copies the inspector
 * sizes and the component's own position into AstarHelpUtil, creates one node per cell, then
 * probes each cell's centre and corners for colliders. Other code reaches it through the lazily
 * found instance property and writes debug lists into it, which OnDrawGizmos draws as coloured
 * rays and lines.
 */
using UnityEngine;
using System.Collections;
using GalreNex;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
public class GridManager : MonoBehaviour
{
    private static GridManager s_Instance;
    public int numOfColumns;
    public int numOfRows;
    public int gridCellSize;
    public List<Vector3> finalPath;
    public bool showGrid = true;
    /// <summary>
    /// Holds one path per key passed to Astar.FindOptimizePath; all of them are drawn in red.
    /// </summary>
    public Dictionary<int, List<Vector3>> dictFinalPath = new Dictionary<int, List<Vector3>>();
    private bool showDrawPath = true;
    private bool showObstacle = true;
    private bool showPathSearched = true;
    private bool showRoughNode = true;
    /// <summary>
    /// Raycast start point 1000 units up, pointed straight down; only x and z are replaced for each
    /// probe.
    /// </summary>
    private Vector3 mRayOrg = new Vector3(0, 1000, 0);
    private Vector3 mDirection = new Vector3(0, -1, 0);
    [HideInInspector]
    public List<Node> listPathSearched = new List<Node>();
    /// <summary>
    /// Set by Astar.GetOptimizeNodeList to the raw path.
    /// </summary>
    public List<Node> listRoughNode = new List<Node>();
    public Node[] nodes { get; set; }
    void Awake()
    {
        float currentTime = Time.realtimeSinceStartup;
        // These must be set before InitAllNodes, which sizes the array from them, and ORIGIN must
        // be set before InitAllObstacles, whose probe positions derive from it.
        AstarHelpUtil.COLLISION_COLS = numOfColumns;
        AstarHelpUtil.COLLISION_ROWS = numOfRows;
        AstarHelpUtil.CELL_SIZE = gridCellSize;
        AstarHelpUtil.ORIGIN = transform.position;
        InitAllNodes();
        InitAllObstacles();
        currentTime = Time.realtimeSinceStartup - currentTime;
        // Logs the setup time.
        Debug.LogError("gridmanager ----- " + currentTime);
    }




    public static GridManager instance
    {
        get
        {
            // Looks the component up once and caches it; when none exists it logs a message and
            // returns null, and callers then fail on that null.
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(GridManager)) as GridManager;
                if (s_Instance == null)
                    UnityEngine.Debug.Log("Could not locate a GridManager object. \n You have to have exactly one GridManager in the scene.");
            }
            return s_Instance;
        }
    }




    void InitAllNodes()
    {

        nodes = new Node[AstarHelpUtil.COLLISION_ROWS * AstarHelpUtil.COLLISION_COLS];
        for (int i = 0; i < nodes.Length; i++)
        {
            Node node = new Node();
            node.index = i;
            nodes[i] = node;
        }
    }
    void InitAllObstacles()
    {
        foreach (Node node in nodes)
        {
            node.isObstacle = IsCustomCellHasStaticObstacle(node.index);
        }
    }

    public ArrayList GetValidNeighbours(Node node)
    {
        ArrayList neighbourList = new ArrayList();

        // The loop casts 0..7 to EDir, which depends on TOP through BOTTOM_RIGHT holding exactly
        // those values.
        for (int i = 0; i < 8; i++)
        {
            Node.EDir dirIndex = (Node.EDir)(i);
            int index = node.GetNeighbourCellIndex(dirIndex);
            if (AstarHelpUtil.IsCellIndexValid(index))
            {
                Node neighbour = nodes[index];

                // Blocked and out-of-grid cells are never returned, so the search never steps onto
                // them.
                if (!neighbour.isObstacle) //判断是否为障碍物
                {
                    switch (dirIndex)
                    {
                        case Node.EDir.TOP:
                        case Node.EDir.BOTTOM:
                        case Node.EDir.LEFT:
                        case Node.EDir.RIGHT:
                            // Written onto the shared neighbour node and read by the caller right
                            // after this returns; the next call overwrites it.
                            neighbour.neighbourDistance = 1;
                            break;
                        case Node.EDir.TOP_LEFT:
                        case Node.EDir.TOP_RIGHT:
                        case Node.EDir.BOTTOM_LEFT:
                        case Node.EDir.BOTTOM_RIGHT:
                            neighbour.neighbourDistance = 1.4f;
                            break;
                    }
                    neighbourList.Add(neighbour);
                }
            }
        }

        return neighbourList;
    }

    /// <summary>
    /// Smooths a path by line of sight. It keeps an anchor, drops following nodes visible from it,
    /// and when one is blocked adds that node's parent as the new anchor. It removes items from the
    /// list passed in, leaving that list empty. Example: with A B C D where D is hidden from A, B
    /// and C are dropped, D's parent C is added, and D is visible from C and is the last node, so
    /// the result is A C D. Uses parent links set by FindPath.
    /// </summary>
    public List<Node> GetOptimizeNodeList(List<Node> roughNodelist)
    {
        List<Node> finalNodelist = new List<Node>();
        // Null or fewer than three nodes returns the input itself, not a copy.
        if (roughNodelist == null || roughNodelist.Count < 3)
        {
            return roughNodelist;
        }
        //移除开始节点
        Node startNode = roughNodelist[0];
        roughNodelist.Remove(startNode);
        finalNodelist.Add(startNode);
        while (roughNodelist.Count > 0)
        {
            Node node = roughNodelist[0];
            if (IsBetweenTwoNodesHasObstacle(startNode, node))
            {
                // The parent can already be in the result, so this check avoids adding it twice.
                if (!finalNodelist.Contains(node.parent))
                {
                    finalNodelist.Add(node.parent);
                }
                // The blocked node stays in the list and is tested again against the new anchor on
                // the next pass.
                startNode = node.parent;
            }
            else
            {
                // The last node is added only once it is visible from the anchor.
                if (roughNodelist.Count == 1)
                {
                    finalNodelist.Add(node);
                }
                roughNodelist.Remove(node);
            }
        }

        return finalNodelist;
    }






    public bool IsBetweenTwoNodesHasObstacle(Node one, Node other)
    {
        if (one == null || other == null)
        {
            Debug.Log("node is null");
        }
        // Only cells strictly between the two centres are checked; the obstacle flags of the
        // endpoints themselves are ignored.
        List<int> list = AstarHelpUtil.GetBetweenCellIndex(one.index, other.index);
        if (list.Count < 1)
        {
            return false;
        }
        foreach (int index in list)
        {
            Node node = nodes[index];
            if (node.isObstacle)
            {
                return true;
            }
        }
        return false;
    }
    void Update()
    {



    }

    void OnDrawGizmos()
    {
        if (showGrid)
        {
            DebugDrawGrid(transform.position, numOfRows, numOfColumns, gridCellSize, Color.blue);
        }
        // Marks the grid origin.
        Gizmos.DrawSphere(transform.position, 0.5f);
        if (showDrawPath)
        {
            DebugDrawFinalPath();
        }
        if (showObstacle)
        {
            foreach (Node node in nodes)
            {
                if (node.isObstacle)
                {
                    UnityEngine.Debug.DrawRay(node.Position, Vector3.up, Color.red);
                }
            }
        }
        if (showPathSearched)
        {
            foreach (Node node in listPathSearched)
            {
                UnityEngine.Debug.DrawRay(node.Position, Vector3.up, Color.green);
            }
        }
        if (showRoughNode)
        {
            // Returning here skips nothing else, because rough nodes are drawn last.
            if (listRoughNode == null)
            {
                return;
            }
            foreach (Node node in listRoughNode)
            {
                UnityEngine.Debug.DrawRay(node.Position, Vector3.up, Color.blue);
            }
        }
    }
    public void DebugDrawGrid(Vector3 origin, int numRows, int numCols, float cellSize, Color color)
    {
        float width = (numCols * cellSize);
        float height = (numRows * cellSize);
        // Draws numRows + 1 lines along +x, stepping toward -z, then numCols + 1 lines along -z,
        // stepping toward +x.
        for (int i = 0; i < numRows + 1; i++)
        {
            Vector3 startPos = origin + i * cellSize * new Vector3(0, 0, -1);
            Vector3 endPos = startPos + width * new Vector3(1, 0, 0);
            UnityEngine.Debug.DrawLine(startPos, endPos, color);
        }
        for (int i = 0; i < numCols + 1; i++)
        {
            Vector3 startPos = origin + i * cellSize * new Vector3(1, 0, 0);
            Vector3 endPos = startPos + height * new Vector3(0, 0, -1);
            UnityEngine.Debug.DrawLine(startPos, endPos, color);
        }
    }
    public bool HasStaticObstacle(Vector3 position)
    {
        mRayOrg.x = position.x;
        mRayOrg.z = position.z;
        // Hits only colliders on layer 14; the ray length equals the start height, so the ray
        // reaches down to y = 0.
        return Physics.Raycast(mRayOrg, mDirection, mRayOrg.y, (1 << 14));
    }






    public bool IsCellBoundsHasStaticObstacle(int cellIndex, AstarHelpUtil.ECellBoundDirection dir)
    {
        return HasStaticObstacle(AstarHelpUtil.GetCellBoundPosition(cellIndex, dir));
    }


    /// <summary>
    /// A cell counts as blocked when any of the five probes hits, checked in order until the first
    /// hit. Because corners are shared, a collider over one corner point marks every cell that
    /// meets there.
    /// </summary>
    public bool IsCustomCellHasStaticObstacle(int cellIndex)
    {
        return IsCellBoundsHasStaticObstacle(cellIndex, AstarHelpUtil.ECellBoundDirection.Center)
        || IsCellBoundsHasStaticObstacle(cellIndex, AstarHelpUtil.ECellBoundDirection.TopLeft)
        || IsCellBoundsHasStaticObstacle(cellIndex, AstarHelpUtil.ECellBoundDirection.TopRight)
        || IsCellBoundsHasStaticObstacle(cellIndex, AstarHelpUtil.ECellBoundDirection.BottomLeft)
        || IsCellBoundsHasStaticObstacle(cellIndex, AstarHelpUtil.ECellBoundDirection.BottomRight);
    }




    public void DebugDrawPath(List<Vector3> list)
    {
        if (list == null)
        {
            return;
        }
        // Fewer than two points form no segment.
        if (list.Count < 2)
        {
            return;
        }
        for (int i = 0; i < list.Count - 1; i++)
        {
            UnityEngine.Debug.DrawLine(list[i], list[i + 1], Color.red);
        }
    }

    public void DebugDrawFinalPath()
    {
        if (dictFinalPath == null)
        {
            return;
        }
        foreach (List<Vector3> list in dictFinalPath.Values)
        {
            if (list == null)
            {
                continue;
            }
            if (list.Count < 1)
            {
                continue;
            }
            for (int i = 0; i < list.Count - 1; i++)
            {
                UnityEngine.Debug.DrawLine(list[i], list[i + 1], Color.red);
            }
        }


    }


















}
