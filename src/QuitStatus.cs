/*
 * A game state whose Initialize, Release, Pause, Resume and Update steps all do nothing.
 */
using UnityEngine;
using EZGUI.Common;

public class QuitStatus : GameStatus
{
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
