using System.Collections.Generic;

namespace v1
{
	/// <summary>
	/// The loaded board: TileList[row y][column x], row 0 at the top; CubePoolList[x][y], cubes
	/// kept ready in the scene (may be null).
	/// </summary>
	public class BoardData
	{
		public string Name;
		public List<List<GenericBoardTileData>> TileList = new List<List<GenericBoardTileData>>();
		public List<List<CubeType>> CubePoolList;
	}
}
