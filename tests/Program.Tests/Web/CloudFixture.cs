/*
 * Runs one backend server with a shared client aimed at it. It signs up new users through that
 * client: it asks for an SMS code, reads the code the server kept, verifies it, then registers
 * with WeChat data and returns the token.
 */
using System;
using System.Threading;
using CloudBackend;
using Cynebex.Web;
using Cynebex.Web.Models;

namespace Program.Tests.Web
{
    /// <summary>
    /// Starts the cloud stand-in once; users sign up through the client (SMS code, then WeChat).
    /// </summary>
    public sealed class CloudFixture : IDisposable
    {
        private int _users;

        public CloudFixture()
        {
            Server = new CloudBackendServer();
            Client = NewClient();
        }

        public CloudBackendServer Server { get; }

        public Client Client { get; }

        public Client NewClient(ITokenProvider provider = null) => new Client(provider) { BaseUri = Server.BaseUri };

        public string SignUp(out string phone, string openId = null)
        {
            // Interlocked gives each sign-up its own counter value, even from parallel tests. The
            // first call yields phone 13800000001.
            phone = "1380000" + Interlocked.Increment(ref _users).ToString("0000");
            Client.SendSmsCodeUsingGET(1, phone);
            // The code is read from the server's record of sent codes, so the send call above must
            // come first.
            var verified = Client.VerifySmsCodeUsingPOST(new VerifySmsCodeReq { Code = Server.SentCodes[phone], CodeType = 1, Phone = phone });
            return Client.WechatRegisterUsingPOST(new WechatRegisterReq { Nick = "T" + phone, OpenId = openId ?? "wx" + phone, Password = "pw", Phone = phone, PhoneToken = verified.Data.PhoneToken }).Data.Token;
        }

        public string SignUp() => SignUp(out _);

        public void Dispose()
        {
            // The client is disposed before the server it points to.
            Client.Dispose();
            Server.Dispose();
        }
    }
}
