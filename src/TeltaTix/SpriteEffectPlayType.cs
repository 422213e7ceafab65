/*
 * How a frame animation runs: Once stops after the last frame, Loop starts over.
 */
namespace TeltaTix
{
    public enum SpriteEffectPlayType
    {
        Loop,
        Once,
    }
}
