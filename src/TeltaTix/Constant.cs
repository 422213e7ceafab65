/*
 * Shared constants. MissionOrigionArgsType holds the origin kinds that MissionOriginEventArgs carries
 * as its int; the content items fire 2 (content opened) and 4 (quiz score) as literals.
 */
namespace TeltaTix
{
    public static class Constant
    {
        public static class MissionOrigionArgsType
        {
            public const int SignJingToolVuforia = 1;
        }
    }
}
