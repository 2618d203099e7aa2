/*
 * Maps between world positions, grid cell indices and row/column pairs, and provides distances and
 * straight-line cell walks for the path search. Cells are numbered row * COLLISION_COLS + col,
 * with row 0 at ORIGIN.z and rows growing toward -z, while columns grow toward +x. The static
 * sizes and ORIGIN are shared by every caller and are overwritten by GridManager.Awake, so any
 * result computed before that uses the defaults. Line walks sample 100 points between two cell
 * centres and convert each point back to an index.
 */
using UnityEngine;
using System.Collections.Generic;
namespace GalreNex
{
    public class AstarHelpUtil
    {
        /// <summary>
        /// Top-left corner of the grid, set from the GridManager transform.
        /// </summary>
        public static Vector3 ORIGIN;
        public AstarHelpUtil()
        { }
        public static int CELL_INDEX_INVALID = -1;
        public static int COLLISION_COLS = 20;
        public static int COLLISION_ROWS = 20;
        /// <summary>
        /// Width of one square cell in world units; it also scales the heuristic and the step
        /// costs.
        /// </summary>
        public static int CELL_SIZE = 20;


        public static int GetRow(int index)
        {
            return index / COLLISION_COLS;
        }
        public static int GetCol(int index)
        {
            return index % COLLISION_COLS;
        }
        /// <summary>
        /// Worked example with ORIGIN at zero, 20 columns and CELL_SIZE 20: (45, 0, -65) gives
        /// offsetX 45 and offsetZ 65, so column 2, row 3 and index 62.
        /// </summary>
        public static int GetCellIndex(Vector3 pos)
        {
            if (!IsInBounds(pos))
            {
                return CELL_INDEX_INVALID;
            }
            float offsetX = pos.x - ORIGIN.x;
            // The subtraction is reversed because rows advance toward -z.
            float offsetZ = ORIGIN.z - pos.z;
            int col = (int)(offsetX / CELL_SIZE);
            int row = (int)(offsetZ / CELL_SIZE);

            return row * COLLISION_COLS + col;
        }

        /// <summary>
        /// Returns CELL_INDEX_INVALID when the row or column is outside the grid, rather than
        /// wrapping into a neighbouring row.
        /// </summary>
        public static int GetCellIndex(int row, int col)
        {
            if (!IsRowValid(row))
            {
                return CELL_INDEX_INVALID;
            }
            if (!IsColValid(col))
            {
                return CELL_INDEX_INVALID;
            }
            return row * COLLISION_COLS + col;
        }
        public static bool IsColValid(int col)
        {
            if (col >= 0 && col < COLLISION_COLS)
            {
                return true;
            }
            return false;

        }
        public static bool IsRowValid(int row)
        {
            if (row >= 0 && row < COLLISION_ROWS)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// The grid spans from ORIGIN toward +x and from ORIGIN toward -z.
        /// </summary>
        public static bool IsInBounds(Vector3 pos)
        {

            float widthOfBoundingArea = COLLISION_COLS * CELL_SIZE;
            float heightOfBoundingArea = COLLISION_ROWS * CELL_SIZE;

            return pos.x >= ORIGIN.x
            && pos.x <= ORIGIN.x + widthOfBoundingArea
            && pos.z <= ORIGIN.z
            && pos.z >= ORIGIN.z - heightOfBoundingArea;
        }

        /// <summary>
        /// Index 62 with 20 columns and CELL_SIZE 20 is row 3, column 2, which gives ORIGIN + (50,
        /// 0, -70).
        /// </summary>
        public static Vector3 GetCellCenterPosition(int index)
        {
            int row = GetRow(index);
            int col = GetCol(index);
            float posX = (col + 0.5f) * CELL_SIZE;
            float posZ = (row + 0.5f) * CELL_SIZE;

            return ORIGIN + new Vector3(posX, 0, -posZ);
        }

        /// <summary>
        /// Top means +z and left means -x; Center and Invalid fall through to the centre. Each
        /// corner point is shared with the adjacent cells.
        /// </summary>
        public static Vector3 GetCellBoundPosition(int index, ECellBoundDirection dir)
        {
            Vector3 centerdPos = GetCellCenterPosition(index);
            if (dir == ECellBoundDirection.TopLeft)
            {
                return centerdPos + new Vector3(-CELL_SIZE / 2f, 0, CELL_SIZE / 2f);
            }
            else if (dir == ECellBoundDirection.TopRight)
            {
                return centerdPos + new Vector3(CELL_SIZE / 2f, 0, CELL_SIZE / 2f);

            }
            else if (dir == ECellBoundDirection.BottomLeft)
            {
                return centerdPos + new Vector3(-CELL_SIZE / 2f, 0, -CELL_SIZE / 2f);

            }
            else if (dir == ECellBoundDirection.BottomRight)
            {
                return centerdPos + new Vector3(CELL_SIZE / 2f, 0, -CELL_SIZE / 2f);

            }
            return centerdPos;

        }


        public static bool IsCellIndexValid(int index)
        {
            if (index >= 0 && index < COLLISION_COLS * COLLISION_ROWS)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The result is in world units: e.g. cells 0 and 62 with 20 columns differ by 3 rows and 2
        /// columns, giving 5 * 20 = 100.
        /// </summary>
        public static int GetManhattanLength(int cellIndex, int otherCellIndex)
        {
            int Row1 = GetRow(cellIndex);
            int Col1 = GetCol(cellIndex);
            int Row2 = GetRow(otherCellIndex);
            int Col2 = GetCol(otherCellIndex);
            return (Mathf.Abs(Row2 - Row1) + Mathf.Abs(Col2 - Col1)) * CELL_SIZE;
        }

        /// <summary>
        /// Returns the distinct cells crossed by the segment between the two centres, in order from
        /// the start and without either endpoint; the list is empty when either index is invalid. t
        /// runs from 0 to 0.99 in steps of 0.01.
        /// </summary>
        public static List<int> GetBetweenCellIndex(int starIndex, int endIndex)
        {
            List<int> list = new List<int>();
            if (!IsCellIndexValid(starIndex))
            {
                return list;
            }
            if (!IsCellIndexValid(endIndex))
            {
                return list;
            }
            Vector3 start = GetCellCenterPosition(starIndex);
            Vector3 end = GetCellCenterPosition(endIndex);
            for (int i = 0, count = 100; i < count; i++)
            {
                float t = (float)(i) / (float)(count);
                Vector3 lerpPos = Vector3.Lerp(start, end, t);
                int lerpIndex = GetCellIndex(lerpPos);
                // Duplicates are skipped because many samples fall in the same cell.
                if (IsCellIndexValid(lerpIndex) && (!list.Contains(lerpIndex)))
                {
                    list.Add(lerpIndex);

                }
            }

            list.Remove(starIndex);
            list.Remove(endIndex);
            return list;
        }



        /// <summary>
        /// 邻域判断
        /// </summary>
        public static bool IsNeighbourCell(Node first, Node second)
        {
            int firRow = GetRow(first.index);
            int firCol = GetCol(first.index);
            int secRow = GetRow(second.index);
            int secCol = GetCol(second.index);

            // d counts row plus column steps. 2 counts only for a diagonal, not for a cell two
            // steps away along one row or column.
            int d = Mathf.Abs(firRow - secRow) + Mathf.Abs(firCol - secCol);
            if (d == 1 || (d == 2 && firRow != secRow && firCol != secCol))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 获取相邻格子邻域值
        /// 1 2 3
        /// 4 5 6
        /// 7 8 9
        /// </summary>
        public static int GetNeighbourIndex(Node self, Node neighbour)
        {
            // Codes follow the keypad grid in the summary, where a smaller row means up: a
            // neighbour one row up and one column left gets 1, and the same cell gets 5. Opposite
            // directions sum to 10, which Astar.GetOptimizeNodeList uses to find straight runs.
            int firRow = GetRow(self.index);
            int firCol = GetCol(self.index);
            int secRow = GetRow(neighbour.index);
            int secCol = GetCol(neighbour.index);
            if (secCol - firCol < 0)
            {
                if (secRow - firRow < 0)
                {
                    return 1;
                }
                else if (secRow - firRow == 0)
                {
                    return 4;
                }
                else if (secRow - firRow > 0)
                {
                    return 7;
                }
            }
            else if (secCol - firCol == 0)
            {
                if (secRow - firRow < 0)
                {
                    return 2;
                }
                else if (secRow - firRow == 0)
                {
                    return 5;
                }
                else if (secRow - firRow > 0)
                {
                    return 8;
                }
            }
            else if (secCol - firCol > 0)
            {
                if (secRow - firRow < 0)
                {
                    return 3;
                }
                else if (secRow - firRow == 0)
                {
                    return 6;
                }
                else if (secRow - firRow > 0)
                {
                    return 9;
                }
            }

            return CELL_INDEX_INVALID;
        }

        /// <summary>
        /// 获取起点为障碍物 时获取靠近目标点的非障碍物
        /// </summary>
        public static Node GetNearestCellWhenStarNodeObstacle(Node start, Node end)
        {
            // Returns null when the start is free, so callers check isObstacle first, as
            // Astar.FindPath does.
            if (!start.isObstacle)
            {
                return null;
            }
            Vector3 startPos = GetCellCenterPosition(start.index);
            Vector3 endPos = GetCellCenterPosition(end.index);
            // Scans from the start toward the goal and returns the first free cell other than the
            // start; returns null when every sampled cell is blocked or outside the grid.
            for (int i = 0, count = 100; i < count; i++)
            {
                float t = (float)(i) / (float)(count);
                Vector3 lerpPos = Vector3.Lerp(startPos, endPos, t);
                int lerpIndex = GetCellIndex(lerpPos);
                if (IsCellIndexValid(lerpIndex) && lerpIndex != start.index)
                {
                    Node lerpNode = GridManager.instance.nodes[lerpIndex];
                    if (!lerpNode.isObstacle)
                    {
                        return lerpNode;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 获取目标点为障碍点时 获取靠近起点的非障碍物
        /// </summary>
        public static Node GetNearestCellWhenEndNodeObstacle(Node start, Node end)
        {
            if (!end.isObstacle)
            {
                return null;
            }
            Vector3 startPos = GetCellCenterPosition(start.index);
            Vector3 endPos = GetCellCenterPosition(end.index);
            for (int i = 0, count = 100; i < count; i++)
            {
                float t = (float)(i) / (float)(count);
                // Lerp runs from end to start here, so the chosen cell is the free one nearest the
                // goal along the line.
                Vector3 lerpPos = Vector3.Lerp(endPos, startPos, t);
                int lerpIndex = GetCellIndex(lerpPos);
                if (IsCellIndexValid(lerpIndex) && lerpIndex != end.index)
                {
                    Node lerpNode = GridManager.instance.nodes[lerpIndex];
                    if (!lerpNode.isObstacle)
                    {
                        return lerpNode;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Selects which probe point GetCellBoundPosition returns; GridManager probes Center and
        /// the four corners.
        /// </summary>
        public enum ECellBoundDirection
        {
            Invalid,
            Center,
            TopLeft,
            TopRight,
            BottomLeft,
            BottomRight,
        }
    }
}
