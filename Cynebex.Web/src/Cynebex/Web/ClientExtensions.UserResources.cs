namespace Cynebex.Web
{
    using Microsoft.Rest;
    using Models;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Extension methods for Client.
    /// </summary>
    public static partial class ClientExtensions
    {
            /// <summary>
            /// 获取用户文档列表
            /// </summary>
            /// <remarks>
            /// 获取用户文档列表
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='createTime'>
            /// </param>
            /// <param name='drawingName'>
            /// </param>
            /// <param name='token'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultGetUserDrawingListRsp> GetUserDrawingListUsingGETAsync(this IClient operations, System.DateTime? createTime = default(System.DateTime?), string drawingName = default(string), string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            // ConfigureAwait(false) lets the continuation resume on any pool thread instead of the
            // caller's context. The blocking wrappers in this class rely on that as well, so keep
            // it on every await here. The call passes null for custom headers, so only what the
            // generated operation sets itself is sent. Any exception it throws for a failed
            // request or an unreadable response propagates unchanged to the caller.
            using (var _result = await operations.GetUserDrawingListUsingGETWithHttpMessagesAsync(createTime, drawingName, token, null, cancellationToken).ConfigureAwait(false))
            {
                // The using block disposes the response wrapper, with its request and response
                // messages, once this return has been evaluated. Only the deserialized Body model
                // leaves the method, so callers never see status codes or headers and never own
                // anything that needs disposing. A null createTime or drawingName is passed
                // through as given, not replaced by a default here.
                return _result.Body;
            }
        }

            /// <summary>
            /// 获取OssToken
            /// </summary>
            /// <remarks>
            /// 获取OssToken
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='objectName'>
            /// </param>
            /// <param name='token'>
            /// </param>
        public static Cynebex.Web.Models.ResultGetOssTokenRsp GetUserDrawingOssTokenUsingGET(this IClient operations, string objectName = default(string), string token = default(string))
        {
            // The blocking wrapper starts the asynchronous call on the thread pool through
            // TaskScheduler.Default, so it never runs under the caller's SynchronizationContext.
            // Blocking on it from a UI or classic ASP.NET thread therefore cannot deadlock waiting
            // for a continuation that needs that same thread. Unwrap turns the Task of Task
            // returned by StartNew into a single task for the response. Without it, GetResult
            // would hand back the inner task instead of the model. GetAwaiter().GetResult()
            // rethrows the first failure as it was thrown, not wrapped in an AggregateException,
            // so callers catch the same exception types as with the asynchronous form. The client
            // is passed as the state argument rather than captured, and CancellationToken.None
            // means a blocking caller has no way to cancel the request once it has started.
            return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).GetUserDrawingOssTokenUsingGETAsync(objectName, token), operations, System.Threading.CancellationToken.None, System.Threading.Tasks.TaskCreationOptions.None, System.Threading.Tasks.TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

            /// <summary>
            /// 获取OssToken
            /// </summary>
            /// <remarks>
            /// 获取OssToken
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='objectName'>
            /// </param>
            /// <param name='token'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultGetOssTokenRsp> GetUserDrawingOssTokenUsingGETAsync(this IClient operations, string objectName = default(string), string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            // Same pattern as the drawing list: the context is not captured, no extra headers are
            // sent, and failures surface as exceptions from the generated operation. objectName
            // and token may both be null because of their defaults. Any check on them happens in
            // the operation, not here.
            using (var _result = await operations.GetUserDrawingOssTokenUsingGETWithHttpMessagesAsync(objectName, token, null, cancellationToken).ConfigureAwait(false))
            {
                // Only the body model is returned. The HTTP wrapper is disposed when the using
                // block exits.
                return _result.Body;
            }
        }

            /// <summary>
            /// 分享
            /// </summary>
            /// <remarks>
            /// 分享
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='req'>
            /// </param>
            /// <param name='token'>
            /// </param>
        public static Cynebex.Web.Models.ResultShareUserDrawingRsp ShareUserDrawingUsingPOST(this IClient operations, Cynebex.Web.Models.ShareUserDrawingReq req, string token = default(string))
        {
            // Blocking form of the drawing share call. It runs on the thread pool to avoid context
            // deadlocks and blocks until the response arrives. req has no default and must be
            // supplied by the caller, while token may be omitted.
            return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).ShareUserDrawingUsingPOSTAsync(req, token), operations, System.Threading.CancellationToken.None, System.Threading.Tasks.TaskCreationOptions.None, System.Threading.Tasks.TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

            /// <summary>
            /// 分享
            /// </summary>
            /// <remarks>
            /// 分享
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='req'>
            /// </param>
            /// <param name='token'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultShareUserDrawingRsp> ShareUserDrawingUsingPOSTAsync(this IClient operations, Cynebex.Web.Models.ShareUserDrawingReq req, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            // The request model is forwarded untouched. This wrapper neither serializes nor
            // validates it, so whatever the generated operation does with a null req applies here.
            using (var _result = await operations.ShareUserDrawingUsingPOSTWithHttpMessagesAsync(req, token, null, cancellationToken).ConfigureAwait(false))
            {
                return _result.Body;
            }
        }

            /// <summary>
            /// 获取UploadUrl
            /// </summary>
            /// <remarks>
            /// 获取UploadUrl
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='fileName'>
            /// </param>
            /// <param name='token'>
            /// </param>
        public static Cynebex.Web.Models.ResultGetUploadUrlRsp GetUserDrawingUploadUrlUsingGET(this IClient operations, string fileName, string token = default(string))
        {
            // fileName is the one required argument, since it has no default. The blocking call
            // follows the same thread-pool and unwrap pattern as the other wrappers, and errors
            // are rethrown without AggregateException wrapping.
            return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).GetUserDrawingUploadUrlUsingGETAsync(fileName, token), operations, System.Threading.CancellationToken.None, System.Threading.Tasks.TaskCreationOptions.None, System.Threading.Tasks.TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

            /// <summary>
            /// 获取UploadUrl
            /// </summary>
            /// <remarks>
            /// 获取UploadUrl
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='fileName'>
            /// </param>
            /// <param name='token'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultGetUploadUrlRsp> GetUserDrawingUploadUrlUsingGETAsync(this IClient operations, string fileName, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            // The upload address comes back inside the result model. Nothing is uploaded by this
            // call itself; it only asks the service for where to upload.
            using (var _result = await operations.GetUserDrawingUploadUrlUsingGETWithHttpMessagesAsync(fileName, token, null, cancellationToken).ConfigureAwait(false))
            {
                return _result.Body;
            }
        }

            /// <summary>
            /// 获取用户信息
            /// </summary>
            /// <remarks>
            /// 获取用户信息
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='token'>
            /// </param>
        public static Cynebex.Web.Models.ResultGetUserInfoRsp GetUserInfoUsingGET(this IClient operations, string token)
        {
            // Unlike most calls here, token has no default, so callers must pass it explicitly,
            // even if only as null. The blocking call runs on TaskScheduler.Default so it does not
            // wait on the caller's context.
            return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).GetUserInfoUsingGETAsync(token), operations, System.Threading.CancellationToken.None, System.Threading.Tasks.TaskCreationOptions.None, System.Threading.Tasks.TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

            /// <summary>
            /// 获取用户信息
            /// </summary>
            /// <remarks>
            /// 获取用户信息
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='token'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultGetUserInfoRsp> GetUserInfoUsingGETAsync(this IClient operations, string token, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The token is forwarded as given, and the response wrapper is disposed after the body
            // is read.
            using (var _result = await operations.GetUserInfoUsingGETWithHttpMessagesAsync(token, null, cancellationToken).ConfigureAwait(false))
            {
                return _result.Body;
            }
        }

            /// <summary>
            /// 更新用户信息
            /// </summary>
            /// <remarks>
            /// 更新用户信息
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='req'>
            /// </param>
            /// <param name='token'>
            /// </param>
        public static Cynebex.Web.Models.ResultVoid UpdateUserInfoUsingPUT(this IClient operations, Cynebex.Web.Models.UpdateUserInfoReq req, string token = default(string))
        {
            // Blocking profile update. The result type is ResultVoid, so success or failure has to
            // be read from the returned model or from a thrown exception, not from any payload.
            return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).UpdateUserInfoUsingPUTAsync(req, token), operations, System.Threading.CancellationToken.None, System.Threading.Tasks.TaskCreationOptions.None, System.Threading.Tasks.TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

            /// <summary>
            /// 更新用户信息
            /// </summary>
            /// <remarks>
            /// 更新用户信息
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='req'>
            /// </param>
            /// <param name='token'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultVoid> UpdateUserInfoUsingPUTAsync(this IClient operations, Cynebex.Web.Models.UpdateUserInfoReq req, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            // The awaited response is disposed before the caller sees the ResultVoid body, so no
            // HTTP state outlives this method.
            using (var _result = await operations.UpdateUserInfoUsingPUTWithHttpMessagesAsync(req, token, null, cancellationToken).ConfigureAwait(false))
            {
                return _result.Body;
            }
        }

            /// <summary>
            /// 更新用户手机号
            /// </summary>
            /// <remarks>
            /// 更新用户手机号
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='req'>
            /// </param>
            /// <param name='token'>
            /// </param>
        public static Cynebex.Web.Models.ResultVoid UpdateUserPhoneUsingPUT(this IClient operations, Cynebex.Web.Models.UpdateUserPhoneReq req, string token = default(string))
        {
            // Blocking phone update. It follows the same pattern as the profile update: req is
            // required, token is optional, and cancellation is not possible.
            return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).UpdateUserPhoneUsingPUTAsync(req, token), operations, System.Threading.CancellationToken.None, System.Threading.Tasks.TaskCreationOptions.None, System.Threading.Tasks.TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

            /// <summary>
            /// 更新用户手机号
            /// </summary>
            /// <remarks>
            /// 更新用户手机号
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='req'>
            /// </param>
            /// <param name='token'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultVoid> UpdateUserPhoneUsingPUTAsync(this IClient operations, Cynebex.Web.Models.UpdateUserPhoneReq req, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            // The request model goes straight to the generated operation, and the context is not
            // captured on resume.
            using (var _result = await operations.UpdateUserPhoneUsingPUTWithHttpMessagesAsync(req, token, null, cancellationToken).ConfigureAwait(false))
            {
                return _result.Body;
            }
        }

            /// <summary>
            /// 删除用户回收站文件
            /// </summary>
            /// <remarks>
            /// 删除用户回收站文件
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='recycleId'>
            /// </param>
            /// <param name='token'>
            /// </param>
        public static Cynebex.Web.Models.ResultVoid DeleteUserRecycleFileUsingDELETE(this IClient operations, string recycleId, string token = default(string))
        {
            // Deletes a single recycle entry by recycleId, which is required. The blocking call
            // runs on the pool and rethrows the first error unwrapped.
            return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).DeleteUserRecycleFileUsingDELETEAsync(recycleId, token), operations, System.Threading.CancellationToken.None, System.Threading.Tasks.TaskCreationOptions.None, System.Threading.Tasks.TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

            /// <summary>
            /// 删除用户回收站文件
            /// </summary>
            /// <remarks>
            /// 删除用户回收站文件
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='recycleId'>
            /// </param>
            /// <param name='token'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultVoid> DeleteUserRecycleFileUsingDELETEAsync(this IClient operations, string recycleId, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            // recycleId is passed through unchanged. An empty or unknown id is left to the
            // generated operation and the service to reject.
            using (var _result = await operations.DeleteUserRecycleFileUsingDELETEWithHttpMessagesAsync(recycleId, token, null, cancellationToken).ConfigureAwait(false))
            {
                return _result.Body;
            }
        }

            /// <summary>
            /// 清空用户回收站文件
            /// </summary>
            /// <remarks>
            /// 清空用户回收站文件
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='token'>
            /// </param>
        public static Cynebex.Web.Models.ResultVoid ClearUserRecycleFileUsingDELETE(this IClient operations, string token = default(string))
        {
            // Takes only a token, so the call applies to everything the token's user has in the
            // recycle bin. The blocking wait is done off the caller's context.
            return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).ClearUserRecycleFileUsingDELETEAsync(token), operations, System.Threading.CancellationToken.None, System.Threading.Tasks.TaskCreationOptions.None, System.Threading.Tasks.TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

            /// <summary>
            /// 清空用户回收站文件
            /// </summary>
            /// <remarks>
            /// 清空用户回收站文件
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='token'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultVoid> ClearUserRecycleFileUsingDELETEAsync(this IClient operations, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            // The whole clear is one request, and the body read from it is returned after the
            // response is disposed.
            using (var _result = await operations.ClearUserRecycleFileUsingDELETEWithHttpMessagesAsync(token, null, cancellationToken).ConfigureAwait(false))
            {
                return _result.Body;
            }
        }

            /// <summary>
            /// 获取用户回收站文件列表
            /// </summary>
            /// <remarks>
            /// 获取用户回收站文件列表
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='curPage'>
            /// </param>
            /// <param name='origin'>
            /// </param>
            /// <param name='pageSize'>
            /// </param>
            /// <param name='token'>
            /// </param>
        public static Cynebex.Web.Models.ResultGetUserRecycleFileListRsp GetUserRecycleFileListUsingGET(this IClient operations, int? curPage = 1, int? origin = default(int?), int? pageSize = 20, string token = default(string))
        {
            // The defaults request page 1 with 20 entries. Passing null explicitly for curPage or
            // pageSize forwards null rather than these defaults, because C# applies default values
            // only when an argument is omitted. origin defaults to null.
            return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).GetUserRecycleFileListUsingGETAsync(curPage, origin, pageSize, token), operations, System.Threading.CancellationToken.None, System.Threading.Tasks.TaskCreationOptions.None, System.Threading.Tasks.TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

            /// <summary>
            /// 获取用户回收站文件列表
            /// </summary>
            /// <remarks>
            /// 获取用户回收站文件列表
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='curPage'>
            /// </param>
            /// <param name='origin'>
            /// </param>
            /// <param name='pageSize'>
            /// </param>
            /// <param name='token'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultGetUserRecycleFileListRsp> GetUserRecycleFileListUsingGETAsync(this IClient operations, int? curPage = 1, int? origin = default(int?), int? pageSize = 20, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            // The paging values reach the generated operation exactly as received. This wrapper
            // does not check for zero, negative or oversized pages.
            using (var _result = await operations.GetUserRecycleFileListUsingGETWithHttpMessagesAsync(curPage, origin, pageSize, token, null, cancellationToken).ConfigureAwait(false))
            {
                return _result.Body;
            }
        }

            /// <summary>
            /// 恢复用户回收站文件
            /// </summary>
            /// <remarks>
            /// 恢复用户回收站文件
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='req'>
            /// </param>
            /// <param name='token'>
            /// </param>
        public static Cynebex.Web.Models.ResultVoid RecoveryUserRecycleFileUsingPOST(this IClient operations, Cynebex.Web.Models.RecoveryUserRecycleFileReq req, string token = default(string))
        {
            // Blocking restore of recycle entries described by req. It uses the same thread-pool,
            // unwrap and exception pattern as the other blocking wrappers.
            return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).RecoveryUserRecycleFileUsingPOSTAsync(req, token), operations, System.Threading.CancellationToken.None, System.Threading.Tasks.TaskCreationOptions.None, System.Threading.Tasks.TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

            /// <summary>
            /// 恢复用户回收站文件
            /// </summary>
            /// <remarks>
            /// 恢复用户回收站文件
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='req'>
            /// </param>
            /// <param name='token'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultVoid> RecoveryUserRecycleFileUsingPOSTAsync(this IClient operations, Cynebex.Web.Models.RecoveryUserRecycleFileReq req, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            // Returns only the ResultVoid body. The response wrapper is disposed on exit.
            using (var _result = await operations.RecoveryUserRecycleFileUsingPOSTWithHttpMessagesAsync(req, token, null, cancellationToken).ConfigureAwait(false))
            {
                return _result.Body;
            }
        }

            /// <summary>
            /// 绑定资源
            /// </summary>
            /// <remarks>
            /// 绑定资源
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='req'>
            /// </param>
            /// <param name='token'>
            /// </param>
        public static Cynebex.Web.Models.ResultVoid BindResourceUsingPOST(this IClient operations, Cynebex.Web.Models.BindResourceReq req, string token = default(string))
        {
            // Blocking bind call. req is required, and the wait runs without the caller's
            // synchronization context.
            return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).BindResourceUsingPOSTAsync(req, token), operations, System.Threading.CancellationToken.None, System.Threading.Tasks.TaskCreationOptions.None, System.Threading.Tasks.TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

            /// <summary>
            /// 绑定资源
            /// </summary>
            /// <remarks>
            /// 绑定资源
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='req'>
            /// </param>
            /// <param name='token'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultVoid> BindResourceUsingPOSTAsync(this IClient operations, Cynebex.Web.Models.BindResourceReq req, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            // The request model is forwarded untouched. Nothing here checks for duplicate binds;
            // any such rule lives behind the generated operation.
            using (var _result = await operations.BindResourceUsingPOSTWithHttpMessagesAsync(req, token, null, cancellationToken).ConfigureAwait(false))
            {
                return _result.Body;
            }
        }

            /// <summary>
            /// 更新用户资源信息
            /// </summary>
            /// <remarks>
            /// 更新用户资源信息
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='req'>
            /// </param>
            /// <param name='token'>
            /// </param>
        public static Cynebex.Web.Models.ResultVoid UpdateUserResourceInfoUsingPUT(this IClient operations, Cynebex.Web.Models.UpdateUserResourceReq req, string token = default(string))
        {
            // Blocking resource update. Cancellation is fixed to None on this path.
            return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).UpdateUserResourceInfoUsingPUTAsync(req, token), operations, System.Threading.CancellationToken.None, System.Threading.Tasks.TaskCreationOptions.None, System.Threading.Tasks.TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

            /// <summary>
            /// 更新用户资源信息
            /// </summary>
            /// <remarks>
            /// 更新用户资源信息
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='req'>
            /// </param>
            /// <param name='token'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultVoid> UpdateUserResourceInfoUsingPUTAsync(this IClient operations, Cynebex.Web.Models.UpdateUserResourceReq req, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            // Same await pattern as the other calls: no context capture, no extra headers, and the
            // response is disposed after the body is taken.
            using (var _result = await operations.UpdateUserResourceInfoUsingPUTWithHttpMessagesAsync(req, token, null, cancellationToken).ConfigureAwait(false))
            {
                return _result.Body;
            }
        }

            /// <summary>
            /// 删除文件
            /// </summary>
            /// <remarks>
            /// 删除文件
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='resourceId'>
            /// </param>
            /// <param name='token'>
            /// </param>
        public static Cynebex.Web.Models.ResultVoid DeleteUserResourceUsingDELETE(this IClient operations, string resourceId, string token = default(string))
        {
            // Deletes by resourceId, which is required. Errors surface as the original exception
            // instead of an AggregateException.
            return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).DeleteUserResourceUsingDELETEAsync(resourceId, token), operations, System.Threading.CancellationToken.None, System.Threading.Tasks.TaskCreationOptions.None, System.Threading.Tasks.TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

            /// <summary>
            /// 删除文件
            /// </summary>
            /// <remarks>
            /// 删除文件
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='resourceId'>
            /// </param>
            /// <param name='token'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultVoid> DeleteUserResourceUsingDELETEAsync(this IClient operations, string resourceId, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            // resourceId is forwarded unchanged. Empty or null values are not filtered here.
            using (var _result = await operations.DeleteUserResourceUsingDELETEWithHttpMessagesAsync(resourceId, token, null, cancellationToken).ConfigureAwait(false))
            {
                return _result.Body;
            }
        }

            /// <summary>
            /// 获取资源列表
            /// </summary>
            /// <remarks>
            /// 获取资源列表
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='curPage'>
            /// </param>
            /// <param name='pageSize'>
            /// </param>
            /// <param name='parentId'>
            /// </param>
            /// <param name='token'>
            /// </param>
        public static Cynebex.Web.Models.ResultGetUserResourceListRsp GetUserResourceListUsingGET(this IClient operations, int? curPage = 1, int? pageSize = 20, string parentId = default(string), string token = default(string))
        {
            // Like the recycle list, this defaults to page 1 with 20 entries. An explicit null for
            // either is forwarded as null. parentId defaults to null and is passed through as is.
            return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).GetUserResourceListUsingGETAsync(curPage, pageSize, parentId, token), operations, System.Threading.CancellationToken.None, System.Threading.Tasks.TaskCreationOptions.None, System.Threading.Tasks.TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

            /// <summary>
            /// 获取资源列表
            /// </summary>
            /// <remarks>
            /// 获取资源列表
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='curPage'>
            /// </param>
            /// <param name='pageSize'>
            /// </param>
            /// <param name='parentId'>
            /// </param>
            /// <param name='token'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultGetUserResourceListRsp> GetUserResourceListUsingGETAsync(this IClient operations, int? curPage = 1, int? pageSize = 20, string parentId = default(string), string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            // The arguments are forwarded in the order curPage, pageSize, parentId, token, which
            // differs from the recycle list's order. Keep positional calls to each generated
            // operation matched to its own order.
            using (var _result = await operations.GetUserResourceListUsingGETWithHttpMessagesAsync(curPage, pageSize, parentId, token, null, cancellationToken).ConfigureAwait(false))
            {
                return _result.Body;
            }
        }

            /// <summary>
            /// 分享
            /// </summary>
            /// <remarks>
            /// 分享
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='req'>
            /// </param>
            /// <param name='token'>
            /// </param>
        public static Cynebex.Web.Models.ResultShareUserResourceRsp ShareUserResourceUsingPOST(this IClient operations, Cynebex.Web.Models.ShareUserResourceReq req, string token = default(string))
        {
            // Blocking resource share. The result model differs from the drawing share, so the two
            // calls are not interchangeable.
            return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).ShareUserResourceUsingPOSTAsync(req, token), operations, System.Threading.CancellationToken.None, System.Threading.Tasks.TaskCreationOptions.None, System.Threading.Tasks.TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

            /// <summary>
            /// 分享
            /// </summary>
            /// <remarks>
            /// 分享
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='req'>
            /// </param>
            /// <param name='token'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultShareUserResourceRsp> ShareUserResourceUsingPOSTAsync(this IClient operations, Cynebex.Web.Models.ShareUserResourceReq req, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            // The response wrapper is disposed once the share result body has been read.
            using (var _result = await operations.ShareUserResourceUsingPOSTWithHttpMessagesAsync(req, token, null, cancellationToken).ConfigureAwait(false))
            {
                return _result.Body;
            }
        }

            /// <summary>
            /// 删除用户分享文件
            /// </summary>
            /// <remarks>
            /// 删除用户分享文件
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='shareId'>
            /// </param>
            /// <param name='token'>
            /// </param>
        public static Cynebex.Web.Models.ResultVoid DeleteUserShareUsingDELETE(this IClient operations, string shareId, string token = default(string))
        {
            // Deletes a share by shareId, which is required. The blocking call runs on the pool to
            // avoid context deadlocks.
            return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).DeleteUserShareUsingDELETEAsync(shareId, token), operations, System.Threading.CancellationToken.None, System.Threading.Tasks.TaskCreationOptions.None, System.Threading.Tasks.TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

            /// <summary>
            /// 删除用户分享文件
            /// </summary>
            /// <remarks>
            /// 删除用户分享文件
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='shareId'>
            /// </param>
            /// <param name='token'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultVoid> DeleteUserShareUsingDELETEAsync(this IClient operations, string shareId, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            // shareId goes to the generated operation as given.
            using (var _result = await operations.DeleteUserShareUsingDELETEWithHttpMessagesAsync(shareId, token, null, cancellationToken).ConfigureAwait(false))
            {
                return _result.Body;
            }
        }

            /// <summary>
            /// 获取分享文件列表
            /// </summary>
            /// <remarks>
            /// 获取分享文件列表
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='origin'>
            /// </param>
            /// <param name='token'>
            /// </param>
        public static Cynebex.Web.Models.ResultGetUserShareListRsp GetUserShareListUsingGET(this IClient operations, int? origin = default(int?), string token = default(string))
        {
            // origin defaults to null and is forwarded as is. The blocking form cannot be
            // cancelled.
            return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).GetUserShareListUsingGETAsync(origin, token), operations, System.Threading.CancellationToken.None, System.Threading.Tasks.TaskCreationOptions.None, System.Threading.Tasks.TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

            /// <summary>
            /// 获取分享文件列表
            /// </summary>
            /// <remarks>
            /// 获取分享文件列表
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='origin'>
            /// </param>
            /// <param name='token'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultGetUserShareListRsp> GetUserShareListUsingGETAsync(this IClient operations, int? origin = default(int?), string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            // The list body is returned and the HTTP response is disposed.
            using (var _result = await operations.GetUserShareListUsingGETWithHttpMessagesAsync(origin, token, null, cancellationToken).ConfigureAwait(false))
            {
                return _result.Body;
            }
        }

            /// <summary>
            /// 获取我收到的分享文件列表
            /// </summary>
            /// <remarks>
            /// 获取我收到的分享文件列表
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='token'>
            /// </param>
        public static Cynebex.Web.Models.ResultGetUserShareListRsp GetMineUserShareListUsingGET(this IClient operations, string token = default(string))
        {
            // Returns the same result type as the share list call but takes no filter, only the
            // token.
            return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).GetMineUserShareListUsingGETAsync(token), operations, System.Threading.CancellationToken.None, System.Threading.Tasks.TaskCreationOptions.None, System.Threading.Tasks.TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

            /// <summary>
            /// 获取我收到的分享文件列表
            /// </summary>
            /// <remarks>
            /// 获取我收到的分享文件列表
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='token'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultGetUserShareListRsp> GetMineUserShareListUsingGETAsync(this IClient operations, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            // No arguments other than token are sent, and the response is disposed after reading.
            using (var _result = await operations.GetMineUserShareListUsingGETWithHttpMessagesAsync(token, null, cancellationToken).ConfigureAwait(false))
            {
                return _result.Body;
            }
        }

            /// <summary>
            /// 领取分享
            /// </summary>
            /// <remarks>
            /// 领取分享
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='confirm'>
            /// </param>
            /// <param name='shareId'>
            /// </param>
            /// <param name='parentId'>
            /// </param>
            /// <param name='token'>
            /// </param>
        public static Cynebex.Web.Models.ResultVoid ReceiveMineUserShareUsingPOST(this IClient operations, bool confirm, string shareId, string parentId = default(string), string token = default(string))
        {
            // confirm and shareId are required, while parentId and token are optional. The
            // blocking wait runs on TaskScheduler.Default and rethrows errors unwrapped.
            return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).ReceiveMineUserShareUsingPOSTAsync(confirm, shareId, parentId, token), operations, System.Threading.CancellationToken.None, System.Threading.Tasks.TaskCreationOptions.None, System.Threading.Tasks.TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

            /// <summary>
            /// 领取分享
            /// </summary>
            /// <remarks>
            /// 领取分享
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='confirm'>
            /// </param>
            /// <param name='shareId'>
            /// </param>
            /// <param name='parentId'>
            /// </param>
            /// <param name='token'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultVoid> ReceiveMineUserShareUsingPOSTAsync(this IClient operations, bool confirm, string shareId, string parentId = default(string), string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            // The four arguments are forwarded in order. confirm is a plain bool, so it is always
            // sent with a value and never as null.
            using (var _result = await operations.ReceiveMineUserShareUsingPOSTWithHttpMessagesAsync(confirm, shareId, parentId, token, null, cancellationToken).ConfigureAwait(false))
            {
                // Only the ResultVoid body is returned, after the response wrapper is disposed.
                return _result.Body;
            }
        }

            /// <summary>
            /// 获取用户头像UploadUrl
            /// </summary>
            /// <remarks>
            /// 获取用户头像的UploadUrl，上传后回调updateUserInfo
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='fileName'>
            /// </param>
            /// <param name='token'>
            /// </param>
        public static Cynebex.Web.Models.ResultGetUploadUrlRsp GetUserInfoUploadUrlUsingGET(this IClient operations, string fileName, string token = default(string))
        {
            // fileName is required. This blocking call uses the same thread-pool and unwrap
            // pattern as the other wrappers, and it returns the same upload-address model as the
            // drawing upload call.
            return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).GetUserInfoUploadUrlUsingGETAsync(fileName, token), operations, System.Threading.CancellationToken.None, System.Threading.Tasks.TaskCreationOptions.None, System.Threading.Tasks.TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
        }

    }
}
