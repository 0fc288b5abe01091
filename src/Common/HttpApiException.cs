/*
 * Exception carrying an HTTP status and an ApiError body. The exception message is taken from the
 * body's message.
 */
using System;

namespace CyneRex.PublicApi.Contracts.Common;

/// <summary>Ошибка API с HTTP-статусом и телом <see cref="ApiError"/>.</summary>
public sealed class HttpApiException : Exception
{
    /// <summary>
    /// A null error gives a null base message and a null Error property.
    /// </summary>
    public HttpApiException(int status, ApiError error)
        : base(error?.Message)
    {
        Status = status;
        Error = error;
    }

    /// <summary>
    /// Builds the body from a code and message, e.g. (404, "not_found", text).
    /// </summary>
    public HttpApiException(int status, string code, string message)
        : this(status, new ApiError { Error = code, Message = message })
    {
    }

    public int Status { get; }
    public ApiError Error { get; }
}
