/*
 * CameraBackColor copies the main camera's background colour onto its assigned camera at start;
 * CameraBehaviour is an abstract base whose subclasses must supply LateUpdate.
 */
using UnityEngine;

public class CameraBackColor : MonoBehaviour
{
    /// <summary>
    /// 相机
    /// </summary>
    public Camera camera;
    /// <summary>
    /// 颜色
    /// </summary>
    public Color color;

    void Start()
    {
        // Overwrites any inspector-set color before it is applied.
        color = Camera.main.backgroundColor;
        CameraColor();
    }

    void Update()
    {
    }
    /// <summary>
    /// 将camera的backgroundColor换成color
    /// </summary>
    void CameraColor()
    {
        if (camera)
        {
            camera.backgroundColor = color;
        }
    }
}

public abstract class CameraBehaviour : MonoBehaviour
{
    public bool isUseCoroutine;

    public abstract void LateUpdate();
}
