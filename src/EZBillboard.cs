/*
 * Keeps the object facing the same way as the main camera every frame.
 */
using UnityEngine;

public class EZBillboard : MonoBehaviour
{
    public EZBillboard()
        : base()
    {

    } 

    void Update()
    {
        // Billboard: 使mesh的正向始终朝向摄像机方向
        transform.rotation = Camera.main.transform.rotation;  
    }
}
