// Stand-in for 2D Toolkit: a text mesh keeps its text; nothing is drawn.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
}
