/*
 * Checks that HttpApiException carries the HTTP status and an ApiError body, either built from a
 * code and message or taken by reference, and that the exception message mirrors the body's
 * message.
 */
using CyneRex.PublicApi.Contracts.Common;

namespace CyneRex.PublicApi.Contracts.Tests;

public class CommonTests
{
    [Fact]
    public void ApiErrorCarriesStatusAndBody()
    {
        var shortcut = new HttpApiException(404, "not_found", "gone");
        Assert.Equal(404, shortcut.Status);
        Assert.Equal(("not_found", "gone", "gone"), (shortcut.Error.Error, shortcut.Error.Message, shortcut.Message));

        var body = new ApiError { Error = "forbidden", Message = "tier" };
        var full = new HttpApiException(403, body);
        Assert.Same(body, full.Error);
        Assert.Equal("tier", full.Message);
    }
}
