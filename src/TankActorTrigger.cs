/*
 * Tank trigger. When a Dordano_Actor enters, both warships are fetched from the copy actor fleet
 * by their WarshipProperty IDs. One of the two is then chosen by comparing each one's distance to
 * its last target position.
 */
using UnityEngine;

/// <summary>
/// 坦克触发器：自动追踪，阻挡角色，并且会与主角进行碰撞伤害计算
/// </summary>
public class TankActorTrigger : TriggerBase
{

    protected override void Awake()
    {
        base.Awake();
    }

	protected override void OnDestroy ()
	{
        base.OnDestroy();
	}

	protected override void OnTriggerEnter (Collider other)
	{
      // This name check comes before the tag check, so an object named Cube takes this branch even
      // if it is tagged as the actor.
      if(other.gameObject.name == "Cube")
      {
          //得到坦克物体
          WarshipProperty warshipProperty = base.gameObject.GetComponent (typeof(WarshipProperty)) as WarshipProperty;
          int warshipID = warshipProperty.WarshipID;
		  WarshipL tnakWarship = Singleton<Globals>.Instance.MPlayerManager.copyActorFleet.GetWarship(warshipID);
      }
      else if (other.gameObject.CompareTag("Dordano_Actor"))
      {
          Debug.Log("碰到了坦克");
          WarshipProperty warshipProperty1 = base.gameObject.GetComponent(typeof(WarshipProperty)) as WarshipProperty;
          int warshipID1 = warshipProperty1.WarshipID;
          WarshipL tnakWarship = Singleton<Globals>.Instance.MPlayerManager.copyActorFleet.GetWarship(warshipID1);

          // Both this object and the entering one must carry WarshipProperty; warshipID1 is reused
          // for the actor's ID.
          WarshipProperty warshipProperty2 = other.GetComponent(typeof(WarshipProperty)) as WarshipProperty;
          warshipID1 = warshipProperty2.WarshipID;
          WarshipL actorWarship = Singleton<Globals>.Instance.MPlayerManager.copyActorFleet.GetWarship(warshipID1);

          float tankDistance = Vector3.Distance(tnakWarship.lastTargetPosition, tnakWarship.U3DGameObject.transform.position);
          float actorDistance = Vector3.Distance(actorWarship.lastTargetPosition, actorWarship.U3DGameObject.transform.position);

          WarshipL collisionWarship = null;
          // Example: if the tank is 10 units from its target and the actor 4, the actor is chosen;
          // equal distances pick the tank.
          if (tankDistance > actorDistance)
          {
              collisionWarship = actorWarship;
          }
          else
          {
              collisionWarship = tnakWarship;
          }

      }
	}
	
	protected override void OnTriggerExit (Collider other)
	{
        base.OnTriggerExit(other);
        
    }
    
        
}
