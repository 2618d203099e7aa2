/*
 * Plain data holder whose public fields have defaults: next-step prompting off, drag limit zero,
 * no GameObject, saving to server on.
 */
using UnityEngine;
using System.Security.Cryptography;

class JianTouObject
{
    public string guiName;
    public string JianTouName;
    public string Key;
    public int Value;
    /// <summary>
    /// 是否具有下一步提示功能
    /// </summary>
    public bool CanClickAnyWhere = false;
    /// <summary>
    /// 拖动土丰的界限值
    /// </summary>
    public float DragVal = 0;
    public GameObject go = null;

    public bool IsSaveToServer = true;
}
