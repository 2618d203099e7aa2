/*
 * Battle-entry trigger that keeps itself on the Ignore Raycast layer while alive. Colliders named
 * S_AircraftAttack are ignored. For any other entry it starts the battle status's fight cutscene
 * and defers the shared trigger handling until the cutscene calls back.
 */
using UnityEngine;

/// <summary>
/// 进入战斗的触发器
/// </summary>
[AddComponentMenu ("Dordano/BattleTrigger")]
public class BattleTrigger : TriggerBase
{
	protected override void Awake ()
	{
		base.Awake();
		LayerMaskDefine.SetLayerRecursively(gameObject, LayerMaskDefine.IGNORE_RAYCAST);
	}
	
	protected override void OnDestroy ()
	{
		base.OnDestroy();
		LayerMaskDefine.SetLayerRecursively(gameObject, LayerMaskDefine.DEFAULT);
	}

	protected override void OnTriggerEnter (Collider other)
	{
        if (other.name == "S_AircraftAttack") return;

        GameStatus_Battle status = Singleton<GameStatusManager>.Instance.MBattleStatus;
        FightCutscene fc = status.GetFightCutscene();
        // The base entry logic runs only inside this callback, so it waits for StartRender to
        // invoke the delegate.
        fc.StartRender(delegate()
        {
            base.OnTriggerEnter(other);
            
        });
	}
	
	protected override void OnTriggerExit (Collider other)
	{
        base.OnTriggerExit(other);
	}
}
