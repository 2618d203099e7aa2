/*
 * A Unity test component that runs one path query on Start. It has FindWayPoint compute move
 * points from the prefab, then asks for waypoints between two fixed positions. It places a prefab
 * copy at the start and at each returned waypoint. It logs a warning for every waypoint where
 * GetCollisionInfo returns false.
 */
using UnityEngine;


public class TestFindWaypoint : MonoBehaviour
{

    public GameObject m_prefab;

    FindWayPoint m_findWayPoint = new FindWayPoint();

    /// <summary>
    /// The buffer size is COLLISTION_REGION_SIZE, and ComputeWayPoint writes its waypoints into it.
    /// </summary>
    Vector2[] m_wayPoints = new Vector2[(int)FindWayPoint.COLLISTION_REGION_SIZE];

    // Use this for initialization
    void Start()
    {
        // Runs before the path query, so move points exist from the prefab first.
        m_findWayPoint.CalcMovePoint(m_prefab);

        Vector2 whoPoint = new Vector2(2027.685f,1375.441f);//32 161
        Vector2 target = new Vector2(1734.056f, 1475.4f);// 27 161

        int wayPointCount = 0;
        m_findWayPoint.ComputeWayPoint( whoPoint, target, m_wayPoints,out wayPointCount);

        GameObject prefab = (GameObject)Instantiate(m_prefab);
        // The Vector2's y becomes world z, and every marker sits at height 10.
        prefab.transform.localPosition = new Vector3(whoPoint.x, 10, whoPoint.y);

        for (int i = 0; i < wayPointCount; i++)
        {
            prefab = (GameObject)Instantiate(m_prefab);
            prefab.transform.localPosition = new Vector3(m_wayPoints[i].x, 10, m_wayPoints[i].y);

            // The warning shows the waypoint's index and its x and z coordinates.
            if (!m_findWayPoint.GetCollisionInfo(m_wayPoints[i].x, m_wayPoints[i].y))
            {
                Debug.LogWarning(i.ToString() + ":" + m_wayPoints[i].x + "," + m_wayPoints[i].y);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        

    }
}
