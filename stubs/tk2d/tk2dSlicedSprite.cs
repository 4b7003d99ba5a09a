// Stand-in for 2D Toolkit: the sliced (nine-patch) sprite.
public class tk2dSlicedSprite : tk2dBaseSprite
{
}
