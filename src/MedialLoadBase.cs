/*
 * Holds a success flag that derived media loaders set after loading.
 */
using UnityEngine;

/// <summary>
/// 多媒体加载基类
/// </summary>
public class MedialLoadBase : MonoBehaviour {
    public bool mediaResourcDownLoadSuccess = false;
}
