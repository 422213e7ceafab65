/*
 * Camps of the framework demo's entities.
 */
namespace TeltaTix
{
    public enum CampType
    {
        Unknown = 0,
        Player,
        Enemy,
        Neutral,
    }
}
