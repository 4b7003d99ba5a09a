// Stand-in for 2D Toolkit: the sliced (nine-patch) sprite, which keeps its size in dimensions.
using UnityEngine;

public class tk2dSlicedSprite : tk2dBaseSprite
{
	public Vector2 dimensions;
}
