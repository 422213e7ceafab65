/*
 * Framework-demo component for entity hit-point bars; the game shows none.
 */
using UnityGameFramework.Runtime;

namespace TeltaTix
{
    public class HPBarComponent : GameFrameworkComponent
    {
    }
}
