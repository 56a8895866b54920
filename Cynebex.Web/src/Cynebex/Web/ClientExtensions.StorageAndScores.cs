namespace Cynebex.Web
{
    using Cynebex.Web.Models;
    using Microsoft.Rest;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Extension methods for Client.
    /// </summary>
    public static partial class ClientExtensions
    {
            /// <summary>
            /// 获取用户信息图片的上传url
            /// {
    /// "bizCode":0/1/255(成功/返回码含义定义在业务上层/服务端错误)
    /// "bizContent":{"url":"...","fileKey":"..."}
    /// }
    /// error-code发生时，response body是以下的json，status-code=200
    /// {
    ///   "result": {
    ///     "code": 0,
    ///     "message": "error description"
    ///   },
    ///   "request": {
    ///     "method": "GET",
    ///     "path": "..."
    ///   },
    ///   "time": "2017-06-09 10:46"
    /// }
            /// </summary>
            /// <remarks>
            /// bizCode:0/1/255(成功/返回码含义定义在业务上层/服务端错误)
            /// bizContent:{"url":"...","fileKey":"..."}
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='fileName'>
            /// 文件名
            /// </param>
            /// <param name='token'>
            /// Sso token
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
        public static async Task<ResultGetUploadUrlRsp> GetUserInfoUploadUrlUsingGETAsync(this IClient operations, string fileName, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            // ConfigureAwait(false) keeps the continuation off the caller's context, which the
            // blocking wrappers rely on. The custom headers argument is always null here. A server
            // error reported with status 200 arrives as a normal result, so callers must inspect
            // bizCode and result rather than expect an exception.
            using (var _result = await operations.GetUserInfoUploadUrlUsingGETWithHttpMessagesAsync(fileName, token, null, cancellationToken).ConfigureAwait(false))
            {
                // Only the deserialized body leaves the using block. The response wrapper and its
                // HTTP messages are disposed when the block exits, so headers and status are not
                // available to callers.
                return _result.Body;
            }
        }

        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='token'>
        /// Sso token
        /// </param>
        public static ResultVoid UnbindWechatUsingDELETE(this IClient operations, string token = default(string))
        {
            // The call is started on the thread pool through TaskScheduler.Default, so its
            // continuations never try to return to a captured synchronization context. Blocking on
            // it from a UI thread therefore cannot wait on itself. Unwrap is needed because the
            // lambda returns a Task, which makes StartNew produce a Task of a Task.
            // GetAwaiter().GetResult() rethrows the first exception as it was, not wrapped in an
            // AggregateException. CancellationToken.None means this blocking form cannot be
            // cancelled.
            return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).UnbindWechatUsingDELETEAsync(token), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='token'>
        /// Sso token
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async Task<ResultVoid> UnbindWechatUsingDELETEAsync(this IClient operations, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            // ConfigureAwait(false) and null custom headers, as in the other awaitable calls; the
            // cancellation token is passed through to the HTTP call.
            using (var _result = await operations.UnbindWechatUsingDELETEWithHttpMessagesAsync(token, null, cancellationToken).ConfigureAwait(false))
            {
                // The body is read before the response is disposed; nothing else from the response
                // is returned.
                return _result.Body;
            }
        }

        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='clientType'>
        /// 客户端类型：1-android-local，2-android-server，3-android-all，4-android-teacher
        /// </param>
        /// <param name='versionNumber'>
        /// 当前版本号
        /// </param>
        /// <param name='token'>
        /// Sso token
        /// </param>
        public static ResultCheckNewVersionRsp CheckNewVersionUsingGET(this IClient operations, int clientType, int versionNumber, string token = default(string))
        {
            // Same blocking pattern as the other synchronous wrappers: it runs on the thread pool,
            // unwraps the nested task and rethrows the first exception unwrapped. clientType is
            // passed through as given, with no check against the documented values 1 to 4.
            return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).CheckNewVersionUsingGETAsync(clientType, versionNumber, token), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='clientType'>
        /// 客户端类型：1-android-local，2-android-server，3-android-all，4-android-teacher
        /// </param>
        /// <param name='versionNumber'>
        /// 当前版本号
        /// </param>
        /// <param name='token'>
        /// Sso token
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async Task<ResultCheckNewVersionRsp> CheckNewVersionUsingGETAsync(this IClient operations, int clientType, int versionNumber, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            // Both version numbers are sent as given. Whether a newer version exists is decided by
            // the service, not here.
            using (var _result = await operations.CheckNewVersionUsingGETWithHttpMessagesAsync(clientType, versionNumber, token, null, cancellationToken).ConfigureAwait(false))
            {
                // The body is returned; the response wrapper is disposed on exit.
                return _result.Body;
            }
        }

        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='fileMd5Value'>
        /// 文件的md5值
        /// </param>
        /// <param name='token'>
        /// Sso token
        /// </param>
        public static ResultCheckFileExistInStorageRsp CheckCoursewareFileExistInStorageUsingGET(this IClient operations, string fileMd5Value, string token = default(string))
        {
            // Same blocking pattern; the checksum string is passed through unchanged, with no
            // check on its length or case.
            return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).CheckCoursewareFileExistInStorageUsingGETAsync(fileMd5Value, token), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='fileMd5Value'>
        /// 文件的md5值
        /// </param>
        /// <param name='token'>
        /// Sso token
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async Task<ResultCheckFileExistInStorageRsp> CheckCoursewareFileExistInStorageUsingGETAsync(this IClient operations, string fileMd5Value, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            // An existence check by checksum, so the caller supplies the hash value; this method
            // does not compute it.
            using (var _result = await operations.CheckCoursewareFileExistInStorageUsingGETWithHttpMessagesAsync(fileMd5Value, token, null, cancellationToken).ConfigureAwait(false))
            {
                // The body is returned; the response wrapper is disposed on exit.
                return _result.Body;
            }
        }

        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='fileMd5Value'>
        /// 文件的md5值
        /// </param>
        /// <param name='token'>
        /// Sso token
        /// </param>
        public static ResultCheckFileExistInStorageRsp CheckDiskFileExistInStorageUsingGET(this IClient operations, string fileMd5Value, string token = default(string))
        {
            // Same blocking pattern as the courseware check, but it reaches the disk-file
            // operation. Both return the same response type, so a mix-up between them would still
            // compile.
            return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).CheckDiskFileExistInStorageUsingGETAsync(fileMd5Value, token), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='fileMd5Value'>
        /// 文件的md5值
        /// </param>
        /// <param name='token'>
        /// Sso token
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async Task<ResultCheckFileExistInStorageRsp> CheckDiskFileExistInStorageUsingGETAsync(this IClient operations, string fileMd5Value, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            // Same shape as the courseware check, but it calls the disk-file operation.
            using (var _result = await operations.CheckDiskFileExistInStorageUsingGETWithHttpMessagesAsync(fileMd5Value, token, null, cancellationToken).ConfigureAwait(false))
            {
                // The body is returned; the response wrapper is disposed on exit.
                return _result.Body;
            }
        }

        /// <summary>
        /// 保存小组成绩
        /// </summary>
        /// <remarks>
        /// checkedCountpmCount
        /// 点名人数/到勤人数
        /// questionCount
        /// 提问次数
        /// rank
        /// 最终等级
        /// remark
        /// 备注
        /// scoreInfoBeanList
        /// 评分项列表 (不是必填)。{"itemId":,"checkedCount":,"specificScore":}
        /// sign
        /// 点名签到纪录 0-未答到，1-普通到答，2-迟到
        /// speakCount
        /// 发言次数
        /// submitTime
        /// 提交成绩的时间戳
        /// </remarks>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='token'>
        /// Sso token
        /// </param>
        public static ResultVoid SaveGroupScoreUsingPOST(this IClient operations, SaveGroupScoreReq req, string token = default(string))
        {
            // Same blocking pattern. req is handed on as given; this wrapper adds no null check or
            // validation.
            return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).SaveGroupScoreUsingPOSTAsync(req, token), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

        /// <summary>
        /// 保存小组成绩
        /// </summary>
        /// <remarks>
        /// checkedCountpmCount
        /// 点名人数/到勤人数
        /// questionCount
        /// 提问次数
        /// rank
        /// 最终等级
        /// remark
        /// 备注
        /// scoreInfoBeanList
        /// 评分项列表 (不是必填)。{"itemId":,"checkedCount":,"specificScore":}
        /// sign
        /// 点名签到纪录 0-未答到，1-普通到答，2-迟到
        /// speakCount
        /// 发言次数
        /// submitTime
        /// 提交成绩的时间戳
        /// </remarks>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='token'>
        /// Sso token
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async Task<ResultVoid> SaveGroupScoreUsingPOSTAsync(this IClient operations, SaveGroupScoreReq req, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            // The request object is sent as the POST payload. scoreInfoBeanList is documented as
            // optional, so it may be left unset.
            using (var _result = await operations.SaveGroupScoreUsingPOSTWithHttpMessagesAsync(req, token, null, cancellationToken).ConfigureAwait(false))
            {
                // The result type carries no payload, so the body holds only the status fields.
                return _result.Body;
            }
        }

        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='token'>
        /// Sso token
        /// </param>
        public static ResultGetGroupScoreRsp GetGroupScoreRecordListUsingGET(this IClient operations, string token = default(string))
        {
            // Same blocking pattern; the only input is the optional token.
            return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).GetGroupScoreRecordListUsingGETAsync(token), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='token'>
        /// Sso token
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async Task<ResultGetGroupScoreRsp> GetGroupScoreRecordListUsingGETAsync(this IClient operations, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            // ConfigureAwait(false) and null custom headers, as elsewhere; the list is scoped only
            // by the token.
            using (var _result = await operations.GetGroupScoreRecordListUsingGETWithHttpMessagesAsync(token, null, cancellationToken).ConfigureAwait(false))
            {
                // The body is returned; the response wrapper is disposed on exit.
                return _result.Body;
            }
        }

        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='token'>
        /// Sso token
        /// </param>
        public static ResultStartLiveRsp StartLiveUsingPOST(this IClient operations, string token = default(string))
        {
            // Same blocking pattern. It offers no cancellation, so a caller that needs to abandon
            // starting a session should use the awaitable form.
            return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).StartLiveUsingPOSTAsync(token), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='token'>
        /// Sso token
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async Task<ResultStartLiveRsp> StartLiveUsingPOSTAsync(this IClient operations, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            // A POST that starts a session. Each call is a separate request, and this wrapper does
            // nothing to guard against repeated calls.
            using (var _result = await operations.StartLiveUsingPOSTWithHttpMessagesAsync(token, null, cancellationToken).ConfigureAwait(false))
            {
                // The body is returned; the response wrapper is disposed on exit.
                return _result.Body;
            }
        }
    }
}
