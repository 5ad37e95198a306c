// Stand-in for the EZ GUI plugin: an animated sprite whose frames are packed in an atlas.
public class PackedSprite : AutoSpriteBase
{
}
