using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Microsoft.Rest;
using Microsoft.Rest.Serialization;

namespace Cynebex.Web.Models
{
    /// <summary>
    /// USB新用户
    /// </summary>
    public class UsbUserRegisterReq
    {
        /// <summary>
        /// Initializes a new instance of the UsbUserRegisterReq class.
        /// </summary>
        public UsbUserRegisterReq() { }

        /// <summary>
        /// Initializes a new instance of the UsbUserRegisterReq class.
        /// </summary>
        public UsbUserRegisterReq(string account, string serialNumber)
        {
            // Both arguments are required, and Validate rejects either one left null.
            Account = account;
            SerialNumber = serialNumber;
        }

        /// <summary>
        /// 登录账号
        /// </summary>
        [JsonProperty(PropertyName = "account")]
        public string Account { get; set; }

        /// <summary>
        /// USB序列号
        /// </summary>
        [JsonProperty(PropertyName = "serialNumber")]
        public string SerialNumber { get; set; }

        /// <summary>
        /// Validate the object.
        /// </summary>
        /// <exception cref="ValidationException">
        /// Thrown if validation fails
        /// </exception>
        public virtual void Validate()
        {
            // Account is checked before SerialNumber, so when both are null the exception names
            // Account.
            if (Account == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "Account");
            }
            if (SerialNumber == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "SerialNumber");
            }
        }
    }
}
