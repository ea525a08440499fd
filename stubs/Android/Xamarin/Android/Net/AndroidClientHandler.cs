// Part of the Android stand-in: Android's HTTP handler. Requests go out while the phone has a network and fail as
// without a connection while it has none.
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using AndroidStub;

namespace Xamarin.Android.Net
{
    public class AndroidClientHandler : HttpClientHandler
    {
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken) =>
            DeviceState.NetworkOn ? base.SendAsync(request, cancellationToken)
                : Task.FromException<HttpResponseMessage>(new HttpRequestException("No network connection"));
    }
}
