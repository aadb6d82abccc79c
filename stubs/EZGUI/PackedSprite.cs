// Stand-in for EZ GUI's PackedSprite (no atlas here): an animated sprite whose frames are blank.
public class PackedSprite : AutoSpriteBase
{
}
