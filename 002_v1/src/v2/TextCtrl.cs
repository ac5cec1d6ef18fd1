using UnityEngine;

namespace v2
{
	/// <summary>
	/// A text of the store's slots: sets the text mesh of its object and commits it.
	/// </summary>
	public class TextCtrl : MonoBehaviour
	{
		private tk2dTextMesh Mesh
		{
			get { return GetComponent<tk2dTextMesh>(); }
		}

		public string Text
		{
			get { return Mesh.text; }
			set
			{
				Mesh.text = value;
				Mesh.Commit();
			}
		}

		public void SetColor(Color color)
		{
			Mesh.color = color;
			Mesh.Commit();
		}
	}
}
