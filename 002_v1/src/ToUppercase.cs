/*
 * Every frame, even in the editor, turns curly double quotes into straight ones and uppercases the
 * attached text mesh.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ToUppercase : MonoBehaviour 
{
	void Update () 
	{
		tk2dTextMesh mesh =  GetComponent<tk2dTextMesh>();
		string source = GetComponent<tk2dTextMesh>().text;
		source = source.Replace("\u201C", "\"");
		source = source.Replace("\u201D", "\"");
		mesh.text = source.ToUpper();
	}
}
