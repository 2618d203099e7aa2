using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the player's fleet as it sails in a copy (copyActorFleet), its ships by warship id.
/// </summary>
public class PlayerManager : MonoBehaviour
{
	public ActorFleet copyActorFleet = new ActorFleet();

	/// <summary>
	/// The ships of a fleet in the scene, by warship id.
	/// </summary>
	public class ActorFleet
	{
		private Dictionary<long, WarshipL> _mWarships = new Dictionary<long, WarshipL>();

		public void AddWarship(long warshipID, WarshipL warship)
		{
			_mWarships[warshipID] = warship;
		}

		public void RemoveWarship(long warshipID)
		{
			_mWarships.Remove(warshipID);
		}

		/// <summary>
		/// The ship with this id, or null.
		/// </summary>
		public WarshipL GetWarship(long warshipID)
		{
			WarshipL warship;
			_mWarships.TryGetValue(warshipID, out warship);
			return warship;
		}
	}
}
