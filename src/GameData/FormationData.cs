using System.Collections.Generic;

namespace GameData
{
	/// <summary>
	/// 阵型: one of the player's formations. The server gives its type, degree, AI tactics and
	/// which warship stands on each location (-1 for an empty location); FillDataFromConfig works
	/// out the locations the formation map shows.
	/// </summary>
	public class FormationData
	{
		/// <summary>
		/// A location of the formation on the 3-wide formation grid.
		/// </summary>
		public class SingleLocation
		{
			public int _formationLocationID;
			public int _locationX;
			public int _locationY;
			public bool canUse;
		}

		/// <summary>
		/// Grid columns of the formation map.
		/// </summary>
		public const int GRID_COLUMN_COUNT = 3;
		/// <summary>
		/// Grid rows of the formation map.
		/// </summary>
		public const int GRID_ROW_COUNT = 4;
		/// <summary>
		/// Word ID of the first formation type's name; type n is named by this plus n.
		/// </summary>
		private const int FORMATION_NAME_WORD_ID = 21300000;

		public int formationTpyeID;
		public int currFormationDegree;
		public int aiTacticsId;
		public int roleFormationId;
		public bool isUsed;

		/// <summary>
		/// Warship ID on each location ID; -1 for an empty location.
		/// </summary>
		public Dictionary<int, int> _dictFormationLocationShip = new Dictionary<int, int>();

		public List<SingleLocation> formationLocationList = new List<SingleLocation>();

		/// <summary>
		/// Rebuilds the location list from the formation's locations: a location ID names its grid
		/// cell row by row (cell = x + y * 3), and every location the server gives is usable.
		/// </summary>
		public void FillDataFromConfig()
		{
			formationLocationList.Clear();
			List<int> locationIDs = new List<int>(_dictFormationLocationShip.Keys);
			locationIDs.Sort();
			foreach (int locationID in locationIDs)
			{
				SingleLocation location = new SingleLocation();
				int cell = locationID % (GRID_COLUMN_COUNT * GRID_ROW_COUNT);
				location._formationLocationID = locationID;
				location._locationX = cell % GRID_COLUMN_COUNT;
				location._locationY = cell / GRID_COLUMN_COUNT;
				location.canUse = true;
				formationLocationList.Add(location);
			}
		}

		/// <summary>
		/// The formation type's name from the text table.
		/// </summary>
		public string GetDisplayName()
		{
			return Singleton<Globals>.Instance.MDataTableManager.GetWordText(FORMATION_NAME_WORD_ID + formationTpyeID);
		}
	}
}
