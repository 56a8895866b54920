/*
 * Registers a user on an in-process CloudBackendServer through the SMS code and register calls,
 * and adds a 1.5 GiB file. It then checks what UserInfo loads from the server, what it uploads,
 * and what it keeps for a start without the server. NewUserInfo builds each UserInfo without its
 * constructor and injects the test's client, so every UserInfo here talks to the same server.
 */
using System.Configuration;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Runtime.CompilerServices;
using CloudBackend;
using Cynebex.Data;
using Cynebex.Data.Model;
using Cynebex.Web;
using Cynebex.Web.Models;
using Xunit;

namespace Program.Tests.Cynebex
{
    /// <summary>
    /// Tests in one collection never run in parallel with each other. This matters because the test
    /// writes process-wide app settings and a static cache field.
    /// </summary>
    [Collection("Cynebex settings")]
    public class CynebexProfileTests
    {
        [Fact]
        public void ProfileLoadsFromTheBackendAndIsKeptForOfflineStarts()
        {
            _ = CynebexAppData.Root;
            // 5L << 30 gives a 5 GiB quota. With the 1536L << 20 (1.5 GiB) file added below, used
            // space is 1.5 of 5, which LoadUserInfo reports as "1.50G/5G" and as 0.3.
            using (var server = new CloudBackendServer { DiskQuota = 5L << 30 })
            {
                IClient client = new Client((ITokenProvider)null) { BaseUri = server.BaseUri };
                const string phone = "13800000001";
                client.SendSmsCodeUsingGET(1, phone);
                // The code is read from the server's record of sent codes, so no real SMS is
                // needed. Verifying it yields the phone token that registration requires.
                string phoneToken = client.VerifySmsCodeUsingPOST(new VerifySmsCodeReq(server.SentCodes[phone], 1, phone)).Data.PhoneToken;
                string token = client.WechatRegisterUsingPOST(new WechatRegisterReq("李雷", "wx-1", phone, phoneToken)).Data.Token;
                client.AddUserFileUsingPOST(new AddUserFileReq("课件.pptx", 1536L << 20, 1), token);

                var user = NewUserInfo(client);
                user.SetToken(token);
                Assert.True(user.LoadUserInfo());
                Assert.Equal("李雷", user.UserName);
                Assert.Equal("1.50G/5G", user.UserSpaceDetail);
                Assert.Equal(0.3, user.UserSpace, 3);
                Assert.True(user.IsBindWechat);
                Assert.False(user.IsBindDingtalk);

                // A new avatar goes up by a form post signed with a fresh storage token (UserCache's user).
                typeof(UserCache).GetField("_user", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, user);
                // App settings are process-wide; this points the shared base URI setting at the
                // test server.
                ConfigurationManager.AppSettings.Set(Client.BaseUriSetting, server.BaseUri.ToString());
                string face = Path.Combine(CynebexAppData.Root, "face.thumb");
                File.WriteAllBytes(face, new byte[] { 1, 2, 255 });
                Assert.True(user.UploadFile(face, out string key));
                // The returned key names the stored object: fetching oss/{key} from the server
                // gives back exactly the bytes written.
                Assert.Equal(new byte[] { 1, 2, 255 }, new HttpClient().GetByteArrayAsync(server.BaseUri + "oss/" + key).Result);
                // The changed avatar is set by its key, then reloaded into the cached face (as ChangeThumbNailCommand does).
                client.UpdateUserInfoUsingPUT(new UpdateUserInfoReq(user.UserName, headImg: key), token);
                Assert.True(user.LoadUserInfo());
                // The three bytes are not a real image, so the match shows the cached face holds
                // the downloaded bytes unchanged.
                Assert.Equal(new byte[] { 1, 2, 255 }, File.ReadAllBytes(Path.Combine(Config.CacheDir, "UserFace.jpg")));

                // A fresh UserInfo calling Load, not LoadUserInfo, gets back the token and phone
                // number stored by the earlier loads.
                var offline = NewUserInfo(client);
                Assert.True(offline.Load());
                Assert.Equal(token, offline.Token);
                Assert.Equal(phone, offline.PhoneNumber);

                // An unknown token makes LoadUserInfo return false rather than throw.
                var stranger = NewUserInfo(client);
                stranger.Token = "unknown";
                Assert.False(stranger.LoadUserInfo());
            }
        }

        /// <summary>
        /// UserInfo's constructor starts WPF's dispatcher (DispatcherHelper), which needs Windows:
        /// the object is made without it, holding the client the constructor would create.
        /// </summary>
        private static UserInfo NewUserInfo(IClient client)
        {
            // No constructor or field initializer runs, so every field stays null or zero except
            // the client set next.
            var user = (UserInfo)RuntimeHelpers.GetUninitializedObject(typeof(UserInfo));
            typeof(UserInfo).GetField("<Client>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(user, client);
            return user;
        }
    }
}
