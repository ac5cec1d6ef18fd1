// Stand-in for 2D Toolkit (tk2d) text meshes, written for this project: it keeps the text and its settings; nothing is drawn.
using System;
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	[SerializeField]
	string _text = "";
	[SerializeField]
	Color _color = Color.white;
	[SerializeField]
	Vector3 _scale = Vector3.one;
	[SerializeField]
	int _maxChars = 16;

	public string text
	{
		get { return _text; }
		set { _text = value ?? ""; }
	}

	public Color color
	{
		get { return _color; }
		set { _color = value; }
	}

	public Vector3 scale
	{
		get { return _scale; }
		set { _scale = value; }
	}

	public int maxChars
	{
		get { return _maxChars; }
		set { _maxChars = value; }
	}

	// Stand-in only: the text as last committed (what a renderer would show).
	public string CommittedText { get; private set; } = "";

	public void Commit()
	{
		CommittedText = _text;
	}

	// One unit of width per character of the longest line and one unit of height per line, scaled.
	public Bounds GetEstimatedMeshBoundsForString(string str)
	{
		string[] lines = (str ?? "").Split('\n');
		int longest = 0;
		foreach (string l in lines)
			longest = Math.Max(longest, l.Length);
		Vector3 size = new Vector3(longest * _scale.x, lines.Length * _scale.y, 0f);
		return new Bounds(size * 0.5f, new Vector3(Math.Abs(size.x), Math.Abs(size.y), 0f));
	}
}
