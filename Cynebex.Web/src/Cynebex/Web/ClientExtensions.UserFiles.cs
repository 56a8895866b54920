namespace Cynebex.Web 
{
    using Cynebex.Web.Models;
    using Microsoft.Rest;
    using Newtonsoft.Json;
    using System;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Runtime;
    using System.Threading;
    using System.Threading.Tasks;

    public static partial class ClientExtensions
    {

        /// <summary>
        /// 获取课件列表
        /// </summary>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='name'>
        /// 课件名称,模糊查询
        /// </param>
        /// <param name='orderBy'>
        /// 排序 1文件名 2创建时间
        /// </param>
        /// <param name='orderType'>
        /// 1 降序 2 正序
        /// </param>
        /// <param name='parentId'>
        /// 父目录ID
        /// </param>
        /// <param name='token'>
        /// 令牌
        /// </param>
        /// <param name='type'>
        /// 类型
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultGetCoursewareListRsp> GetCoursewareListUsingGETAsync(this Cynebex.Web.IClient operations, string name = default(string), int? orderBy = default(int?), int? orderType = default(int?), string parentId = default(string), string token = default(string), int? type = default(int?), System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // ConfigureAwait(false) lets the rest of this method run on any thread, which is what
            // the thread-pool hop in the blocking forms relies on. The null argument sends no
            // custom headers.
            using (var _result = await operations.GetCoursewareListUsingGETWithHttpMessagesAsync(name, orderBy, orderType, parentId, token, type, null, cancellationToken).ConfigureAwait(false))
            {
                // Only the deserialized Body leaves the using block. The HttpOperationResponse,
                // with its request and response messages, is disposed on return, so callers cannot
                // read status codes or headers from these extension methods.
                return _result.Body;
            }
        }

        /// <summary>
        /// 给用户分享课件 包括发送短信 发送票据等功能
        /// </summary>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='req'>
        /// 请求实体
        /// </param>
        /// <param name='token'>
        /// 票据
        /// </param>
        public static Cynebex.Web.Models.ResultShareCoursewareRsp ShareCoursewareUsingPOST(this Cynebex.Web.IClient operations, Cynebex.Web.Models.ShareCoursewareReq req, string token = default(string))
        {
            // The blocking forms start the asynchronous call on the thread pool through
            // TaskScheduler.Default, so its awaits never try to resume on the caller's
            // synchronization context. Blocking on that context directly, as on a UI thread or a
            // classic ASP.NET request thread, could deadlock. Unwrap turns the Task<Task<T>> from
            // StartNew into the inner Task<T>. GetAwaiter().GetResult() then rethrows the first
            // exception itself rather than an AggregateException. Passing operations as the state
            // argument hands the client to the lambda as s.
            return System.Threading.Tasks.TaskExtensions.Unwrap(System.Threading.Tasks.Task.Factory.StartNew(s => ((Cynebex.Web.IClient)s).ShareCoursewareUsingPOSTAsync(req, token), operations, System.Threading.CancellationToken.None, System.Threading.Tasks.TaskCreationOptions.None, System.Threading.Tasks.TaskScheduler.Default)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// 给用户分享课件 包括发送短信 发送票据等功能
        /// </summary>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='req'>
        /// 请求实体
        /// </param>
        /// <param name='token'>
        /// 票据
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultShareCoursewareRsp> ShareCoursewareUsingPOSTAsync(this Cynebex.Web.IClient operations, Cynebex.Web.Models.ShareCoursewareReq req, string token = default(string), System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // Failures inside the WithHttpMessages call, such as transport errors or the runtime's
            // exceptions for unexpected status codes, pass out of this await unchanged. No
            // handling is added here.
            using (var _result = await operations.ShareCoursewareUsingPOSTWithHttpMessagesAsync(req, token, null, cancellationToken).ConfigureAwait(false))
            {
                // Body is the already deserialized ResultShareCoursewareRsp, so it stays usable
                // after the response is disposed.
                return _result.Body;
            }
        }

        /// <summary>
        /// 给用户分享课件(扫码登录场景) 发送票据等功能
        /// </summary>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='req'>
        /// 请求实体
        /// </param>
        /// <param name='token'>
        /// 票据
        /// </param>
        public static Cynebex.Web.Models.ResultShareCoursewareRsp ShareCoursewareQrcodeUsingPOST(this Cynebex.Web.IClient operations, Cynebex.Web.Models.ShareCoursewareQrcodeReq req, string token = default(string))
        {
            // This blocking wrapper follows the same pattern as the other sync forms. It runs on
            // the thread pool, cannot be cancelled, and rethrows the unwrapped exception. The
            // QR-code form takes ShareCoursewareQrcodeReq but returns the same
            // ResultShareCoursewareRsp as the plain share call.
            return System.Threading.Tasks.TaskExtensions.Unwrap(System.Threading.Tasks.Task.Factory.StartNew(s => ((Cynebex.Web.IClient)s).ShareCoursewareQrcodeUsingPOSTAsync(req, token), operations, System.Threading.CancellationToken.None, System.Threading.Tasks.TaskCreationOptions.None, System.Threading.Tasks.TaskScheduler.Default)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// 给用户分享课件(扫码登录场景) 发送票据等功能
        /// </summary>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='req'>
        /// 请求实体
        /// </param>
        /// <param name='token'>
        /// 票据
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultShareCoursewareRsp> ShareCoursewareQrcodeUsingPOSTAsync(this Cynebex.Web.IClient operations, Cynebex.Web.Models.ShareCoursewareQrcodeReq req, string token = default(string), System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // The null argument sends no custom headers. ConfigureAwait(false) keeps the
            // continuation off the caller's context.
            using (var _result = await operations.ShareCoursewareQrcodeUsingPOSTWithHttpMessagesAsync(req, token, null, cancellationToken).ConfigureAwait(false))
            {
                // The response wrapper is disposed when this returns; only the model object is
                // handed back.
                return _result.Body;
            }
        }

        /// <summary>
        /// 获取课件上传URL
        /// </summary>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='fileName'>
        /// 文件名称
        /// </param>
        /// <param name='token'>
        /// 令牌
        /// </param>
        public static Cynebex.Web.Models.ResultGetUploadUrlRsp GetCoursewareUploadUrlUsingGET(this Cynebex.Web.IClient operations, string fileName, string token = default(string))
        {
            // This runs on the thread pool with CancellationToken.None and blocks until the
            // upload-URL request finishes. fileName is required here, while token may be left
            // null.
            return System.Threading.Tasks.TaskExtensions.Unwrap(System.Threading.Tasks.Task.Factory.StartNew(s => ((Cynebex.Web.IClient)s).GetCoursewareUploadUrlUsingGETAsync(fileName, token), operations, System.Threading.CancellationToken.None, System.Threading.Tasks.TaskCreationOptions.None, System.Threading.Tasks.TaskScheduler.Default)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// 获取课件上传URL
        /// </summary>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='fileName'>
        /// 文件名称
        /// </param>
        /// <param name='token'>
        /// 令牌
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultGetUploadUrlRsp> GetCoursewareUploadUrlUsingGETAsync(this Cynebex.Web.IClient operations, string fileName, string token = default(string), System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // The courseware upload URL comes back as ResultGetUploadUrlRsp, the same model type
            // that GetDiskUploadUrlUsingGETAsync returns.
            using (var _result = await operations.GetCoursewareUploadUrlUsingGETWithHttpMessagesAsync(fileName, token, null, cancellationToken).ConfigureAwait(false))
            {
                // Only the body survives disposal of the HTTP response.
                return _result.Body;
            }
        }

        /// <summary>
        /// 解绑钉钉
        /// </summary>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='token'>
        /// 令牌
        /// </param>
        public static Cynebex.Web.Models.ResultVoid UnbindDingTalkUsingDELETE(this Cynebex.Web.IClient operations, string token = default(string))
        {
            // This blocking unbind cannot be cancelled once started. Any failure reaches the
            // caller as the original exception, not an AggregateException.
            return System.Threading.Tasks.TaskExtensions.Unwrap(System.Threading.Tasks.Task.Factory.StartNew(s => ((Cynebex.Web.IClient)s).UnbindDingTalkUsingDELETEAsync(token), operations, System.Threading.CancellationToken.None, System.Threading.Tasks.TaskCreationOptions.None, System.Threading.Tasks.TaskScheduler.Default)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// 解绑钉钉
        /// </summary>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='token'>
        /// 令牌
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultVoid> UnbindDingTalkUsingDELETEAsync(this Cynebex.Web.IClient operations, string token = default(string), System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // Only the token is sent; no other argument identifies the account being unbound.
            using (var _result = await operations.UnbindDingTalkUsingDELETEWithHttpMessagesAsync(token, null, cancellationToken).ConfigureAwait(false))
            {
                // ResultVoid carries only the result envelope. The caller must inspect it to learn
                // the outcome.
                return _result.Body;
            }
        }

        /// <summary>
        /// 获取用户云盘文件信息
        /// </summary>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='fileId'>
        /// 文件ID
        /// </param>
        /// <param name='token'>
        /// 令牌
        /// </param>
        public static Cynebex.Web.Models.ResultUserFileVo GetUserFileDetailUsingGET(this Cynebex.Web.IClient operations, string fileId, string token = default(string))
        {
            // This runs on the thread pool to avoid a context deadlock, then blocks the calling
            // thread until the file detail arrives.
            return System.Threading.Tasks.TaskExtensions.Unwrap(System.Threading.Tasks.Task.Factory.StartNew(s => ((Cynebex.Web.IClient)s).GetUserFileDetailUsingGETAsync(fileId, token), operations, System.Threading.CancellationToken.None, System.Threading.Tasks.TaskCreationOptions.None, System.Threading.Tasks.TaskScheduler.Default)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// 获取用户云盘文件信息
        /// </summary>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='fileId'>
        /// 文件ID
        /// </param>
        /// <param name='token'>
        /// 令牌
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultUserFileVo> GetUserFileDetailUsingGETAsync(this Cynebex.Web.IClient operations, string fileId, string token = default(string), System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // fileId is the only required argument here. Its value is passed through as given.
            using (var _result = await operations.GetUserFileDetailUsingGETWithHttpMessagesAsync(fileId, token, null, cancellationToken).ConfigureAwait(false))
            {
                // The returned ResultUserFileVo is detached from the disposed HTTP response.
                return _result.Body;
            }
        }

        /// <summary>
        /// 添加用户文件(用户调用此接口通知文件上传完成)
        /// </summary>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='req'>
        /// 请求对象
        /// </param>
        /// <param name='token'>
        /// 令牌
        /// </param>
        public static Cynebex.Web.Models.ResultIdRsp AddUserFileUsingPOST(this Cynebex.Web.IClient operations, Cynebex.Web.Models.AddUserFileReq req, string token = default(string))
        {
            // Per the summary, this call notifies the service that an upload has finished. It
            // should follow the upload to the URL returned by GetDiskUploadUrlUsingGET, not
            // precede it.
            return System.Threading.Tasks.TaskExtensions.Unwrap(System.Threading.Tasks.Task.Factory.StartNew(s => ((Cynebex.Web.IClient)s).AddUserFileUsingPOSTAsync(req, token), operations, System.Threading.CancellationToken.None, System.Threading.Tasks.TaskCreationOptions.None, System.Threading.Tasks.TaskScheduler.Default)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// 添加用户文件(用户调用此接口通知文件上传完成)
        /// </summary>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='req'>
        /// 请求对象
        /// </param>
        /// <param name='token'>
        /// 令牌
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultIdRsp> AddUserFileUsingPOSTAsync(this Cynebex.Web.IClient operations, Cynebex.Web.Models.AddUserFileReq req, string token = default(string), System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // The ResultIdRsp returned here holds the id of the newly added file, for later
            // update, copy, share or delete calls.
            using (var _result = await operations.AddUserFileUsingPOSTWithHttpMessagesAsync(req, token, null, cancellationToken).ConfigureAwait(false))
            {
                // Only the body leaves the using block.
                return _result.Body;
            }
        }

        /// <summary>
        /// 更新用户文件
        /// </summary>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='req'>
        /// 请求对象
        /// </param>
        /// <param name='token'>
        /// 令牌
        /// </param>
        public static Cynebex.Web.Models.ResultVoid UpdateUserFileInfoUsingPUT(this Cynebex.Web.IClient operations, Cynebex.Web.Models.UpdateUserFileInfoReq req, string token = default(string))
        {
            // The blocking update has the same thread-pool hop and non-cancellable wait as the
            // other sync forms.
            return System.Threading.Tasks.TaskExtensions.Unwrap(System.Threading.Tasks.Task.Factory.StartNew(s => ((Cynebex.Web.IClient)s).UpdateUserFileInfoUsingPUTAsync(req, token), operations, System.Threading.CancellationToken.None, System.Threading.Tasks.TaskCreationOptions.None, System.Threading.Tasks.TaskScheduler.Default)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// 更新用户文件
        /// </summary>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='req'>
        /// 请求对象
        /// </param>
        /// <param name='token'>
        /// 令牌
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultVoid> UpdateUserFileInfoUsingPUTAsync(this Cynebex.Web.IClient operations, Cynebex.Web.Models.UpdateUserFileInfoReq req, string token = default(string), System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // The PUT carries the whole UpdateUserFileInfoReq. Nothing here merges it with the
            // stored file information.
            using (var _result = await operations.UpdateUserFileInfoUsingPUTWithHttpMessagesAsync(req, token, null, cancellationToken).ConfigureAwait(false))
            {
                // ResultVoid holds only status information; no updated file comes back.
                return _result.Body;
            }
        }

        /// <summary>
        /// 删除用户文件
        /// </summary>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='fileId'>
        /// 文件ID(多个可使用竖线连接符隔开)
        /// </param>
        /// <param name='token'>
        /// 令牌
        /// </param>
        public static Cynebex.Web.Models.ResultVoid DeleteUserFileUsingDELETE(this Cynebex.Web.IClient operations, string fileId, string token = default(string))
        {
            // fileId may hold several ids joined by vertical bars, for example "a|b|c" deletes
            // three files in one call. The string is passed through unchanged, so the joining must
            // be done by the caller.
            return System.Threading.Tasks.TaskExtensions.Unwrap(System.Threading.Tasks.Task.Factory.StartNew(s => ((Cynebex.Web.IClient)s).DeleteUserFileUsingDELETEAsync(fileId, token), operations, System.Threading.CancellationToken.None, System.Threading.Tasks.TaskCreationOptions.None, System.Threading.Tasks.TaskScheduler.Default)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// 删除用户文件
        /// </summary>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='fileId'>
        /// 文件ID(多个可使用竖线连接符隔开)
        /// </param>
        /// <param name='token'>
        /// 令牌
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultVoid> DeleteUserFileUsingDELETEAsync(this Cynebex.Web.IClient operations, string fileId, string token = default(string), System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // A multi-id delete is a single request, and its outcome is reported in one
            // ResultVoid.
            using (var _result = await operations.DeleteUserFileUsingDELETEWithHttpMessagesAsync(fileId, token, null, cancellationToken).ConfigureAwait(false))
            {
                // Only the body is returned. The response is disposed either way.
                return _result.Body;
            }
        }

        /// <summary>
        /// 复制(移动)文件
        /// </summary>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='req'>
        /// 请求对象
        /// </param>
        /// <param name='token'>
        /// 令牌
        /// </param>
        public static Cynebex.Web.Models.ResultVoid CopyUserFileUsingPOST(this Cynebex.Web.IClient operations, Cynebex.Web.Models.CopyUserFileReq req, string token = default(string))
        {
            // Per the summary, the same request serves both copy and move. Which one happens is
            // decided by the contents of CopyUserFileReq.
            return System.Threading.Tasks.TaskExtensions.Unwrap(System.Threading.Tasks.Task.Factory.StartNew(s => ((Cynebex.Web.IClient)s).CopyUserFileUsingPOSTAsync(req, token), operations, System.Threading.CancellationToken.None, System.Threading.Tasks.TaskCreationOptions.None, System.Threading.Tasks.TaskScheduler.Default)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// 复制(移动)文件
        /// </summary>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='req'>
        /// 请求对象
        /// </param>
        /// <param name='token'>
        /// 令牌
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultVoid> CopyUserFileUsingPOSTAsync(this Cynebex.Web.IClient operations, Cynebex.Web.Models.CopyUserFileReq req, string token = default(string), System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // The null argument sends no custom headers. ConfigureAwait(false) keeps this off the
            // caller's context.
            using (var _result = await operations.CopyUserFileUsingPOSTWithHttpMessagesAsync(req, token, null, cancellationToken).ConfigureAwait(false))
            {
                // ResultVoid only reports status; the ids of any copied files are not returned
                // here.
                return _result.Body;
            }
        }

        /// <summary>
        /// 获取用户云盘文件夹列表
        /// </summary>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='token'>
        /// 令牌
        /// </param>
        public static Cynebex.Web.Models.ResultGetUserFileListRsp GetUserFileFolderListUsingGET(this Cynebex.Web.IClient operations, string token = default(string))
        {
            // This blocking form takes only the token, so the folder list cannot be filtered or
            // paged from this call.
            return System.Threading.Tasks.TaskExtensions.Unwrap(System.Threading.Tasks.Task.Factory.StartNew(s => ((Cynebex.Web.IClient)s).GetUserFileFolderListUsingGETAsync(token), operations, System.Threading.CancellationToken.None, System.Threading.Tasks.TaskCreationOptions.None, System.Threading.Tasks.TaskScheduler.Default)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// 获取用户云盘文件夹列表
        /// </summary>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='token'>
        /// 令牌
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultGetUserFileListRsp> GetUserFileFolderListUsingGETAsync(this Cynebex.Web.IClient operations, string token = default(string), System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // The folder list is returned as ResultGetUserFileListRsp, the same model type as the
            // paged file list.
            using (var _result = await operations.GetUserFileFolderListUsingGETWithHttpMessagesAsync(token, null, cancellationToken).ConfigureAwait(false))
            {
                // The body is detached from the disposed response before it is returned.
                return _result.Body;
            }
        }

        /// <summary>
        /// 获取用户云盘文件列表
        /// </summary>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='curPage'>
        /// 当前页,默认为1
        /// </param>
        /// <param name='fileType'>
        /// 文件类型 1：图片 2：文档 3:视频 4 音频 5 压缩包
        /// </param>
        /// <param name='name'>
        /// 名字模糊查询
        /// </param>
        /// <param name='orderBy'>
        /// 排序 1文件名 2创建时间
        /// </param>
        /// <param name='orderType'>
        /// 1 降序 2 正序
        /// </param>
        /// <param name='pageSize'>
        /// 每页显示数 默认20
        /// </param>
        /// <param name='parentId'>
        /// 父目录名称
        /// </param>
        /// <param name='token'>
        /// 令牌
        /// </param>
        public static Cynebex.Web.Models.ResultGetUserFileListRsp GetUserFileListUsingGET(this Cynebex.Web.IClient operations, int? curPage = 1, int? fileType = default(int?), string name = default(string), int? orderBy = default(int?), int? orderType = default(int?), int? pageSize = 20, string parentId = default(string), string token = default(string))
        {
            // curPage defaults to 1 and pageSize to 20 when omitted. Page 3 with the defaults
            // therefore covers items 41 to 60. Passing null explicitly overrides these defaults
            // with null instead of 1 or 20.
            return System.Threading.Tasks.TaskExtensions.Unwrap(System.Threading.Tasks.Task.Factory.StartNew(s => ((Cynebex.Web.IClient)s).GetUserFileListUsingGETAsync(curPage, fileType, name, orderBy, orderType, pageSize, parentId, token), operations, System.Threading.CancellationToken.None, System.Threading.Tasks.TaskCreationOptions.None, System.Threading.Tasks.TaskScheduler.Default)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// 获取用户云盘文件列表
        /// </summary>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='curPage'>
        /// 当前页,默认为1
        /// </param>
        /// <param name='fileType'>
        /// 文件类型 1：图片 2：文档 3:视频 4 音频 5 压缩包
        /// </param>
        /// <param name='name'>
        /// 名字模糊查询
        /// </param>
        /// <param name='orderBy'>
        /// 排序 1文件名 2创建时间
        /// </param>
        /// <param name='orderType'>
        /// 1 降序 2 正序
        /// </param>
        /// <param name='pageSize'>
        /// 每页显示数 默认20
        /// </param>
        /// <param name='parentId'>
        /// 父目录名称
        /// </param>
        /// <param name='token'>
        /// 令牌
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultGetUserFileListRsp> GetUserFileListUsingGETAsync(this Cynebex.Web.IClient operations, int? curPage = 1, int? fileType = default(int?), string name = default(string), int? orderBy = default(int?), int? orderType = default(int?), int? pageSize = 20, string parentId = default(string), string token = default(string), System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // Paging, filter and sort values go through in this order; the positional call must
            // keep it if parameters are added.
            using (var _result = await operations.GetUserFileListUsingGETWithHttpMessagesAsync(curPage, fileType, name, orderBy, orderType, pageSize, parentId, token, null, cancellationToken).ConfigureAwait(false))
            {
                // Only the page of results in the body is returned.
                return _result.Body;
            }
        }

        /// <summary>
        /// 创建分享链接
        /// </summary>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='req'>
        /// 请求对象
        /// </param>
        /// <param name='token'>
        /// 令牌
        /// </param>
        public static Cynebex.Web.Models.ResultShareUserFileRsp ShareUserFileUsingPOST(this Cynebex.Web.IClient operations, Cynebex.Web.Models.ShareUserFileReq req, string token = default(string))
        {
            // This call creates a share link rather than sending the file to a person. The link
            // comes back inside ResultShareUserFileRsp.
            return System.Threading.Tasks.TaskExtensions.Unwrap(System.Threading.Tasks.Task.Factory.StartNew(s => ((Cynebex.Web.IClient)s).ShareUserFileUsingPOSTAsync(req, token), operations, System.Threading.CancellationToken.None, System.Threading.Tasks.TaskCreationOptions.None, System.Threading.Tasks.TaskScheduler.Default)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// 创建分享链接
        /// </summary>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='req'>
        /// 请求对象
        /// </param>
        /// <param name='token'>
        /// 令牌
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultShareUserFileRsp> ShareUserFileUsingPOSTAsync(this Cynebex.Web.IClient operations, Cynebex.Web.Models.ShareUserFileReq req, string token = default(string), System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // The request object is forwarded as is. The null argument sends no custom headers.
            using (var _result = await operations.ShareUserFileUsingPOSTWithHttpMessagesAsync(req, token, null, cancellationToken).ConfigureAwait(false))
            {
                // The share result is detached from the HTTP response before disposal.
                return _result.Body;
            }
        }

        /// <summary>
        /// 分享给教室内老师
        /// </summary>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='req'>
        /// 请求对象
        /// </param>
        /// <param name='token'>
        /// 令牌
        /// </param>
        public static Cynebex.Web.Models.ResultVoid ShareUserFileOneToOneUsingPOST(this Cynebex.Web.IClient operations, Cynebex.Web.Models.ShareUserFileOneToOneReq req, string token = default(string))
        {
            // Per the summary, this shares to a teacher inside the classroom. Unlike the link
            // share, it returns only ResultVoid.
            return System.Threading.Tasks.TaskExtensions.Unwrap(System.Threading.Tasks.Task.Factory.StartNew(s => ((Cynebex.Web.IClient)s).ShareUserFileOneToOneUsingPOSTAsync(req, token), operations, System.Threading.CancellationToken.None, System.Threading.Tasks.TaskCreationOptions.None, System.Threading.Tasks.TaskScheduler.Default)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// 分享给教室内老师
        /// </summary>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='req'>
        /// 请求对象
        /// </param>
        /// <param name='token'>
        /// 令牌
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultVoid> ShareUserFileOneToOneUsingPOSTAsync(this Cynebex.Web.IClient operations, Cynebex.Web.Models.ShareUserFileOneToOneReq req, string token = default(string), System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // The caller's cancellation token is honoured only by this async form.
            using (var _result = await operations.ShareUserFileOneToOneUsingPOSTWithHttpMessagesAsync(req, token, null, cancellationToken).ConfigureAwait(false))
            {
                // ResultVoid reports status only.
                return _result.Body;
            }
        }

        /// <summary>
        /// 获取用户空间信息
        /// </summary>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='token'>
        /// 令牌
        /// </param>
        public static Cynebex.Web.Models.ResultGetUserDiskSpaceRsp GetUserDiskSpaceUsingGET(this Cynebex.Web.IClient operations, string token = default(string))
        {
            // This blocking form waits on the thread pool for the disk-space request and cannot be
            // cancelled.
            return System.Threading.Tasks.TaskExtensions.Unwrap(System.Threading.Tasks.Task.Factory.StartNew(s => ((Cynebex.Web.IClient)s).GetUserDiskSpaceUsingGETAsync(token), operations, System.Threading.CancellationToken.None, System.Threading.Tasks.TaskCreationOptions.None, System.Threading.Tasks.TaskScheduler.Default)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// 获取用户空间信息
        /// </summary>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='token'>
        /// 令牌
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultGetUserDiskSpaceRsp> GetUserDiskSpaceUsingGETAsync(this Cynebex.Web.IClient operations, string token = default(string), System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // Only the token is sent, so the space reported belongs to whichever user that token
            // identifies.
            using (var _result = await operations.GetUserDiskSpaceUsingGETWithHttpMessagesAsync(token, null, cancellationToken).ConfigureAwait(false))
            {
                // The space information is returned as a detached model object.
                return _result.Body;
            }
        }

        /// <summary>
        /// 获取文件上传URL
        /// </summary>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='fileName'>
        /// 文件名称
        /// </param>
        /// <param name='token'>
        /// 令牌
        /// </param>
        public static Cynebex.Web.Models.ResultGetUploadUrlRsp GetDiskUploadUrlUsingGET(this Cynebex.Web.IClient operations, string fileName, string token = default(string))
        {
            // This is the cloud-disk counterpart of GetCoursewareUploadUrlUsingGET. After
            // uploading to the returned URL, call AddUserFileUsingPOST to register the file.
            return System.Threading.Tasks.TaskExtensions.Unwrap(System.Threading.Tasks.Task.Factory.StartNew(s => ((Cynebex.Web.IClient)s).GetDiskUploadUrlUsingGETAsync(fileName, token), operations, System.Threading.CancellationToken.None, System.Threading.Tasks.TaskCreationOptions.None, System.Threading.Tasks.TaskScheduler.Default)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// 获取文件上传URL
        /// </summary>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='fileName'>
        /// 文件名称
        /// </param>
        /// <param name='token'>
        /// 令牌
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultGetUploadUrlRsp> GetDiskUploadUrlUsingGETAsync(this Cynebex.Web.IClient operations, string fileName, string token = default(string), System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // fileName is required. It is forwarded without any change or check.
            using (var _result = await operations.GetDiskUploadUrlUsingGETWithHttpMessagesAsync(fileName, token, null, cancellationToken).ConfigureAwait(false))
            {
                // Only the body survives disposal of the response.
                return _result.Body;
            }
        }

        /// <summary>
        /// 添加画板文件
        /// </summary>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='req'>
        /// 请求实体
        /// </param>
        /// <param name='token'>
        /// 令牌
        /// </param>
        public static Cynebex.Web.Models.Resultstring AddUserDrawingUsingPOST(this Cynebex.Web.IClient operations, Cynebex.Web.Models.AddUserDrawingReq req, string token = default(string))
        {
            // Adding a drawing returns Resultstring rather than ResultIdRsp. The new drawing's
            // identifier arrives as a string inside that envelope.
            return System.Threading.Tasks.TaskExtensions.Unwrap(System.Threading.Tasks.Task.Factory.StartNew(s => ((Cynebex.Web.IClient)s).AddUserDrawingUsingPOSTAsync(req, token), operations, System.Threading.CancellationToken.None, System.Threading.Tasks.TaskCreationOptions.None, System.Threading.Tasks.TaskScheduler.Default)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// 添加画板文件
        /// </summary>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='req'>
        /// 请求实体
        /// </param>
        /// <param name='token'>
        /// 令牌
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.Resultstring> AddUserDrawingUsingPOSTAsync(this Cynebex.Web.IClient operations, Cynebex.Web.Models.AddUserDrawingReq req, string token = default(string), System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // ConfigureAwait(false) keeps the continuation off the caller's context. This is
            // required for the blocking wrapper above to be free of deadlocks.
            using (var _result = await operations.AddUserDrawingUsingPOSTWithHttpMessagesAsync(req, token, null, cancellationToken).ConfigureAwait(false))
            {
                // The returned Resultstring is detached from the disposed response.
                return _result.Body;
            }
        }

        /// <summary>
        /// 修改画板文件
        /// </summary>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='req'>
        /// 请求实体
        /// </param>
        /// <param name='token'>
        /// 令牌
        /// </param>
        public static Cynebex.Web.Models.ResultVoid UpdateUserDrawingUsingPUT(this Cynebex.Web.IClient operations, Cynebex.Web.Models.UpdateUserDrawingReq req, string token = default(string))
        {
            // The blocking update has the same non-cancellable wait and unwrapped exceptions as
            // the other sync forms.
            return System.Threading.Tasks.TaskExtensions.Unwrap(System.Threading.Tasks.Task.Factory.StartNew(s => ((Cynebex.Web.IClient)s).UpdateUserDrawingUsingPUTAsync(req, token), operations, System.Threading.CancellationToken.None, System.Threading.Tasks.TaskCreationOptions.None, System.Threading.Tasks.TaskScheduler.Default)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// 修改画板文件
        /// </summary>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='req'>
        /// 请求实体
        /// </param>
        /// <param name='token'>
        /// 令牌
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultVoid> UpdateUserDrawingUsingPUTAsync(this Cynebex.Web.IClient operations, Cynebex.Web.Models.UpdateUserDrawingReq req, string token = default(string), System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // UpdateUserDrawingReq is sent whole in the PUT body.
            using (var _result = await operations.UpdateUserDrawingUsingPUTWithHttpMessagesAsync(req, token, null, cancellationToken).ConfigureAwait(false))
            {
                // ResultVoid carries only status.
                return _result.Body;
            }
        }

        /// <summary>
        /// 删除画板文件
        /// </summary>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='drawingId'>
        /// 画板ID(多个可使用竖线连接符隔开)
        /// </param>
        /// <param name='token'>
        /// 令牌
        /// </param>
        public static Cynebex.Web.Models.ResultVoid DeleteUserDrawingUsingDELETE(this Cynebex.Web.IClient operations, string drawingId, string token = default(string))
        {
            // drawingId may list several ids separated by vertical bars, for example "d1|d2". The
            // caller must build that string.
            return System.Threading.Tasks.TaskExtensions.Unwrap(System.Threading.Tasks.Task.Factory.StartNew(s => ((Cynebex.Web.IClient)s).DeleteUserDrawingUsingDELETEAsync(drawingId, token), operations, System.Threading.CancellationToken.None, System.Threading.Tasks.TaskCreationOptions.None, System.Threading.Tasks.TaskScheduler.Default)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// 删除画板文件
        /// </summary>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='drawingId'>
        /// 画板ID(多个可使用竖线连接符隔开)
        /// </param>
        /// <param name='token'>
        /// 令牌
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultVoid> DeleteUserDrawingUsingDELETEAsync(this Cynebex.Web.IClient operations, string drawingId, string token = default(string), System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // A multi-id delete goes out as one request with one combined result.
            using (var _result = await operations.DeleteUserDrawingUsingDELETEWithHttpMessagesAsync(drawingId, token, null, cancellationToken).ConfigureAwait(false))
            {
                // Only the body is returned.
                return _result.Body;
            }
        }

        /// <summary>
        /// 获取画板文件列表
        /// </summary>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='drawingId'>
        /// 画板ID
        /// </param>
        /// <param name='token'>
        /// 令牌
        /// </param>
        public static Cynebex.Web.Models.ResultUserDrawingFileListRsp UserDrawingFileListUsingGET(this Cynebex.Web.IClient operations, string drawingId, string token = default(string))
        {
            // Despite its name, this call takes a single drawingId and lists the files belonging
            // to that drawing. It does not list the drawings themselves.
            return System.Threading.Tasks.TaskExtensions.Unwrap(System.Threading.Tasks.Task.Factory.StartNew(s => ((Cynebex.Web.IClient)s).UserDrawingFileListUsingGETAsync(drawingId, token), operations, System.Threading.CancellationToken.None, System.Threading.Tasks.TaskCreationOptions.None, System.Threading.Tasks.TaskScheduler.Default)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// 获取画板文件列表
        /// </summary>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='drawingId'>
        /// 画板ID
        /// </param>
        /// <param name='token'>
        /// 令牌
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async System.Threading.Tasks.Task<Cynebex.Web.Models.ResultUserDrawingFileListRsp> UserDrawingFileListUsingGETAsync(this Cynebex.Web.IClient operations, string drawingId, string token = default(string), System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // drawingId is required and forwarded unchanged. The null argument sends no custom
            // headers.
            using (var _result = await operations.UserDrawingFileListUsingGETWithHttpMessagesAsync(drawingId, token, null, cancellationToken).ConfigureAwait(false))
            {
                // The file list is returned detached from the disposed response.
                return _result.Body;
            }
        }

        /// <summary>
        /// 获取画板文件列表
        /// </summary>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='createTime'>
        /// 创建时间
        /// </param>
        /// <param name='drawingName'>
        /// 画板名称
        /// </param>
        /// <param name='token'>
        /// 令牌
        /// </param>
        public static Cynebex.Web.Models.ResultGetUserDrawingListRsp GetUserDrawingListUsingGET(this Cynebex.Web.IClient operations, System.DateTime? createTime = default(System.DateTime?), string drawingName = default(string), string token = default(string))
        {
            // createTime and drawingName are both optional filters. How a null createTime is
            // serialized into the request is decided by the WithHttpMessages method, not here.
            return System.Threading.Tasks.TaskExtensions.Unwrap(System.Threading.Tasks.Task.Factory.StartNew(s => ((Cynebex.Web.IClient)s).GetUserDrawingListUsingGETAsync(createTime, drawingName, token), operations, System.Threading.CancellationToken.None, System.Threading.Tasks.TaskCreationOptions.None, System.Threading.Tasks.TaskScheduler.Default)).GetAwaiter().GetResult();
        }
    }
}
