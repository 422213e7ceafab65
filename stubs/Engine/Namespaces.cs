// Stand-in: outside namespaces that the game's code imports but takes no type from; a namespace needs one type to exist in an assembly.
namespace UnityEngine.Networking { internal static class Imported { } }
namespace UnityEngine.Rendering { internal static class Imported { } }
namespace UnityEngine.Experimental.XR { internal static class Imported { } }
namespace GameFramework.Sound { internal static class Imported { } }
namespace GameFramework.Network { internal static class Imported { } }
namespace GameFramework.FileSystem { internal static class Imported { } }
namespace GameFramework.Entity { internal static class Imported { } }
namespace UGFExtensions.Download { internal static class Imported { } }
namespace CybeRoGame { internal static class Imported { } }
