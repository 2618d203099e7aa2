// Stand-in for the FingerGestures input plug-in: the finger-move events, raised only by the player's input.
using System;
using UnityEngine;

public class FingerGestures
{
    public static event Action<int, Vector2> OnFingerMoveBegin;
    public static event Action<int, Vector2> OnFingerMove;
    public static event Action<int, Vector2> OnFingerMoveEnd;

    // Called by a player (screen input) when a finger starts moving, moves, or stops moving.
    public static void RaiseFingerMoveBegin(int fingerIndex, Vector2 fingerPos)
    {
        Action<int, Vector2> h = OnFingerMoveBegin;
        if (h != null) h(fingerIndex, fingerPos);
    }

    public static void RaiseFingerMove(int fingerIndex, Vector2 fingerPos)
    {
        Action<int, Vector2> h = OnFingerMove;
        if (h != null) h(fingerIndex, fingerPos);
    }

    public static void RaiseFingerMoveEnd(int fingerIndex, Vector2 fingerPos)
    {
        Action<int, Vector2> h = OnFingerMoveEnd;
        if (h != null) h(fingerIndex, fingerPos);
    }
}
