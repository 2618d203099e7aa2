/*
 * Declares the hooks each system module supplies: initialize, start, update, GUI and dispose.
 */
using UnityEngine;

public abstract class SystemModule
{
    public abstract bool Initialize();

    public abstract void Dispose();

    public abstract void Start(object startInfo);

    public abstract void Update();

    public abstract void OnGUI();
}
