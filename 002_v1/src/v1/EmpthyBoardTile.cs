namespace v1
{
	/// <summary>
	/// A hole in the board: nothing sits in it, but pieces may slide diagonally past it.
	/// </summary>
	public class EmpthyBoardTile : GenericBoardTileData
	{
		public EmpthyBoardTile() : base()
		{
			this.TypeName = "EmpthyBoardTile";
			this.LayerCubeData = new GenericCube[3];
		}

		public override void Update()
		{
		}

		public override void Destroy()
		{
		}
	}
}
