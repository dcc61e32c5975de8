/*
 * Checks that HttpFunctions._downloadAsync returns a response body byte for byte, served once by
 * an HttpListener on loopback, and returns null for an empty URL.
 */
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using DorsaVio.Functions;
using Xunit;

namespace MailClient.Tests
{
    /// <summary>
    /// Download a file's bytes, from a loopback server the test starts.
    /// </summary>
    public class HttpFunctionsTests
    {
        [Fact]
        public async Task DownloadsBytesAndEmptyUrlGivesNull()
        {
            // Port 0 lets the system pick a free port, and the probe is stopped so HttpListener
            // can bind that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            // The zero byte, the high bytes and CR LF would be altered by any text decoding.
            byte[] bytes = { 0, 1, 2, 250, 255, 13, 10 };
            using (var server = new HttpListener())
            {
                server.Prefixes.Add("http://127.0.0.1:" + port + "/");
                server.Start();
                Task serve = server.GetContextAsync().ContinueWith(t =>
                {
                    t.Result.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    t.Result.Response.Close();
                });

                Assert.Equal(bytes, await HttpFunctions._downloadAsync("http://127.0.0.1:" + port + "/thumbnail.jpg"));
                // Awaiting the handler rethrows any failure it hit while writing the response.
                await serve;
            }

            Assert.Null(await HttpFunctions._downloadAsync(""));
        }
    }
}
