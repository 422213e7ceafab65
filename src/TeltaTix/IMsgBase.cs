using System;
using System.Collections.Generic;
using LitJson;

namespace TeltaTix
{
    /// <summary>
    /// 发往服务器的消息
    /// </summary>
    public interface IMsgBase
    {
        string uid { get; set; }
        string rid { get; set; }
        string session { get; set; }
        /// <summary>
        /// 接口名,拼在服务器地址后面
        /// </summary>
        string msgName { get; set; }
        /// <summary>
        /// 上传的键值
        /// </summary>
        List<postValue> postValues { get; set; }
        /// <summary>
        /// 解析服务器返回的Json,结果交给action
        /// </summary>
        void MsgAnalysis(JsonData res, Action<object> action);
    }
}
