// Stand-in for 2D Toolkit: the plain sprite.
public class tk2dSprite : tk2dBaseSprite
{
}
