/*
 * Holds the signed-in user's profile as bindable properties and keeps it in step with the web API
 * and the local config. LoadUserInfo fetches the profile with the current Token, downloads the
 * head image to the cache, copies the fields into properties and saves the raw response under
 * "UserInfo". It then fetches disk usage to build the space figures. Load restores Token and the
 * same profile fields from config without a network call, and SetToken persists a new token. The
 * thumbnail command shrinks a chosen picture, uploads it through UploadFile, updates the profile
 * on the server, then calls LoadUserInfo to refresh.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Threading;
using Cynebex.Web;
using Cynebex.Web.Models;
using Microsoft.Win32;
using NLog;
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using MessageBox = System.Windows.MessageBox;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;
using Image = System.Drawing.Image;

namespace Cynebex.Data.Model
{
    public class UserInfo : ObservableObject
    {
        private static Logger _logger = LogManager.GetLogger("User");
        private string userName;
        /// <summary>
        /// Passed explicitly to every Client call in this class, because Client has no token
        /// provider; set by SetToken or Load.
        /// </summary>
        public string Token { get; set; }
        private PasswordWrap userPassword;
        /// <summary>
        /// 以下内容从服务器获取
        /// </summary>
        private string userLevelDescribe;
        private ImageBrush _userImage;
        private double userSpace;
        private string userLevel;
        private string userSpaceDetail;
        private string _phoneNumber;
        private SMSWrap sms;
        RelayCommand<object> _ChangeThumbNailCommand;
        private string _newPhoneNumber;
        public string _grade;
        public string _school;
        /// <summary>
        /// GetThumbnailImage needs an abort callback; this one always returns false, so thumbnail
        /// creation is never cut short.
        /// </summary>
        private readonly Image.GetThumbnailImageAbort _thumbnailImageAbort = () => false;
        
        private string _HeadImg;
        private bool? _member;
        public int _phoneStage;
        public int _codeStage;
        public int _countDown;
        private string _subject;
        private int? _sex;
        private bool _isBindWechat;
        private bool _isBindDingtalk;

        /// <summary>
        /// Client is built with a null token provider, so each request below carries Token itself.
        /// DispatcherHelper.Initialize records the calling thread's dispatcher for later UI-thread
        /// dispatch through DispatcherHelper.
        /// </summary>
        public UserInfo()
        {
            Client = new Client((ITokenProvider)null);
            DispatcherHelper.Initialize();
        }

        #region CMD

        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        public RelayCommand<object> ChangeThumbNailCommand => _ChangeThumbNailCommand ?? (_ChangeThumbNailCommand = new RelayCommand<object>(OnChangeThumbNailCommand));
        /// <summary>
        /// Runs as async void from the command, so every failure after the dialog is caught and
        /// logged here rather than passed on. Cancelling the dialog, or getting an empty file name,
        /// returns with nothing changed. The flow is: thumbnail to a temp file, upload, server
        /// profile update, then LoadUserInfo to pull the new state back.
        /// </summary>
        private async void OnChangeThumbNailCommand(object obj)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog
            {
                Filter = "图片|" + string.Join(";", Config.ImageExtensions.Select(x => "*" + x))
            };
            if (openFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;
            string filename = openFileDialog.FileName;
            if (string.IsNullOrEmpty(filename))
                return;

            try
            {
                // A 32-character hex GUID ("N" format) gives the temp thumbnail a unique name, and
                // that file name with ".thumb" also ends the upload key.
                string name = Guid.NewGuid().ToString("N");
                var p = Path.Combine(Config.TempDir, name + ".thumb");
                // The source stream and both images are disposed once the thumbnail is saved, so
                // the chosen file is not left open.
                using (var fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
                using (Image tmpimg = Image.FromStream(fs))
                using (Image img = tmpimg.GetThumbnailImage(128, 128, _thumbnailImageAbort, IntPtr.Zero))
                {
                    img.Save(p);
                }
                // The update resends the current Grade, UserName, Sex, School and Subject together
                // with the new HeadImg key, so those profile fields are written with whatever the
                // properties hold at this moment.
                if (UploadFile(p, out string key))
                {
                    UpdateUserInfoReq req = new UpdateUserInfoReq
                    {
                        GradeName = Grade,
                        Name = UserName,
                        Sex = Sex,
                        SchoolName = School,
                        SubjectName = Subject,
                        HeadImg = key
                    };
                    await Client.UpdateUserInfoUsingPUTAsync(req, Token);
                    // Reloads so HeadImg and the cached face image match the server after the
                    // update.
                    LoadUserInfo();
                }
                else
                {
                    _logger.Error("上传头像失败");
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "用户头像更新失败");
            }
        }

        /// <summary>
        /// Returns true only when the file exists, the upload-token call reports Success and the
        /// multipart post succeeds; every other path, including an exception, returns false. The
        /// token call uses UserCache.Data.Token rather than this instance's Token. key is filled in
        /// before the post, so after a failed upload it can still hold a computed key; callers must
        /// go by the return value.
        /// </summary>
        public bool UploadFile(string path, out string key)
        {
            key = string.Empty;
            try
            {
                var fi = new FileInfo(path);
                if (!fi.Exists)
                {
                    return false;
                }

                var api = new GetOssTokenUsingGET(new Client((ITokenProvider)null));
                var rsp = api.Three(null, UserCache.Data.Token);
                if (rsp.Success != true)
                {
                    return false;
                }
                var d = rsp.Data;

                // For example, Dir "avatars" and file "abc.thumb" give "avatars/abc.thumb", which
                // is sent as the form's key field and also returned to the caller.
                key = d.Dir + "/" + fi.Name;
                var mime = MimeMapping.GetMimeMapping(fi.Name);
                // The form carries the key, access id, policy and signature from the token
                // response, then the whole file read into memory, with a MIME type looked up from
                // the file name.
                MultipartFormDataRequest request = new MultipartFormDataRequest();
                request.SetFieldValue("key", key);
                request.SetFieldValue("OSSAccessKeyId", d.AccessId);
                request.SetFieldValue("policy", d.Policy);
                request.SetFieldValue("Signature", d.Signature);
                request.SetFieldValue("file", fi.Name, mime, File.ReadAllBytes(fi.FullName));
                var ret = request.UploadData(d.Host, out string m1);
                if (ret)
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"上传文件出错{path}");
            }
            return false;
        }

        /// <summary>
        /// Fits the DispatcherOperationCallback shape. Setting Continue to false on the passed
        /// DispatcherFrame ends the nested loop that Dispatcher.PushFrame started for that frame,
        /// and the null return is required by the delegate signature.
        /// </summary>
        private object ExitFrames(object frame)
        {
            ((DispatcherFrame)frame).Continue = false;
            return null;
        }

        #endregion

        #region 用户基本信息操作接口

        /// <summary>
        /// 加载用户基本信息
        /// </summary>
        /// <returns></returns>
        public bool LoadUserInfo()
        {
            // Makes two server calls in order: the profile, then disk usage. A missing profile
            // returns false before anything changes. Any exception returns false without logging,
            // but by then the properties may already be updated and saved, because the disk-usage
            // step runs last; for example, a null UsedSize throws after Save.
            try
            {
                ResultGetUserInfoRsp rsp =
                    Client.GetUserInfoUsingGET(Token);//获取用户信息

                if (rsp?.Data == null)
                {
                    return false;
                }

                // The head image goes to a fixed cache path and replaces the previous one. A
                // failed download returns an empty string that is not checked, so the properties
                // are still updated.
                string filename = Path.Combine(Config.CacheDir, "UserFace.jpg");
                if (!string.IsNullOrEmpty(rsp.Data.HeadImg))
                {
                    HttpDownloadFile(rsp.Data.HeadImg, filename);
                }

                Account = rsp.Data.Account;
                UserId = rsp.Data.UserId;
                UserName = rsp.Data.Name;
                Grade = rsp.Data.GradeName;
                School = rsp.Data.SchoolName;
                HeadImg = rsp.Data.HeadImg;
                Member = rsp.Data.Member;
                PhoneNumber = rsp.Data.Phone;
                Sex = rsp.Data.Sex;
                Subject = rsp.Data.SubjectName;

                // Stores the raw response so Load can rebuild the same fields offline.
                Save(rsp.Data);

                var rsp1 = Client.GetUserDiskSpaceUsingGET(Token);
                var total = rsp1.Data.TotalSize / (1024 * 1024 * 1024);
                var used = rsp1.Data.UsedSize.Value;
                double v = 0;
                // Picks the largest unit whose value is above 1 and shows it with two decimals.
                // For example, 1,610,612,736 bytes used gives 1.50G and 5,242,880 gives 5.00M.
                // Exactly 1024 bytes gives 1.0 in KB, which is not above 1, so it shows as 1024B.
                // The total after the slash is always shown in G.
                if (((v = used / (1024.0 * 1024 * 1024))) > 1)
                {
                    UserSpaceDetail = (v).ToString("#0.00") + "G/" + total + "G";
                }
                else if (((v = used / (1024 * 1024.0))) > 1)
                {
                    UserSpaceDetail = (v).ToString("#0.00") + "M/" + total + "G";
                }
                else if ((((v = used / (1024.0)))) > 1)
                {
                    UserSpaceDetail = (v).ToString("#0.00") + "KB/" + total + "G";
                }
                else
                {
                    UserSpaceDetail = used + "B/" + total + "G";
                }
                // The usage ratio runs from 0 to 1 and is floored at 0.01, so a nearly empty disk
                // still shows a sliver; 0 bytes used gives 0.01.
                v = used / (double)rsp1.Data.TotalSize;
                if (v < 0.01)
                {
                    UserSpace = 0.01;
                }
                else
                {
                    UserSpace = v;
                }

                #region 绑定
                // An account counts as bound to DingTalk or WeChat whenever the server returns a
                // non-null user object for it.
                if (rsp.Data.DingtalkUser == null)
                {
                    this.IsBindDingtalk = false;
                }
                else
                {
                    this.IsBindDingtalk = true;
                }
                if (rsp.Data.WechatUser == null)
                {
                    this.IsBindWechat = false;
                }
                else
                {
                    this.IsBindWechat = true;
                }
                #endregion
            }
            catch (Exception ex)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Every setter in this region raises PropertyChanged on each assignment, even when the
        /// value is unchanged.
        /// </summary>
        public string NewPhoneNumber
        {
            get => _newPhoneNumber;
            set
            {
                _newPhoneNumber = value;
                RaisePropertyChanged("NewPhoneNumber");
            }
        }

        public string Grade
        {
            get => _grade;
            set
            {
                _grade = value;
                RaisePropertyChanged("Grade");
            }
        }

        public string School
        {
            get => _school;
            set
            {
                _school = value;
                RaisePropertyChanged("School");
            }
        }

        public string HeadImg
        {
            get => _HeadImg;
            set
            {
                _HeadImg = value;
                RaisePropertyChanged("HeadImg");
            }
        }

        public bool? Member
        {
            get => _member;
            set
            {
                _member = value;
                RaisePropertyChanged("Member");
            }
        }

        /// <summary>
        /// 0.未注册/未绑定阶段1.注册/绑定阶段2.已绑定状态
        /// </summary>
        public int PhoneStage
        {
            get => _phoneStage;
            set
            {
                _phoneStage = value;
                RaisePropertyChanged("PhoneStage");
            }
        }

        /// <summary>
        /// 0.手机号阶段1.验证码阶段2.被绑定阶段
        /// </summary>
        public int CodeStage
        {
            get => _codeStage;
            set
            {
                _codeStage = value;
                RaisePropertyChanged("CodeStage");
            }
        }

        public int CountDown
        {
            get => _countDown;
            set
            {
                _countDown = value;
                RaisePropertyChanged("CountDown");
            }
        }

        //用户密码包装
        public PasswordWrap UserPassword
        {
            // Created lazily so bindings never see null; after null is assigned, the next read
            // creates a fresh instance. SMS works the same way.
            get => userPassword ?? (userPassword = new PasswordWrap());
            set
            {
                userPassword = value;
                RaisePropertyChanged("UserPassword");
            }
        }

        /// <summary>
        /// Written only by LoadUserInfo and Load.
        /// </summary>
        public string Account { get; private set; }

        public string UserId { get; private set; }

        public string UserName
        {
            get => userName;
            set
            {
                userName = value;
                RaisePropertyChanged("UserName");
            }
        }

        public string UserLevelDescribe
        {
            get => userLevelDescribe;
            set
            {
                userLevelDescribe = value;
                RaisePropertyChanged("UserLevelDescribe");
            }
        }

        public ImageBrush UserImage
        {
            get => _userImage;
            set
            {
                _userImage = value;
                RaisePropertyChanged("UserImage");
            }
        }

        //用户等级
        public string UserLevel
        {
            get => userLevel;
            set
            {
                userLevel = value;
                RaisePropertyChanged("UserLevel");
            }
        }

        /// <summary>
        /// 云空间使用率
        /// </summary>
        public double UserSpace
        {
            get => userSpace;
            set
            {
                userSpace = value;
                RaisePropertyChanged("UserSpace");
            }
        }

        /// <summary>
        /// 学科
        /// </summary>
        public string Subject
        {
            get => _subject;
            set
            {
                _subject = value;
                RaisePropertyChanged("Subject");
            }
        }

        /// <summary>
        /// 性别
        /// </summary>
        public int? Sex
        {
            get => _sex;
            set
            {
                _sex = value;
                RaisePropertyChanged("Sex");
            }
        }

        /// <summary>
        /// 云空间已用容量/总容量
        /// </summary>
        public string UserSpaceDetail
        {
            get => userSpaceDetail;
            set
            {
                userSpaceDetail = value;
                RaisePropertyChanged("UserSpaceDetail");
            }
        }

        public SMSWrap SMS
        {
            get => sms ?? (sms = new SMSWrap());
            set
            {
                sms = value;
                RaisePropertyChanged("SMS");
            }
        }

        public string PhoneNumber
        {
            get => _phoneNumber;
            set
            {
                _phoneNumber = value;
                RaisePropertyChanged("PhoneNumber");
            }
        }

        public bool IsBindWechat
        {
            get => _isBindWechat;
            set
            {
                _isBindWechat = value;
                RaisePropertyChanged("IsBindWechat");
            }
        }

        public bool IsBindDingtalk
        {
            get => _isBindDingtalk;
            set
            {
                _isBindDingtalk = value;
                RaisePropertyChanged("IsBindDingtalk");
            }
        }
        #endregion

        /// <summary>
        /// Persists the token under "Token" so a later Load can restore the session.
        /// </summary>
        public void SetToken(string token)
        {
            Token = token;
            Config.WriteConfig("Token", token);
        }

        /// <summary>
        /// Writes the same object that Load reads back under "UserInfo".
        /// </summary>
        private bool Save(GetUserInfoRsp userInfoRsp) => Config.WriteConfig("UserInfo", userInfoRsp);

        /// <summary>
        /// Restores state from config without network access. Returns false when no token is
        /// stored, or when no cached profile is stored; in the second case Token has already been
        /// set. The fields match those LoadUserInfo assigns, except the disk-space figures and
        /// binding flags, which keep their current values.
        /// </summary>
        public bool Load()
        {
            var token = Config.ReadConfig<string>("Token", null);
            if (string.IsNullOrEmpty(token))
                return false;

            Token = token;

            var userRsp = Config.ReadConfig<GetUserInfoRsp>("UserInfo", null);
            if (userRsp == null)
                return false;

            Account = userRsp.Account;
            UserId = userRsp.UserId;
            UserName = userRsp.Name;
            Grade = userRsp.GradeName;
            School = userRsp.SchoolName;
            HeadImg = userRsp.HeadImg;
            Member = userRsp.Member;
            PhoneNumber = userRsp.Phone;
            Sex = userRsp.Sex;
            Subject = userRsp.SubjectName;

            return true;
        }
        private static HttpClient _httpClient = new HttpClient();
        public IClient Client { get; }
        /// <summary>
        /// 下载文件
        /// </summary>
        /// <param name="url">: 要下载的文件的路径</param>
        /// <param name="path">: 保存文件的路径</param>
        public static string HttpDownloadFile(string url, string path)
        {
            // Copies the response into the file in 1024-byte chunks, after deleting any existing
            // file at that path. Returns the path on success and an empty string on any exception.
            try
            {
                // 设置参数
                HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
                //发送请求并获取相应回应数据
                HttpWebResponse response = request.GetResponse() as HttpWebResponse;
                Stream responseStream = response.GetResponseStream();
                //创建本地文件写入流
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
                Stream stream = new FileStream(path, FileMode.Create);
                byte[] buffer = new byte[1024];
                int size = responseStream.Read(buffer, 0, buffer.Length);
                while (size > 0)
                {
                    stream.Write(buffer, 0, size);
                    size = responseStream.Read(buffer, 0, buffer.Length);
                }
                stream.Close();
                responseStream.Close();
                return path;
            }
            catch (Exception)
            {
                return "";
            }
        }
    }

}
