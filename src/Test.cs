/*
 * On start, finds the objects named Start and End, runs Astar.FindPath between their positions,
 * and logs the time and each cell index. It then places spheres on the raw path and capsules on
 * the smoothed path.
 */
using UnityEngine;
using System.Collections.Generic;
public class Test : MonoBehaviour
{
    List<Node> listPath;
    // Use this for initialization
    void Start()
    {
        GameObject start1 = GameObject.Find("Start").gameObject;
        GameObject end1 = GameObject.Find("End").gameObject;
        float t = Time.realtimeSinceStartup;
        // Null when either point is outside the grid; the checks below then skip drawing.
        listPath = Astar.FindPath(start1.transform.position, end1.transform.position);
        t = Time.realtimeSinceStartup - t;
        Debug.Log("time " + t);
        if (listPath != null && listPath.Count > 0)
        {
            foreach (Node node in listPath)
            {
                Debug.Log(node.index);
                GameObject cube = GameObject.CreatePrimitive(PrimitiveType.Sphere);
                cube.transform.position = node.Position;
                cube.transform.localScale = Vector3.one * 10;
            }
        }


        // Empties the raw list in place, so the spheres above must be placed before this call.
        listPath = GridManager.instance.GetOptimizeNodeList(listPath);
        if (listPath != null && listPath.Count > 0)
        {
            foreach (Node node in listPath)
            {
                Debug.Log(node.index);
                GameObject cube = GameObject.CreatePrimitive(PrimitiveType.Capsule);
                cube.transform.position = node.Position;
                cube.transform.localScale = Vector3.one * 10;
            }
        }
    }


}
