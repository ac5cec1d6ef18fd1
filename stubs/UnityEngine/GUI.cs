// Stand-in for the Unity engine's immediate-mode GUI, written for this project: nothing is drawn and no button is ever pressed.
namespace UnityEngine
{
	public static class GUI
	{
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
		public static Color color { get; set; } = Color.white;

		public static bool Button(Rect position, string text)
		{
			return false;
		}

		public static void DrawTexture(Rect position, Texture image)
		{
		}
	}
}
