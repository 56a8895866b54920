/*
 * Observable profile of the signed-in user, together with the calls that fill it. Token is the
 * shared credential: SetToken stores it in memory and in config, Load restores it and the cached
 * profile from config with no network call, and LoadUserInfo uses it to fetch the profile and disk
 * usage through Client, then writes the profile back to config. ChangeThumbNailCommand picks an
 * image, shrinks it to a thumbnail, uploads it through UploadFile, sends the new head image in a
 * profile update and reloads. Most setters raise PropertyChanged for binding.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Threading;
using Newtonsoft.Json;
using NLog;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Web;
using System.Windows.Media;
using System.Windows.Threading;

namespace Ralnebex.Data.Model
{
    public class UserInfo : ObservableObject
    {
        #region Static


        #endregion Static

        /// <summary>
        /// One logger named "User", shared by all instances.
        /// </summary>
        private static Logger _logger = LogManager.GetLogger("User");
        /// <summary>
        /// Each instance gets its own Web.Client. DispatcherHelper.Initialize captures the current
        /// thread's dispatcher as MvvmLight's UI dispatcher when none is held yet, so the first
        /// instance belongs on the UI thread.
        /// </summary>
        public UserInfo()
        {
            Client = new Web.Client();

            DispatcherHelper.Initialize();
        }

        #region View Model
        private RelayCommand<object> _ChangeThumbNailCommand;

        /// <summary>
        /// Created on first read and then reused, so bindings always get the same command instance.
        /// </summary>
        public RelayCommand<object> ChangeThumbNailCommand
        {
            get
            {
                if (_ChangeThumbNailCommand == null)
                    _ChangeThumbNailCommand = new RelayCommand<object>(OnChangeThumbNailCommand);
                return _ChangeThumbNailCommand;
            }
        }

        /// <summary>
        /// Abort callback that GetThumbnailImage requires; returning false means it never cancels.
        /// </summary>
        private System.Drawing.Image.GetThumbnailImageAbort _thumbnailImageAbort = () => false;

        private static HttpClient _httpClient = new HttpClient();
        /// <summary>
        /// Flow: pick a file, write a 128x128 thumbnail to a temp file, upload it, then update and
        /// reload the profile. A cancelled dialog or an empty name does nothing. Being async void,
        /// it catches and logs all of its own exceptions.
        /// </summary>
        private async void OnChangeThumbNailCommand(object obj)
        {
            System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog();
            // The filter is the label 图片 followed by each extension with a leading star, joined by
            // semicolons; e.g. if the list holds .png and .jpg, the filter is "图片|*.png;*.jpg".
            dialog.Filter = "图片|" + string.Join(";", Config.ImageExtensions.Select(x => "*" + x));
            var data = dialog.ShowDialog();
            if (data == System.Windows.Forms.DialogResult.OK)
            {
                var fileName = dialog.FileName;

                if (!string.IsNullOrEmpty(fileName))
                {
                    try
                    {
                        // The "N" format gives 32 hex digits with no hyphens, so each thumbnail
                        // gets a unique name in Config.TempDir.
                        string uuidName = Guid.NewGuid().ToString("N");
                        string thumbnailPath = Path.Combine(Config.TempDir, uuidName + ".thumb");

                        // The usings close the source file and both images before UploadFile reads
                        // the thumbnail back. GetThumbnailImage scales to exactly 128 by 128, so a
                        // non-square picture is stretched.
                        using (System.IO.FileStream fstream = new System.IO.FileStream(
                           fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                        using (System.Drawing.Image image
                            = System.Drawing.Image.FromStream(fstream))

                        using (System.Drawing.Image thumbnailImage =
                            image.GetThumbnailImage(128, 128,
                            _thumbnailImageAbort, IntPtr.Zero))
                        {
                            thumbnailImage.Save(thumbnailPath);
                        }

                        string strImg;

                        // On success strImg holds the uploaded object's key (directory plus file
                        // name), which becomes HeadImg in the update.
                        if (UploadFile(thumbnailPath, out strImg))
                        {
                            // The update carries the current Grade, UserName, Sex, School and
                            // Subject together with the new HeadImg key.
                            var req = new Web.Models.UpdateUserInfoReq() { GradeName = Grade, Name = UserName, Sex = Sex, SchoolName = School, SubjectName = Subject, HeadImg = strImg };
                            var result = await this.Client.UpdateUserInfoUsingPUTAsync(req
                               , Token, CancellationToken.None);
                            // Re-reads the profile from the server, which also refreshes the
                            // cached head image.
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
            }
        }

        /// <summary>
        /// Uploads a file by form POST to the host named in a storage token. Returns false for a
        /// missing file, a token reply whose Success is not true, a failed upload, or any
        /// exception. The token is fetched with a new Web.Client and UserCache.Data.Token, not with
        /// this instance's Client and Token. key is assigned before the upload, so a false return
        /// after that point still leaves it non-empty.
        /// </summary>
        public bool UploadFile(string path, out string key)
        {
            key = string.Empty;
            try
            {
                FileInfo file = new FileInfo(path);
                if (!file.Exists) return false;
                var _client = new Web.Client();
                var tokenRsp = new Web.GetOssTokenUsingGET(_client).Three(null, UserCache.Data.Token);

                if (tokenRsp.Success != true) return false;

                var ossToken = tokenRsp.Data;

                // The object key is the token's directory plus the file name; e.g. Dir "x" and
                // file "ab.thumb" give "x/ab.thumb".
                key = ossToken.Dir + "/" + file.Name;

                // An extension MimeMapping doesn't know, such as .thumb, maps to
                // application/octet-stream.
                string mimeType = MimeMapping.GetMimeMapping(file.Name);  //这个方法是根据文件拓展名获取Mime
                byte[] dataToUpload = File.ReadAllBytes(file.FullName); //获取文件的byte数组
                MultipartFormDataRequest request = new MultipartFormDataRequest();
                request.SetFieldValue("key", key);   //文件存储路径
                request.SetFieldValue("OSSAccessKeyId", ossToken.AccessId);  //直接使用 后端接口返回的AccessId：也就是OSSAccessKeyId字段
                request.SetFieldValue("policy", ossToken.Policy); //直接使用 后端接口返回的Policy
                request.SetFieldValue("Signature", ossToken.Signature);  //直接使用 后端接口返回的Signature
                // The file field is added last, after key, OSSAccessKeyId, policy and Signature,
                // because OSS form uploads expect the file to be the final field.
                request.SetFieldValue("file", file.Name, mimeType, dataToUpload);    //文件自身
                // Only a true return from UploadData counts as success.
                if (request.UploadData(ossToken.Host, out string dataOut))
                {
                    //上传成功
                    return true;
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "上传文件出错" + path);
            }
            return false;
        }

        /// <summary>
        /// Dispatcher frame callback: setting Continue to false makes a pending
        /// Dispatcher.PushFrame for that frame return.
        /// </summary>
        private object ExitFrames(object frame)
        {
            ((DispatcherFrame)frame).Continue = false;
            return null;
        }
        #endregion View Model

        /// <summary>
        /// 从服务器获取用户信息，存储到本地配置文件
        /// </summary>
        /// <returns></returns>
        public bool LoadUserInfo()
        {
            // Returns false when the reply or its Data is null, or on any exception. Profile
            // fields are set and saved before the disk-space query, so a failure there (such as
            // null space data) leaves the profile updated and stored but still returns false, with
            // usage and bind flags unchanged.
            try
            {
                var userInfoResult = Client.GetUserInfoUsingGET(Token);

                if (userInfoResult?.Data == null)
                {
                    return false;
                }
               

                // The head image always goes to the same UserFace.jpg in Config.CacheDir and
                // replaces the earlier file. With an empty HeadImg the old cached file stays, and
                // a failed download passes silently because its empty-string result is ignored.
                string cacheUserFaceLocation = Path.Combine(Config.CacheDir, "UserFace.jpg");
                if (!string.IsNullOrEmpty(userInfoResult.Data.HeadImg))
                {
                    HttpDownloadFile(userInfoResult.Data.HeadImg, cacheUserFaceLocation);
                }

                Account = userInfoResult.Data.Account;
                UserId = userInfoResult.Data.UserId;
                UserName = userInfoResult.Data.Name;
                Grade = userInfoResult.Data.GradeName;
                School = userInfoResult.Data.SchoolName;
                HeadImg = userInfoResult.Data.HeadImg;
                Member = userInfoResult.Data.Member;
                PhoneNumber = userInfoResult.Data.Phone;
                Sex = userInfoResult.Data.Sex;
                Subject = userInfoResult.Data.SubjectName;
                // Stores the raw response under the "UserInfo" config key, which Load reads back.
                Save(userInfoResult.Data);

                var spaceResult = Client.GetUserDiskSpaceUsingGET(Token);
                // Total size in whole GiB by integer division, truncated: 5,368,709,120 bytes
                // gives 5 and 1.5 GiB gives 1. A null total gives null, which prints as nothing.
                long? totalG = spaceResult.Data.TotalSize / (1024 * 1024 * 1024);
                var usedG = spaceResult.Data.UsedSize;
                double used_format_value = 0;
                // Picks the largest unit whose value exceeds 1, trying GiB, then MiB, then KiB.
                // E.g. 3,145,728 used bytes is 0.003 GiB but 3 MiB, giving "3.00M/5G"; exactly
                // 1,048,576 bytes is not above 1 MiB and shows as "1024.00KB/5G". A null UsedSize
                // throws here and ends in the catch.
                if ((used_format_value = usedG.Value / (1024.0 * 1024 * 1024)) > 1)
                {
                    UserSpaceDetail = used_format_value.ToString("#0.00") + "G/" + totalG + "G";
                }
                else if ((used_format_value = usedG.Value / (1024.0 * 1024)) > 1)
                {
                    UserSpaceDetail = used_format_value.ToString("#0.00") + "M/" + totalG + "G";
                }
                else if ((used_format_value = usedG.Value / 1024.0) > 1)
                {
                    UserSpaceDetail = used_format_value.ToString("#0.00") + "KB/" + totalG + "G";
                }
                else
                {
                    // At 1024 bytes or less the raw byte count is shown, e.g. "512B/5G".
                    UserSpaceDetail = usedG.ToString() + "B/" + totalG + "G";
                }
                double fv = (double)usedG;
                double tv = (double)(spaceResult.Data.TotalSize);
                double d = (fv / tv);

                // The usage ratio is raised to at least 0.01; e.g. 3 MiB of 5 GiB is about 0.0006
                // and becomes 0.01, while 1 GiB of 5 GiB stays 0.2.
                if (d < 0.01)
                {
                    UserSpace = 0.01;
                }
                else
                {
                    UserSpace = d;
                }

                // Each bind flag follows whether the matching user object is present in the reply.
                if (userInfoResult.Data.DingtalkUser == null)
                {
                    IsBindDingtalk = false;
                }
                else
                {
                    IsBindDingtalk = true;
                }
                if (userInfoResult.Data.WechatUser == null)
                {
                    IsBindWechat = false;
                }
                else
                {
                    IsBindWechat = true;
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Synchronous GET that saves the response body to path in 1 KiB chunks, replacing any
        /// existing file. Returns path on success and an empty string on any exception, so it never
        /// throws.
        /// </summary>
        public static string HttpDownloadFile(string url, string path)
        {
            try
            {
                HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
                HttpWebResponse response = request.GetResponse() as HttpWebResponse;
                Stream responseStream = response.GetResponseStream();
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
                Stream stream = new FileStream(path, FileMode.Create);
                byte[] bArr = new byte[1024];
                int size = responseStream.Read(bArr, 0, (int)bArr.Length);
                while (size > 0)
                {
                    stream.Write(bArr, 0, size);
                    size = responseStream.Read(bArr, 0, (int)bArr.Length);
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

        #region 属性区
        /// <summary>
        /// Credential passed to every Client call here; it is null until SetToken or Load sets it.
        /// </summary>
        public String Token { get; set; }

        /// <summary>
        /// These public fields back the properties below; writing them directly skips the change
        /// notification.
        /// </summary>
        public int _phoneStage = 0;
        public int _codeStage = 0;
        public int _countDown = 0;

        /// <summary>
        /// Like most setters in this class, it raises PropertyChanged on every set, even when the
        /// value is unchanged.
        /// </summary>
        public int PhoneStage
        {
            get { return _phoneStage; }
            set
            {
                _phoneStage = value;
                RaisePropertyChanged("PhoneStage");
            }
        }

        public int CodeStage
        {
            get { return _codeStage; }
            set
            {
                _codeStage = value;
                RaisePropertyChanged("CodeStage");
            }
        }

        public int CountDown
        {
            get { return _countDown; }
            set
            {
                _countDown = value;
                RaisePropertyChanged("CountDown");
            }
        }

        /// <summary>
        /// Created on first read without raising PropertyChanged; only an explicit set notifies.
        /// </summary>
        public PasswordWrap UserPassword
        {
            get
            {
                if (userPassword == null) userPassword = new PasswordWrap();
                return userPassword;
            }
            set
            {
                userPassword = value;
                RaisePropertyChanged("UserPassword");
            }
        }

        /// <summary>
        /// Set only by LoadUserInfo and Load, with no change notification.
        /// </summary>
        public string Account { get; private set; }

        public string UserId { get; private set; }

        public string UserName
        {
            get { return userName; }
            set
            {
                userName = value;
                RaisePropertyChanged("UserName");
            }
        }

        private string userName;
        private PasswordWrap userPassword;
        private string userLevelDescribe;

        public string UserLevelDescribe
        {
            get { return userLevelDescribe; }
            set
            {
                userLevelDescribe = value;
                RaisePropertyChanged("UserLevelDescribe");
            }
        }

        private ImageBrush _userImage;

        public ImageBrush UserImage
        {
            get { return _userImage; }
            set
            {
                _userImage = value;
                RaisePropertyChanged("UserImage");
            }
        }

        private double userSpace;

        private string userLevel;

        public string UserLevel
        {
            get { return userLevel; }
            set
            {
                userLevel = value;
                RaisePropertyChanged("UserLevel");
            }
        }

        /// <summary>
        /// Share of disk space used, as computed by LoadUserInfo; never below 0.01 when set there.
        /// </summary>
        public double UserSpace
        {
            get { return userSpace; }
            set
            {
                userSpace = value;
                RaisePropertyChanged("UserSpace");
            }
        }
        public string _grade;
        public string Grade
        {
            get { return _grade; }
            set
            {
                _grade = value;
                RaisePropertyChanged("Grade");
            }
        }
        public string _school;
        public string School
        {
            get { return _school; }
            set
            {
                _school = value;
                RaisePropertyChanged("School");
            }
        }
        string _subject;
        /// <summary>
        /// 科目
        /// </summary>
        public string Subject
        {
            get { return _subject; }
            set
            {
                _subject = value;
                RaisePropertyChanged("Subject");
            }
        }
        int? _sex;
        /// <summary>
        /// 性别: 0女，1男
        /// </summary>
        public int? Sex
        {
            get { return _sex; }
            set
            {
                _sex = value;
                RaisePropertyChanged("Sex");
            }
        }

        private string userSpaceDetail;

        /// <summary>
        /// Usage text such as "3.00M/5G": the used amount in an adaptive unit over the total in
        /// whole GiB.
        /// </summary>
        public string UserSpaceDetail
        {
            get { return userSpaceDetail; }
            set
            {
                userSpaceDetail = value;
                RaisePropertyChanged("UserSpaceDetail");
            }
        }

        string _HeadImg;
        public string HeadImg
        {
            get { return _HeadImg; }
            set
            {
                _HeadImg = value;
                RaisePropertyChanged("HeadImg");
            }
        }
        bool? _member;
        /// <summary>
        /// 是否是会员
        /// </summary>
        public bool? Member
        {
            get { return _member; }
            set
            {
                _member = value;
                RaisePropertyChanged("Member");
            }
        }
        SMSWrap sms;

        /// <summary>
        /// Lazily created on first read, like UserPassword.
        /// </summary>
        public SMSWrap SMS
        {
            get
            {
                if (sms == null) sms = new SMSWrap();
                return sms;
            }
            set
            {
                sms = value;
                RaisePropertyChanged("SMS");
            }
        }

        string _phoneNumber;
        public string PhoneNumber
        {
            get { return _phoneNumber; }
            set
            {
                _phoneNumber = value;
                RaisePropertyChanged("PhoneNumber");
            }
        }

        string _newPhoneNumber;
        public string NewPhoneNumber
        {
            get { return _newPhoneNumber; }
            set
            {
                _newPhoneNumber = value;
                RaisePropertyChanged("NewPhoneNumber");
            }
        }

        /// <summary>
        /// Both bind flags stay false until LoadUserInfo gets past its space query, since Load does
        /// not restore them.
        /// </summary>
        bool _isBindWechat = false;
        public bool IsBindWechat
        {
            get { return _isBindWechat; }
            set
            {
                _isBindWechat = value;
                RaisePropertyChanged("IsBindWechat");
            }
        }

        bool _isBindDingtalk = false;
        public bool IsBindDingtalk
        {
            get { return _isBindDingtalk; }
            set
            {
                _isBindDingtalk = value;
                RaisePropertyChanged("IsBindDingtalk");
            }
        }
        #endregion 属性区

        #region Function
        /// <summary>
        /// Created once in the constructor and used for the profile and disk-space calls;
        /// UploadFile makes its own client.
        /// </summary>
        public Web.IClient Client { get; }
        /// <summary>
        /// Keeps the token in memory and writes it to config under "Token", where Load looks for
        /// it.
        /// </summary>
        public void SetToken(string token)
        {
            Token = token;
            Config.WriteConfig("Token", token);
        }

        private bool Save(Web.Models.GetUserInfoRsp userInfoRsp)
        {
            return Config.WriteConfig("UserInfo", userInfoRsp);
        }

        /// <summary>
        /// Restores state from config only, with no network call. Returns false with Token
        /// unchanged when no token is stored, or false with Token already set when no cached
        /// profile exists. Disk usage, bind flags and the cached image are not restored here.
        /// </summary>
        public bool Load()
        {
            var tmpToken = Config.ReadConfig("Token", default(string));

            if (string.IsNullOrEmpty(tmpToken))
            {
                return false;
            }
            Token = tmpToken;

            var tmpUser = Config.ReadConfig("UserInfo", default(Web.Models.GetUserInfoRsp));
            if (tmpUser == null)
            {
                return false;
            }
            Account = tmpUser.Account;
            UserId = tmpUser.UserId;
            UserName = tmpUser.Name;
            Grade = tmpUser.GradeName;
            School = tmpUser.SchoolName;
            HeadImg = tmpUser.HeadImg;
            Member = tmpUser.Member;
            PhoneNumber = tmpUser.Phone;
            Sex = tmpUser.Sex;
            Subject = tmpUser.SubjectName;
            return true;
        }
        #endregion Function
    }
}
