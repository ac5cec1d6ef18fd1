using System.Collections.Generic;

namespace v1
{
	/// <summary>
	/// Cubes waiting to drop into the board from the top of a column: the refill takes them
	/// before any random fruit.
	/// </summary>
	public class DropDownController
	{
		private readonly Dictionary<int, Queue<CubeType>> queues = new Dictionary<int, Queue<CubeType>>();

		public void GenerateDropDown(int column, List<CubeType> newCubeList)
		{
			Queue<CubeType> queue;
			if (!queues.TryGetValue(column, out queue))
			{
				queue = new Queue<CubeType>();
				queues[column] = queue;
			}
			foreach (CubeType type in newCubeList)
			{
				queue.Enqueue(type);
			}
		}

		/// <summary>
		/// Takes the next cube waiting over the column; false when none waits.
		/// </summary>
		public bool TryTakeNext(int column, out CubeType type)
		{
			Queue<CubeType> queue;
			if (queues.TryGetValue(column, out queue) && queue.Count > 0)
			{
				type = queue.Dequeue();
				return true;
			}
			type = CubeType.Apple;
			return false;
		}

		public int Count
		{
			get
			{
				int count = 0;
				foreach (Queue<CubeType> queue in queues.Values)
				{
					count += queue.Count;
				}
				return count;
			}
		}
	}
}
