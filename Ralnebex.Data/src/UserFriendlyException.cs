/*
 * Exception subclass with only a parameterless constructor and one that takes a message.
 */
using System;

namespace Cynebex.Data
{
    public class UserFriendlyException : System.Exception
    {
        public UserFriendlyException()
        { }
        public UserFriendlyException(string message)
            : base(message)
        { }
    }
}
