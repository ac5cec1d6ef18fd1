using System.Collections.Generic;

namespace v1
{
	/// <summary>
	/// The treasure chests placed on map levels for a while. Active while one of them can still
	/// be opened; WasJustActivated is set when chests are placed, for the map to announce them.
	/// </summary>
	public class MapChestController
	{
		private static MapChestController instance;

		public static MapChestController inst
		{
			get
			{
				if (instance == null)
				{
					instance = new MapChestController();
				}
				return instance;
			}
		}

		public List<ChestUnitController> chestUnits = new List<ChestUnitController>();

		public bool WasJustActivated { get; set; }

		public bool IsActive()
		{
			return chestUnits.Exists(c => c.IsOpen);
		}

		/// <summary>
		/// The chest still to open on that level, or null.
		/// </summary>
		public ChestUnitController GetChestByLevelIndex(int levelIndex)
		{
			return chestUnits.Find(c => c.LevelIndex == levelIndex && c.IsOpen);
		}
	}
}
