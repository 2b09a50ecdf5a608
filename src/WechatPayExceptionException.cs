/*
 * Declares an exception type deriving from ApplicationException, offering the usual empty,
 * message, and message-with-inner-exception constructors.
 */
using System;
using System.Runtime.Serialization;

namespace Sellaro.WechatPay;

[Serializable]
public class WechatPayExceptionException : ApplicationException
{
    public WechatPayExceptionException()
    {
    }

    public WechatPayExceptionException(string message) : base(message)
    {
    }

    public WechatPayExceptionException(string message, Exception inner) : base(message, inner)
    {
    }

    /// <summary>
    /// Rebuilds the exception from serialized data through the base class, which the Serializable
    /// attribute relies on.
    /// </summary>
    protected WechatPayExceptionException(
        SerializationInfo info,
        StreamingContext context) : base(info, context)
    {
    }
}
