// Stand-in for the one member the game's own LitJson copy exposed: JsonData.Inst_Object (the object's members by name).
// Declared in the global namespace so that callers that name LitJson.JsonData without `using LitJson;` see it too.
using System.Collections.Generic;
using LitJson;

public static class JsonDataExtensions
{
    extension(JsonData data)
    {
        public IDictionary<string, JsonData> Inst_Object
        {
            get
            {
                if (!data.IsObject) return null;
                var members = new Dictionary<string, JsonData>();
                foreach (string key in data.Keys) members[key] = data[key];
                return members;
            }
        }
    }
}
