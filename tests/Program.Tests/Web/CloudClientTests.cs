/*
 * Exercises the generated Client for the cloud API through the server in CloudFixture, one test
 * per feature: accounts and login, profile and disk space, membership, projection, question bank,
 * courseware, cloud disk, recycle bin, resources, sharing, drawings, storage credentials,
 * feedback, media libraries, teaching resources, classroom services, dictionary, and error
 * handling. Each test signs up fresh accounts through the fixture, so lists owned by a user start
 * empty. Server.Seed places canned records behind an endpoint, Server.SentCodes exposes the SMS
 * codes the server issued, and Server.Stored returns records the server kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Cynebex.Web;
using Cynebex.Web.Models;
using Microsoft.Rest;
using Xunit;

namespace Program.Tests.Web
{
    /// <summary>
    /// Each job of the cloud client through ClientExtensions, as callers use it, against the stand-in.
    /// </summary>
    public class CloudClientTests : IClassFixture<CloudFixture>
    {
        /// <summary>
        /// IClassFixture gives every test in the class the same fixture, and with it the same
        /// server and client.
        /// </summary>
        private readonly CloudFixture F;
        private readonly Client c;

        public CloudClientTests(CloudFixture fixture)
        {
            F = fixture;
            c = fixture.Client;
        }

        /// <summary>
        /// Adds a file of size 10 under parentId, with an md5 and a path derived from its name, and
        /// returns the new id; two such files give the used size of 20 checked in the profile test.
        /// </summary>
        private string AddFile(string token, string name, string parentId = "-1") =>
            c.AddUserFileUsingPOST(new AddUserFileReq(name, 10, 7, "md5" + name, "disk/" + name, parentId), token).Data.Id;

        [Fact]
        public void Account_SignsUpBySmsAndWechat_LogsInBindsAndUnbinds()
        {
            // The account is signed up with wx-a, so the wechat login below with that code finds
            // the same phone.
            string token = F.SignUp(out string phone, "wx-a");
            Assert.Equal(phone, c.GetUserInfoUsingGET(token).Data.Phone);
            Assert.NotNull(c.GetWechatAppIdUsingGET().Data.AppId);
            var login = c.LoginByWechatUsingPOST(new LoginByWechatReq { Code = "wx-a", State = c.GetWechatQrCodeUsingGET().Data.State });
            // RegisterStatus 1 with a token for the same phone means the wechat code already
            // belongs to an account.
            Assert.Equal((1, phone), (login.Data.RegisterStatus, c.GetUserInfoUsingGET(login.Data.Token).Data.Phone));

            c.UnbindWechatUsingDELETE(token);
            var unbound = c.LoginByWechatUsingPOST(new LoginByWechatReq { Code = "wx-a", State = "s" }).Data;
            // After unbinding, the same code gives status 0 and no token, as for a user the server
            // does not know.
            Assert.Equal((0, null), (unbound.RegisterStatus, unbound.Token));
            c.SendSmsCodeUsingGET(2, phone);
            // Binding a new wechat id needs proof of the phone first: send a code of type 2, read
            // the code the server recorded, and exchange it for a phone token.
            string phoneToken = c.VerifySmsCodeUsingPOST(new VerifySmsCodeReq { Code = F.Server.SentCodes[phone], CodeType = 2, Phone = phone }).Data.PhoneToken;
            Assert.NotNull(c.WechatBindUsingPOST(new WechatBindReq { OpenId = "wx-b", Phone = phone, PhoneToken = phoneToken }).Data.Token);
            // The newly bound wx-b now logs in to the same account with status 1.
            Assert.Equal(1, c.LoginByWechatUsingPOST(new LoginByWechatReq { Code = "wx-b", State = "s" }).Data.RegisterStatus);
        }

        [Fact]
        public void Profile_UpdatesInfoAndPhone_AndDiskSpaceCountsFiles()
        {
            string token = F.SignUp();
            c.UpdateUserInfoUsingPUT(new UpdateUserInfoReq { Name = "Li", SchoolName = "No.1", Sex = 1 }, token);
            // Changing the phone follows the same send, verify and exchange sequence with code
            // type 3, and the phone token then authorizes the update.
            c.SendSmsCodeUsingGET(3, "13911112222");
            string phoneToken = c.VerifySmsCodeUsingPOST(new VerifySmsCodeReq { Code = F.Server.SentCodes["13911112222"], CodeType = 3, Phone = "13911112222" }).Data.PhoneToken;
            c.UpdateUserPhoneUsingPUT(new UpdateUserPhoneReq { Phone = "13911112222", PhoneToken = phoneToken }, token);
            var info = c.GetUserInfoUsingGET(token).Data;
            Assert.Equal(("Li", "No.1", "13911112222"), (info.Name, info.SchoolName, info.Phone));
            // Upload URLs point under the server's oss/ path, where the drawing test later stores
            // bytes with a plain PUT.
            Assert.StartsWith(F.Server.BaseUri + "oss/", c.GetUserInfoUploadUrlUsingGET("face.jpg", token).Data.Url);

            AddFile(token, "a.pdf");
            AddFile(token, "b.pdf");
            var space = c.GetUserDiskSpaceUsingGET(token).Data;
            // The total is the server's quota and the used size the sum of file sizes: two files
            // of 10 give 20.
            Assert.Equal((F.Server.DiskQuota, 20L), (space.TotalSize, space.UsedSize));
        }

        [Fact]
        public void Membership_ListsLevelsAndPrices_AndPaymentStaysUnpaid()
        {
            string token = F.SignUp();
            // 10L << 30 is 10 × 2^30, so dataSize is 10737418240 bytes.
            F.Server.Seed("member/info", new { memberType = 2, memberName = "VIP", dataSize = 10L << 30 });
            F.Server.Seed("member/price", new { billingType = 1, memberType = 2, price = "99.00" });
            Assert.Equal("VIP", c.GetMemberInfoUsingGET(token).Data.MemberInfoList.Single().MemberName);
            Assert.Equal("99.00", c.GetMemberPriceUsingGET(1, 2, token).Data.Price);
            var order = c.MemberPreCreateUsingPOST(new MemberPreCreateReq { BillingType = 1, MemberType = 2, PaymentType = 1 }, token).Data;
            Assert.NotNull(order.QrCode);
            // Creating an order returns a QR code, but nothing pays it, so the trade state stays 0
            // and the user does not become a member.
            Assert.Equal(0, c.GetPayResultUsingGET(order.OutTradeNo, token).Data.TradeState);
            Assert.False(c.GetUserInfoUsingGET(token).Data.Member);
        }

        [Fact]
        public void Projection_QrCodeCarriesUid_AndUploadsAreShown()
        {
            string token = F.SignUp();
            string qr = c.GetProjectionQrCodeUsingGET("phone-1", token).Data.QrCodeBase64;
            // The QR text is base64, and once decoded it must contain the uid it was requested
            // for.
            Assert.Contains("phone-1", Encoding.UTF8.GetString(Convert.FromBase64String(qr)));
            Assert.NotNull(c.GetProjectionFileQrCodeUsingGET("phone-1", token).Data.QrCodeBase64);
            c.UploadProjectionImageUsingPOST(new UploadProjectionImageReq { Images = new[] { "img1", "img2" }, Uid = "phone-1" }, token);
            string url = c.GetProjectionUploadUrlUsingGET("a.pptx", token).Data.Url;
            c.UploadProjectionFileUsingPOST(new UploadProjectionFileReq { Name = "a.pptx", Uid = "phone-1", Url = url }, token);
            var shown = c.GetProjectionImagesUsingGET("phone-1", token).Data;
            // Images and file names uploaded for a uid come back under that uid, in upload order.
            Assert.Equal(new[] { "img1", "img2" }, shown.Images);
            Assert.Equal(new[] { "a.pptx" }, shown.Names);
        }

        [Fact]
        public void QuestionBank_FiltersChapters_AndPagesQuestions()
        {
            string token = F.SignUp();
            F.Server.Seed("question/chapter", new { id = 1, name = "Ch1", editionId = 1, gradeId = 7, subjectId = 2 });
            // The second chapter differs only in editionId, so filtering by edition 1, grade 7 and
            // subject 2 leaves Ch1 alone.
            F.Server.Seed("question/chapter", new { id = 2, name = "Other", editionId = 2, gradeId = 7, subjectId = 2 });
            for (int i = 0; i < 3; i++)
            {
                F.Server.Seed("question", new { id = "q" + i, chapterId = 1, questionHtml = "Q" + i });
            }
            Assert.Equal("Ch1", c.GetChapterListUsingGET(1, 7, 2, token).Data.ChapterVoList.Single().Name);
            // Three questions with page size 2 put q0 and q1 on page 1, so page 2 holds only q2
            // while Total still counts all 3.
            var page = c.GetChapterQuestionListUsingGET(1, page: 2, pageSize: 2, token: token).Data;
            Assert.Equal((3, "q2"), (page.Total, page.QuestionList.Single().Id));
        }

        [Fact]
        public async Task Courseware_IsListed_SharedToAnAccount_AndReadThroughTheShare()
        {
            string token = F.SignUp(), other = F.SignUp(out string otherPhone);
            // Seeding with token ties the courseware to that user; the md5 of its file is what the
            // storage check below looks up.
            F.Server.Seed("user/courseware", new { id = "cw1", name = "Lesson 1", type = 1, fileList = new[] { new { name = "p1", path = "cw/p1", fileMd5Value = "md5cw" } } }, token);
            // Only part of the name is given, and the list still finds Lesson 1.
            Assert.Equal("cw1", (await c.GetCoursewareListUsingGETAsync(name: "Lesson", token: token)).Data.CoursewareList.Single().Id);
            Assert.Equal("cw/p1", c.CheckCoursewareFileExistInStorageUsingGET("md5cw", token).Data.FilePath);
            Assert.StartsWith(F.Server.BaseUri + "oss/", c.GetCoursewareUploadUrlUsingGET("l2.cw", token).Data.Url);

            // Sharing to the other account's phone returns a code that account can check, open and
            // find in its own share list; a QR share returns a second code that opens the same
            // courseware.
            string code = c.ShareCoursewareUsingPOST(new ShareCoursewareReq { Account = otherPhone, EffectiveDays = 7, Id = "cw1" }, token).Data.Code;
            Assert.True(c.CheckShareCoursewareUsingGET(code, other).Success);
            Assert.Equal("Lesson 1", c.GetShareCoursewareDetailUsingGET(code, other).Data.Courseware.Name);
            Assert.Equal(code, c.GetMineUserShareListUsingGET(other).Data.ShareList.Single().ShareId);
            string qrCode = c.ShareCoursewareQrcodeUsingPOST(new ShareCoursewareQrcodeReq { Id = "cw1" }, token).Data.Code;
            Assert.Equal("Lesson 1", c.GetShareCoursewareDetailUsingGET(qrCode, other).Data.Courseware.Name);
        }

        [Fact]
        public void CloudDisk_AddsFoldersAndFiles_RenamesCopiesFinds_AndSharesWithPassword()
        {
            string token = F.SignUp(), other = F.SignUp();
            // Folders are added through the same call with zero size and type under the root id
            // "-1", and appear in the folder list by name.
            string folder = c.AddUserFileUsingPOST(new AddUserFileReq("Docs", 0, 0, parentId: "-1"), token).Data.Id;
            string file = AddFile(token, "a.pdf", folder);
            Assert.Equal("Docs", c.GetUserFileFolderListUsingGET(token).Data.UserFileList.Single().FileName);
            c.UpdateUserFileInfoUsingPUT(new UpdateUserFileInfoReq(file, "b.pdf"), token);
            // Copying to "-1" puts a second b.pdf at the root, so the folder still holds one file
            // while a search by name finds two.
            c.CopyUserFileUsingPOST(new CopyUserFileReq(file, "-1"), token);
            Assert.Equal("b.pdf", c.GetUserFileListUsingGET(parentId: folder, token: token).Data.UserFileList.Single().FileName);
            Assert.Equal(2, c.GetUserFileListUsingGET(name: "b.pdf", token: token).Data.TotalCount);
            Assert.Equal(folder, c.GetUserFileDetailUsingGET(file, token).Data.ParentId);
            // md5a.pdf is the md5 AddFile derived from the first name, so the storage check still
            // finds it after the rename.
            Assert.True(c.CheckDiskFileExistInStorageUsingGET("md5a.pdf", token).Data.FileExist);
            Assert.StartsWith(F.Server.BaseUri + "oss/", c.GetDiskUploadUrlUsingGET("c.pdf", token).Data.Url);

            Assert.NotNull(c.ShareUserFileUsingPOST(new ShareUserFileReq { EffectiveDays = 1, FileId = file, Password = "1234" }, token).Data.Url);
            string shareId = c.GetUserShareListUsingGET(0, token).Data.ShareList.Single().ShareId;
            // Another account reads a password share by its id and password; the download URL
            // still ends with the upload path disk/a.pdf, not the new name.
            Assert.Equal("b.pdf", c.GetShareFileInfoUsingPOST(new GetUserShareWithPwdReq { ShareId = shareId, Pwd = "1234" }, other).Data.UserFileList.Single().FileName);
            Assert.EndsWith("oss/disk/a.pdf", c.GetShareFileDownloadUrlUsingPOST(new GetShareFileDownloadUrlReq { ShareId = shareId, Pwd = "1234" }, other).Data);
        }

        [Fact]
        public void RecycleBin_KeepsDeletedFiles_RestoresDeletesAndClears()
        {
            string token = F.SignUp();
            string a = AddFile(token, "a.txt"), b = AddFile(token, "b.txt");
            c.DeleteUserFileUsingDELETE(a, token);
            c.DeleteUserFileUsingDELETE(b, token);
            // Deleting moves both files out of the list and into the recycle bin, in deletion
            // order.
            Assert.Empty(c.GetUserFileListUsingGET(token: token).Data.UserFileList);
            var bin = c.GetUserRecycleFileListUsingGET(token: token).Data.UserRecycleFileList;
            Assert.Equal(new[] { "a.txt", "b.txt" }, bin.Select(r => r.FileName));

            // Restoring the first entry brings a back with its original id; deleting the second
            // entry removes it for good and leaves the bin empty.
            c.RecoveryUserRecycleFileUsingPOST(new RecoveryUserRecycleFileReq { RecycleId = bin[0].RecycleId }, token);
            Assert.Equal(a, c.GetUserFileListUsingGET(token: token).Data.UserFileList.Single().FileId);
            c.DeleteUserRecycleFileUsingDELETE(bin[1].RecycleId, token);
            Assert.Empty(c.GetUserRecycleFileListUsingGET(token: token).Data.UserRecycleFileList);
            c.DeleteUserFileUsingDELETE(a, token);
            // Clear empties the bin in one call, here holding a again after its second delete.
            c.ClearUserRecycleFileUsingDELETE(token);
            Assert.Empty(c.GetUserRecycleFileListUsingGET(token: token).Data.UserRecycleFileList);
        }

        [Fact]
        public void Resources_AreBoundRenamedShared_AndDeletedToTheRecycleBin()
        {
            string token = F.SignUp();
            // A resource is bound to a path already in storage rather than uploaded, and is then
            // found by its new id in the resource list.
            c.BindResourceUsingPOST(new BindResourceReq { ResourceName = "video", ResourcePath = "res/v.mp4", ResourceType = 2, ParentId = "-1" }, token);
            string id = c.GetUserResourceListUsingGET(token: token).Data.UserResourceList.Single().ResourceId;
            c.UpdateUserResourceInfoUsingPUT(new UpdateUserResourceReq { ResourceId = id, ResourceName = "clip" }, token);
            Assert.Equal("clip", c.GetUserResourceListUsingGET(parentId: "-1", token: token).Data.UserResourceList.Single().ResourceName);
            Assert.NotNull(c.ShareUserResourceUsingPOST(new ShareUserResourceReq { ResourceId = id, EffectiveDays = 3 }, token).Data.Url);
            c.DeleteUserResourceUsingDELETE(id, token);
            Assert.Empty(c.GetUserResourceListUsingGET(token: token).Data.UserResourceList);
            // A deleted resource lands in the recycle bin under origin 2, listed by its latest
            // name.
            Assert.Equal("clip", c.GetUserRecycleFileListUsingGET(origin: 2, token: token).Data.UserRecycleFileList.Single().FileName);
        }

        [Fact]
        public void ShareInbox_ReceivesAFileIntoTheDisk_AndSharesCanBeDeleted()
        {
            string token = F.SignUp(), other = F.SignUp(out string otherPhone);
            string file = AddFile(token, "notes.docx");
            // A one-to-one share sends the file to an account by phone; the sender sees it in its
            // share list of type 1, and the receiver finds it in its inbox.
            c.ShareUserFileOneToOneUsingPOST(new ShareUserFileOneToOneReq { Account = otherPhone, FileId = file }, token);
            Assert.Equal("notes.docx", c.GetUserShareListUsingGET(1, token).Data.ShareList.Single().FileName);
            var inbox = c.GetMineUserShareListUsingGET(other).Data.ShareList.Single();
            // Receiving with true into "-1" copies the file to the receiver's root and marks the
            // inbox entry Received = 1.
            c.ReceiveMineUserShareUsingPOST(true, inbox.ShareId, "-1", other);
            Assert.Equal("notes.docx", c.GetUserFileListUsingGET(token: other).Data.UserFileList.Single().FileName);
            Assert.Equal(1, c.GetMineUserShareListUsingGET(other).Data.ShareList.Single().Received);
            // The sender deletes the share by the id from its own list, which then comes back
            // empty.
            c.DeleteUserShareUsingDELETE(c.GetUserShareListUsingGET(token: token).Data.ShareList.Single().ShareId, token);
            Assert.Empty(c.GetUserShareListUsingGET(token: token).Data.ShareList);
        }

        [Fact]
        public async Task Drawings_AreSavedFromUploadedPages_ListedRenamedSharedAndDeleted()
        {
            string token = F.SignUp();
            var upload = c.GetUserDrawingUploadUrlUsingGET("p1.png", token).Data;
            // The page is uploaded with a plain HTTP PUT to the URL the server issued, and the
            // drawing then refers to it by object name.
            using (var http = new HttpClient())
            {
                (await http.PutAsync(upload.Url, new ByteArrayContent(new byte[] { 1, 2, 3 }))).EnsureSuccessStatusCode();
            }
            string id = c.AddUserDrawingUsingPOST(new AddUserDrawingReq { DrawingName = "board", FilePathList = new[] { upload.ObjectName } }, token).Data;
            // The three bytes 1, 2 and 3 come back base64 encoded as AQID.
            Assert.Equal("AQID", c.UserDrawingFileListUsingGET(id, token).Data.FileList.Single().ImgBase64);
            c.UpdateUserDrawingUsingPUT(new UpdateUserDrawingReq { DrawingId = id, DrawingName = "board 2" }, token);
            Assert.Equal(id, c.GetUserDrawingListUsingGET(drawingName: "board 2", token: token).Data.UserDrawingList.Single().DrawingId);
            Assert.NotNull(c.ShareUserDrawingUsingPOST(new ShareUserDrawingReq { DrawingId = id }, token).Data.QrCode);
            c.DeleteUserDrawingUsingDELETE(id, token);
            Assert.Empty(c.GetUserDrawingListUsingGET(token: token).Data.UserDrawingList);
        }

        [Fact]
        public void OssCredentials_AreAPolicyForTheUsersFolderOnTheStorageHost()
        {
            string token = F.SignUp();
            string userId = c.GetUserInfoUsingGET(token).Data.UserId;
            // The credential host is the server's oss path, the folder starts with the user's id,
            // and the decoded base64 policy text must name that folder.
            var rsp = new GetOssTokenUsingGET(F.NewClient()).Three(null, token);
            Assert.True(rsp.Success);
            Assert.Equal(F.Server.BaseUri + "oss", rsp.Data.Host);
            Assert.StartsWith(userId + "/", rsp.Data.Dir);
            Assert.Contains(rsp.Data.Dir, Encoding.UTF8.GetString(Convert.FromBase64String(rsp.Data.Policy)));
            // Passing drawings adds that name as a sub-folder after the user's id.
            Assert.Equal(userId + "/drawings", c.GetUserDrawingOssTokenUsingGET("drawings", token).Data.Dir);
            Assert.NotNull(c.GetProjectionOssTokenUsingGET(null, token).Data.Signature);
        }

        [Fact]
        public void Feedback_IsStoredWithItsUploadedImage()
        {
            string token = F.SignUp();
            string image = c.GetAfantiFeedbackUploadUrlUsingGET("shot.png", token).Data.ObjectName;
            // The feedback names the uploaded image by object name, and Server.Stored shows the
            // record kept with the same content and image list.
            Assert.True(c.AddQuestionFeedbackUsingPOST(new AddAfantiFeedbackReq("wrong answer", new[] { image }), token).Success);
            Assert.Contains(F.Server.Stored("afanti/feedback"), f => (string)f["content"] == "wrong answer" && (string)f["feedbackImgList"][0] == image);
        }

        [Fact]
        public void MediaLibraries_ListAndReadAnimationsAndBackgrounds()
        {
            string token = F.SignUp();
            F.Server.Seed("animation", new { id = "t1", name = "Walk", animationList = new[] { new { animationId = "a1", name = "walk", animationPath = "anim/walk.fbx" } } });
            F.Server.Seed("backgroundImg", new { backgroundImgId = "b1", imgName = "sky", imgUrl = "img/sky.png" });
            F.Server.Seed("backgroundImg", new { backgroundImgId = "b2", imgName = "sea", imgUrl = "img/sea.png" });
            // An animation type lists its animations, and each can also be read alone by its id.
            Assert.Equal("a1", c.GetAnimationListUsingGET(token).Data.AnimationTypeList.Single().AnimationList.Single().AnimationId);
            Assert.Equal("anim/walk.fbx", c.GetAnimationUsingGET(token, "a1").Data.AnimationPath);
            var sea = c.GetBackgroundImgListUsingGET(imgName: "sea", token: token).Data;
            // Filtering backgrounds by the name sea gives one entry and a total count of 1.
            Assert.Equal(("b2", 1), (sea.BackgroundImgList.Single().BackgroundImgId, sea.TotalCount));
            Assert.Equal("img/sky.png", c.GetBackgroundImgUsingGET(token, "b1").Data.ImgUrl);
        }

        [Fact]
        public void TeachingResources_CatalogueIsFilteredByTheRequest()
        {
            string token = F.SignUp();
            var s = F.Server;
            s.Seed("cnjy/book", new { bookId = 11, bookName = "Math 7A", versionId = 3 });
            s.Seed("cnjy/book", new { bookId = 12, bookName = "Math 7B", versionId = 4 });
            s.Seed("cnjy/chapter", new { id = 21, name = "Integers", bookId = 11 });
            s.Seed("cnjy/document", new { itemId = 31, title = "Integers quiz", chapterId = 21, stage = 2, subjectId = 3, downloadUrl = "doc/31.pdf" });
            s.Seed("cnjy/preview", new { itemId = 31, title = "Integers quiz", previewFiles = new[] { new { fileType = "png", fileUrl = "pv/31-1.png" } } });
            s.Seed("cnjy/province", new { id = 5, name = "Zhejiang" });
            s.Seed("cnjy/subject", new { subjectId = 3, subjectName = "Math", stage = 2 });
            s.Seed("cnjy/document/type", new { id = 1, name = "Quiz" });
            // Each catalogue call filters by its argument: version 3 picks book 11, book 11 gives
            // its chapter, and documents are found by chapter, stage and subject together.
            Assert.Equal(11, c.GetCnjyBooksUsingGET(3, token).Data.Books.Single().BookId);
            Assert.Equal("Integers", c.GetCnjyChaptersUsingGET(11, token).Data.ChapterVos.Single().Name);
            Assert.Equal(31, c.GetCnjyDocumentListUsingGET(chapterId: 21, stage: 2, subjectId: 3, token: token).Data.DocumentVoList.Single().ItemId);
            Assert.Equal("doc/31.pdf", c.GetCnjyDocumentDetailUsingGET(31, token).Data.DocumentDetailVo.DownloadUrl);
            // Preview ids go as one comma-separated string; nothing is seeded for 32, so only 31
            // comes back.
            Assert.Equal("pv/31-1.png", c.GetCnjyPreviewFileUsingGET("31,32", token).Data.PreviewVos.Single().PreviewFiles.Single().FileUrl);
            Assert.Equal("Zhejiang", c.GetCnjyProvincesUsingGET(token).Data.ProvinceVoList.Single().Name);
            Assert.Equal("Math", c.GetCnjySubjectListUsingGET(2, token).Data.SubjectVoList.Single().SubjectName);
            Assert.Equal("Quiz", c.GetCnjyDocumentTypeUsingGET(token).Data.DocumentTypeVoList.Single().Name);
        }

        [Fact]
        public void ClassroomServices_UpdateCheckGroupScoresAndLive()
        {
            string token = F.SignUp();
            F.Server.Seed("version", new { clientType = 1, versionNumber = 120, versionCode = "1.2.0", versionUrl = "dl/1.2.0.exe" });
            // The current version number 110 is below the seeded 120, so a newer version is
            // reported with its download URL.
            var newer = c.CheckNewVersionUsingGET(1, 110, token).Data;
            Assert.Equal((true, "dl/1.2.0.exe"), (newer.HasNew, newer.VersionUrl));

            c.SaveGroupScoreUsingPOST(new SaveGroupScoreReq { GroupScoreReqList = new[] { new GroupScoreReq("A", 3), new GroupScoreReq("B", 5) } }, token);
            var record = c.GetGroupScoreRecordListUsingGET(token).Data.GroupScoreRecordList.Single();
            // B's score of 5 beats A's 3, so B alone is listed first, and both scores stay in the
            // record.
            Assert.Equal(("B", 2), (record.FirstGroupList.Single(), record.GroupScoreList.Count));

            var live = c.StartLiveUsingPOST(token).Data;
            Assert.StartsWith(F.Server.BaseUri + "live/", live.LiveUrl);
            // The viewing URL is under the server's live/ path, while the push URL uses RTMP on
            // the loopback address.
            Assert.StartsWith("rtmp://127.0.0.1/live/", live.RtmpPushUrl);
        }

        [Fact]
        public async Task Dictionary_LanguagesTranslationAndExamples_AsTheDictionaryBoxCallsThem()
        {
            string token = F.SignUp();
            F.Server.Seed("translate/language", new { name = "en", desc = "English" });
            F.Server.Seed("translate", new { text = "苹果", from = "zh", to = "en", result = "apple" });
            F.Server.Seed("dictionary/examples", new { source = "苹果", target = "apple", sourceTerm = "苹果", targetTerm = "apple" });
            var client = F.NewClient();
            var cancel = new CancellationTokenSource();
            // These async calls take the token and a cancellation token; the language list's Data
            // is cast to List<LanguageVo> before reading.
            Assert.Equal("English", ((List<LanguageVo>)(await client.GetLanguageSupportUsingGETAsync(token)).Data).Single().Desc);
            Assert.Equal("apple", (await client.TranslateUsingGETAsync("苹果", "zh", "en", token, cancel.Token)).Data);
            var examples = await client.DictionaryExamplesUsingGETAsync("zh", "苹果", "en", "apple", token, cancel.Token);
            Assert.Equal("apple", examples.Data.List.Single().TargetTerm);
        }

        [Fact]
        public void HttpErrorStatus_SurfacesAsHttpOperationException_WhereTheOperationDoesNotAcceptIt()
        {
            string token = F.SignUp();
            // An unknown id makes the server answer 404 on delete, which reaches the caller as
            // HttpOperationException carrying the status and the body text.
            var missing = Assert.Throws<HttpOperationException>(() => c.DeleteUserFileUsingDELETE("none", token));
            Assert.Equal(HttpStatusCode.NotFound, missing.Response.StatusCode);
            Assert.Contains("no such item", missing.Response.Content);
            // Reads accept 404 and return no body.
            Assert.Null(c.GetUserFileDetailUsingGET("none", token));
        }

        [Fact]
        public async Task NonJsonReply_SurfacesAsSerializationException()
        {
            string token = F.SignUp();
            // The PUT stores HTML at the user-info path under oss/, and a client whose base URI is
            // oss/ then gets that HTML as its user-info reply.
            using (var http = new HttpClient())
            {
                (await http.PutAsync(F.Server.BaseUri + "oss/customer/user/info", new StringContent("<html>"))).EnsureSuccessStatusCode();
            }
            var client = new Client { BaseUri = new Uri(F.Server.BaseUri, "oss/") };
            var error = Assert.Throws<SerializationException>(() => client.GetUserInfoUsingGET(token));
            // SerializationException keeps the raw reply text that could not be read as JSON.
            Assert.Equal("<html>", error.Content);
        }

        [Fact]
        public void MissingToken_IsRefusedLocallyOrByTheServer_UnlessAProviderSuppliesIt()
        {
            string token = F.SignUp();
            // A null token fails validation in the client before any request is sent, while the
            // disk-space call made without a token comes back null rather than throwing.
            Assert.Throws<ValidationException>(() => c.GetUserInfoUsingGET(null));
            Assert.Null(c.GetUserDiskSpaceUsingGET());
            // An empty request fails local validation, so nothing is added, as the empty list
            // afterwards confirms.
            Assert.Throws<ValidationException>(() => c.AddUserFileUsingPOST(new AddUserFileReq(), token));
            Assert.Empty(c.GetUserFileListUsingGET(token: token).Data.UserFileList);

            // With an ITokenProvider supplying the token, the same calls succeed even with a null
            // or omitted token argument.
            var provided = F.NewClient(new Provider { Token = token });
            Assert.NotNull(provided.GetUserInfoUsingGET(null).Data.UserId);
            Assert.Equal(0L, provided.GetUserDiskSpaceUsingGET().Data.UsedSize);
        }

        private sealed class Provider : global::Cynebex.Web.ITokenProvider
        {
            public string Token { get; set; }
        }
    }
}
