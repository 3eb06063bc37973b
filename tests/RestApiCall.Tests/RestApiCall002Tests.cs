/*
 * Checks the 002 JsonRestApi, which is stricter than 001: GET returns a body, and POST, PUT and
 * DELETE report true, only on status 200, so 201 and 204 count as failures. A connection that
 * finds no server must turn into null or false rather than an exception, and the program prints a
 * failure line followed by the numeric status.
 */
extern alias V002;
using System.Net;
using System.Threading.Tasks;
using Xunit;
using JsonRestApi = V002::RestApiCall.JsonRestApi;

namespace RestApiCall.Tests
{
    public class RestApiCall002Tests
    {
        [Fact]
        public async Task GetAsync_ReturnsBodyOnlyOn200()
        {
            using var server = new Listener { Body = "{\"id\":10000}" };
            Assert.Equal("{\"id\":10000}", await JsonRestApi.GetAsync(server.Url, "/api/SmsReceiver/10000"));
            Assert.Equal(("GET", "/api/SmsReceiver/10000"), (server.Method, server.Path));

            // 204 is a success code in HTTP, yet GetAsync is expected to give null because only
            // 200 counts.
            server.Status = 204;
            server.Body = "";
            Assert.Null(await JsonRestApi.GetAsync(server.Url, "/api/SmsReceiver/10000"));
        }

        [Fact]
        public async Task PostAndPut_AcceptOnly200()
        {
            using var server = new Listener();
            Assert.True(await JsonRestApi.PostAsync(server.Url, "/api/SmsReceiver", "{\"id\":1}"));
            Assert.Equal(("POST", "{\"id\":1}"), (server.Method, server.Received));
            Assert.True(await JsonRestApi.PutAsync(server.Url, "/api/SmsReceiver/1", "{\"id\":2}"));
            Assert.Equal(("PUT", "{\"id\":2}"), (server.Method, server.Received));

            server.Status = 201;
            Assert.False(await JsonRestApi.PostAsync(server.Url, "/api/SmsReceiver", "{}"));
            Assert.False(await JsonRestApi.PutAsync(server.Url, "/api/SmsReceiver/1", "{}"));
        }

        [Fact]
        public async Task DeleteAsync_IsTrueOnlyOn200()
        {
            using var server = new Listener();
            Assert.True(await JsonRestApi.DeleteAsync(server.Url, "/api/SmsReceiver/1"));
            Assert.Equal(("DELETE", "/api/SmsReceiver/1"), (server.Method, server.Path));

            server.Status = 204;
            Assert.False(await JsonRestApi.DeleteAsync(server.Url, "/api/SmsReceiver/1"));
        }

        [Fact]
        public async Task NothingListening_GivesNullAndFalse_WithoutThrowing()
        {
            // The port comes from Listener.FreePort and nothing is started on it, so both calls
            // find no server.
            string domain = "http://localhost:" + Listener.FreePort();
            Assert.Null(await JsonRestApi.GetAsync(domain, "/api/SmsReceiver/10000"));
            Assert.False(await JsonRestApi.PostAsync(domain, "/api/SmsReceiver", "{}"));
        }

        [Fact]
        public void Program_PrintsFailureAndStatus_WhenNothingListens()
        {
            // Presetting NotFound means the expected 0 can only appear if the failed run
            // overwrites ResponseStatusCode instead of leaving the old value.
            JsonRestApi.ResponseStatusCode = HttpStatusCode.NotFound;
            string output = ProgramRunner.Run(typeof(JsonRestApi).Assembly);
            Assert.Equal("GetAsync(), failed.\n0\n", output.Replace("\r\n", "\n"));
        }
    }
}
