/*
 * Grid cell record that holds both fixed data (index, obstacle flag) and per-search A* state on
 * one shared object. Astar.FindPath resets the search fields, GridManager.GetValidNeighbours
 * writes neighbourDistance, and Astar.GetOptimizeNodeList accumulates neightbourValue. CompareTo
 * orders nodes by F so PriorityQueue can sort them.
 */
using UnityEngine;
using System;
using GalreNex;
public class Node : IComparable
{
    /// <summary>
    /// G is the cost from the start and H is the Manhattan estimate to the goal, both in world
    /// units.
    /// </summary>
    public float G, H;
    public bool isObstacle;
    /// <summary>
    /// Previous node on the best route found so far; Astar.CalculatePath follows these links
    /// backwards.
    /// </summary>
    public Node parent;
    public float neighbourDistance;
    public float neightbourValue;
    public int index;
    /// <summary>
    /// Recomputed from index and the AstarHelpUtil statics on each read.
    /// </summary>
    public Vector3 Position { get { return AstarHelpUtil.GetCellCenterPosition(index); } }
    public float F { get { return G + H; } }
    /// <summary>
    /// Values 0..7 are cast from a loop counter in GridManager.GetValidNeighbours, so the numbering
    /// must stay contiguous.
    /// </summary>
    public enum EDir
    {
        INVALID = -1,
        TOP = 0,
        BOTTOM = 1,
        LEFT = 2,
        RIGHT = 3,
        TOP_LEFT = 4,
        TOP_RIGHT = 5,
        BOTTOM_LEFT = 6,
        BOTTOM_RIGHT = 7,
    }


    public void MarkAsObstacle()
    {
        isObstacle = true;
    }

    /// <summary>
    /// Lower F sorts first; equal F returns 0, so ties keep no fixed order under List.Sort. A null
    /// argument throws NullReferenceException, and an object that is not a Node throws
    /// InvalidCastException.
    /// </summary>
    public int CompareTo(object obj)
    {
        Node node = (Node)obj;
        if (this.F < node.F)
        {
            return (-1);
        }
        if (this.F > node.F)
        {
            return 1;

        }
        return 0;
    }

    /// <summary>
    /// Up means row - 1, toward +z. For example, with 20 columns, index 21 is row 1, column 1, and
    /// TOP_LEFT gives index 0. A step off the grid, or INVALID, returns CELL_INDEX_INVALID.
    /// </summary>
    public int GetNeighbourCellIndex(EDir direction)
    {
        int row = AstarHelpUtil.GetRow(index);
        int col = AstarHelpUtil.GetCol(index);
        switch (direction)
        {
            case EDir.TOP:
                int topRow = row - 1;
                if (AstarHelpUtil.IsRowValid(topRow))
                {
                    return AstarHelpUtil.GetCellIndex(topRow, col);
                }
                break;
            case EDir.BOTTOM:
                int bottomRow = row + 1;
                if (AstarHelpUtil.IsRowValid(bottomRow))
                {
                    return AstarHelpUtil.GetCellIndex(bottomRow, col);
                }
                break;
            case EDir.LEFT:
                int leftCol = col - 1;
                if (AstarHelpUtil.IsColValid(leftCol))
                {
                    return AstarHelpUtil.GetCellIndex(row, leftCol);
                }
                break;
            case EDir.RIGHT:
                int rightCol = col + 1;
                if (AstarHelpUtil.IsColValid(rightCol))
                {
                    return AstarHelpUtil.GetCellIndex(row, rightCol);
                }
                break;
            case EDir.TOP_LEFT:
                topRow = row - 1;
                leftCol = col - 1;
                if (AstarHelpUtil.IsColValid(leftCol) && AstarHelpUtil.IsRowValid(topRow))
                {
                    return AstarHelpUtil.GetCellIndex(topRow, leftCol);
                }
                break;
            case EDir.TOP_RIGHT:
                topRow = row - 1;
                rightCol = col + 1;
                if (AstarHelpUtil.IsColValid(rightCol) && AstarHelpUtil.IsRowValid(topRow))
                {
                    return AstarHelpUtil.GetCellIndex(topRow, rightCol);
                }
                break;
            case EDir.BOTTOM_LEFT:
                bottomRow = row + 1;
                leftCol = col - 1;
                if (AstarHelpUtil.IsColValid(leftCol) && AstarHelpUtil.IsRowValid(bottomRow))
                {
                    return AstarHelpUtil.GetCellIndex(bottomRow, leftCol);
                }
                break;
            case EDir.BOTTOM_RIGHT:
                bottomRow = row + 1;
                rightCol = col + 1;
                if (AstarHelpUtil.IsColValid(rightCol) && AstarHelpUtil.IsRowValid(bottomRow))
                {
                    return AstarHelpUtil.GetCellIndex(bottomRow, rightCol);
                }
                break;
            default:
                break;
        }

        return AstarHelpUtil.CELL_INDEX_INVALID;

    }
}
