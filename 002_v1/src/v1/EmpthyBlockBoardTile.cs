namespace v1
{
	/// <summary>
	/// A wall in the board: nothing sits in it and nothing falls through it.
	/// </summary>
	public class EmpthyBlockBoardTile : GenericBoardTileData
	{
		public EmpthyBlockBoardTile() : base()
		{
			this.TypeName = "EmpthyBlockBoardTile";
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
