/*
 * A game state whose lifecycle overrides, from Initialize through Update, are all empty.
 */
using UnityEngine;
using EZGUI.Common;

public class RoleCreateStatus : GameStatus {

    public override void Initialize()
    {
    }

    public override void Release()
    {

    }

    public override void Pause()
    {
    }

    public override void Resume()
    {

    }

    public override void Update()
    {
    }
}
