/*
 * Exposes each remote operation of IClient in this group as a pair of extension methods: a
 * blocking call and a task-returning call. The task-returning form forwards its arguments to the
 * matching WithHttpMessagesAsync method on IClient, waits for the response wrapper, and hands back
 * only its deserialized Body. The blocking form starts that task-returning form on the default
 * thread-pool scheduler and waits for it to finish. These methods keep no state of their own, so
 * calls need no particular order. Each pair shares its argument list, except that the blocking
 * form takes no cancellation token.
 */
using Microsoft.Rest;
using Cynebex.Web.Models;
using System.Threading;
using System.Threading.Tasks;
using System.Net.Http;

namespace Cynebex.Web
{
    /// <summary>
    /// Extension methods for Client.
    /// </summary>
    public static partial class ClientExtensions
    {
        /// <param name='codeType'>
        /// </param>
        /// <param name='phone'>
        /// 电话号码
        /// </param>
        /// <param name='token'>
        /// </param>
        public static Cynebex.Web.Models.ResultVoid SendSmsCodeUsingGET(this IClient operations, int codeType, string phone, string token = default(string))
        {
            // Task.Factory.StartNew passes operations as the state object and runs the lambda on
            // TaskScheduler.Default, a pool thread, so the async chain never tries to resume on
            // the caller's synchronization context; without that, blocking a UI thread here could
            // deadlock. StartNew yields a Task of a Task, Unwrap flattens it to Task<ResultVoid>,
            // and GetAwaiter().GetResult() blocks and rethrows the first failure directly instead
            // of inside an AggregateException. CancellationToken.None means this call cannot be
            // cancelled.
            return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).SendSmsCodeUsingGETAsync(codeType, phone, token), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

        /// <param name='codeType'>
        /// </param>
        /// <param name='phone'>
        /// 电话号码
        /// </param>
        /// <param name='token'>
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultVoid> SendSmsCodeUsingGETAsync(this IClient operations, int codeType, string phone, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            // The null argument before cancellationToken is not exposed to callers of this
            // extension, so whatever that slot controls cannot be set through it.
            // ConfigureAwait(false) lets the continuation run on any thread. Any exception thrown
            // by the WithHttpMessagesAsync call propagates unchanged, and this method catches
            // nothing.
            using (var _result = await operations.SendSmsCodeUsingGETWithHttpMessagesAsync(codeType, phone, token, null, cancellationToken).ConfigureAwait(false))
            {
                // Body is read while the response wrapper is still alive. The using block then
                // disposes the wrapper as the method returns. Callers get only the model, with no
                // access to status code or headers, so any code that needs those must call the
                // WithHttpMessagesAsync method directly.
                return _result.Body;
            }
        }

        /// <param name='req'>
        /// </param>
        /// <param name='token'>
        /// </param>
        public static Cynebex.Web.Models.ResultVerifySmsCodeRsp VerifySmsCodeUsingPOST(this IClient operations, Cynebex.Web.Models.VerifySmsCodeReq req, string token = default(string))
        {
            // This is the same blocking bridge as SendSmsCodeUsingGET. req and token are captured
            // by the lambda, while operations travels as the StartNew state object and is cast
            // back to IClient inside it.
            return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).VerifySmsCodeUsingPOSTAsync(req, token), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

        /// <param name='req'>
        /// </param>
        /// <param name='token'>
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultVerifySmsCodeRsp> VerifySmsCodeUsingPOSTAsync(this IClient operations, Cynebex.Web.Models.VerifySmsCodeReq req, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            // req is passed through as given, with no null check at this level. Any validation of
            // the request object is left to the WithHttpMessagesAsync implementation.
            using (var _result = await operations.VerifySmsCodeUsingPOSTWithHttpMessagesAsync(req, token, null, cancellationToken).ConfigureAwait(false))
            {
                return _result.Body;
            }
        }

        /// <param name='req'>
        /// </param>
        /// <param name='token'>
        /// </param>
        public static Cynebex.Web.Models.ResultLoginByWechatRsp LoginByWechatUsingPOST(this IClient operations, Cynebex.Web.Models.LoginByWechatReq req, string token = default(string))
        {
            // This blocks the calling thread until LoginByWechatUsingPOSTAsync completes. Because
            // cancellation is not available here, a stalled request holds the thread for as long
            // as the underlying client allows.
            return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).LoginByWechatUsingPOSTAsync(req, token), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

        /// <param name='req'>
        /// </param>
        /// <param name='token'>
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultLoginByWechatRsp> LoginByWechatUsingPOSTAsync(this IClient operations, Cynebex.Web.Models.LoginByWechatReq req, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            // The response wrapper is disposed after Body is taken, so the returned
            // ResultLoginByWechatRsp is the only thing that outlives this call.
            using (var _result = await operations.LoginByWechatUsingPOSTWithHttpMessagesAsync(req, token, null, cancellationToken).ConfigureAwait(false))
            {
                return _result.Body;
            }
        }

        /// <param name='token'>
        /// </param>
        public static Cynebex.Web.Models.ResultGetWechatAppIdRsp GetWechatAppIdUsingGET(this IClient operations, string token = default(string))
        {
            // This operation takes only the optional token. Calling GetWechatAppIdUsingGET() with
            // no arguments forwards a null token to GetWechatAppIdUsingGETAsync.
            return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).GetWechatAppIdUsingGETAsync(token), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

        /// <param name='token'>
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultGetWechatAppIdRsp> GetWechatAppIdUsingGETAsync(this IClient operations, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            // The token argument keeps its default of null when omitted, and that null is passed
            // on as is. This layer neither inspects nor replaces it.
            using (var _result = await operations.GetWechatAppIdUsingGETWithHttpMessagesAsync(token, null, cancellationToken).ConfigureAwait(false))
            {
                return _result.Body;
            }
        }

        /// <param name='req'>
        /// </param>
        /// <param name='token'>
        /// </param>
        public static Cynebex.Web.Models.ResultLoginRsp WechatBindUsingPOST(this IClient operations, Cynebex.Web.Models.WechatBindReq req, string token = default(string))
        {
            // WechatBindUsingPOST and WechatRegisterUsingPOST both return ResultLoginRsp, but they
            // call separate remote operations with different request types. Choose the method by
            // the request object you hold, not by the result type.
            return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).WechatBindUsingPOSTAsync(req, token), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

        /// <param name='req'>
        /// </param>
        /// <param name='token'>
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultLoginRsp> WechatBindUsingPOSTAsync(this IClient operations, Cynebex.Web.Models.WechatBindReq req, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            // The cancellationToken given to WechatBindUsingPOSTAsync is handed straight to the
            // WithHttpMessagesAsync call. Cancelling it ends the wait there, not in this wrapper.
            using (var _result = await operations.WechatBindUsingPOSTWithHttpMessagesAsync(req, token, null, cancellationToken).ConfigureAwait(false))
            {
                return _result.Body;
            }
        }

        /// <param name='token'>
        /// </param>
        public static Cynebex.Web.Models.ResultGetWechatQrCodeRsp GetWechatQrCodeUsingGET(this IClient operations, string token = default(string))
        {
            // This blocking wrapper calls GetWechatQrCodeUsingGETAsync without a token argument,
            // so the async method's default CancellationToken applies.
            return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).GetWechatQrCodeUsingGETAsync(token), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

        /// <param name='token'>
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultGetWechatQrCodeRsp> GetWechatQrCodeUsingGETAsync(this IClient operations, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            // Only Body survives. A caller that must tell an empty body apart from a failed status
            // has to go through GetWechatQrCodeUsingGETWithHttpMessagesAsync instead.
            using (var _result = await operations.GetWechatQrCodeUsingGETWithHttpMessagesAsync(token, null, cancellationToken).ConfigureAwait(false))
            {
                return _result.Body;
            }
        }

        /// <param name='req'>
        /// </param>
        /// <param name='token'>
        /// </param>
        public static Cynebex.Web.Models.ResultLoginRsp WechatRegisterUsingPOST(this IClient operations, Cynebex.Web.Models.WechatRegisterReq req, string token = default(string))
        {
            // This has the same StartNew, Unwrap and GetResult sequence as every blocking wrapper
            // in this class. Exceptions from registration reach the caller unwrapped.
            return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).WechatRegisterUsingPOSTAsync(req, token), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

        /// <param name='req'>
        /// </param>
        /// <param name='token'>
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultLoginRsp> WechatRegisterUsingPOSTAsync(this IClient operations, Cynebex.Web.Models.WechatRegisterReq req, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            // req and token are forwarded in the order the WithHttpMessagesAsync signature
            // expects, with null and cancellationToken appended after them.
            using (var _result = await operations.WechatRegisterUsingPOSTWithHttpMessagesAsync(req, token, null, cancellationToken).ConfigureAwait(false))
            {
                return _result.Body;
            }
        }

        /// <param name='token'>
        /// </param>
        public static Cynebex.Web.Models.ResultGetMemberInfoRsp GetMemberInfoUsingGET(this IClient operations, string token = default(string))
        {
            // GetMemberInfoUsingGET takes no identifying argument beyond token. Which member is
            // returned therefore depends on what the WithHttpMessagesAsync implementation does
            // with that token.
            return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).GetMemberInfoUsingGETAsync(token), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

        /// <param name='token'>
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultGetMemberInfoRsp> GetMemberInfoUsingGETAsync(this IClient operations, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            // Disposing the wrapper here does not affect the returned ResultGetMemberInfoRsp
            // object, which is held by reference after the using block ends.
            using (var _result = await operations.GetMemberInfoUsingGETWithHttpMessagesAsync(token, null, cancellationToken).ConfigureAwait(false))
            {
                return _result.Body;
            }
        }

        /// <param name='outTradeNo'>
        /// </param>
        /// <param name='token'>
        /// </param>
        public static Cynebex.Web.Models.ResultGetPayResultRsp GetPayResultUsingGET(this IClient operations, string outTradeNo, string token = default(string))
        {
            // outTradeNo is a required positional string, and token stays optional after it.
            // GetPayResultUsingGET("A1") forwards "A1" and a null token.
            return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).GetPayResultUsingGETAsync(outTradeNo, token), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

        /// <param name='outTradeNo'>
        /// </param>
        /// <param name='token'>
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultGetPayResultRsp> GetPayResultUsingGETAsync(this IClient operations, string outTradeNo, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            // outTradeNo is not checked for null or empty here. It goes to
            // GetPayResultUsingGETWithHttpMessagesAsync exactly as received.
            using (var _result = await operations.GetPayResultUsingGETWithHttpMessagesAsync(outTradeNo, token, null, cancellationToken).ConfigureAwait(false))
            {
                return _result.Body;
            }
        }

        /// <param name='req'>
        /// </param>
        /// <param name='token'>
        /// </param>
        public static Cynebex.Web.Models.ResultQrCodeRsp MemberPreCreateUsingPOST(this IClient operations, Cynebex.Web.Models.MemberPreCreateReq req, string token = default(string))
        {
            // This blocking bridge returns ResultQrCodeRsp, a different type from the
            // ResultGetProjectionQrCodeRsp used by the projection QR methods.
            return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).MemberPreCreateUsingPOSTAsync(req, token), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

        /// <param name='req'>
        /// </param>
        /// <param name='token'>
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultQrCodeRsp> MemberPreCreateUsingPOSTAsync(this IClient operations, Cynebex.Web.Models.MemberPreCreateReq req, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            // The MemberPreCreateReq object is passed by reference to the WithHttpMessagesAsync
            // call, and this method neither copies nor alters it.
            using (var _result = await operations.MemberPreCreateUsingPOSTWithHttpMessagesAsync(req, token, null, cancellationToken).ConfigureAwait(false))
            {
                return _result.Body;
            }
        }

        /// <param name='billingType'>
        /// </param>
        /// <param name='memberType'>
        /// </param>
        /// <param name='token'>
        /// </param>
        public static Cynebex.Web.Models.ResultGetMemberPriceRsp GetMemberPriceUsingGET(this IClient operations, int billingType, int? memberType = 2, string token = default(string))
        {
            // memberType defaults to 2 in both this method and its async partner, so the two stay
            // consistent. GetMemberPriceUsingGET(1) forwards billingType 1 and memberType 2, while
            // passing memberType: null explicitly forwards null rather than 2.
            return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).GetMemberPriceUsingGETAsync(billingType, memberType, token), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

        /// <param name='billingType'>
        /// </param>
        /// <param name='memberType'>
        /// </param>
        /// <param name='token'>
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultGetMemberPriceRsp> GetMemberPriceUsingGETAsync(this IClient operations, int billingType, int? memberType = 2, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            // billingType is a non-nullable int and must be supplied. memberType is nullable and
            // may reach the WithHttpMessagesAsync call as 2, as another value, or as null.
            using (var _result = await operations.GetMemberPriceUsingGETWithHttpMessagesAsync(billingType, memberType, token, null, cancellationToken).ConfigureAwait(false))
            {
                return _result.Body;
            }
        }

        /// <param name='uid'>
        /// </param>
        /// <param name='token'>
        /// </param>
        public static Cynebex.Web.Models.ResultGetProjectionQrCodeRsp GetProjectionFileQrCodeUsingGET(this IClient operations, string uid, string token = default(string))
        {
            // GetProjectionFileQrCodeUsingGET and GetProjectionQrCodeUsingGET share
            // ResultGetProjectionQrCodeRsp as their result type but call different operations on
            // IClient. Switching one for the other changes which remote operation runs.
            return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).GetProjectionFileQrCodeUsingGETAsync(uid, token), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

        /// <param name='uid'>
        /// </param>
        /// <param name='token'>
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultGetProjectionQrCodeRsp> GetProjectionFileQrCodeUsingGETAsync(this IClient operations, string uid, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            // uid is forwarded unchecked, with token and the fixed null argument after it.
            using (var _result = await operations.GetProjectionFileQrCodeUsingGETWithHttpMessagesAsync(uid, token, null, cancellationToken).ConfigureAwait(false))
            {
                return _result.Body;
            }
        }

        /// <param name='uid'>
        /// </param>
        /// <param name='token'>
        /// </param>
        public static Cynebex.Web.Models.ResultGetProjectionImagesRsp GetProjectionImagesUsingGET(this IClient operations, string uid, string token = default(string))
        {
            // This blocks until the images result arrives. Like the other wrappers, it offers no
            // timeout or cancellation of its own.
            return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).GetProjectionImagesUsingGETAsync(uid, token), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

        /// <param name='uid'>
        /// </param>
        /// <param name='token'>
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultGetProjectionImagesRsp> GetProjectionImagesUsingGETAsync(this IClient operations, string uid, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            // Only the ResultGetProjectionImagesRsp body is returned, and the disposed wrapper
            // keeps nothing for later use.
            using (var _result = await operations.GetProjectionImagesUsingGETWithHttpMessagesAsync(uid, token, null, cancellationToken).ConfigureAwait(false))
            {
                return _result.Body;
            }
        }

        /// <param name='objectName'>
        /// </param>
        /// <param name='token'>
        /// </param>
        public static Cynebex.Web.Models.ResultGetOssTokenRsp GetProjectionOssTokenUsingGET(this IClient operations, string objectName = default(string), string token = default(string))
        {
            // objectName is optional, unlike the uid and fileName parameters of the neighbouring
            // projection methods. GetProjectionOssTokenUsingGET() forwards null for both
            // objectName and token.
            return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).GetProjectionOssTokenUsingGETAsync(objectName, token), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

        /// <param name='objectName'>
        /// </param>
        /// <param name='token'>
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultGetOssTokenRsp> GetProjectionOssTokenUsingGETAsync(this IClient operations, string objectName = default(string), string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            // Both optional strings are passed through even when null. Whether a null objectName
            // is accepted is decided beyond this method.
            using (var _result = await operations.GetProjectionOssTokenUsingGETWithHttpMessagesAsync(objectName, token, null, cancellationToken).ConfigureAwait(false))
            {
                return _result.Body;
            }
        }

        /// <param name='uid'>
        /// </param>
        /// <param name='token'>
        /// </param>
        public static Cynebex.Web.Models.ResultGetProjectionQrCodeRsp GetProjectionQrCodeUsingGET(this IClient operations, string uid, string token = default(string))
        {
            // Same blocking pattern as GetProjectionFileQrCodeUsingGET, but routed to
            // GetProjectionQrCodeUsingGETAsync.
            return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).GetProjectionQrCodeUsingGETAsync(uid, token), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

        /// <param name='uid'>
        /// </param>
        /// <param name='token'>
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultGetProjectionQrCodeRsp> GetProjectionQrCodeUsingGETAsync(this IClient operations, string uid, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            // This calls GetProjectionQrCodeUsingGETWithHttpMessagesAsync, not the file variant,
            // even though the result type is the same.
            using (var _result = await operations.GetProjectionQrCodeUsingGETWithHttpMessagesAsync(uid, token, null, cancellationToken).ConfigureAwait(false))
            {
                return _result.Body;
            }
        }

        /// <param name='req'>
        /// </param>
        /// <param name='token'>
        /// </param>
        public static Cynebex.Web.Models.ResultVoid UploadProjectionImageUsingPOST(this IClient operations, Cynebex.Web.Models.UploadProjectionImageReq req, string token = default(string))
        {
            // The ResultVoid return type carries no upload payload back. What it does hold is
            // defined by that model, not here.
            return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).UploadProjectionImageUsingPOSTAsync(req, token), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

        /// <param name='req'>
        /// </param>
        /// <param name='token'>
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultVoid> UploadProjectionImageUsingPOSTAsync(this IClient operations, Cynebex.Web.Models.UploadProjectionImageReq req, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            // The UploadProjectionImageReq is sent through the WithHttpMessagesAsync call
            // unchanged. The using block disposes the response wrapper once ResultVoid is read.
            using (var _result = await operations.UploadProjectionImageUsingPOSTWithHttpMessagesAsync(req, token, null, cancellationToken).ConfigureAwait(false))
            {
                return _result.Body;
            }
        }

        /// <param name='req'>
        /// </param>
        /// <param name='token'>
        /// </param>
        public static Cynebex.Web.Models.ResultVoid UploadProjectionFileUsingPOST(this IClient operations, Cynebex.Web.Models.UploadProjectionFileReq req, string token = default(string))
        {
            // The file upload mirrors the image upload, except that it takes
            // UploadProjectionFileReq and targets its own remote operation.
            return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).UploadProjectionFileUsingPOSTAsync(req, token), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

        /// <param name='req'>
        /// </param>
        /// <param name='token'>
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultVoid> UploadProjectionFileUsingPOSTAsync(this IClient operations, Cynebex.Web.Models.UploadProjectionFileReq req, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            // As with the image upload, only Body is returned. Any failure in the
            // WithHttpMessagesAsync call propagates as an exception and never appears as a
            // ResultVoid.
            using (var _result = await operations.UploadProjectionFileUsingPOSTWithHttpMessagesAsync(req, token, null, cancellationToken).ConfigureAwait(false))
            {
                return _result.Body;
            }
        }

        /// <param name='fileName'>
        /// </param>
        /// <param name='token'>
        /// </param>
        public static Cynebex.Web.Models.ResultGetUploadUrlRsp GetProjectionUploadUrlUsingGET(this IClient operations, string fileName, string token = default(string))
        {
            // fileName is required, and GetProjectionUploadUrlUsingGET("a.png") forwards "a.png"
            // with a null token. The blocking call holds the thread until the URL result is back.
            return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).GetProjectionUploadUrlUsingGETAsync(fileName, token), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

        /// <param name='fileName'>
        /// </param>
        /// <param name='token'>
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultGetUploadUrlRsp> GetProjectionUploadUrlUsingGETAsync(this IClient operations, string fileName, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            // This forwards fileName and token in that order and returns the ResultGetUploadUrlRsp
            // body.
            using (var _result = await operations.GetProjectionUploadUrlUsingGETWithHttpMessagesAsync(fileName, token, null, cancellationToken).ConfigureAwait(false))
            {
                return _result.Body;
            }
        }

        /// <param name='editionId'>
        /// </param>
        /// <param name='gradeId'>
        /// </param>
        /// <param name='subjectId'>
        /// </param>
        /// <param name='token'>
        /// </param>
        public static Cynebex.Web.Models.ResultGetChapterListRsp GetChapterListUsingGET(this IClient operations, int editionId, int gradeId, int subjectId, string token = default(string))
        {
            // The three ids are all non-nullable ints and travel positionally as editionId,
            // gradeId, subjectId. Swapping two of them still compiles, because every one is an
            // int.
            return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).GetChapterListUsingGETAsync(editionId, gradeId, subjectId, token), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

        /// <param name='editionId'>
        /// </param>
        /// <param name='gradeId'>
        /// </param>
        /// <param name='subjectId'>
        /// </param>
        /// <param name='token'>
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultGetChapterListRsp> GetChapterListUsingGETAsync(this IClient operations, int editionId, int gradeId, int subjectId, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            // editionId, gradeId and subjectId reach GetChapterListUsingGETWithHttpMessagesAsync
            // in the same order. No range check is made here, so zero or negative ids pass through
            // as given.
            using (var _result = await operations.GetChapterListUsingGETWithHttpMessagesAsync(editionId, gradeId, subjectId, token, null, cancellationToken).ConfigureAwait(false))
            {
                return _result.Body;
            }
        }

        /// <param name='chapterId'>
        /// </param>
        /// <param name='degreeId'>
        /// </param>
        /// <param name='page'>
        /// </param>
        /// <param name='pageSize'>
        /// </param>
        /// <param name='sourceId'>
        /// </param>
        /// <param name='token'>
        /// </param>
        /// <param name='typeId'>
        /// </param>
        /// <param name='yearId'>
        /// </param>
        public static Cynebex.Web.Models.ResultGetQuestionListRsp GetChapterQuestionListUsingGET(this IClient operations, int chapterId, int? degreeId = default(int?), int? page = 1, int? pageSize = 10, int? sourceId = default(int?), string token = default(string), int? typeId = default(int?), int? yearId = default(int?))
        {
            // page defaults to 1 and pageSize to 10, while the other filters default to null.
            // GetChapterQuestionListUsingGET(5) forwards chapterId 5, page 1, pageSize 10 and null
            // for degreeId, sourceId, token, typeId and yearId. Because token sits between
            // sourceId and typeId, positional callers must count carefully; naming the arguments
            // avoids placing a string in the wrong slot.
            return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).GetChapterQuestionListUsingGETAsync(chapterId, degreeId, page, pageSize, sourceId, token, typeId, yearId), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

        /// <summary>
        /// This task-returning partner of GetChapterQuestionListUsingGET has the same defaults,
        /// with cancellationToken added last.
        /// </summary>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultGetQuestionListRsp> GetChapterQuestionListUsingGETAsync(this IClient operations, int chapterId, int? degreeId = default(int?), int? page = 1, int? pageSize = 10, int? sourceId = default(int?), string token = default(string), int? typeId = default(int?), int? yearId = default(int?), CancellationToken cancellationToken = default(CancellationToken))
        {
            // All eight arguments are forwarded in declaration order, with null and
            // cancellationToken appended. An explicit null for page or pageSize is passed on as
            // null, not replaced by 1 or 10.
            using (var _result = await operations.GetChapterQuestionListUsingGETWithHttpMessagesAsync(chapterId, degreeId, page, pageSize, sourceId, token, typeId, yearId, null, cancellationToken).ConfigureAwait(false))
            {
                // The question list body is returned as deserialized, and this layer does no
                // paging arithmetic. Fetching more results means calling again with a higher page
                // value.
                return _result.Body;
            }
        }
    }
}
