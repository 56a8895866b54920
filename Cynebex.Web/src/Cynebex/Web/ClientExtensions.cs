using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Rest;
using Newtonsoft.Json;
using Cynebex.Web.Models;

namespace Cynebex.Web
{
    /// <summary>
    /// Extension methods for Client.
    /// </summary>
    public static partial class ClientExtensions
    {
            /// <summary>
            /// 检查资源分享是否过期
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='shareId'>
            /// </param>
            /// <param name='token'>
            /// </param>
            public static Resultstring CheckShareCoursewareUsingGET(this IClient operations, string shareId, string token = default(string))
            {
                // The async call runs on the thread pool through TaskScheduler.Default, so its
                // continuations never need the caller's synchronization context. Blocking here
                // therefore cannot deadlock a UI or request thread waiting on itself. StartNew
                // returns a Task<Task<T>>, so Unwrap is needed to wait for the HTTP call and not
                // just for it to start. GetAwaiter().GetResult() rethrows the original exception
                // rather than an AggregateException. The client travels as the state argument s.
                // CancellationToken.None means a blocking call cannot be cancelled once started.
                return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).CheckShareCoursewareUsingGETAsync(shareId, token), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
            }

            /// <summary>
            /// 检查资源分享是否过期
            /// </summary>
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
            public static async System.Threading.Tasks.Task<Resultstring> CheckShareCoursewareUsingGETAsync(this IClient operations, string shareId, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
            {
                // ConfigureAwait(false) resumes without the caller's context. The blocking
                // wrappers above rely on this so that no continuation waits on a thread they are
                // holding. The null argument sends no custom headers.
                using (var _result = await operations.CheckShareCoursewareUsingGETWithHttpMessagesAsync(shareId, token, null, cancellationToken).ConfigureAwait(false))
                {
                    // The body is already deserialized when it is returned, so it stays usable
                    // after the using block disposes the response wrapper and its HTTP messages.
                    return _result.Body;
                }
            }


            /// <summary>
            /// 获取分享课件详情
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='shareId'>
            /// </param>
            /// <param name='token'>
            /// </param>
            public static ResultGetCoursewareDetailRsp GetShareCoursewareDetailUsingGET(this IClient operations, string shareId, string token = default(string))
            {
                // Blocks like the other synchronous wrappers: it runs on the thread pool, unwraps
                // the inner task, rethrows the original exception and cannot be cancelled.
                return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).GetShareCoursewareDetailUsingGETAsync(shareId, token), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
            }

            /// <summary>
            /// 获取分享课件详情
            /// </summary>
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
            public static async System.Threading.Tasks.Task<ResultGetCoursewareDetailRsp> GetShareCoursewareDetailUsingGETAsync(this IClient operations, string shareId, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
            {
                // No custom headers are sent. The response wrapper is disposed on leaving the
                // block, including when the call throws.
                using (var _result = await operations.GetShareCoursewareDetailUsingGETWithHttpMessagesAsync(shareId, token, null, cancellationToken).ConfigureAwait(false))
                {
                    // Only the deserialized body leaves this method; status code and headers are
                    // dropped with the disposed wrapper.
                    return _result.Body;
                }
            }


            /// <summary>
            /// 获取分享课件文件下载链接
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='req'>
            /// </param>
            /// <param name='token'>
            /// </param>
            public static Resultstring GetShareFileDownloadUrlUsingPOST(this IClient operations, GetShareFileDownloadUrlReq req, string token = default(string))
            {
                // Same blocking pattern. Req and token are captured by the lambda, and the client
                // is passed as state.
                return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).GetShareFileDownloadUrlUsingPOSTAsync(req, token), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
            }

            /// <summary>
            /// 获取分享课件文件下载链接
            /// </summary>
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
            public static async System.Threading.Tasks.Task<Resultstring> GetShareFileDownloadUrlUsingPOSTAsync(this IClient operations, GetShareFileDownloadUrlReq req, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
            {
                // Req goes to the generated call as given. Any null checks belong to that call,
                // not to this wrapper.
                using (var _result = await operations.GetShareFileDownloadUrlUsingPOSTWithHttpMessagesAsync(req, token, null, cancellationToken).ConfigureAwait(false))
                {
                    // Only the body is returned; the response is disposed.
                    return _result.Body;
                }
            }


            /// <summary>
            /// 获取分享课件文件信息
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='req'>
            /// </param>
            /// <param name='token'>
            /// </param>
            public static ResultGetShareFileInfoRsp GetShareFileInfoUsingPOST(this IClient operations, GetUserShareWithPwdReq req, string token = default(string))
            {
                // The request type here is GetUserShareWithPwdReq, not a file-info request, so
                // callers build the share request for this call.
                return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).GetShareFileInfoUsingPOSTAsync(req, token), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
            }

            /// <summary>
            /// 获取分享课件文件信息
            /// </summary>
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
            public static async System.Threading.Tasks.Task<ResultGetShareFileInfoRsp> GetShareFileInfoUsingPOSTAsync(this IClient operations, GetUserShareWithPwdReq req, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
            {
                // Same pattern: no custom headers and the caller's token, disposed after the body
                // is read.
                using (var _result = await operations.GetShareFileInfoUsingPOSTWithHttpMessagesAsync(req, token, null, cancellationToken).ConfigureAwait(false))
                {
                    // Only the body is returned; the response is disposed.
                    return _result.Body;
                }
            }


            /// <summary>
            /// 答疑反馈
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='req'>
            /// </param>
            /// <param name='token'>
            /// </param>
            public static ResultVoid AddQuestionFeedbackUsingPOST(this IClient operations, AddAfantiFeedbackReq req, string token = default(string))
            {
                // ResultVoid still carries the service's result wrapper, so callers check it even
                // though no payload comes back.
                return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).AddQuestionFeedbackUsingPOSTAsync(req, token), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
            }

            /// <summary>
            /// 答疑反馈
            /// </summary>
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
            public static async System.Threading.Tasks.Task<ResultVoid> AddQuestionFeedbackUsingPOSTAsync(this IClient operations, AddAfantiFeedbackReq req, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
            {
                // The response is disposed after the body is read; failures surface as exceptions
                // from the awaited call.
                using (var _result = await operations.AddQuestionFeedbackUsingPOSTWithHttpMessagesAsync(req, token, null, cancellationToken).ConfigureAwait(false))
                {
                    // Only the body is returned.
                    return _result.Body;
                }
            }


            /// <summary>
            /// 获取阿里token
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='objectName'>
            /// 文件路径,分类/文件名,分类从 学科修复:subject,图片温状,课件封面:coursewareCover，课件文件:courseware，
            /// 答疑反馈图片: feedback， 答题卡编辑: answerSheet,音频: audio 其他:common
            /// </param>
            /// <param name='token'>
            /// </param>
            public static ResultGetOssTokenRsp GetOssTokenUsingGET(this IClient operations, string objectName = default(string), string token = default(string))
            {
                // ObjectName defaults to null. It is the category/file-name path described above,
                // and the category decides where the token lets the upload go.
                return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).GetOssTokenUsingGETAsync(objectName, token), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
            }

            /// <summary>
            /// 获取阿里token
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='objectName'>
            /// 文件路径,分类/文件名,分类从 学科修复:subject,图片温状,课件封面:coursewareCover，课件文件:courseware，
            /// 答疑反馈图片: feedback， 答题卡编辑: answerSheet,音频: audio 其他:common
            /// </param>
            /// <param name='token'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async System.Threading.Tasks.Task<ResultGetOssTokenRsp> GetOssTokenUsingGETAsync(this IClient operations, string objectName = default(string), string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
            {
                // Both objectName and token may be null here; they are passed through unchanged.
                using (var _result = await operations.GetOssTokenUsingGETWithHttpMessagesAsync(objectName, token, null, cancellationToken).ConfigureAwait(false))
                {
                    // Only the body is returned; the response is disposed.
                    return _result.Body;
                }
            }


            /// <summary>
            /// 获取答疑反馈上传URL
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='fileName'>
            /// </param>
            /// <param name='token'>
            /// </param>
            public static ResultGetUploadUrlRsp GetAfantiFeedbackUploadUrlUsingGET(this IClient operations, string fileName, string token = default(string))
            {
                // FileName is required by position and has no default, unlike token.
                return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).GetAfantiFeedbackUploadUrlUsingGETAsync(fileName, token), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
            }

            /// <summary>
            /// 获取答疑反馈上传URL
            /// </summary>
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
            public static async System.Threading.Tasks.Task<ResultGetUploadUrlRsp> GetAfantiFeedbackUploadUrlUsingGETAsync(this IClient operations, string fileName, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
            {
                // Same pattern: no custom headers, disposed after the body is read.
                using (var _result = await operations.GetAfantiFeedbackUploadUrlUsingGETWithHttpMessagesAsync(fileName, token, null, cancellationToken).ConfigureAwait(false))
                {
                    // Only the body is returned.
                    return _result.Body;
                }
            }


            /// <summary>
            /// 获取3d角色动画信息
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='token'>
            /// </param>
            /// <param name='animationId'>
            /// </param>
            public static ResultGetAnimationRsp GetAnimationUsingGET(this IClient operations, string token, string animationId = default(string))
            {
                // Here token comes first and is required, while animationId is optional. This
                // order differs from most calls, so positional callers must not swap them.
                return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).GetAnimationUsingGETAsync(token, animationId), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
            }

            /// <summary>
            /// 获取3d角色动画信息
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='token'>
            /// </param>
            /// <param name='animationId'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async System.Threading.Tasks.Task<ResultGetAnimationRsp> GetAnimationUsingGETAsync(this IClient operations, string token, string animationId = default(string), CancellationToken cancellationToken = default(CancellationToken))
            {
                // Arguments keep that order (token, animationId) in the generated call.
                using (var _result = await operations.GetAnimationUsingGETWithHttpMessagesAsync(token, animationId, null, cancellationToken).ConfigureAwait(false))
                {
                    // Only the body is returned.
                    return _result.Body;
                }
            }


            /// <summary>
            /// 获取3d角色动画信息列表
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='token'>
            /// </param>
            public static ResultGetAnimationListRsp GetAnimationListUsingGET(this IClient operations, string token = default(string))
            {
                // Token is the only input, so the whole list comes back in one body with no paging
                // parameters.
                return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).GetAnimationListUsingGETAsync(token), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
            }

            /// <summary>
            /// 获取3d角色动画信息列表
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='token'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async System.Threading.Tasks.Task<ResultGetAnimationListRsp> GetAnimationListUsingGETAsync(this IClient operations, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
            {
                // The response is disposed after the body is read.
                using (var _result = await operations.GetAnimationListUsingGETWithHttpMessagesAsync(token, null, cancellationToken).ConfigureAwait(false))
                {
                    // Only the body is returned.
                    return _result.Body;
                }
            }


            /// <summary>
            /// 获取背景图片信息
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='token'>
            /// </param>
            /// <param name='backgroundImgId'>
            /// </param>
            public static ResultGetBackgroundImgRsp GetBackgroundImgUsingGET(this IClient operations, string token, string backgroundImgId = default(string))
            {
                // Token first and required, id optional: the same order as the animation call.
                return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).GetBackgroundImgUsingGETAsync(token, backgroundImgId), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
            }

            /// <summary>
            /// 获取背景图片信息
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='token'>
            /// </param>
            /// <param name='backgroundImgId'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async System.Threading.Tasks.Task<ResultGetBackgroundImgRsp> GetBackgroundImgUsingGETAsync(this IClient operations, string token, string backgroundImgId = default(string), CancellationToken cancellationToken = default(CancellationToken))
            {
                // The response is disposed after the body is read.
                using (var _result = await operations.GetBackgroundImgUsingGETWithHttpMessagesAsync(token, backgroundImgId, null, cancellationToken).ConfigureAwait(false))
                {
                    // Only the body is returned.
                    return _result.Body;
                }
            }


            /// <summary>
            /// 获取背景图片信息列表
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='curPage'>
            /// </param>
            /// <param name='date'>
            /// </param>
            /// <param name='imgName'>
            /// </param>
            /// <param name='pageSize'>
            /// </param>
            /// <param name='token'>
            /// </param>
            public static ResultGetBackgroundImgListRsp GetBackgroundImgListUsingGET(this IClient operations, int? curPage = 1, System.DateTime? date = default(System.DateTime?), string imgName = default(string), int? pageSize = 20, string token = default(string))
            {
                // Paging defaults to page 1 with 20 items. For example, curPage 3 with pageSize 20
                // asks for items 41 to 60, if pages count from 1 as the default suggests. Passing
                // null rather than omitting an argument sends no value for it.
                return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).GetBackgroundImgListUsingGETAsync(curPage, date, imgName, pageSize, token), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
            }

            /// <summary>
            /// 获取背景图片信息列表
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='curPage'>
            /// </param>
            /// <param name='date'>
            /// </param>
            /// <param name='imgName'>
            /// </param>
            /// <param name='pageSize'>
            /// </param>
            /// <param name='token'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async System.Threading.Tasks.Task<ResultGetBackgroundImgListRsp> GetBackgroundImgListUsingGETAsync(this IClient operations, int? curPage = 1, System.DateTime? date = default(System.DateTime?), string imgName = default(string), int? pageSize = 20, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
            {
                // All five query values are forwarded in the same order as declared.
                using (var _result = await operations.GetBackgroundImgListUsingGETWithHttpMessagesAsync(curPage, date, imgName, pageSize, token, null, cancellationToken).ConfigureAwait(false))
                {
                    // Only the body is returned.
                    return _result.Body;
                }
            }


            /// <summary>
            /// 通过版本获取教材
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='versionId'>
            /// </param>
            /// <param name='token'>
            /// </param>
            public static ResultGetBooksRsp GetCnjyBooksUsingGET(this IClient operations, int versionId, string token = default(string))
            {
                // VersionId is a non-nullable int, so it is always sent, even when it is 0.
                return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).GetCnjyBooksUsingGETAsync(versionId, token), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
            }

            /// <summary>
            /// 通过版本获取教材
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='versionId'>
            /// </param>
            /// <param name='token'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async System.Threading.Tasks.Task<ResultGetBooksRsp> GetCnjyBooksUsingGETAsync(this IClient operations, int versionId, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
            {
                // The response is disposed after the body is read.
                using (var _result = await operations.GetCnjyBooksUsingGETWithHttpMessagesAsync(versionId, token, null, cancellationToken).ConfigureAwait(false))
                {
                    // Only the body is returned.
                    return _result.Body;
                }
            }


            /// <summary>
            /// 获取目录列表
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='bookId'>
            /// </param>
            /// <param name='token'>
            /// </param>
            public static ResultGetChaptersRsp GetCnjyChaptersUsingGET(this IClient operations, int bookId, string token = default(string))
            {
                // BookId is non-nullable and always sent, even when it is 0.
                return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).GetCnjyChaptersUsingGETAsync(bookId, token), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
            }

            /// <summary>
            /// 获取目录列表
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='bookId'>
            /// </param>
            /// <param name='token'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async System.Threading.Tasks.Task<ResultGetChaptersRsp> GetCnjyChaptersUsingGETAsync(this IClient operations, int bookId, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
            {
                // The response is disposed after the body is read.
                using (var _result = await operations.GetCnjyChaptersUsingGETWithHttpMessagesAsync(bookId, token, null, cancellationToken).ConfigureAwait(false))
                {
                    // Only the body is returned.
                    return _result.Body;
                }
            }


            /// <summary>
            /// 获取教辅详细信息
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='itemId'>
            /// </param>
            /// <param name='token'>
            /// </param>
            /// <param name='versionId'>
            /// </param>
            public static ResultGetDocumentDetailRsp GetCnjyDocumentDetailUsingGET(this IClient operations, long? itemId = default(long?), string token = default(string), int? versionId = default(int?))
            {
                // Every argument is optional here, including itemId. Which combinations the
                // service accepts is decided on its side.
                return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).GetCnjyDocumentDetailUsingGETAsync(itemId, token, versionId), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
            }

            /// <summary>
            /// 获取教辅详细信息
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='itemId'>
            /// </param>
            /// <param name='token'>
            /// </param>
            /// <param name='versionId'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async System.Threading.Tasks.Task<ResultGetDocumentDetailRsp> GetCnjyDocumentDetailUsingGETAsync(this IClient operations, long? itemId = default(long?), string token = default(string), int? versionId = default(int?), CancellationToken cancellationToken = default(CancellationToken))
            {
                // The argument order is itemId, token, versionId, matching the parameter list
                // rather than grouping token last.
                using (var _result = await operations.GetCnjyDocumentDetailUsingGETWithHttpMessagesAsync(itemId, token, versionId, null, cancellationToken).ConfigureAwait(false))
                {
                    // Only the body is returned.
                    return _result.Body;
                }
            }


            /// <summary>
            /// 获取教辅列表
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='chapterId'>
            /// </param>
            /// <param name='curPage'>
            /// </param>
            /// <param name='isCount'>
            /// 是否统计总记录数, 1 是 2 否
            /// </param>
            /// <param name='pageSize'>
            /// </param>
            /// <param name='provinceId'>
            /// </param>
            /// <param name='stage'>
            /// </param>
            /// <param name='subjectId'>
            /// </param>
            /// <param name='title'>
            /// </param>
            /// <param name='token'>
            /// </param>
            /// <param name='type'>
            /// </param>
            /// <param name='year'>
            /// </param>
            public static ResultGetDocumentListRsp GetCnjyDocumentListUsingGET(this IClient operations, int? chapterId = default(int?), int? curPage = 1, int? isCount = 1, int? pageSize = 20, int? provinceId = default(int?), int? stage = default(int?), int? subjectId = default(int?), string title = default(string), string token = default(string), int? type = default(int?), string year = default(string))
            {
                // Defaults are page 1, 20 items and isCount 1, which asks for a total count; 2
                // skips it. Eleven positional arguments are forwarded, so reordering parameters
                // would silently mix up the same-typed int? filters.
                return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).GetCnjyDocumentListUsingGETAsync(chapterId, curPage, isCount, pageSize, provinceId, stage, subjectId, title, token, type, year), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
            }

            /// <summary>
            /// 获取教辅列表
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='chapterId'>
            /// </param>
            /// <param name='curPage'>
            /// </param>
            /// <param name='isCount'>
            /// 是否统计总记录数, 1 是 2 否
            /// </param>
            /// <param name='pageSize'>
            /// </param>
            /// <param name='provinceId'>
            /// </param>
            /// <param name='stage'>
            /// </param>
            /// <param name='subjectId'>
            /// </param>
            /// <param name='title'>
            /// </param>
            /// <param name='token'>
            /// </param>
            /// <param name='type'>
            /// </param>
            /// <param name='year'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async System.Threading.Tasks.Task<ResultGetDocumentListRsp> GetCnjyDocumentListUsingGETAsync(this IClient operations, int? chapterId = default(int?), int? curPage = 1, int? isCount = 1, int? pageSize = 20, int? provinceId = default(int?), int? stage = default(int?), int? subjectId = default(int?), string title = default(string), string token = default(string), int? type = default(int?), string year = default(string), CancellationToken cancellationToken = default(CancellationToken))
            {
                // The order must match the generated call exactly, because most of these are int?
                // and would compile when swapped.
                using (var _result = await operations.GetCnjyDocumentListUsingGETWithHttpMessagesAsync(chapterId, curPage, isCount, pageSize, provinceId, stage, subjectId, title, token, type, year, null, cancellationToken).ConfigureAwait(false))
                {
                    // Only the body is returned.
                    return _result.Body;
                }
            }


            /// <summary>
            /// 获取预览文件
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='itemIds'>
            /// </param>
            /// <param name='token'>
            /// </param>
            public static ResultGetPreviewFileRsp GetCnjyPreviewFileUsingGET(this IClient operations, string itemIds, string token = default(string))
            {
                // ItemIds is one string and is required. It is passed as is, so any joining of
                // several ids happens in the caller.
                return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).GetCnjyPreviewFileUsingGETAsync(itemIds, token), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
            }

            /// <summary>
            /// 获取预览文件
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='itemIds'>
            /// </param>
            /// <param name='token'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async System.Threading.Tasks.Task<ResultGetPreviewFileRsp> GetCnjyPreviewFileUsingGETAsync(this IClient operations, string itemIds, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
            {
                // The response is disposed after the body is read.
                using (var _result = await operations.GetCnjyPreviewFileUsingGETWithHttpMessagesAsync(itemIds, token, null, cancellationToken).ConfigureAwait(false))
                {
                    // Only the body is returned.
                    return _result.Body;
                }
            }


            /// <summary>
            /// 获取省份列表
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='token'>
            /// </param>
            public static ResultGetProvincesRsp GetCnjyProvincesUsingGET(this IClient operations, string token = default(string))
            {
                // Token only, and no filters are sent.
                return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).GetCnjyProvincesUsingGETAsync(token), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
            }

            /// <summary>
            /// 获取省份列表
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='token'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async System.Threading.Tasks.Task<ResultGetProvincesRsp> GetCnjyProvincesUsingGETAsync(this IClient operations, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
            {
                // The response is disposed after the body is read.
                using (var _result = await operations.GetCnjyProvincesUsingGETWithHttpMessagesAsync(token, null, cancellationToken).ConfigureAwait(false))
                {
                    // Only the body is returned.
                    return _result.Body;
                }
            }


            /// <summary>
            /// 获取学科列表
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='stage'>
            /// </param>
            /// <param name='token'>
            /// </param>
            public static ResultCnjySubjectListRsp GetCnjySubjectListUsingGET(this IClient operations, int stage, string token = default(string))
            {
                // Stage is a non-nullable int and is required here, while the document list treats
                // stage as optional.
                return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).GetCnjySubjectListUsingGETAsync(stage, token), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
            }

            /// <summary>
            /// 获取学科列表
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='stage'>
            /// </param>
            /// <param name='token'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async System.Threading.Tasks.Task<ResultCnjySubjectListRsp> GetCnjySubjectListUsingGETAsync(this IClient operations, int stage, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
            {
                // The response is disposed after the body is read.
                using (var _result = await operations.GetCnjySubjectListUsingGETWithHttpMessagesAsync(stage, token, null, cancellationToken).ConfigureAwait(false))
                {
                    // Only the body is returned.
                    return _result.Body;
                }
            }


            /// <summary>
            /// 获取文档类型列表
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='token'>
            /// </param>
            public static ResultGetDocumentypeRsp GetCnjyDocumentTypeUsingGET(this IClient operations, string token = default(string))
            {
                // Token only, and no filters are sent.
                return System.Threading.Tasks.Task.Factory.StartNew(s => ((IClient)s).GetCnjyDocumentTypeUsingGETAsync(token), operations, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).Unwrap().GetAwaiter().GetResult();
            }

            /// <summary>
            /// 获取文档类型列表
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='token'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async System.Threading.Tasks.Task<ResultGetDocumentypeRsp> GetCnjyDocumentTypeUsingGETAsync(this IClient operations, string token = default(string), CancellationToken cancellationToken = default(CancellationToken))
            {
                // The response is disposed after the body is read.
                using (var _result = await operations.GetCnjyDocumentTypeUsingGETWithHttpMessagesAsync(token, null, cancellationToken).ConfigureAwait(false))
                {
                    // Only the body is returned.
                    return _result.Body;
                }
            }
    }
}
