// Stand-in for the game's server API: one handler per msgName, replying in the shape the client's
// m2s_* parsers read. Data comes from data/*.json; state (users, codes, orders, comments) is in memory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace GameServer
{
    public partial class Server
    {
        const string Stamp = "2024-05-01 10:00:00";
        JsonArray cities, types, venues, packages;
        JsonObject promoCodes;
        Dictionary<string, Func<Dictionary<string, string>, JsonNode>> handlers;

        static readonly string[] Legacy = { "getacity", "getmarketbylbs", "getarmarkerandarmarkermenubymid", "addmessagesession", "regist", "login", "forgetuserpwd", "getroleinfo" };

        // Keys the parsers read with the plain indexer (so they must be present), per list name; "=x" gives the default.
        static readonly Dictionary<string, string> Required = new Dictionary<string, string>
        {
            ["vuforiaImageInfoList"] = "id,updateTime,createTime,vuforiaImageGroupId,name,vuforiaImageTypeId,areaMarking,landMarkId,vuforiaImage,remark1,remark2,remark3,posX=0,posY=0,posZ=0,angle=0",
            ["aimPlaceContentList"] = "id,updateTime,createTime,name,type,ownedLandMarkId,arContentGroupId,arKitPosX=0,arKitPosY=0,arKitPosZ=0,arKitScale=1,arKitShowLenth=0,gyroPosX=0,gyroPosY=0,gyroPosZ=0,gyroPosScale=1,gyroPosAngle=0,gyroPosShowLenth=0,vuforiaImageInfoAreaMarking,aimPlaceContentChildList=[]",
            ["aimPlaceContentChildList"] = "id,updateTime,createTime,aimPlaceContentId,type,itemName,itemMess,itemDes",
            ["aimPlacePositionList"] = "id,updateTime,createTime,name,type,posX=0,posY=0,posZ=0,frontLevelId,ownedLandMarkId",
            ["areaInfoList"] = "areaShowPointList=[],thingInfoList=[]",
            ["aimPlaceInfoList"] = "arContentList=[]",
            ["arContentList"] = "id,updateTime,createTime,groupId,name,type,arContentChildList=[]",
            ["arContentChildList"] = "id,updateTime,createTime,arContentId,type",
        };
        const string LandmarkKeys = "updateTime,createTime,mapName,ownedCityId,openDescribe,markDescribe,defaultMode,vuforiaImageGroupId,anchorImageGroupName,vuforiaDataName,typeId=0,logeSprite,showInPanel,longitude=0,latitude=0,mapHeight=0,mapWidth=0,mapInfo,mapRate=1,mapSprite,frontLevelId=0,areaMapInfo,keyword,remark1=0,remark2,remark3";
        const string MapInfoKeys = "vuforiaImageGroup={},vuforiaImageInfoList=[],aimPlaceContentList=[],aimPlacePositionList=[],areaInfoList=[],thingInfoList=[]";

        void LoadData()
        {
            cities = (JsonArray)ReadJson(Path.Combine(DataDir, "cities.json"));
            types = (JsonArray)ReadJson(Path.Combine(DataDir, "landmarkTypes.json"));
            venues = (JsonArray)ReadJson(Path.Combine(DataDir, "venues.json"));
            var p = (JsonObject)ReadJson(Path.Combine(DataDir, "packages.json"));
            packages = (JsonArray)p["packages"];
            promoCodes = (JsonObject)p["promoCodes"];
            handlers = new Dictionary<string, Func<Dictionary<string, string>, JsonNode>>
            {
                ["auth/login"] = LoginUser,
                ["userInfo/register"] = Register,
                ["userInfo/updatePassword"] = UpdatePassword,
                ["rong/sendCode"] = SendCode,
                ["rong/verifyCode"] = VerifyCode,
                ["cityInfo/all"] = f => Ok(new JsonArray(cities.Select(c => Ensure((JsonObject)c.DeepClone(), "delFlag=N,updateTime,createTime,latestTime")).ToArray<JsonNode>())),
                ["landmarkType/all"] = f => Ok(new JsonArray(types.Where(t => !f.ContainsKey("typeFlag") || Str(t, "typeFlag") == f["typeFlag"]).Select(t => t.DeepClone()).ToArray())),
                ["landMark/pageByCity"] = PageByCity,
                ["landMark/child"] = f => Ok(new JsonArray(Children(Get(f, "frontLevelId")).Select(c =>
                {
                    var o = Landmark(c);
                    o["landMarkChildList"] = new JsonArray(Children(Str(c, "id")).Select(g => (JsonNode)Landmark(g)).ToArray());
                    return (JsonNode)o;
                }).ToArray())),
                ["landMark/getLandMark"] = f => Venue(Get(f, "id")) is JsonObject v ? Ok(Landmark(v)) : Fail("Landmark not found"),
                ["landMark/mapInfo"] = f => MapInfo(Get(f, "id")) is JsonObject m ? Ok(m) : Fail("Landmark not found"),
                ["vuforiaImageInfo/all"] = f => Ok(MapInfo(Get(f, "landMarkId"))?["vuforiaImageInfoList"]?.DeepClone() ?? new JsonArray()),
                ["aimPlaceContent/all"] = f => Ok(MapInfo(Get(f, "ownedLandMarkId"))?["aimPlaceContentList"]?.DeepClone() ?? new JsonArray()),
                ["aimPlacePosition/child"] = f => Ok(new JsonArray()),
                ["arContent/all"] = ArContents,
                ["landMark/navigationPackageAll"] = PackagesFor,
                ["navigationPackage/bought"] = f => Ok(new JsonArray(packages.Where(k => Owned(Get(f, "userId")).Contains(Str(k, "id")))
                    .Select(k => (JsonNode)new JsonObject { ["name"] = Str(k, "name"), ["aimPlace"] = Str(k, "aimPlace") }).ToArray())),
                ["userOrder/save"] = SaveOrder,
                ["userOrder/page"] = OrderPage,
                ["aliapi/appBuy"] = AliBuy,
                ["userComment/save"] = SaveComment,
            };
        }

        JsonNode Dispatch(string path, Dictionary<string, string> f, ref int status)
        {
            if (path == "wx/unifiedOrder") return WxOrder(f, ref status);
            if (handlers.TryGetValue(path, out var h)) return h(f);
            if (Legacy.Contains(path))
            {
                const string msg = "Legacy protocol not served by this server";
                var r = Fail(msg);
                r["resultCode"] = "1";
                r["resultDesc"] = msg;
                r["respVo"] = new JsonObject { ["resultCode"] = "1", ["resultDesc"] = msg };
                return r;
            }
            return null;
        }

        static string Get(Dictionary<string, string> f, string key) => f.TryGetValue(key, out string v) ? v.Trim() : "";
        static string Str(JsonNode o, string key) => o?[key] is JsonNode n ? (n is JsonValue v && v.TryGetValue(out string s) ? s : n.ToJsonString()) : "";

        // ---- accounts ----

        JsonNode LoginUser(Dictionary<string, string> f)
        {
            string name = Get(f, "username"), pwd = Get(f, "password");
            if (name == "" || pwd == "") return Fail("Phone and password are required");
            var u = Users.FirstOrDefault(x => x.Username == name || x.Phone == name);
            if (u == null) return Fail("This account does not exist");
            if (u.PasswordHash != Hash(pwd)) return Fail("Wrong password");
            return Ok(new JsonObject { ["id"] = u.Id, ["username"] = u.Username, ["nickname"] = u.Nickname, ["icon"] = "{base}images/avatar" + u.Id + ".png", ["sex"] = "0" });
        }

        JsonNode SendCode(Dictionary<string, string> f)
        {
            string phone = Get(f, "phone");
            if (!Regex.IsMatch(phone, "^1[0-9]{10}$")) return Fail("Invalid phone number");
            var s = new CodeSession { Phone = phone, SessionId = Guid.NewGuid().ToString("N"), Code = Random.Shared.Next(100000, 1000000).ToString() };
            Codes.Add(s);
            // The code is never sent as an SMS, unlike a real SMS verification service; it is only
            // written to the log and kept in Codes, where CodeFor can read it back.
            Log("SMS code for " + phone + ": " + s.Code);
            return Ok(s.SessionId);
        }

        JsonNode VerifyCode(Dictionary<string, string> f)
        {
            var s = Codes.FirstOrDefault(c => c.SessionId == Get(f, "sessionId"));
            if (s == null) return Fail("Send a code first");
            if (s.Code != Get(f, "code")) return Fail("Wrong code");
            s.Verified = true;
            return Ok("verified");
        }

        // Takes the verified code session of the phone (one use), or null.
        CodeSession UseVerified(string phone)
        {
            var s = Codes.LastOrDefault(c => c.Phone == phone && c.Verified);
            if (s != null) Codes.Remove(s);
            return s;
        }

        JsonNode Register(Dictionary<string, string> f)
        {
            string phone = Get(f, "phone"), pwd = Get(f, "password"), name = Get(f, "username");
            if (!Regex.IsMatch(phone, "^1[0-9]{10}$")) return Fail("Invalid phone number");
            if (pwd == "") return Fail("Password is required");
            if (Users.Any(u => u.Phone == phone || u.Username == phone)) return Fail("This phone is already registered");
            if (UseVerified(phone) == null) return Fail("Verify the SMS code first");
            var user = new User { Id = (10001 + Users.Count).ToString(), Phone = phone, Username = name == "" ? phone : name, Nickname = "User" + phone.Substring(7), PasswordHash = Hash(pwd) };
            Users.Add(user);
            return Ok("Registered");
        }

        JsonNode UpdatePassword(Dictionary<string, string> f)
        {
            string phone = Get(f, "phone"), pwd = Get(f, "password");
            var u = Users.FirstOrDefault(x => x.Phone == phone);
            if (u == null) return Fail("This account does not exist");
            if (pwd == "") return Fail("Password is required");
            if (UseVerified(phone) == null) return Fail("Verify the SMS code first");
            u.PasswordHash = Hash(pwd);
            return Ok("Password changed");
        }

        // ---- landmarks ----

        JsonObject Venue(string id) => venues.OfType<JsonObject>().FirstOrDefault(v => Str(v, "id") == id);
        IEnumerable<JsonObject> Children(string id) => venues.OfType<JsonObject>().Where(v => Str(v, "frontLevelId") == id);

        static JsonObject Landmark(JsonObject v)
        {
            var o = new JsonObject();
            foreach (var kv in v)
                if (kv.Key == "mapGrid") o["mapInfo"] = string.Concat(((JsonArray)kv.Value).Select(r => (string)r));
                else o[kv.Key] = kv.Value is JsonValue ? Str(v, kv.Key) : kv.Value.DeepClone();
            Ensure(o, LandmarkKeys);
            if (!o.ContainsKey("areaInfoList")) o["areaInfoList"] = new JsonArray();
            return o;
        }

        JsonNode PageByCity(Dictionary<string, string> f)
        {
            string city = Get(f, "ownedCityId"), level = Get(f, "frontLevelId");
            var all = venues.OfType<JsonObject>().Where(v => (city == "" || Str(v, "ownedCityId") == city) && Str(v, "frontLevelId") == (level == "" ? "0" : level)).ToList();
            return Ok(Page(all.Select(v => (JsonNode)Landmark(v)).ToList(), f));
        }

        static JsonObject Page(List<JsonNode> items, Dictionary<string, string> f)
        {
            int page = Math.Max(1, int.TryParse(Get(f, "currentPage"), out int c) ? c : 1);
            int size = Math.Max(1, int.TryParse(Get(f, "pageNumber"), out int n) ? n : 10);
            var pp = new JsonArray(items.Skip((page - 1) * size).Take(size).ToArray());
            return new JsonObject
            {
                ["pp"] = pp,
                ["page"] = new JsonObject
                {
                    ["currentPage"] = page, ["totalNumber"] = items.Count, ["totalPage"] = (items.Count + size - 1) / size,
                    ["pageNumber"] = size, ["dbIndex"] = (page - 1) * size, ["dbNumber"] = size,
                },
            };
        }

        // The landmark's own fields with data/mapinfo/<id>.json over them (areas, things, images, floor in remark2).
        JsonObject MapInfo(string id)
        {
            var v = Venue(id);
            if (v == null) return null;
            var o = Landmark(v);
            string file = Path.Combine(DataDir, "mapinfo", Str(v, "id") + ".json");
            if (File.Exists(file))
                foreach (var kv in (JsonObject)ReadJson(file)) o[kv.Key] = kv.Value?.DeepClone();
            Ensure(o, MapInfoKeys);
            Normalize(o);
            return o;
        }

        JsonNode ArContents(Dictionary<string, string> f)
        {
            var list = new JsonArray();
            foreach (var v in venues.OfType<JsonObject>())
                Collect(MapInfo(Str(v, "id")), "arContentList", list);
            return Ok(new JsonArray(list.Where(a => Get(f, "groupId") == "" || Str(a, "groupId") == Get(f, "groupId")).Select(a => a.DeepClone()).ToArray()));
        }

        static void Collect(JsonNode n, string key, JsonArray into)
        {
            if (n is JsonObject o)
                foreach (var kv in o)
                {
                    if (kv.Key == key && kv.Value is JsonArray a) foreach (var e in a) into.Add(e.DeepClone());
                    Collect(kv.Value, key, into);
                }
            else if (n is JsonArray arr) foreach (var e in arr) Collect(e, key, into);
        }

        static JsonObject Ensure(JsonObject o, string spec)
        {
            foreach (string item in spec.Split(','))
            {
                int i = item.IndexOf('=');
                string key = i < 0 ? item : item.Substring(0, i), def = i < 0 ? "" : item.Substring(i + 1);
                if (o.ContainsKey(key) && o[key] != null) continue;
                o[key] = def == "[]" ? new JsonArray() : def == "{}" ? new JsonObject() : (JsonNode)(def == "" && key.EndsWith("Time") ? Stamp : def);
            }
            return o;
        }

        static void Normalize(JsonNode n)
        {
            if (n is JsonObject o)
                foreach (var kv in o.ToList())
                {
                    if (kv.Value is JsonArray a && Required.TryGetValue(kv.Key, out string spec))
                        foreach (var e in a.OfType<JsonObject>()) Ensure(e, spec);
                    Normalize(kv.Value);
                }
            else if (n is JsonArray arr) foreach (var e in arr) Normalize(e);
        }

        // ---- packages, orders, comments ----

        // Packages of paid orders only.
        HashSet<string> Owned(string userId) => Orders.Where(o => o.UserId == userId && userId != "" && o.StatusFlag == "1").Select(o => o.PackageId).ToHashSet();

        JsonNode PackagesFor(Dictionary<string, string> f)
        {
            var owned = Owned(Get(f, "userId"));
            bool wantOwned = Get(f, "buyFlag") == "Y";
            var data = new JsonArray();
            foreach (var v in venues.OfType<JsonObject>())
            {
                string venue = Str(v, "frontLevelId") != "0" ? Str(v, "frontLevelId") : Str(v, "id"); // a floor has its venue's packages
                var list = packages.Where(k => Str(k, "landMarkId") == venue && owned.Contains(Str(k, "id")) == wantOwned)
                    .Select(k => (JsonNode)Ensure((JsonObject)k.DeepClone(), "createTime,updateTime,delFlag=N")).ToArray();
                if (list.Length > 0) data.Add(new JsonObject { ["id"] = Str(v, "id"), ["mapName"] = Str(v, "mapName"), ["navigationPackageList"] = new JsonArray(list) });
            }
            return Ok(data);
        }

        JsonNode SaveOrder(Dictionary<string, string> f)
        {
            string userId = Get(f, "userId"), code = Get(f, "marketCode");
            if (!Users.Any(u => u.Id == userId)) return Fail("Please log in to buy a package");
            var k = packages.FirstOrDefault(x => Str(x, "id") == Get(f, "packageId"));
            if (k == null) return Fail("Package not found");
            if (Str(k, "shelfFlag") != "Y") return Fail("This package is not on sale");
            if (Str(k, "payFlag") != "Y") return Fail("This package is free");
            if (Owned(userId).Contains(Str(k, "id"))) return Fail("You already own this package");
            if (code != "" && !promoCodes.ContainsKey(code)) return Fail("Invalid promo code");
            decimal price = decimal.Parse(Str(k, "price"), CultureInfo.InvariantCulture);
            decimal deal = Math.Max(0, price - (code == "" ? 0 : decimal.Parse(Str(promoCodes, code), CultureInfo.InvariantCulture)));
            var o = new Order
            {
                Id = (1001 + Orders.Count).ToString(), UserId = userId, PackageId = Str(k, "id"), LandMarkId = Str(k, "landMarkId"), MarketCode = code,
                Remark = Get(f, "remark"), TotalPrice = price.ToString("0.00", CultureInfo.InvariantCulture), DealPrice = deal.ToString("0.00", CultureInfo.InvariantCulture),
                CreateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
            };
            Orders.Add(o);
            Log("order " + o.Id + " created (unpaid) for package " + o.PackageId);
            return Ok(o.Id);
        }

        JsonNode OrderPage(Dictionary<string, string> f)
        {
            var mine = Orders.Where(o => o.UserId == Get(f, "userId")).Select(o => (JsonNode)new JsonObject
            {
                ["id"] = o.Id, ["userId"] = o.UserId, ["packageId"] = o.PackageId, ["lankMarkId"] = o.LandMarkId, ["marketCode"] = o.MarketCode,
                ["totlePrice"] = o.TotalPrice, ["dealPrice"] = o.DealPrice, ["payMode"] = o.PayMode, ["statusFlag"] = o.StatusFlag,
                ["showFlag"] = "Y", ["delFlag"] = "N", ["createTime"] = o.CreateTime, ["updateTime"] = o.CreateTime,
            }).ToList();
            return Ok(Page(mine, f));
        }

        Order PayableOrder(Dictionary<string, string> f, out JsonNode error)
        {
            var o = Orders.FirstOrDefault(x => x.Id == Get(f, "orderId"));
            error = o == null ? Fail("Order not found") : o.StatusFlag == "1" ? Fail("This order is already paid") : null;
            return error == null ? o : null;
        }

        JsonNode AliBuy(Dictionary<string, string> f)
        {
            var o = PayableOrder(f, out JsonNode error);
            if (o == null) return error;
            o.PayMode = "2";
            // The order string is fixed text with no sign or sign_type field, unlike a real Alipay
            // app-pay order string, which is signed with the merchant's key before the client
            // hands it to the Alipay SDK.
            return Ok("app_id=stand-in&method=alipay.trade.app.pay&out_trade_no=" + o.Id + "&total_amount=" + o.DealPrice);
        }

        // DealForm reads this reply with JsonUtility into its WeChat pay fields; success/data are there for m2s_get_wxOrder.
        JsonNode WxOrder(Dictionary<string, string> f, ref int status)
        {
            var o = PayableOrder(f, out JsonNode error);
            if (o == null) { status = 400; return error; }
            o.PayMode = "1";
            var r = Ok(o.Id);
            // The app and merchant ids are fixed values, and sign is a SHA-256 hash of only the
            // order id and deal price. Real WeChat Pay app-pay parameters carry the merchant's own
            // ids and a sign computed over all of these fields with the merchant key.
            r["appId"] = "stand-in-app";
            r["partnerid"] = "0000000";
            r["prepayid"] = "prepay" + o.Id;
            r["noncestr"] = Guid.NewGuid().ToString("N").Substring(0, 16);
            r["timestamp"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
            r["package"] = "Sign=WXPay";
            r["sign"] = Hash(o.Id + o.DealPrice).Substring(0, 32);
            return r;
        }

        JsonNode SaveComment(Dictionary<string, string> f)
        {
            if (Get(f, "commentText") == "") return Fail("The comment is empty");
            var c = new Comment { Id = (1 + Comments.Count).ToString(), Fields = new Dictionary<string, string>(f) };
            Comments.Add(c);
            return Ok(c.Id);
        }
    }
}
