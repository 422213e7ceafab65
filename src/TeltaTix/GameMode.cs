/*
 * Game modes of the framework demo.
 */
namespace TeltaTix
{
    public enum GameMode
    {
        Survival,
    }
}
