/*
 * Exposes each backend operation as one expression-bodied method that checks its required
 * arguments and hands Send a verb-suffixed operation name, a relative path, an optional body and
 * named query values. Send takes the HTTP verb from that name, turns the query values into escaped
 * name=value entries and gathers every argument into a trace dictionary. It then picks the
 * accepted status codes for the verb and passes everything to SendUserFileRequestAsync. The
 * constructor fixes the starting base address, the optional token provider and the JSON settings
 * that Send also uses to format query values. No method here is async, so an argument failure is
 * thrown to the caller before any Task exists.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using Cynebex.Web.Models;
using Microsoft.Rest;
using Microsoft.Rest.Serialization;
using Newtonsoft.Json;

namespace Cynebex.Web
{
    /// <summary>
    /// Client of the cloud backend. The base address comes from the appSettings key
    /// "Cynebex.Web.BaseUri" (this machine when unset); every operation goes through
    /// SendUserFileRequestAsync.
    /// </summary>
    public partial class Client
    {
        /// <summary>
        /// Public, so configuration code can write the same key. It is read only in the
        /// constructor, so changing the setting later leaves existing clients on their old address
        /// unless BaseUri is assigned.
        /// </summary>
        public const string BaseUriSetting = "Cynebex.Web.BaseUri";

        /// <summary>
        /// Chains to the provider constructor with null. On an instance built this way,
        /// RequiredToken succeeds only when the caller passes a token explicitly.
        /// </summary>
        public Client() : this(null)
        {
        }

        /// <summary>
        /// The provider supplies the token for calls that pass none; it may be null.
        /// </summary>
        public Client(ITokenProvider tokenProvider)
        {
            // Stored without a null check. RequiredToken reads the provider's Token on every call
            // rather than once, so later calls see a token that has changed since construction.
            TokenProvider = tokenProvider;
            // Only a missing key (null) selects the default address. Any other configured value
            // must parse as an absolute URI, or the Uri constructor throws UriFormatException and
            // no client is built.
            BaseUri = new Uri(ConfigurationManager.AppSettings[BaseUriSetting] ?? "http://127.0.0.1:8080/");
            // Send formats every non-string query value with these settings. For example, a
            // DateTime is shifted to UTC and written as ISO 8601 text. Indented formatting changes
            // nothing for such single values, and null members of a serialized object are left
            // out.
            SerializationSettings = new JsonSerializerSettings
            {
                Formatting = Formatting.Indented,
                DateFormatHandling = DateFormatHandling.IsoDateFormat,
                DateTimeZoneHandling = DateTimeZoneHandling.Utc,
                NullValueHandling = NullValueHandling.Ignore,
                ReferenceLoopHandling = ReferenceLoopHandling.Serialize,
                ContractResolver = new ReadOnlyJsonContractResolver(),
                Converters = new List<JsonConverter> { new Iso8601TimeSpanConverter() }
            };
            // Matches the writing settings except for Formatting, which only shapes output. Each
            // instance gets its own resolver and converter list, so changing one leaves the other
            // unchanged.
            DeserializationSettings = new JsonSerializerSettings
            {
                DateFormatHandling = DateFormatHandling.IsoDateFormat,
                DateTimeZoneHandling = DateTimeZoneHandling.Utc,
                NullValueHandling = NullValueHandling.Ignore,
                ReferenceLoopHandling = ReferenceLoopHandling.Serialize,
                ContractResolver = new ReadOnlyJsonContractResolver(),
                Converters = new List<JsonConverter> { new Iso8601TimeSpanConverter() }
            };
        }

        /// <summary>
        /// Settable at any time; the value read in the constructor is only the starting point.
        /// </summary>
        public Uri BaseUri { get; set; }

        /// <summary>
        /// Get-only, so the provider given at construction stays for the client's lifetime; null is
        /// allowed here.
        /// </summary>
        public ITokenProvider TokenProvider { get; }

        /// <summary>
        /// Only the constructor assigns it, but callers can still change members of the returned
        /// object, and Send would then format query values differently.
        /// </summary>
        public JsonSerializerSettings SerializationSettings { get; private set; }

        /// <summary>
        /// Assigned only in the constructor, like the writing settings.
        /// </summary>
        public JsonSerializerSettings DeserializationSettings { get; private set; }

        /// <summary>
        /// Both query values are always sent. codeType goes out as its number, so 1 gives the entry
        /// "codeType=1"; phone goes out escaped after the null check. Only a null phone is rejected
        /// here.
        /// </summary>
        public Task<HttpOperationResponse<ResultVoid>> SendSmsCodeUsingGETWithHttpMessagesAsync(int codeType, string phone, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultVoid>("SendSmsCodeUsingGET", "customer/sms/code", null, token, customHeaders, cancellationToken, ("codeType", codeType), ("phone", Required(phone, "phone")));

        /// <summary>
        /// Only the null check runs for this body; no Validate call is made, unlike most POST
        /// bodies in this class.
        /// </summary>
        public Task<HttpOperationResponse<ResultVerifySmsCodeRsp>> VerifySmsCodeUsingPOSTWithHttpMessagesAsync(VerifySmsCodeReq req, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultVerifySmsCodeRsp>("VerifySmsCodeUsingPOST", "customer/sms/code/verify", Required(req, "req"), token, customHeaders, cancellationToken);

        /// <summary>
        /// Validate on the request runs after the null check and before Send. Its exception
        /// therefore reaches the caller directly instead of faulting the returned Task.
        /// </summary>
        public Task<HttpOperationResponse<ResultLoginByWechatRsp>> LoginByWechatUsingPOSTWithHttpMessagesAsync(LoginByWechatReq req, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultLoginByWechatRsp>("LoginByWechatUsingPOST", "customer/wechat/login", Required(req, "req", r => r.Validate()), token, customHeaders, cancellationToken);

        /// <summary>
        /// No query and no body: only the token, headers and cancellation token travel to Send, and
        /// GET selects the read status codes.
        /// </summary>
        public Task<HttpOperationResponse<ResultGetWechatAppIdRsp>> GetWechatAppIdUsingGETWithHttpMessagesAsync(string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultGetWechatAppIdRsp>("GetWechatAppIdUsingGET", "customer/wechat/appId", null, token, customHeaders, cancellationToken);

        /// <summary>
        /// Validated the same way as the register call below, and returns the same login result
        /// type.
        /// </summary>
        public Task<HttpOperationResponse<ResultLoginRsp>> WechatBindUsingPOSTWithHttpMessagesAsync(WechatBindReq req, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultLoginRsp>("WechatBindUsingPOST", "customer/wechat/bind", Required(req, "req", r => r.Validate()), token, customHeaders, cancellationToken);

        public Task<HttpOperationResponse<ResultGetWechatQrCodeRsp>> GetWechatQrCodeUsingGETWithHttpMessagesAsync(string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultGetWechatQrCodeRsp>("GetWechatQrCodeUsingGET", "customer/wechat/qrCode", null, token, customHeaders, cancellationToken);

        /// <summary>
        /// Shares its response type with the bind call above; only the path and the request type
        /// differ.
        /// </summary>
        public Task<HttpOperationResponse<ResultLoginRsp>> WechatRegisterUsingPOSTWithHttpMessagesAsync(WechatRegisterReq req, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultLoginRsp>("WechatRegisterUsingPOST", "customer/wechat/register", Required(req, "req", r => r.Validate()), token, customHeaders, cancellationToken);

        /// <summary>
        /// A plain GET with no arguments beyond the common ones.
        /// </summary>
        public Task<HttpOperationResponse<ResultGetMemberInfoRsp>> GetMemberInfoUsingGETWithHttpMessagesAsync(string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultGetMemberInfoRsp>("GetMemberInfoUsingGET", "customer/member/info", null, token, customHeaders, cancellationToken);

        /// <summary>
        /// outTradeNo must be non-null and is sent escaped as its only query entry.
        /// </summary>
        public Task<HttpOperationResponse<ResultGetPayResultRsp>> GetPayResultUsingGETWithHttpMessagesAsync(string outTradeNo, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultGetPayResultRsp>("GetPayResultUsingGET", "customer/member/pay/result", null, token, customHeaders, cancellationToken, ("outTradeNo", Required(outTradeNo, "outTradeNo")));

        /// <summary>
        /// The body is null-checked and validated before Send; the verb POST selects the write
        /// status codes.
        /// </summary>
        public Task<HttpOperationResponse<ResultQrCodeRsp>> MemberPreCreateUsingPOSTWithHttpMessagesAsync(MemberPreCreateReq req, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultQrCodeRsp>("MemberPreCreateUsingPOST", "customer/member/preCreate", Required(req, "req", r => r.Validate()), token, customHeaders, cancellationToken);

        /// <summary>
        /// memberType defaults to 2, so leaving it out sends "memberType=2". Passing null
        /// explicitly drops the entry, because Send skips null values. billingType is a plain int
        /// and is always sent.
        /// </summary>
        public Task<HttpOperationResponse<ResultGetMemberPriceRsp>> GetMemberPriceUsingGETWithHttpMessagesAsync(int billingType, int? memberType = 2, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultGetMemberPriceRsp>("GetMemberPriceUsingGET", "customer/member/price", null, token, customHeaders, cancellationToken, ("billingType", billingType), ("memberType", memberType));

        /// <summary>
        /// Takes the same uid argument and returns the same response type as GetProjectionQrCode
        /// below; only the path differs.
        /// </summary>
        public Task<HttpOperationResponse<ResultGetProjectionQrCodeRsp>> GetProjectionFileQrCodeUsingGETWithHttpMessagesAsync(string uid, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultGetProjectionQrCodeRsp>("GetProjectionFileQrCodeUsingGET", "customer/projection/file/qrCode", null, token, customHeaders, cancellationToken, ("uid", Required(uid, "uid")));

        /// <summary>
        /// uid is required and is sent escaped as the only query entry.
        /// </summary>
        public Task<HttpOperationResponse<ResultGetProjectionImagesRsp>> GetProjectionImagesUsingGETWithHttpMessagesAsync(string uid, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultGetProjectionImagesRsp>("GetProjectionImagesUsingGET", "customer/projection/images", null, token, customHeaders, cancellationToken, ("uid", Required(uid, "uid")));

        /// <summary>
        /// objectName is optional; when it is null, the request carries no query at all.
        /// </summary>
        public Task<HttpOperationResponse<ResultGetOssTokenRsp>> GetProjectionOssTokenUsingGETWithHttpMessagesAsync(string objectName = null, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultGetOssTokenRsp>("GetProjectionOssTokenUsingGET", "customer/projection/ossToken", null, token, customHeaders, cancellationToken, ("objectName", objectName));

        /// <summary>
        /// Same shape as GetProjectionFileQrCode above, sent to a different path.
        /// </summary>
        public Task<HttpOperationResponse<ResultGetProjectionQrCodeRsp>> GetProjectionQrCodeUsingGETWithHttpMessagesAsync(string uid, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultGetProjectionQrCodeRsp>("GetProjectionQrCodeUsingGET", "customer/projection/qrCode", null, token, customHeaders, cancellationToken, ("uid", Required(uid, "uid")));

        /// <summary>
        /// The body is validated before sending; the ResultVoid response carries no payload type of
        /// its own.
        /// </summary>
        public Task<HttpOperationResponse<ResultVoid>> UploadProjectionImageUsingPOSTWithHttpMessagesAsync(UploadProjectionImageReq req, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultVoid>("UploadProjectionImageUsingPOST", "customer/projection/image", Required(req, "req", r => r.Validate()), token, customHeaders, cancellationToken);

        /// <summary>
        /// Same handling as the image upload above, with a different request type and path.
        /// </summary>
        public Task<HttpOperationResponse<ResultVoid>> UploadProjectionFileUsingPOSTWithHttpMessagesAsync(UploadProjectionFileReq req, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultVoid>("UploadProjectionFileUsingPOST", "customer/projection/file", Required(req, "req", r => r.Validate()), token, customHeaders, cancellationToken);

        /// <summary>
        /// One of several upload-URL calls that all return ResultGetUploadUrlRsp and require
        /// fileName. The name is escaped, so "a b.png" becomes "fileName=a%20b.png".
        /// </summary>
        public Task<HttpOperationResponse<ResultGetUploadUrlRsp>> GetProjectionUploadUrlUsingGETWithHttpMessagesAsync(string fileName, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultGetUploadUrlRsp>("GetProjectionUploadUrlUsingGET", "customer/projection/uploadUrl", null, token, customHeaders, cancellationToken, ("fileName", Required(fileName, "fileName")));

        /// <summary>
        /// All three ids are non-nullable ints, so every call sends all three entries in this
        /// order.
        /// </summary>
        public Task<HttpOperationResponse<ResultGetChapterListRsp>> GetChapterListUsingGETWithHttpMessagesAsync(int editionId, int gradeId, int subjectId, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultGetChapterListRsp>("GetChapterListUsingGET", "customer/question/chapter/list", null, token, customHeaders, cancellationToken, ("editionId", editionId), ("gradeId", gradeId), ("subjectId", subjectId));

        /// <summary>
        /// Every filter is optional and skipped when null. In the signature, token sits between
        /// parentId and type, so callers passing arguments by position must keep that order.
        /// </summary>
        public Task<HttpOperationResponse<ResultGetCoursewareListRsp>> GetCoursewareListUsingGETWithHttpMessagesAsync(string name = null, int? orderBy = null, int? orderType = null, string parentId = null, string token = null, int? type = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultGetCoursewareListRsp>("GetCoursewareListUsingGET", "customer/user/courseware/list", null, token, customHeaders, cancellationToken, ("name", name), ("orderBy", orderBy), ("orderType", orderType), ("parentId", parentId), ("type", type));

        /// <summary>
        /// The body is validated first; the response type is shared with the QR-code share call
        /// below.
        /// </summary>
        public Task<HttpOperationResponse<ResultShareCoursewareRsp>> ShareCoursewareUsingPOSTWithHttpMessagesAsync(ShareCoursewareReq req, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultShareCoursewareRsp>("ShareCoursewareUsingPOST", "customer/user/courseware/share", Required(req, "req", r => r.Validate()), token, customHeaders, cancellationToken);

        /// <summary>
        /// Same response type as the plain share call, posted to a path ending in "qrcode".
        /// </summary>
        public Task<HttpOperationResponse<ResultShareCoursewareRsp>> ShareCoursewareQrcodeUsingPOSTWithHttpMessagesAsync(ShareCoursewareQrcodeReq req, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultShareCoursewareRsp>("ShareCoursewareQrcodeUsingPOST", "customer/user/courseware/share/qrcode", Required(req, "req", r => r.Validate()), token, customHeaders, cancellationToken);

        /// <summary>
        /// Upload-URL call for courseware; fileName is required and escaped as in the other
        /// upload-URL calls.
        /// </summary>
        public Task<HttpOperationResponse<ResultGetUploadUrlRsp>> GetCoursewareUploadUrlUsingGETWithHttpMessagesAsync(string fileName, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultGetUploadUrlRsp>("GetCoursewareUploadUrlUsingGET", "customer/user/courseware/uploadUrl", null, token, customHeaders, cancellationToken, ("fileName", Required(fileName, "fileName")));

        /// <summary>
        /// A DELETE with neither query nor body; the verb suffix selects the delete status codes.
        /// </summary>
        public Task<HttpOperationResponse<ResultVoid>> UnbindDingTalkUsingDELETEWithHttpMessagesAsync(string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultVoid>("UnbindDingTalkUsingDELETE", "customer/dingTalk/unbind", null, token, customHeaders, cancellationToken);

        /// <summary>
        /// fileId is required and is the only query entry.
        /// </summary>
        public Task<HttpOperationResponse<ResultUserFileVo>> GetUserFileDetailUsingGETWithHttpMessagesAsync(string fileId, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultUserFileVo>("GetUserFileDetailUsingGET", "customer/user/disk/file", null, token, customHeaders, cancellationToken, ("fileId", Required(fileId, "fileId")));

        /// <summary>
        /// The paging defaults are sent unless the caller passes null, so a bare call yields
        /// "curPage=1" and "pageSize=20". The other filters appear only when set.
        /// </summary>
        public Task<HttpOperationResponse<ResultGetUserFileListRsp>> GetUserFileListUsingGETWithHttpMessagesAsync(int? curPage = 1, int? fileType = null, string name = null, int? orderBy = null, int? orderType = null, int? pageSize = 20, string parentId = null, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultGetUserFileListRsp>("GetUserFileListUsingGET", "customer/user/disk/file/list", null, token, customHeaders, cancellationToken, ("curPage", curPage), ("fileType", fileType), ("name", name), ("orderBy", orderBy), ("orderType", orderType), ("pageSize", pageSize), ("parentId", parentId));

        /// <summary>
        /// The request is validated before sending.
        /// </summary>
        public Task<HttpOperationResponse<ResultShareUserFileRsp>> ShareUserFileUsingPOSTWithHttpMessagesAsync(ShareUserFileReq req, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultShareUserFileRsp>("ShareUserFileUsingPOST", "customer/user/disk/file/share", Required(req, "req", r => r.Validate()), token, customHeaders, cancellationToken);

        /// <summary>
        /// Same validation as the share call above; this path returns ResultVoid instead of a share
        /// result.
        /// </summary>
        public Task<HttpOperationResponse<ResultVoid>> ShareUserFileOneToOneUsingPOSTWithHttpMessagesAsync(ShareUserFileOneToOneReq req, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultVoid>("ShareUserFileOneToOneUsingPOST", "customer/user/disk/file/share/user", Required(req, "req", r => r.Validate()), token, customHeaders, cancellationToken);

        /// <summary>
        /// A plain GET with no query.
        /// </summary>
        public Task<HttpOperationResponse<ResultGetUserDiskSpaceRsp>> GetUserDiskSpaceUsingGETWithHttpMessagesAsync(string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultGetUserDiskSpaceRsp>("GetUserDiskSpaceUsingGET", "customer/user/disk/space", null, token, customHeaders, cancellationToken);

        /// <summary>
        /// Upload-URL call for the disk area, with the same fileName rule as the other upload-URL
        /// calls.
        /// </summary>
        public Task<HttpOperationResponse<ResultGetUploadUrlRsp>> GetDiskUploadUrlUsingGETWithHttpMessagesAsync(string fileName, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultGetUploadUrlRsp>("GetDiskUploadUrlUsingGET", "customer/user/disk/uploadUrl", null, token, customHeaders, cancellationToken, ("fileName", Required(fileName, "fileName")));

        /// <summary>
        /// The add, update and delete drawing calls share one path, and only the verb taken from
        /// the name tells them apart. Add returns a Resultstring.
        /// </summary>
        public Task<HttpOperationResponse<Resultstring>> AddUserDrawingUsingPOSTWithHttpMessagesAsync(AddUserDrawingReq req, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<Resultstring>("AddUserDrawingUsingPOST", "customer/user/drawing", Required(req, "req", r => r.Validate()), token, customHeaders, cancellationToken);

        /// <summary>
        /// "UsingPUT" yields "PUT". That is neither GET nor DELETE, so the write status codes apply
        /// here just as for the POST above.
        /// </summary>
        public Task<HttpOperationResponse<ResultVoid>> UpdateUserDrawingUsingPUTWithHttpMessagesAsync(UpdateUserDrawingReq req, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultVoid>("UpdateUserDrawingUsingPUT", "customer/user/drawing", Required(req, "req", r => r.Validate()), token, customHeaders, cancellationToken);

        /// <summary>
        /// The delete on the shared drawing path sends the id as a query value instead of a body.
        /// </summary>
        public Task<HttpOperationResponse<ResultVoid>> DeleteUserDrawingUsingDELETEWithHttpMessagesAsync(string drawingId, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultVoid>("DeleteUserDrawingUsingDELETE", "customer/user/drawing", null, token, customHeaders, cancellationToken, ("drawingId", Required(drawingId, "drawingId")));

        /// <summary>
        /// drawingId is required.
        /// </summary>
        public Task<HttpOperationResponse<ResultUserDrawingFileListRsp>> UserDrawingFileListUsingGETWithHttpMessagesAsync(string drawingId, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultUserDrawingFileListRsp>("UserDrawingFileListUsingGET", "customer/user/drawing/file/list", null, token, customHeaders, cancellationToken, ("drawingId", Required(drawingId, "drawingId")));

        /// <summary>
        /// createTime is optional. When it is set, it is written as UTC ISO text, its JSON quotes
        /// are trimmed, and it is escaped, so characters such as ':' become "%3A".
        /// </summary>
        public Task<HttpOperationResponse<ResultGetUserDrawingListRsp>> GetUserDrawingListUsingGETWithHttpMessagesAsync(DateTime? createTime = null, string drawingName = null, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultGetUserDrawingListRsp>("GetUserDrawingListUsingGET", "customer/user/drawing/list", null, token, customHeaders, cancellationToken, ("createTime", createTime), ("drawingName", drawingName));

        /// <summary>
        /// Same optional objectName handling as the other OSS-token calls.
        /// </summary>
        public Task<HttpOperationResponse<ResultGetOssTokenRsp>> GetUserDrawingOssTokenUsingGETWithHttpMessagesAsync(string objectName = null, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultGetOssTokenRsp>("GetUserDrawingOssTokenUsingGET", "customer/user/drawing/ossToken", null, token, customHeaders, cancellationToken, ("objectName", objectName));

        /// <summary>
        /// The body is validated before sending.
        /// </summary>
        public Task<HttpOperationResponse<ResultShareUserDrawingRsp>> ShareUserDrawingUsingPOSTWithHttpMessagesAsync(ShareUserDrawingReq req, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultShareUserDrawingRsp>("ShareUserDrawingUsingPOST", "customer/user/drawing/share", Required(req, "req", r => r.Validate()), token, customHeaders, cancellationToken);

        /// <summary>
        /// Upload-URL call for drawings, with the same fileName rule.
        /// </summary>
        public Task<HttpOperationResponse<ResultGetUploadUrlRsp>> GetUserDrawingUploadUrlUsingGETWithHttpMessagesAsync(string fileName, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultGetUploadUrlRsp>("GetUserDrawingUploadUrlUsingGET", "customer/user/drawing/uploadUrl", null, token, customHeaders, cancellationToken, ("fileName", Required(fileName, "fileName")));

        /// <summary>
        /// token is a required first parameter. RequiredToken uses the passed token, or else the
        /// provider's; if both are null, ValidationException names "token" and nothing is sent.
        /// </summary>
        public Task<HttpOperationResponse<ResultGetUserInfoRsp>> GetUserInfoUsingGETWithHttpMessagesAsync(string token, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultGetUserInfoRsp>("GetUserInfoUsingGET", "customer/user/info", null, RequiredToken(token), customHeaders, cancellationToken);

        /// <summary>
        /// Shares its path with the GET above. Unlike that call, the token here is optional and is
        /// passed through without the provider fallback.
        /// </summary>
        public Task<HttpOperationResponse<ResultVoid>> UpdateUserInfoUsingPUTWithHttpMessagesAsync(UpdateUserInfoReq req, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultVoid>("UpdateUserInfoUsingPUT", "customer/user/info", Required(req, "req", r => r.Validate()), token, customHeaders, cancellationToken);

        /// <summary>
        /// The body is validated before sending.
        /// </summary>
        public Task<HttpOperationResponse<ResultVoid>> UpdateUserPhoneUsingPUTWithHttpMessagesAsync(UpdateUserPhoneReq req, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultVoid>("UpdateUserPhoneUsingPUT", "customer/user/phone", Required(req, "req", r => r.Validate()), token, customHeaders, cancellationToken);

        /// <summary>
        /// recycleId is required and goes in the query of this DELETE.
        /// </summary>
        public Task<HttpOperationResponse<ResultVoid>> DeleteUserRecycleFileUsingDELETEWithHttpMessagesAsync(string recycleId, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultVoid>("DeleteUserRecycleFileUsingDELETE", "customer/user/recycle/file", null, token, customHeaders, cancellationToken, ("recycleId", Required(recycleId, "recycleId")));

        /// <summary>
        /// A DELETE with no arguments beyond the common ones.
        /// </summary>
        public Task<HttpOperationResponse<ResultVoid>> ClearUserRecycleFileUsingDELETEWithHttpMessagesAsync(string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultVoid>("ClearUserRecycleFileUsingDELETE", "customer/user/recycle/file/clear", null, token, customHeaders, cancellationToken);

        /// <summary>
        /// origin is sent only when set; the paging defaults are 1 and 20 as in the other list
        /// calls.
        /// </summary>
        public Task<HttpOperationResponse<ResultGetUserRecycleFileListRsp>> GetUserRecycleFileListUsingGETWithHttpMessagesAsync(int? curPage = 1, int? origin = null, int? pageSize = 20, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultGetUserRecycleFileListRsp>("GetUserRecycleFileListUsingGET", "customer/user/recycle/file/list", null, token, customHeaders, cancellationToken, ("curPage", curPage), ("origin", origin), ("pageSize", pageSize));

        /// <summary>
        /// The body is validated before sending.
        /// </summary>
        public Task<HttpOperationResponse<ResultVoid>> RecoveryUserRecycleFileUsingPOSTWithHttpMessagesAsync(RecoveryUserRecycleFileReq req, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultVoid>("RecoveryUserRecycleFileUsingPOST", "customer/user/recycle/file/recovery", Required(req, "req", r => r.Validate()), token, customHeaders, cancellationToken);

        /// <summary>
        /// Bind, update and delete resource calls share one path, and the verbs POST, PUT and
        /// DELETE tell them apart.
        /// </summary>
        public Task<HttpOperationResponse<ResultVoid>> BindResourceUsingPOSTWithHttpMessagesAsync(BindResourceReq req, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultVoid>("BindResourceUsingPOST", "customer/user/resource", Required(req, "req", r => r.Validate()), token, customHeaders, cancellationToken);

        /// <summary>
        /// The PUT on the shared resource path, with a validated body.
        /// </summary>
        public Task<HttpOperationResponse<ResultVoid>> UpdateUserResourceInfoUsingPUTWithHttpMessagesAsync(UpdateUserResourceReq req, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultVoid>("UpdateUserResourceInfoUsingPUT", "customer/user/resource", Required(req, "req", r => r.Validate()), token, customHeaders, cancellationToken);

        /// <summary>
        /// The DELETE on the shared resource path; resourceId goes in the query.
        /// </summary>
        public Task<HttpOperationResponse<ResultVoid>> DeleteUserResourceUsingDELETEWithHttpMessagesAsync(string resourceId, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultVoid>("DeleteUserResourceUsingDELETE", "customer/user/resource", null, token, customHeaders, cancellationToken, ("resourceId", Required(resourceId, "resourceId")));

        /// <summary>
        /// The paging defaults are sent unless null is passed; parentId is sent only when set.
        /// </summary>
        public Task<HttpOperationResponse<ResultGetUserResourceListRsp>> GetUserResourceListUsingGETWithHttpMessagesAsync(int? curPage = 1, int? pageSize = 20, string parentId = null, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultGetUserResourceListRsp>("GetUserResourceListUsingGET", "customer/user/resource/list", null, token, customHeaders, cancellationToken, ("curPage", curPage), ("pageSize", pageSize), ("parentId", parentId));

        /// <summary>
        /// The body is validated before sending.
        /// </summary>
        public Task<HttpOperationResponse<ResultShareUserResourceRsp>> ShareUserResourceUsingPOSTWithHttpMessagesAsync(ShareUserResourceReq req, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultShareUserResourceRsp>("ShareUserResourceUsingPOST", "customer/user/resource/share", Required(req, "req", r => r.Validate()), token, customHeaders, cancellationToken);

        /// <summary>
        /// shareId is required.
        /// </summary>
        public Task<HttpOperationResponse<ResultVoid>> DeleteUserShareUsingDELETEWithHttpMessagesAsync(string shareId, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultVoid>("DeleteUserShareUsingDELETE", "customer/user/share", null, token, customHeaders, cancellationToken, ("shareId", Required(shareId, "shareId")));

        /// <summary>
        /// With origin left null, the query is empty.
        /// </summary>
        public Task<HttpOperationResponse<ResultGetUserShareListRsp>> GetUserShareListUsingGETWithHttpMessagesAsync(int? origin = null, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultGetUserShareListRsp>("GetUserShareListUsingGET", "customer/user/share/list", null, token, customHeaders, cancellationToken, ("origin", origin));

        /// <summary>
        /// Returns the same list type as the call above, without any filter.
        /// </summary>
        public Task<HttpOperationResponse<ResultGetUserShareListRsp>> GetMineUserShareListUsingGETWithHttpMessagesAsync(string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultGetUserShareListRsp>("GetMineUserShareListUsingGET", "customer/user/share/mine/list", null, token, customHeaders, cancellationToken);

        /// <summary>
        /// A POST without a body: body is null, so the trace gets no "req" entry. confirm is a bool
        /// and is written as its JSON text "true" or "false". parentId is dropped when null.
        /// </summary>
        public Task<HttpOperationResponse<ResultVoid>> ReceiveMineUserShareUsingPOSTWithHttpMessagesAsync(bool confirm, string shareId, string parentId = null, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultVoid>("ReceiveMineUserShareUsingPOST", "customer/user/share/mine/receive", null, token, customHeaders, cancellationToken, ("confirm", confirm), ("shareId", Required(shareId, "shareId")), ("parentId", parentId));

        /// <summary>
        /// Upload-URL call for user-info files, with the same fileName rule.
        /// </summary>
        public Task<HttpOperationResponse<ResultGetUploadUrlRsp>> GetUserInfoUploadUrlUsingGETWithHttpMessagesAsync(string fileName, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultGetUploadUrlRsp>("GetUserInfoUploadUrlUsingGET", "customer/user/info/uploadUrl", null, token, customHeaders, cancellationToken, ("fileName", Required(fileName, "fileName")));

        /// <summary>
        /// A DELETE with neither query nor body.
        /// </summary>
        public Task<HttpOperationResponse<ResultVoid>> UnbindWechatUsingDELETEWithHttpMessagesAsync(string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultVoid>("UnbindWechatUsingDELETE", "customer/wechat/unbind", null, token, customHeaders, cancellationToken);

        /// <summary>
        /// Both ints are always sent.
        /// </summary>
        public Task<HttpOperationResponse<ResultCheckNewVersionRsp>> CheckNewVersionUsingGETWithHttpMessagesAsync(int clientType, int versionNumber, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultCheckNewVersionRsp>("CheckNewVersionUsingGET", "customer/version/check", null, token, customHeaders, cancellationToken, ("clientType", clientType), ("versionNumber", versionNumber));

        /// <summary>
        /// fileMd5Value is passed through as given; only null is rejected.
        /// </summary>
        public Task<HttpOperationResponse<ResultCheckFileExistInStorageRsp>> CheckCoursewareFileExistInStorageUsingGETWithHttpMessagesAsync(string fileMd5Value, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultCheckFileExistInStorageRsp>("CheckCoursewareFileExistInStorageUsingGET", "customer/user/courseware/exist", null, token, customHeaders, cancellationToken, ("fileMd5Value", Required(fileMd5Value, "fileMd5Value")));

        /// <summary>
        /// Same check as the courseware variant, on the disk path.
        /// </summary>
        public Task<HttpOperationResponse<ResultCheckFileExistInStorageRsp>> CheckDiskFileExistInStorageUsingGETWithHttpMessagesAsync(string fileMd5Value, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultCheckFileExistInStorageRsp>("CheckDiskFileExistInStorageUsingGET", "customer/user/disk/file/exist", null, token, customHeaders, cancellationToken, ("fileMd5Value", Required(fileMd5Value, "fileMd5Value")));

        /// <summary>
        /// Only the null check runs for this body; no Validate call is made.
        /// </summary>
        public Task<HttpOperationResponse<ResultVoid>> SaveGroupScoreUsingPOSTWithHttpMessagesAsync(SaveGroupScoreReq req, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultVoid>("SaveGroupScoreUsingPOST", "customer/user/group/score", Required(req, "req"), token, customHeaders, cancellationToken);

        /// <summary>
        /// A plain GET with no query.
        /// </summary>
        public Task<HttpOperationResponse<ResultGetGroupScoreRsp>> GetGroupScoreRecordListUsingGETWithHttpMessagesAsync(string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultGetGroupScoreRsp>("GetGroupScoreRecordListUsingGET", "customer/user/group/score/list", null, token, customHeaders, cancellationToken);

        /// <summary>
        /// A POST without body or query; the verb still selects the write status codes.
        /// </summary>
        public Task<HttpOperationResponse<ResultStartLiveRsp>> StartLiveUsingPOSTWithHttpMessagesAsync(string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultStartLiveRsp>("StartLiveUsingPOST", "customer/live/start", null, token, customHeaders, cancellationToken);

        /// <summary>
        /// shareId is required; the result is a Resultstring.
        /// </summary>
        public Task<HttpOperationResponse<Resultstring>> CheckShareCoursewareUsingGETWithHttpMessagesAsync(string shareId, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<Resultstring>("CheckShareCoursewareUsingGET", "customer/share/courseware/check", null, token, customHeaders, cancellationToken, ("shareId", Required(shareId, "shareId")));

        /// <summary>
        /// shareId is required, as for the check call above.
        /// </summary>
        public Task<HttpOperationResponse<ResultGetCoursewareDetailRsp>> GetShareCoursewareDetailUsingGETWithHttpMessagesAsync(string shareId, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultGetCoursewareDetailRsp>("GetShareCoursewareDetailUsingGET", "customer/share/courseware", null, token, customHeaders, cancellationToken, ("shareId", Required(shareId, "shareId")));

        /// <summary>
        /// The request is validated before sending.
        /// </summary>
        public Task<HttpOperationResponse<Resultstring>> GetShareFileDownloadUrlUsingPOSTWithHttpMessagesAsync(GetShareFileDownloadUrlReq req, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<Resultstring>("GetShareFileDownloadUrlUsingPOST", "customer/share/file/downloadUrl", Required(req, "req", r => r.Validate()), token, customHeaders, cancellationToken);

        /// <summary>
        /// The request is validated before sending; its type differs from the response's name.
        /// </summary>
        public Task<HttpOperationResponse<ResultGetShareFileInfoRsp>> GetShareFileInfoUsingPOSTWithHttpMessagesAsync(GetUserShareWithPwdReq req, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultGetShareFileInfoRsp>("GetShareFileInfoUsingPOST", "customer/share/file/info", Required(req, "req", r => r.Validate()), token, customHeaders, cancellationToken);

        /// <summary>
        /// Only the null check runs, so the request's content and image list may both be null.
        /// </summary>
        public Task<HttpOperationResponse<ResultVoid>> AddQuestionFeedbackUsingPOSTWithHttpMessagesAsync(AddAfantiFeedbackReq req, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultVoid>("AddQuestionFeedbackUsingPOST", "customer/afanti/feedback", Required(req, "req"), token, customHeaders, cancellationToken);

        /// <summary>
        /// objectName is optional, as in the other OSS-token calls.
        /// </summary>
        public Task<HttpOperationResponse<ResultGetOssTokenRsp>> GetOssTokenUsingGETWithHttpMessagesAsync(string objectName = null, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultGetOssTokenRsp>("GetOssTokenUsingGET", "customer/ossToken", null, token, customHeaders, cancellationToken, ("objectName", objectName));

        /// <summary>
        /// Upload-URL call for feedback images, with the same fileName rule.
        /// </summary>
        public Task<HttpOperationResponse<ResultGetUploadUrlRsp>> GetAfantiFeedbackUploadUrlUsingGETWithHttpMessagesAsync(string fileName, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultGetUploadUrlRsp>("GetAfantiFeedbackUploadUrlUsingGET", "customer/afanti/feedback/uploadUrl", null, token, customHeaders, cancellationToken, ("fileName", Required(fileName, "fileName")));

        /// <summary>
        /// token is the required first parameter and resolves through RequiredToken like
        /// GetUserInfo. animationId is optional and dropped when null.
        /// </summary>
        public Task<HttpOperationResponse<ResultGetAnimationRsp>> GetAnimationUsingGETWithHttpMessagesAsync(string token, string animationId = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultGetAnimationRsp>("GetAnimationUsingGET", "customer/animation", null, RequiredToken(token), customHeaders, cancellationToken, ("animationId", animationId));

        /// <summary>
        /// A plain GET with no query.
        /// </summary>
        public Task<HttpOperationResponse<ResultGetAnimationListRsp>> GetAnimationListUsingGETWithHttpMessagesAsync(string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultGetAnimationListRsp>("GetAnimationListUsingGET", "customer/animation/list", null, token, customHeaders, cancellationToken);

        /// <summary>
        /// Same token rule as the animation call above; backgroundImgId is optional.
        /// </summary>
        public Task<HttpOperationResponse<ResultGetBackgroundImgRsp>> GetBackgroundImgUsingGETWithHttpMessagesAsync(string token, string backgroundImgId = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultGetBackgroundImgRsp>("GetBackgroundImgUsingGET", "customer/backgroundImg", null, RequiredToken(token), customHeaders, cancellationToken, ("backgroundImgId", backgroundImgId));

        /// <summary>
        /// date is formatted like the other DateTime values: UTC ISO text, quotes trimmed, then
        /// escaped.
        /// </summary>
        public Task<HttpOperationResponse<ResultGetBackgroundImgListRsp>> GetBackgroundImgListUsingGETWithHttpMessagesAsync(int? curPage = 1, DateTime? date = null, string imgName = null, int? pageSize = 20, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultGetBackgroundImgListRsp>("GetBackgroundImgListUsingGET", "customer/backgroundImg/list", null, token, customHeaders, cancellationToken, ("curPage", curPage), ("date", date), ("imgName", imgName), ("pageSize", pageSize));

        /// <summary>
        /// versionId is a plain int and is always sent.
        /// </summary>
        public Task<HttpOperationResponse<ResultGetBooksRsp>> GetCnjyBooksUsingGETWithHttpMessagesAsync(int versionId, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultGetBooksRsp>("GetCnjyBooksUsingGET", "customer/cnjy/book/list", null, token, customHeaders, cancellationToken, ("versionId", versionId));

        /// <summary>
        /// bookId is a plain int and is always sent.
        /// </summary>
        public Task<HttpOperationResponse<ResultGetChaptersRsp>> GetCnjyChaptersUsingGETWithHttpMessagesAsync(int bookId, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultGetChaptersRsp>("GetCnjyChaptersUsingGET", "customer/cnjy/chapter/list", null, token, customHeaders, cancellationToken, ("bookId", bookId));

        /// <summary>
        /// itemId is a long? and is written as its digits when set. token sits before versionId in
        /// the signature.
        /// </summary>
        public Task<HttpOperationResponse<ResultGetDocumentDetailRsp>> GetCnjyDocumentDetailUsingGETWithHttpMessagesAsync(long? itemId = null, string token = null, int? versionId = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultGetDocumentDetailRsp>("GetCnjyDocumentDetailUsingGET", "customer/cnjy/document", null, token, customHeaders, cancellationToken, ("itemId", itemId), ("versionId", versionId));

        /// <summary>
        /// isCount, curPage and pageSize default to 1, 1 and 20 and are sent unless null is passed.
        /// token sits between title and type in the signature.
        /// </summary>
        public Task<HttpOperationResponse<ResultGetDocumentListRsp>> GetCnjyDocumentListUsingGETWithHttpMessagesAsync(int? chapterId = null, int? curPage = 1, int? isCount = 1, int? pageSize = 20, int? provinceId = null, int? stage = null, int? subjectId = null, string title = null, string token = null, int? type = null, string year = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultGetDocumentListRsp>("GetCnjyDocumentListUsingGET", "customer/cnjy/document/list", null, token, customHeaders, cancellationToken, ("chapterId", chapterId), ("curPage", curPage), ("isCount", isCount), ("pageSize", pageSize), ("provinceId", provinceId), ("stage", stage), ("subjectId", subjectId), ("title", title), ("type", type), ("year", year));

        /// <summary>
        /// itemIds is one required string, passed as given and escaped as a whole.
        /// </summary>
        public Task<HttpOperationResponse<ResultGetPreviewFileRsp>> GetCnjyPreviewFileUsingGETWithHttpMessagesAsync(string itemIds, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultGetPreviewFileRsp>("GetCnjyPreviewFileUsingGET", "customer/cnjy/preview/list", null, token, customHeaders, cancellationToken, ("itemIds", Required(itemIds, "itemIds")));

        /// <summary>
        /// A plain GET with no query.
        /// </summary>
        public Task<HttpOperationResponse<ResultGetProvincesRsp>> GetCnjyProvincesUsingGETWithHttpMessagesAsync(string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultGetProvincesRsp>("GetCnjyProvincesUsingGET", "customer/cnjy/province/list", null, token, customHeaders, cancellationToken);

        /// <summary>
        /// stage is a plain int and is always sent.
        /// </summary>
        public Task<HttpOperationResponse<ResultCnjySubjectListRsp>> GetCnjySubjectListUsingGETWithHttpMessagesAsync(int stage, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultCnjySubjectListRsp>("GetCnjySubjectListUsingGET", "customer/cnjy/subject/list", null, token, customHeaders, cancellationToken, ("stage", stage));

        /// <summary>
        /// A plain GET with no query.
        /// </summary>
        public Task<HttpOperationResponse<ResultGetDocumentypeRsp>> GetCnjyDocumentTypeUsingGETWithHttpMessagesAsync(string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultGetDocumentypeRsp>("GetCnjyDocumentTypeUsingGET", "customer/cnjy/document/type/list", null, token, customHeaders, cancellationToken);

        /// <summary>
        /// pageSize defaults to 10 here, not 20 as in the other list calls. token sits between
        /// sourceId and typeId in the signature.
        /// </summary>
        public Task<HttpOperationResponse<ResultGetQuestionListRsp>> GetChapterQuestionListUsingGETWithHttpMessagesAsync(int chapterId, int? degreeId = null, int? page = 1, int? pageSize = 10, int? sourceId = null, string token = null, int? typeId = null, int? yearId = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultGetQuestionListRsp>("GetChapterQuestionListUsingGET", "customer/question/list", null, token, customHeaders, cancellationToken, ("chapterId", chapterId), ("degreeId", degreeId), ("page", page), ("pageSize", pageSize), ("sourceId", sourceId), ("typeId", typeId), ("yearId", yearId));

        /// <summary>
        /// A plain GET with no query.
        /// </summary>
        public Task<HttpOperationResponse<ResultListLanguageVo>> GetLanguageSupportUsingGETWithHttpMessagesAsync(string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultListLanguageVo>("GetLanguageSupportUsingGET", "customer/translate/language", null, token, customHeaders, cancellationToken);

        /// <summary>
        /// text, from and to are checked in that order, so the first null one is reported. The text
        /// is escaped, so "a&amp;b" is sent as "a%26b" and cannot split the query.
        /// </summary>
        public Task<HttpOperationResponse<Resultstring>> TranslateUsingGETWithHttpMessagesAsync(string text, string from, string to, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<Resultstring>("TranslateUsingGET", "customer/translate", null, token, customHeaders, cancellationToken, ("text", Required(text, "text")), ("from", Required(from, "from")), ("to", Required(to, "to")));

        /// <summary>
        /// All four values are required and checked in argument order before anything is sent.
        /// </summary>
        public Task<HttpOperationResponse<ResultDictionaryExamplesRsp>> DictionaryExamplesUsingGETWithHttpMessagesAsync(string from, string source, string to, string target, string token = null, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
            => Send<ResultDictionaryExamplesRsp>("DictionaryExamplesUsingGET", "customer/dictionary/examples", null, token, customHeaders, cancellationToken, ("from", Required(from, "from")), ("source", Required(source, "source")), ("to", Required(to, "to")), ("target", Required(target, "target")));

        /// <summary>
        /// Rejects a null argument, then runs the request model's own checks, before anything is sent.
        /// </summary>
        private static T Required<T>(T value, string name, Action<T> validate = null) where T : class
        {
            // This is a reference comparison only, so an empty string or an empty list passes.
            if (value == null)
            {
                // The Microsoft.Rest ValidationException carries the CannotBeNull rule and the
                // argument name given by the caller, such as "phone".
                throw new ValidationException(ValidationRules.CannotBeNull, name);
            }
            // Skipped when no validator is given, as for plain strings and the requests that are
            // only null-checked.
            validate?.Invoke(value);
            // Returns the same reference, so the check can sit inline in an argument list.
            return value;
        }

        /// <summary>
        /// An explicit token always wins, and the provider's Token is read only when the argument
        /// is null. With no provider and no argument, Required throws for "token".
        /// </summary>
        private string RequiredToken(string token) => Required(token ?? TokenProvider?.Token, "token");

        /// <summary>
        /// Takes the HTTP verb from the operation name's suffix (UsingGET ...), sends each non-null
        /// query value escaped (non-strings in their JSON form) and accepts the status codes of
        /// that verb.
        /// </summary>
        private Task<HttpOperationResponse<T>> Send<T>(string operationName, string relativePath, object body, string token, Dictionary<string, List<string>> customHeaders, CancellationToken cancellationToken, params (string Name, object Value)[] query)
        {
            // For "GetMemberPriceUsingGET", "Using" starts at index 14, and adding its five
            // letters gives 19, which leaves "GET". LastIndexOf splits at the final occurrence. A
            // name without "Using" would give -1 + 5 = 4, so every operation name must end in
            // "Using" plus the verb.
            string method = operationName.Substring(operationName.LastIndexOf("Using", StringComparison.Ordinal) + 5);
            // Unlike queryParameters, this dictionary receives every argument, including query
            // values that are null.
            var traceParameters = new Dictionary<string, object>();
            // Entries are appended in tuple order, so the list follows the argument order written
            // in each operation method.
            var queryParameters = new List<string>();
            // Dictionary.Add throws on a repeated key. Query names within one call must therefore
            // be distinct and must differ from "req", "token" and "cancellationToken", which are
            // added below.
            foreach (var (name, value) in query)
            {
                traceParameters.Add(name, value);
                // A null value is left out of the query entirely instead of being sent empty; the
                // trace still records it.
                if (value != null)
                {
                    // A string is used as given, without JSON quoting. Any other value goes
                    // through JSON and loses its surrounding quotes: 2 stays "2", true becomes
                    // "true", and a DateTime becomes its UTC ISO text.
                    string text = value as string ?? SafeJsonConvert.SerializeObject(value, SerializationSettings).Trim('"');
                    // Only the value is escaped; the name is written as is. For example, name
                    // "text" with value "a b&c" yields "text=a%20b%26c".
                    queryParameters.Add(string.Format("{0}={1}", name, Uri.EscapeDataString(text)));
                }
            }
            // Calls without a body get no "req" trace entry.
            if (body != null)
            {
                traceParameters.Add("req", body);
            }
            // The token is recorded even when null, in the form given to Send after any
            // RequiredToken fallback.
            traceParameters.Add("token", token);
            traceParameters.Add("cancellationToken", cancellationToken);
            // A three-way choice on the derived verb: GET takes the read codes, DELETE takes the
            // delete codes, and anything else, meaning POST or PUT here, takes the write codes.
            var statusCodes = method == "GET" ? UserFileReadStatusCodes : method == "DELETE" ? UserFileDeleteStatusCodes : UserFileWriteStatusCodes;
            // Send is not async, so the exceptions above surface synchronously; the returned Task
            // is exactly the one SendUserFileRequestAsync produces.
            return SendUserFileRequestAsync<T>(operationName, method, relativePath, queryParameters, body, token, customHeaders, traceParameters, statusCodes, cancellationToken);
        }
    }
}
