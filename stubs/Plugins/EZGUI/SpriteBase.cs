// Stand-in for the EZ GUI plugin: the base of sprites that hold states or animations.
using UnityEngine;

public class SpriteBase : SpriteRoot
{
}
