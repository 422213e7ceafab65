/*
 * Holds a server reply's result code and error text as strings.
 */
namespace TeltaTix {
    /// <summary>
    /// 服务器返回的数据格式
    /// </summary>
    public class IMsgToClient {
        public string resultCode;
        public string resultDesc;
    }
}
