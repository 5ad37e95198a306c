/// <summary>
/// Static helpers start a sprite's animation 0, move it to index, then pause it so it stays there.
/// </summary>
public class SpriteUtility {
    public SpriteUtility() {
    }
    public static void SetPattern(AutoSpriteBase sprite, int index) {
        sprite.PlayAnim(0);
        sprite.StepAnim(index);
        sprite.PauseAnim();
    }

    public static void SetPattern2(AutoSpriteBase sprite, int index) {
        sprite.PlayAnim(0, index);
        sprite.PauseAnim();
    }
}
