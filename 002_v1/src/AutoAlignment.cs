using UnityEngine;

/// <summary>
/// Lines up the active children of its object in a row, centred, spacing units apart (in their
/// order), so hidden items leave no gap.
/// </summary>
public class AutoAlignment : MonoBehaviour
{
	public float spacing = 90f;

	public void Align()
	{
		int count = 0;
		for (int i = 0; i < transform.childCount; i++)
		{
			if (transform.GetChild(i).gameObject.activeSelf)
			{
				count++;
			}
		}
		float x = -(count - 1) * spacing / 2f;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (child.gameObject.activeSelf)
			{
				child.localPosition = new Vector3(x, child.localPosition.y, child.localPosition.z);
				x += spacing;
			}
		}
	}
}
