/// <summary>
/// Marks the data of one item of an IContinuousList.
/// </summary>
public interface IContinuousListData
{
}
