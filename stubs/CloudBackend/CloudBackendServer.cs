// Stand-in for the classroom cloud backend that Cynebex.Web.Client calls (the real service can't be
// had). A plain HttpListener on loopback (http://127.0.0.1:<free port>/) that answers the client's
// "customer/..." paths from what the requests carry, with an in-memory store: items added under a
// path can be listed, changed, copied, deleted (to the recycle bin), restored and shared. Catalogue
// content (question bank, teaching resources, media libraries, prices, versions, dictionary) is
// whatever was put in with Seed. Sign-in accepts only the users registered here (SMS code + WeChat
// register); the SMS codes it "sends" are kept in SentCodes. Membership and payment answer unpaid.
// Uploads are a PUT/GET of oss/<objectName>, or a form POST to oss signed with an ossToken policy
// (stored under its key); a profile's headImg key is kept as its oss/ address. Replies use the backend's envelope
// {success, reCode, reMsg, data}; a missing or unknown token gets 401 (reCode 0, ErrorCode.TokenError),
// a missing item 404, a refused request success=false (reCode 1, ErrorCode.RequestError).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CloudBackend
{
    public sealed class CloudBackendServer : IDisposable
    {
        /// <summary>
        /// Path prefix after "customer/" (paths under "user/" are kept per user), the list property of
        /// its list replies, the id field of its items and the wrapper of a single item.
        /// </summary>
        private static readonly (string Route, string List, string Id, string Wrap)[] Routes =
        {
            ("user/disk/file", "userFileList", "fileId", null), ("user/resource", "userResourceList", "resourceId", null),
            ("user/drawing", "userDrawingList", "drawingId", null), ("user/recycle/file", "userRecycleFileList", "recycleId", null),
            ("user/share/mine", "shareList", "shareId", null), ("user/share", "shareList", "shareId", null),
            ("user/courseware", "coursewareList", "id", null), ("user/group/score", "groupScoreRecordList", "recordId", null),
            ("member/info", "memberInfoList", "memberType", null), ("member/price", "priceList", "memberType", null),
            ("question/chapter", "chapterVoList", "id", null), ("question", "questionList", "id", null),
            ("animation", "animationTypeList", "animationId", null), ("backgroundImg", "backgroundImgList", "backgroundImgId", null),
            ("cnjy/book", "books", "bookId", null), ("cnjy/chapter", "chapterVos", "id", null),
            ("cnjy/document/type", "documentTypeVoList", "id", null), ("cnjy/document", "documentVoList", "itemId", "documentDetailVo"),
            ("cnjy/preview", "previewVos", "itemId", null), ("cnjy/province", "provinceVoList", "id", null),
            ("cnjy/subject", "subjectVoList", "subjectId", null), ("dictionary/examples", "list", "id", null),
            ("projection/image", "list", "id", null), ("projection/file", "list", "id", null), ("afanti/feedback", "list", "id", null),
        };

        /// <summary>Recycle-bin origin of each route whose deleted items can be restored.</summary>
        private static readonly string[] RecycledRoutes = { null, "user/disk/file", "user/resource", "user/drawing" };

        private static readonly string[] PagingKeys = { "curPage", "page", "pageSize", "isCount", "orderBy", "orderType" };

        private static readonly JsonSerializer SeedSerializer = JsonSerializer.Create(new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });

        private readonly HttpListener _listener;
        private readonly Dictionary<string, List<JObject>> _store = new Dictionary<string, List<JObject>>();
        private readonly Dictionary<string, JObject> _tokens = new Dictionary<string, JObject>();
        private readonly Dictionary<string, string> _phoneTokens = new Dictionary<string, string>();
        private readonly Dictionary<string, string> _sentCodes = new Dictionary<string, string>();
        private readonly Dictionary<string, byte[]> _blobs = new Dictionary<string, byte[]>();
        private readonly string _secret = Guid.NewGuid().ToString("N");

        public CloudBackendServer()
        {
            // Asks the system for a free port; should another listener take it first, asks again.
            for (int attempt = 1; ; attempt++)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                BaseUri = new Uri($"http://127.0.0.1:{port}/");
                _listener = new HttpListener();
                _listener.Prefixes.Add(BaseUri.AbsoluteUri);
                try
                {
                    _listener.Start();
                    break;
                }
                catch (HttpListenerException) when (attempt < 5)
                {
                }
            }
            Task.Run(AcceptLoop);
        }

        public Uri BaseUri { get; }

        /// <summary>Quota of every (unpaid) user's cloud disk.</summary>
        public long DiskQuota { get; set; } = 1L << 30;

        /// <summary>The SMS codes "sent", by phone number.</summary>
        public IReadOnlyDictionary<string, string> SentCodes => _sentCodes;

        /// <summary>Puts content under a route; routes under "user/" need the owner's token.</summary>
        public void Seed(string route, object item, string token = null)
        {
            lock (_store) Items(route, token == null ? null : _tokens[token]).Add(JObject.FromObject(item, SeedSerializer));
        }

        /// <summary>What is stored under a route.</summary>
        public IReadOnlyList<JObject> Stored(string route, string token = null)
        {
            lock (_store) return Items(route, token == null ? null : _tokens[token]).ToList();
        }

        public void Dispose() => _listener.Close();

        private async Task AcceptLoop()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await _listener.GetContextAsync(); }
                catch (Exception) { return; }
                _ = Task.Run(() => Serve(context));
            }
        }

        private void Serve(HttpListenerContext context)
        {
            var request = context.Request;
            int status = 200;
            byte[] reply;
            try
            {
                string path = request.Url.AbsolutePath.TrimStart('/');
                var input = new MemoryStream();
                request.InputStream.CopyTo(input);
                lock (_store)
                {
                    if (path == "oss" && request.HttpMethod == "POST")
                    {
                        reply = FormUpload(request.ContentType, input.ToArray());
                    }
                    else if (path.StartsWith("oss/"))
                    {
                        reply = Blob(request.HttpMethod, Uri.UnescapeDataString(path.Substring(4)), input.ToArray());
                    }
                    else
                    {
                        var body = input.Length > 0 ? JObject.Parse(Encoding.UTF8.GetString(input.ToArray())) : new JObject();
                        JToken data = Handle(request.HttpMethod, path, request.QueryString, body, request.Headers["token"]);
                        reply = Json(new JObject { ["success"] = true, ["reCode"] = 200, ["reMsg"] = "ok", ["data"] = data });
                    }
                }
            }
            catch (Refused e)
            {
                status = e.Status;
                reply = Json(new JObject { ["success"] = false, ["reCode"] = e.Status == 401 ? 0 : 1, ["reMsg"] = e.Message, ["errorInfo"] = e.Message });
            }
            catch (Exception e)
            {
                status = 500;
                reply = Encoding.UTF8.GetBytes(e.Message);
            }
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.Close(reply, false);
        }

        private JToken Handle(string method, string path, NameValueCollection query, JObject body, string token)
        {
            if (!path.StartsWith("customer/"))
            {
                throw new Refused(404, "no such path");
            }
            string p = path.Substring("customer/".Length);
            JObject user = null;
            bool signIn = p.StartsWith("sms/") || (p.StartsWith("wechat/") && p != "wechat/unbind");
            if (!signIn && (token == null || !_tokens.TryGetValue(token, out user)))
            {
                throw new Refused(401, "token异常或token过期");
            }
            string Q(string name) => query[name];
            switch (method + " " + p)
            {
                case "GET sms/code":
                    _sentCodes[Q("phone")] = RandomNumberGenerator.GetInt32(100000, 1000000).ToString();
                    return null;
                case "POST sms/code/verify":
                    if (!_sentCodes.TryGetValue((string)body["phone"], out string code) || code != (string)body["code"])
                    {
                        throw new Refused(200, "验证码错误");
                    }
                    _phoneTokens[code = Guid.NewGuid().ToString("N")] = (string)body["phone"];
                    return new JObject { ["phoneToken"] = code };
                case "GET wechat/appId":
                    return new JObject { ["appId"] = "stand-in", ["redirectUri"] = BaseUri + "wechat/callback", ["state"] = Guid.NewGuid().ToString("N") };
                case "POST wechat/login":
                    // No WeChat here: the authorization code stands for the WeChat user's openId.
                    user = Users.FirstOrDefault(u => (string)u["openId"] == (string)body["code"]);
                    return new JObject { ["openId"] = body["code"], ["nick"] = user?["name"], ["registerStatus"] = user == null ? 0 : 1, ["token"] = SignIn(user) };
                case "POST wechat/register":
                    string phone = VerifiedPhone(body);
                    if (Users.Any(u => (string)u["phone"] == phone))
                    {
                        throw new Refused(200, "手机号已注册");
                    }
                    user = new JObject
                    {
                        ["userId"] = Guid.NewGuid().ToString("N"), ["account"] = phone, ["phone"] = phone, ["name"] = body["nick"],
                        ["member"] = false, ["openId"] = body["openId"], ["wechatUser"] = new JObject { ["nick"] = body["nick"] }
                    };
                    Users.Add(user);
                    return new JObject { ["token"] = SignIn(user) };
                case "POST wechat/bind":
                    phone = VerifiedPhone(body);
                    user = Users.FirstOrDefault(u => (string)u["phone"] == phone) ?? throw new Refused(200, "手机号未注册");
                    user["openId"] = body["openId"];
                    user["wechatUser"] = new JObject { ["nick"] = user["name"] };
                    return new JObject { ["token"] = SignIn(user) };
                case "DELETE wechat/unbind":
                    user.Remove("openId");
                    user.Remove("wechatUser");
                    return null;
                case "DELETE dingTalk/unbind":
                    user.Remove("dingtalkUser");
                    return null;
                case "GET user/info":
                    return user;
                case "PUT user/info":
                    user.Merge(body);
                    if (body["headImg"] != null)
                    {
                        user["headImg"] = BaseUri + "oss/" + (string)body["headImg"]; // the address this storage serves the key at
                    }
                    user["member"] = false; // membership is never granted here
                    return null;
                case "PUT user/phone":
                    user["phone"] = VerifiedPhone(body);
                    return null;
                case "GET user/disk/space":
                    return new JObject { ["totalSize"] = DiskQuota, ["usedSize"] = Items("user/disk/file", user).Sum(i => (long?)i["fileSize"] ?? 0) };
                case "POST member/preCreate":
                    string tradeNo = Guid.NewGuid().ToString("N");
                    Items("member/order", null).Add(new JObject(body.Properties()) { ["outTradeNo"] = tradeNo, ["tradeState"] = 0 });
                    return new JObject { ["outTradeNo"] = tradeNo, ["qrCode"] = BaseUri + "pay/" + tradeNo };
                case "GET member/pay/result":
                    // Nothing is ever paid here: every order stays unpaid (tradeState 0).
                    var order = Items("member/order", null).FirstOrDefault(o => (string)o["outTradeNo"] == Q("outTradeNo")) ?? throw new Refused(404, "no such order");
                    return new JObject { ["tradeState"] = order["tradeState"] };
                case "GET version/check":
                    var latest = Items("version", null).Where(v => (string)v["clientType"] == Q("clientType")).OrderBy(v => (int)v["versionNumber"]).LastOrDefault();
                    var answer = (JObject)latest?.DeepClone() ?? new JObject();
                    answer["hasNew"] = latest != null && (int)latest["versionNumber"] > int.Parse(Q("versionNumber"));
                    return answer;
                case "POST live/start":
                    string live = Guid.NewGuid().ToString("N");
                    return new JObject { ["liveUrl"] = BaseUri + "live/" + live, ["rtmpPushUrl"] = $"rtmp://{BaseUri.Host}/live/{live}" };
                case "GET projection/images":
                    return new JObject
                    {
                        ["images"] = new JArray(Items("projection/image", null).Where(i => (string)i["uid"] == Q("uid")).SelectMany(i => i["images"])),
                        ["names"] = new JArray(Items("projection/file", null).Where(i => (string)i["uid"] == Q("uid")).Select(i => i["name"]))
                    };
                case "GET user/drawing/file/list":
                    var drawing = Find("user/drawing", user, Q("drawingId"));
                    return new JObject
                    {
                        ["fileList"] = new JArray(drawing["filePathList"].Select(f => new JObject
                        {
                            ["fileId"] = f, ["imgBase64"] = Convert.ToBase64String(_blobs.TryGetValue((string)f, out byte[] b) ? b : new byte[0])
                        }))
                    };
                case "POST user/group/score":
                    var scores = body["groupScoreReqList"] ?? new JArray();
                    var best = scores.Select(s => (double?)s["score"] ?? 0).DefaultIfEmpty().Max();
                    string recordId = (string)body["recordId"] ?? Guid.NewGuid().ToString("N");
                    Items("user/group/score", user).RemoveAll(r => (string)r["recordId"] == recordId);
                    Items("user/group/score", user).Add(new JObject
                    {
                        ["recordId"] = recordId, ["createTime"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), ["groupScoreList"] = scores,
                        ["firstGroupList"] = new JArray(scores.Where(s => ((double?)s["score"] ?? 0) == best).Select(s => s["groupName"]))
                    });
                    return null;
                case "POST user/recycle/file/recovery":
                    var recycled = Find("user/recycle/file", user, (string)body["recycleId"]);
                    var target = Items(RecycledRoutes[(int)recycled["origin"]], user);
                    var restored = (JObject)recycled["item"];
                    string idField = Route(RecycledRoutes[(int)recycled["origin"]]).Id;
                    if ((bool?)body["cover"] == true)
                    {
                        target.RemoveAll(i => (string)i[idField] == (string)restored[idField]);
                    }
                    target.Add(restored);
                    Items("user/recycle/file", user).Remove(recycled);
                    return null;
                case "POST user/share/mine/receive":
                    var received = Find("user/share/mine", user, Q("shareId"));
                    received["received"] = Q("confirm") == "true" ? 1 : 2;
                    if (Q("confirm") == "true")
                    {
                        Items("user/disk/file", user).Add(new JObject(((JObject)received["item"]).Properties())
                        {
                            ["fileId"] = Guid.NewGuid().ToString("N"), ["parentId"] = Q("parentId") ?? "-1", ["createTime"] = DateTime.UtcNow
                        });
                    }
                    return null;
                case "GET share/courseware/check":
                    return (string)Share(Q("shareId"), null)["expireTime"];
                case "GET share/courseware":
                    return new JObject { ["courseware"] = Share(Q("shareId"), null)["item"] };
                case "POST share/file/info":
                    var share = Share((string)body["shareId"], null);
                    bool needPwd = !string.IsNullOrEmpty((string)share["password"]) && (string)share["password"] != (string)body["pwd"];
                    var list = needPwd ? null : new JArray(share["item"]);
                    return new JObject
                    {
                        ["expireTime"] = share["expireTime"], ["needPwd"] = needPwd, ["origin"] = share["origin"],
                        ["userFileList"] = (string)share["route"] == "user/disk/file" ? list : null, ["userResourceList"] = (string)share["route"] == "user/resource" ? list : null
                    };
                case "POST share/file/downloadUrl":
                    var item = Share((string)body["shareId"], (string)body["pwd"])["item"];
                    return BaseUri + "oss/" + (item["filePath"] ?? item["resourcePath"]);
                case "GET translate/language":
                    return new JArray(Items("translate/language", null));
                case "GET translate":
                    return Items("translate", null).FirstOrDefault(t => Matches(t, query))?["result"];
            }
            if (p.EndsWith("uploadUrl"))
            {
                string objectName = $"{p.Substring(0, p.LastIndexOf('/'))}/{Guid.NewGuid():N}/{Q("fileName")}";
                return new JObject { ["objectName"] = objectName, ["url"] = BaseUri + "oss/" + objectName };
            }
            if (p.EndsWith("ossToken"))
            {
                // A form-upload policy as object storage expects it: base64 JSON signed with HMAC-SHA1.
                string dir = $"{user["userId"]}/{Q("objectName") ?? "upload"}";
                string policy = Convert.ToBase64String(Encoding.UTF8.GetBytes(new JObject
                {
                    ["expiration"] = DateTime.UtcNow.AddMinutes(30).ToString("yyyy-MM-ddTHH:mm:ssZ"),
                    ["conditions"] = new JArray((object)new JArray("starts-with", "$key", dir))
                }.ToString(Formatting.None)));
                return new JObject { ["accessId"] = "stand-in", ["dir"] = dir, ["host"] = BaseUri + "oss", ["policy"] = policy, ["signature"] = Sign(policy) };
            }
            if (p.EndsWith("qrCode"))
            {
                // No image renderer here: the QR payload is the link itself.
                string uid = Q("uid") ?? Guid.NewGuid().ToString("N");
                string link = $"{BaseUri}customer/{p}/{uid}";
                return new JObject
                {
                    ["qrCode"] = link, ["qrCodeBase64"] = Convert.ToBase64String(Encoding.UTF8.GetBytes(link)), ["qrCodeUid"] = uid,
                    ["state"] = Guid.NewGuid().ToString("N"), ["qrCodeStateQueryUrl"] = $"{BaseUri}customer/{p}/state?uid={uid}"
                };
            }
            return Generic(method, p, query, body, user);
        }

        /// <summary>
        /// The store by path: add (POST), change (PUT) and delete (DELETE) an item, list (a path ending
        /// in "list", or no id given) or read one (GET with the id), copy, share, clear, and look up a
        /// stored file by its MD5 ("exist").
        /// </summary>
        private JToken Generic(string method, string p, NameValueCollection query, JObject body, JObject user)
        {
            var route = Routes.FirstOrDefault(r => p == r.Route || p.StartsWith(r.Route + "/"));
            if (route.Route == null)
            {
                throw new Refused(404, "no such path");
            }
            string action = p.Substring(route.Route.Length).TrimStart('/');
            var items = Items(route.Route, user);
            string id = Guid.NewGuid().ToString("N");
            switch (method + " " + action)
            {
                case "GET exist":
                    var stored = _store.Values.SelectMany(l => l).SelectMany(i => i.DescendantsAndSelf().OfType<JObject>()).FirstOrDefault(i => (string)i["fileMd5Value"] == query["fileMd5Value"]);
                    return new JObject { ["fileExist"] = stored != null, ["filePath"] = stored?["filePath"] ?? stored?["path"], ["fileSize"] = stored?["fileSize"] };
                case "GET " when query[route.Id] != null:
                    var found = items.SelectMany(i => i.DescendantsAndSelf().OfType<JObject>()).FirstOrDefault(i => i[route.Id] != null && Matches(i, query)) ?? throw new Refused(404, "no such item");
                    return route.Wrap == null ? found : new JObject { [route.Wrap] = found };
                case "POST ":
                    items.Add(new JObject(body.Properties()) { [route.Id] = id, ["createTime"] = DateTime.UtcNow, ["updateTime"] = DateTime.UtcNow });
                    return route.Route == "user/disk/file" ? new JObject { ["id"] = id, ["name"] = body["fileName"] } : (JToken)id;
                case "PUT ":
                    Find(route.Route, user, (string)body[route.Id]).Merge(new JObject(body.Properties()) { ["updateTime"] = DateTime.UtcNow });
                    return null;
                case "POST copy":
                    var source = Find(route.Route, user, (string)body[route.Id]);
                    items.Add(new JObject(source.Properties()) { [route.Id] = id, ["parentId"] = body["parentId"], ["createTime"] = DateTime.UtcNow });
                    return null;
                case "DELETE ":
                    var deleted = Find(route.Route, user, query[route.Id]);
                    items.Remove(deleted);
                    int origin = Array.IndexOf(RecycledRoutes, route.Route);
                    if (origin > 0)
                    {
                        Items("user/recycle/file", user).Add(new JObject
                        {
                            ["recycleId"] = id, ["origin"] = origin, ["item"] = deleted, ["resourceFileId"] = deleted[route.Id],
                            ["fileName"] = deleted["fileName"] ?? deleted["resourceName"] ?? deleted["drawingName"], ["fileSize"] = deleted["fileSize"],
                            ["fileType"] = deleted["fileType"] ?? deleted["resourceType"], ["createTime"] = DateTime.UtcNow
                        });
                    }
                    return null;
                case "DELETE clear":
                    items.Clear();
                    return null;
            }
            if (method == "POST" && action.StartsWith("share"))
            {
                return CreateShare(route.Route, Find(route.Route, user, (string)body[route.Id]), body, user);
            }
            if (method == "GET" && (action == "" || action.EndsWith("list")))
            {
                var matched = items.Where(i => (action != "folder/list" || (int?)i["fileType"] == 0) && Matches(i, query)).ToList();
                int page = int.Parse(query["curPage"] ?? query["page"] ?? "1"), size = int.Parse(query["pageSize"] ?? "0");
                var shown = size > 0 ? matched.Skip((page - 1) * size).Take(size) : matched;
                return new JObject { [route.List] = new JArray(shown), ["totalCount"] = matched.Count, ["total"] = matched.Count };
            }
            throw new Refused(404, "no such operation");
        }

        private JObject CreateShare(string route, JObject item, JObject body, JObject user)
        {
            string shareId = Guid.NewGuid().ToString("N");
            var share = new JObject
            {
                ["shareId"] = shareId, ["route"] = route, ["item"] = item.DeepClone(), ["resourceFileId"] = item[Route(route).Id],
                ["fileName"] = item["fileName"] ?? item["resourceName"] ?? item["drawingName"] ?? item["name"], ["fileType"] = item["fileType"] ?? item["resourceType"] ?? item["type"],
                ["origin"] = body["account"] == null ? 0 : 1, ["password"] = body["password"], ["received"] = 0, ["createTime"] = DateTime.UtcNow,
                ["expireTime"] = body["effectiveDays"] == null ? null : DateTime.UtcNow.AddDays((int)body["effectiveDays"]), ["shareUrl"] = BaseUri + "share/" + shareId
            };
            Items("user/share", user).Add(share);
            if (body["account"] != null)
            {
                var receiver = Users.FirstOrDefault(u => (string)u["account"] == (string)body["account"]) ?? throw new Refused(200, "用户不存在");
                Items("user/share/mine", receiver).Add(new JObject(((JObject)share.DeepClone()).Properties()) { ["receiverUser"] = receiver["account"] });
            }
            return new JObject { ["url"] = share["shareUrl"], ["code"] = shareId, ["qrCode"] = share["shareUrl"] };
        }

        /// <summary>A share of any user, refused when it has expired or the password is wrong.</summary>
        private JObject Share(string shareId, string pwd)
        {
            var share = _store.Where(s => s.Key.EndsWith(":user/share")).SelectMany(s => s.Value).FirstOrDefault(s => (string)s["shareId"] == shareId)
                ?? throw new Refused(404, "no such share");
            if (share["expireTime"].Type == JTokenType.Date && (DateTime)share["expireTime"] < DateTime.UtcNow)
            {
                throw new Refused(200, "分享已过期");
            }
            if (pwd != null && !string.IsNullOrEmpty((string)share["password"]) && (string)share["password"] != pwd)
            {
                throw new Refused(200, "提取码错误");
            }
            return share;
        }

        /// <summary>
        /// True when every filter in the query that names a field of the item (itself, or ending in
        /// it capitalised, e.g. name and fileName; "xIds" lists values of "xId") holds; names and
        /// titles match by part.
        /// </summary>
        private static bool Matches(JObject item, NameValueCollection query)
        {
            foreach (string key in query.AllKeys.Where(k => k != null && !PagingKeys.Contains(k)))
            {
                string field = key.EndsWith("Ids") ? key.Substring(0, key.Length - 1) : key;
                var property = item.Properties().FirstOrDefault(pr => pr.Name == field || pr.Name.EndsWith(char.ToUpper(field[0]) + field.Substring(1)));
                if (property == null || property.Value.Type == JTokenType.Array || property.Value.Type == JTokenType.Object)
                {
                    continue;
                }
                string value = property.Value.Type == JTokenType.Boolean ? property.Value.ToString().ToLower() : property.Value.ToString();
                bool ok = key.EndsWith("Ids") ? query[key].Split(',').Contains(value)
                    : key.EndsWith("name", StringComparison.OrdinalIgnoreCase) || key == "title" ? value.Contains(query[key]) : value == query[key];
                if (!ok)
                {
                    return false;
                }
            }
            return true;
        }

        private byte[] Blob(string method, string objectName, byte[] content)
        {
            if (method == "PUT")
            {
                _blobs[objectName] = content;
                return new byte[0];
            }
            return _blobs.TryGetValue(objectName, out byte[] blob) ? blob : throw new Refused(404, "no such object");
        }

        /// <summary>
        /// An object storage form upload: the policy must carry this server's signature and the key
        /// must lie in the directory the policy names.
        /// </summary>
        private byte[] FormUpload(string contentType, byte[] body)
        {
            string boundary = "--" + contentType.Substring(contentType.IndexOf("boundary=") + 9).Trim('"');
            var fields = new Dictionary<string, string>();
            foreach (string part in Encoding.Latin1.GetString(body).Split(boundary).Skip(1).SkipLast(1))
            {
                int head = part.IndexOf("\r\n\r\n");
                string name = part.Substring(0, head).Split("name=")[1].Split(';', '\r')[0].Trim('"');
                fields[name] = part.Substring(head + 4, part.Length - head - 6);
            }
            string policy = fields["policy"];
            string dir = (string)JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(policy)))["conditions"][0][2];
            string key = Encoding.UTF8.GetString(Encoding.Latin1.GetBytes(fields["key"]));
            // Object storage services also refuse a form upload whose policy has passed its
            // expiration and check the access id sent with it. This stub checks only that the
            // signature matches and that the key starts with the policy's directory, so an expired
            // policy is still accepted here.
            if (fields["Signature"] != Sign(policy) || !key.StartsWith(dir))
                throw new Refused(403, "policy refused");
            _blobs[key] = Encoding.Latin1.GetBytes(fields["file"]);
            return new byte[0];
        }

        private string Sign(string policy) => Convert.ToBase64String(HMACSHA1.HashData(Encoding.UTF8.GetBytes(_secret), Encoding.UTF8.GetBytes(policy)));

        private List<JObject> Users => Items("users", null);

        private List<JObject> Items(string route, JObject user)
        {
            string key = route.StartsWith("user/") ? $"{user["userId"]}:{route}" : route;
            return _store.TryGetValue(key, out var items) ? items : _store[key] = new List<JObject>();
        }

        private JObject Find(string route, JObject user, string id)
        {
            string idField = Route(route).Id;
            return Items(route, user).FirstOrDefault(i => (string)i[idField] == id) ?? throw new Refused(404, "no such item");
        }

        private static (string Route, string List, string Id, string Wrap) Route(string route) => Routes.First(r => r.Route == route);

        private string VerifiedPhone(JObject body)
        {
            if (body["phoneToken"] == null || !_phoneTokens.TryGetValue((string)body["phoneToken"], out string phone) || (body["phone"] != null && (string)body["phone"] != phone))
            {
                throw new Refused(200, "手机验证失败");
            }
            return phone;
        }

        private string SignIn(JObject user)
        {
            if (user == null)
            {
                return null;
            }
            string token = Guid.NewGuid().ToString("N");
            _tokens[token] = user;
            return token;
        }

        private static byte[] Json(JObject value) => Encoding.UTF8.GetBytes(value.ToString(Formatting.None));

        private sealed class Refused : Exception
        {
            public Refused(int status, string message) : base(message) => Status = status;

            public int Status { get; }
        }
    }
}
