/*
 * Framework component for data built into the app; the game reads none of it.
 */
using UnityGameFramework.Runtime;

namespace TeltaTix
{
    public class BuiltinDataComponent : GameFrameworkComponent
    {
    }
}
