/*
 * Adapts LitJson's JsonMapper to Game Framework's JSON helper interface; only the generic
 * deserialize form works.
 */
using System;
using System.Xml.Serialization;
using LitJson;

namespace TeltaTix
{
    class LitJsonHelper : GameFramework.Utility.Json.IJsonHelper
    {
        public string ToJson(object obj)
        {
            return JsonMapper.ToJson(obj);
        }
    
        public T ToObject<T>(string json)
        {
            return JsonMapper.ToObject<T>(json);
        }
    
        public object ToObject(Type objectType, string json)
        {
            // Always throws, so callers must use ToObject<T>.
            throw new NotSupportedException("ToObject(Type objectType, string json)");
        }
    }
}
