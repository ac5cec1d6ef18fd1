namespace v1
{
	/// <summary>
	/// A blast whose tiles all go off in one step whatever BombStep says (the colour bomb, the
	/// tiles a path clears without a bomb).
	/// </summary>
	public class BombNoneSequenceData : BombSequenceData
	{
		public BombNoneSequenceData()
		{
			Name = "NoneSequence";
		}
	}
}
