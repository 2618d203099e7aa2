/*
 * Builds a walkability grid over a 10000 by 10000 area of the XZ plane by raycasting down onto
 * layer 14, then answers route queries across it. CalcMovePoint must run first: it fills
 * m_pMapBuffer, and every lookup through GetMoveIndex reads those cells. ComputeWayPoint goes
 * straight to the destination when NoObstacle finds a clear line. Otherwise it runs a
 * breadth-first search outward from the destination until it reaches the source, then thins the
 * resulting chain into waypoints wherever straight lines stay clear. The open and closed lists and
 * the visited flags belong to the instance, and ResetList clears them before and after each
 * search.
 */
using UnityEngine;
using System.Collections.Generic;

public class FindWayPoint
{
    
    private GameObject testGameObject;

    public static readonly float COLLISTION_REGION_SIZE = 10000.0f;
    public static readonly float COLLISTION_REGION_SIZE_HALF = COLLISTION_REGION_SIZE / 2.0f;
    public static readonly float GRID_SIZE = 20.0f;
    public static readonly float GRID_SIZE_HALF = GRID_SIZE / 2.0f;
    /// <summary>
    /// Squared distance of about one diagonal cell: (20 × 1.415)² ≈ 800.9. The search stops once a
    /// closed point lies this close to the snapped source.
    /// </summary>
    private static readonly float DEST_POS_COMPARE = Mathf.Pow(GRID_SIZE * 1.415f, 2.0f);
    public static readonly int GRID_ROW_NUM = Mathf.CeilToInt(COLLISTION_REGION_SIZE / GRID_SIZE);//整片区是500*500个格子
    private static readonly int MAP_GRID_NUM = GRID_ROW_NUM * GRID_ROW_NUM;//总数
    /// <summary>
    /// Cap on how many points the search may queue, counted by tail. Reaching it counts as failure
    /// even if the source might still be found.
    /// </summary>
    private static readonly int MAX_EXTEND_POINT = 100000;

    /// <summary>
    /// Indices into dir. OWN comes first, so GetMoveIndex and the destination shift try the
    /// unshifted cell before its neighbours. The search loop runs N through NW and skips OWN.
    /// </summary>
    private static readonly int OWN = 0;
    private static readonly int N = 1;
    private static readonly int E = 2;
    private static readonly int S = 3;
    private static readonly int W = 4;
    private static readonly int NE = 5;
    private static readonly int SE = 6;
    private static readonly int SW = 7;
    private static readonly int NW = 8;
    
    /// <summary>
    /// 格子不可通行与可通行的信息
    /// </summary>
    public CollisionInfo[] m_pMapBuffer = new CollisionInfo[MAP_GRID_NUM];
    
    /// <summary>
    /// 格子的方向偏移信息
    /// </summary>
    private class Dir
    {
        public int offset_x;
        public int offset_y;
    };
    /// <summary>
    /// 从起点到目的地时的坐标信息
    /// </summary>
    public class CollisionInfo
    {
        /// <summary>
        /// Cell bounds in world x (left/right) and world z (top/bottom). CalcMovePoint sets them 10
        /// units either side of the cell centre.
        /// </summary>
        public float left;
        public float top;
        public float right;
        public float bottom;

        /// <summary>
        /// True when none of the five rays cast by GetCollisionInfo hit layer 14.
        /// </summary>
        public bool move;

        public bool IsInThisCollision(float x, float y)
        {
            // Half-open test: a point on a left or top edge belongs to this cell, and one on a
            // right or bottom edge belongs to the next, so adjacent cells never both claim a
            // point.
            return left <= x && right > x && top <= y && bottom > y;
        }
    }
    /// <summary>
    /// 路点信息
    /// </summary>
    private class Waypoint
    {
        public Vector2 m_point;
        /// <summary>
        /// Index in m_closeList of the point this one was reached from. The first point refers to
        /// index 0, itself, which is where the back-trace stops.
        /// </summary>
        public int m_preIndex;

        public Waypoint (Vector2 p, int preIndex)
	    {
            m_point = p;
            m_preIndex = preIndex;
	    }
    }
    /// <summary>
    /// 表示可能的路线坐标
    /// </summary>
    private List<Waypoint> m_openList = new List<Waypoint>();
    /// <summary>
    /// 表示最终的路线坐标
    /// </summary>
    private List<Waypoint> m_closeList = new List<Waypoint>();
    /// <summary>
    /// 在A*寻路过程中，表示每个坐标是否放在了可能的路线中
    /// </summary>
    private bool[] m_openListForSearch = new bool[MAP_GRID_NUM];

    /// <summary>
    /// 初始化时，设置射线和格子单位大小
    /// </summary>
    private Vector3 mRayOrg = new Vector3(0, 1000, 0);
    private Vector3 mDirection = new Vector3(0, -1, 0);

    private Dir[] dir = new Dir[9]{new Dir(),new Dir(),new Dir(),new Dir(),new Dir(),new Dir(),new Dir(),new Dir(),new Dir()};

    /// <summary>
    /// Fills dir with unit offsets. N is -1 on the second axis, which GetMoveIndex turns into the
    /// previous grid row.
    /// </summary>
    public FindWayPoint()
    {
        dir[FindWayPoint.OWN].offset_x = 0; dir[FindWayPoint.OWN].offset_y = 0;
        dir[FindWayPoint.N].offset_x = 0; dir[FindWayPoint.N].offset_y = -1;
        dir[FindWayPoint.NE].offset_x = 1; dir[FindWayPoint.NE].offset_y = -1;
        dir[FindWayPoint.E].offset_x = 1; dir[FindWayPoint.E].offset_y = 0;
        dir[FindWayPoint.SE].offset_x = 1; dir[FindWayPoint.SE].offset_y = 1;
        dir[FindWayPoint.S].offset_x = 0; dir[FindWayPoint.S].offset_y = 1;
        dir[FindWayPoint.SW].offset_x = -1; dir[FindWayPoint.SW].offset_y = 1;
        dir[FindWayPoint.W].offset_x = -1; dir[FindWayPoint.W].offset_y = 0;
        dir[FindWayPoint.NW].offset_x = -1; dir[FindWayPoint.NW].offset_y = -1;
    }

    /// <summary>
    /// Static initializers run in textual order, so the grid constants above are already computed
    /// when this instance allocates its 250000-entry arrays. Declared above them, the instance
    /// would get zero-length arrays.
    /// </summary>
    public static readonly FindWayPoint Instance = new FindWayPoint();

    /// <summary>
    /// 计算所有的格子的坐标及方位信息
    /// </summary>
    public void CalcMovePoint(GameObject testGo = null)
    {
        testGameObject = testGo;

        long currTime = HelpUtil.CurrTimeStamp();
        int index = 0;
        // Rows run over z (i) and columns over x (j), so index = row × 500 + column, the same
        // layout GetMoveIndex uses. Cell centres are the loop values, from -5000 to 4980.
        for (float i = -COLLISTION_REGION_SIZE_HALF; i < COLLISTION_REGION_SIZE_HALF; i += GRID_SIZE) 
        {
            for (float j = -COLLISTION_REGION_SIZE_HALF; j < COLLISTION_REGION_SIZE_HALF; j += GRID_SIZE)
            {
                // Bounds are created only on the first call; later calls keep them and only
                // recompute move.
                if (m_pMapBuffer[index] == null)
                {
                    m_pMapBuffer[index] = new CollisionInfo();
                    m_pMapBuffer[index].left = j - GRID_SIZE_HALF;
                    m_pMapBuffer[index].top = i - GRID_SIZE_HALF;
                    m_pMapBuffer[index].right = j + GRID_SIZE_HALF;
                    m_pMapBuffer[index].bottom = i + GRID_SIZE_HALF;
                }
                m_pMapBuffer[index].move = GetCollisionInfo(j, i);
                {
                    // With a test object given, a copy is placed at height 50 on each walkable
                    // cell within a Manhattan distance of 1000 of a fixed point.
                    if (testGo != null  && (Mathf.Abs(j - 1887.446f) + Mathf.Abs(i - 1509.334f) < 1000) && m_pMapBuffer[index].move)
                    {
                        GameObject go = GameObject.Instantiate(testGo) as GameObject;
                        go.transform.localPosition = new Vector3(j, 50, i);
                    }
                }
                ++index;
            }
        }
    }

    /// <summary>
    /// 射线检测传进来的一定大小区域的地图碰撞点
    /// </summary>
    /// <param name="x">地图坐标</param>
    /// <param name="z">地图坐标</param>
    public bool GetCollisionInfo(float x, float z)
    {
        // A cell is walkable only if its centre and all four corners are clear; a hit on any one
        // of the five rays blocks it.
        bool result0 = GetBufferedCollistionInfo(x, z);
        bool result1 = GetBufferedCollistionInfo(x - GRID_SIZE_HALF, z - GRID_SIZE_HALF);
        bool result2 = GetBufferedCollistionInfo(x - GRID_SIZE_HALF, z + GRID_SIZE_HALF);
        bool result3 = GetBufferedCollistionInfo(x + GRID_SIZE_HALF, z - GRID_SIZE_HALF);
        bool result4 = GetBufferedCollistionInfo(x + GRID_SIZE_HALF, z + GRID_SIZE_HALF);

        return result0 && result1 && result2 && result3 && result4;
    }

    /// <summary>
    /// 利用y坐标作为射线的起始高度，从上到下投射，射线的高度也是一个重要的参数
    /// </summary>
    /// <param name="x">地图坐标</param>
    /// <param name="z">地图坐标</param>
    private bool GetBufferedCollistionInfo(float x, float z)
    {
        mRayOrg.x = x;
        mRayOrg.z = z;
        
        // Reuses mRayOrg, overwriting only x and z. Its y stays 1000 and is also the ray length,
        // so each ray covers heights 1000 down to 0 and tests only layer 14.
        return !Physics.Raycast(mRayOrg, mDirection, mRayOrg.y, 1 << 14);
    }
    private int GetMoveIndex(float x, float y)
    {
        // Cells are centred on multiples of 20, so the floor of (x + 5000) / 20 can land one cell
        // short. For x = -4985, index_x is 0, yet the point lies in cell 1, which spans -4990 to
        // -4970. The loop therefore tests the guessed cell and then its eight neighbours.
        float tmp_x = x + COLLISTION_REGION_SIZE_HALF;
        float tmp_y = y + COLLISTION_REGION_SIZE_HALF;

        int index_x = (int)(tmp_x / GRID_SIZE);
        int index_y = (int)(tmp_y / GRID_SIZE);
        for (int i = 0; i < dir.Length; ++i )
        {
            int index = index_x + dir[i].offset_x + (index_y + dir[i].offset_y) * GRID_ROW_NUM;
            // The range test guards only the flat array. A column offset past a row end wraps into
            // the next row, where IsInThisCollision rejects the cell. The cells must already
            // exist, so CalcMovePoint has to have run.
            if (index < m_pMapBuffer.Length && index >= 0 && m_pMapBuffer[index].IsInThisCollision(x,y) )
            {
                return index;
            }
        }
        // -1 when no cell contains the point, as outside the grid. CanMove treats this as blocked,
        // and IsInOpen treats it as already visited.
        return -1;
    }
    private bool CanMove(float x, float y)
    {
        int index = GetMoveIndex(x, y);
        if (index < 0 || index >= m_pMapBuffer.Length)
        {
            return false;
        }
        return m_pMapBuffer[index].move;
    }

    private bool NoObstacle(Vector2 a, Vector2 b)
    {
        return NoObstacle(a.x, a.y, b.x, b.y);
    }

    private bool NoObstacle(float x1, float y1, float x2, float y2)
    {
        // Bresenham算法
        // 首先预处理，将斜率绝对值小于1的情况全部转换成斜率绝对值大于1，在转换过程中保证y值单调增加
        float abs_x = Mathf.Abs(x2 - x1);
        float abs_y = Mathf.Abs(y2 - y1);
        float flag = 0;
        // When the line is steeper than 45 degrees, x and y are swapped so the loop always steps
        // along the longer axis.
        if (abs_x < abs_y)
        {
            flag = 1;

            float tmp = x1;
            x1 = y1;
            y1 = tmp;

            tmp = x2;
            x2 = y2;
            y2 = tmp;

            tmp = abs_x;
            abs_x = abs_y;
            abs_y = tmp;
        }
        // Steps are whole cells (±20). The error terms use world deltas, but every term scales by
        // the same factor, so the result matches Bresenham on grid units.
        float s1 = (x2 - x1) > 0 ? GRID_SIZE : (-GRID_SIZE);
        float s2 = (y2 - y1) > 0 ? GRID_SIZE : (-GRID_SIZE);
        float _x = x1;
        float _y = y1;
        float p = abs_y * 2;
        float p1 = (abs_y - abs_x) * 2;
        // Example (0,0) to (60,20): p = 40, p1 = -80, p2 starts at -20. The loop checks (0,0),
        // then (20,20) after a y step, then (40,20), and stops at x = 60. The end column itself is
        // not sampled.
        float p2 = abs_y * 2 - abs_x;

        if (flag != 0)
        {
            while (s1 > 0 ? (_x < x2) : (_x > x2))
            {
                if (p2 < 0)
                {
                    p2 += p;
                }
                else
                {
                    _y += s2;
                    p2 += p1;
                }
                // Arguments are swapped back so CanMove gets real x and y.
                if (CanMove(_y, _x) == false)
                {
                    return false;
                }
                _x += s1;
            }
        }
        else
        {
            while (s1 > 0 ? (_x < x2) : (_x > x2))
            {
                if (p2 < 0)
                {
                    p2 += p;
                }
                else
                {
                    _y += s2;
                    p2 += p1;
                }
                if (CanMove(_x, _y) == false)
                {
                    return false;
                }
                _x += s1;
            }
        }
        // Also reached when both points are equal, since the loop never runs.
        return true;
    }

    /// <summary>
    /// 假如终点是无法站立的且位置贴近障碍物，那么尽量让用户直走到最接近终点的障碍物处
    /// </summary>
    private Vector2 GoStraight(float x0, float y0, float x1, float y1)
    {
        float straight_time_step = 0.01f;		// 瞬间取近似，对于直走足够了
        Vector2 from = new Vector2(x0, y0);
        Vector2 to = new Vector2(x1, y1);
        Vector2 now = new Vector2();
        // Samples the segment in 0.01 steps of t. The first blocked sample returns the previous
        // sample, so if the start itself is blocked, the result lies one step behind the start.
        // NaN means no sample was blocked.
        for (float t = 0; t <= 1; t += straight_time_step)
        {
            now.x = from.x + (to.x - from.x) * t;
            now.y = from.y + (to.y - from.y) * t;
            if (CanMove(now.x, now.y) == false)
            {
                now.x = from.x + (to.x - from.x) * (t - straight_time_step);
                now.y = from.y + (to.y - from.y) * (t - straight_time_step);
                return now;
            }
        }
        return new Vector2(Mathf.NaN, Mathf.NaN);
    }
    /// <summary>
    /// 从start坐标到end坐标沿途存放
    /// </summary>
    /// <param name="_src">起点坐标</param>
    /// <param name="_dest">终点坐标</param>
    /// <returns>false 表示没有可以走的路线</returns>
    public bool ComputeWayPoint(Vector2 _src, Vector2 _dest, Vector2[] _arrayWayPoint, out int num)
    {
        // True means a route was found. It is set only on the direct-line path and on a successful
        // search, so the blocked-destination fallback returns false even when it writes a point.
        bool unreachable = false;
        long currTime = HelpUtil.CurrTimeStamp();
        if (!CanMove(_dest.x, _dest.y))
        {
            Vector2 dest_modify = Vector2.zero;
            // The first walkable cell among the destination and its eight neighbours, in dir
            // order, becomes the new target. That target is walkable, so the recursive call goes
            // no deeper.
            for (int i = 0; i < dir.Length; ++i)
            {
                dest_modify.x = _dest.x + dir[i].offset_x * GRID_SIZE;
                dest_modify.y = _dest.y + dir[i].offset_y * GRID_SIZE;
                if (CanMove(dest_modify.x, dest_modify.y))
                {
                    return ComputeWayPoint(_src, dest_modify, _arrayWayPoint, out num);
                }
            }

            // 假如为空时，只能尽量直走过去
            num = 1;
            // No neighbour is walkable, so the single waypoint is the last clear point on the
            // straight line toward the destination. num drops to 0 when GoStraight finds no
            // blocked sample.
            _arrayWayPoint[0] = GoStraight(_src.x, _src.y, _dest.x, _dest.y);
            if (float.IsNaN(_arrayWayPoint[0].x))
            {
                num = 0;
            }
        }
        else if (NoObstacle(_src.x, _src.y, _dest.x, _dest.y))
        {
            // A clear line needs no search: the only waypoint is the destination.
            num = 1;
            _arrayWayPoint[0].x = _dest.x;
            _arrayWayPoint[0].y = _dest.y;
            // 目的可达
            unreachable = true;
        }
        else
        {
            // ob_path必须经过障碍块路径，path_length是路径段数
            // _src, _dest都已经是空地点
            ////////////////// A*算法完成搜索 start
            /// 初始化齐步走方式
            float cx = GRID_SIZE;
            float cy = GRID_SIZE;
            int MAX_WIDTH_HEIGHT = MAX_EXTEND_POINT;


            Vector2 src = _src;
            Vector2 dest = _dest;

            // Snaps to (int)(v / 20) × 20 + 10. The cast truncates toward zero, so 35 gives 30 and
            // -15 gives 10. These values fall on a cell's left or top edge and therefore inside
            // that cell.
            dest.x = (int)(dest.x / cx) * cx + GRID_SIZE_HALF;
            dest.y = (int)(dest.y / cy) * cy + GRID_SIZE_HALF;
            src.x = (int)(src.x / cx) * cx + GRID_SIZE_HALF;
            src.y = (int)(src.y / cy) * cy + GRID_SIZE_HALF;

            // The search starts at the destination, so following m_preIndex back from the point
            // that reaches the source yields points in travel order, source first.
            ResetList();

            // 加入起点
            m_openList.Add(new Waypoint(dest, 0));

            // openq队列尾部标记
            int tail = 1;

            // 从起点坐标开始搜索降落的轨迹，x依次增加和减少进行搜索，之后依次沿着y坐标增加和减少的方向进行搜索
            int preIndex = 0;	// 指向起始点坐标
            // The open list is first in, first out and has no cost estimate, so this is a
            // breadth-first search.
            while (m_openList.Count != 0 && tail < MAX_WIDTH_HEIGHT)
            {
                // 取出来一个点
                Waypoint cur = m_openList[0];

                // 放入close
                m_closeList.Add(cur);
                // Points reach m_closeList in pop order, so preIndex below always equals cur's
                // index there.
                m_openList.RemoveAt(0);

                // 是最后的点，跳出
                if ((cur.m_point - src).sqrMagnitude <= DEST_POS_COMPARE)
                    break;

                // 循环围绕在格子周围的N、E、S、W、NE、SE、SW、NW方向进行搜索
                for (int i = N; i <= NW; i++)
                {
                    Vector2 newPoint = cur.m_point;
                    newPoint.x += dir[i].offset_x * cx;
                    newPoint.y += dir[i].offset_y * cy;

                    // openq 和closeq 里不存在新点，而且新店可以移动，则新点放入队列
                    if (CanMove(newPoint.x, newPoint.y) && !IsInOpen(newPoint))
                    {
                        // IsInOpen marks a cell when it tests it, and runs only for walkable cells
                        // because of the short-circuit, so each cell is queued once at most.
                        m_openList.Add(new Waypoint(newPoint, preIndex));
                        ++tail;
                    }
                }
                ++preIndex;
            }

            // A*失败了
            if (tail >= MAX_WIDTH_HEIGHT || (m_closeList[m_closeList.Count - 1].m_point - src).sqrMagnitude > DEST_POS_COMPARE)
            {
                // On failure the lists are cleared and no waypoints are reported.
                ResetList();
                num = 0;
            }
            else
            {
                unreachable = true;
                int index = 0;
                int currIndex = m_closeList.Count - 1;
                Vector2 currPoint = _src;

                // Thins the chain from source toward destination until the array is full or index
                // 0 (the destination) is reached. From currPoint it advances along m_preIndex
                // while the line stays clear, and writes the farthest point it reached.
                for (; index < _arrayWayPoint.Length && currIndex > 0; ++index)
                {
                    bool alters = false;
                    Vector2 found = m_closeList[currIndex].m_point;
                    while (NoObstacle(currPoint, m_closeList[currIndex].m_point) && currIndex > 0)
                    {
                        found = m_closeList[currIndex].m_point;
                        currIndex = m_closeList[currIndex].m_preIndex;
                        alters = true;
                    }
                    currPoint = found;

                    // When even the next chain point has no clear line, that point is still
                    // written and the walk moves one link on, so the loop always makes progress.
                    _arrayWayPoint[index] = found;
                    if (!alters)
                        currIndex = m_closeList[currIndex].m_preIndex; // 单步放行

                }

                ResetList();
                //排除可能导致死循环的潜在情况
                if (index == 0)
                {
                    // The destination's cell was already next to the source's, so the search
                    // stopped at its first point: the route is the destination alone.
                    _arrayWayPoint[0] = _dest;
                    num = 1;
                }
                else if (SameCollision(_arrayWayPoint[index - 1], _dest) || NoObstacle(_dest, _arrayWayPoint[index - 1]))
                {
                    // The last waypoint shares the destination's cell or has a clear line to it,
                    // so it is replaced by the exact unsnapped destination.
                    _arrayWayPoint[index - 1] = _dest;
                    num = index;
                }
                else
                {
                    // Writes one past the last waypoint, or over the last slot when the loop
                    // filled the whole array.
                    int last = Mathf.Min(index, _arrayWayPoint.Length - 1);
                    _arrayWayPoint[last] = _dest;
                    num = last + 1;
                }
                        
            }
        }
        // num holds how many leading entries of _arrayWayPoint are valid; callers must pass an
        // array with at least one slot.
        return unreachable;
    }

    private bool SameCollision(Vector2 a, Vector2 b)
    {
        // Points outside every cell both yield -1 and so compare equal.
        return GetMoveIndex(a.x, a.y) == GetMoveIndex(b.x, b.y);
    }

    /// <summary>
    /// 清空开放列表与关闭列表
    /// </summary>
    private void ResetList()
    {
        m_openList.Clear();
        m_closeList.Clear();

        // Walks all 250000 flags on every call.
        for (int i = 0; i < m_openListForSearch.Length; i++)
        {
            m_openListForSearch[i] = false;
        }
    }
    private bool IsInOpen(Vector2 _pos)
    {
        bool result = false;
        // Returns true when the point is outside the grid or its cell was already seen. Otherwise
        // it marks the cell and returns false, so a second query for the same cell answers true.
        int index = GetMoveIndex(_pos.x, _pos.y);
        if (index < 0 || index >= m_openListForSearch.Length)
        {
            result = true;
            return result;
        }
        if (m_openListForSearch[index])
        {
            result = true;
            return result;
        }
        else
        {
            m_openListForSearch[index] = true;
        }
        return result;
    }
}
