/*
 * Checks the 001 JsonRestApi against a local Listener that records each request's method, path,
 * body and content type and answers with the status and body the test sets; the extern alias keeps
 * this build apart from the 002 one, whose types share names. GET gives the body or null, POST and
 * PUT count any 2xx as success, DELETE is true on 200 and false on 404, and the program prints a
 * status line before the entry.
 */
extern alias V001;
using System.Net;
using System.Threading.Tasks;
using Xunit;
using JsonRestApi = V001::RestApiCall.JsonRestApi;

namespace RestApiCall.Tests
{
    public class RestApiCall001Tests
    {
        [Fact]
        public async Task GetAsync_ReturnsBodyOn200_AndNullOn404()
        {
            using var server = new Listener { Body = "{\"id\":\"ace\"}" };
            Assert.Equal("{\"id\":\"ace\"}", await JsonRestApi.GetAsync(server.Url, "/api/v2/entries/en-us/ace"));
            Assert.Equal(("GET", "/api/v2/entries/en-us/ace"), (server.Method, server.Path));

            // The URL stays the same and only the status changes, so the null and the stored
            // NotFound show that the static ResponseStatusCode holds the last response's status.
            server.Status = 404;
            Assert.Null(await JsonRestApi.GetAsync(server.Url, "/api/v2/entries/en-us/ace"));
            Assert.Equal(HttpStatusCode.NotFound, JsonRestApi.ResponseStatusCode);
        }

        [Fact]
        public void Program_PrintsStatusEntryAndResults_OrOnlyTheStatusOn404()
        {
            const string entry = "{\"id\":\"ace\",\"results\":[{\"id\":\"ace-1\"},{\"id\":\"ace-2\"}]}";
            using var server = new Listener { Body = entry };
            string output = ProgramRunner.Run(typeof(JsonRestApi).Assembly, server.Url);
            // With two results, the third line is just the results array taken out of the entry;
            // CRLF is folded to LF so the comparison holds whatever line ending the console
            // writes.
            Assert.Equal($"status=200(OK)\n{entry}\n[{{\"id\":\"ace-1\"}},{{\"id\":\"ace-2\"}}]\n", output.Replace("\r\n", "\n"));

            server.Status = 404;
            output = ProgramRunner.Run(typeof(JsonRestApi).Assembly, server.Url);
            Assert.Equal("status=404(NotFound)\n", output.Replace("\r\n", "\n"));
        }

        [Fact]
        public async Task PostAndPut_SendJson_AndAcceptAny2xx()
        {
            using var server = new Listener { Status = 201 };
            Assert.True(await JsonRestApi.PostAsync(server.Url, "/api/x", "{\"a\":1}"));
            Assert.Equal(("POST", "/api/x", "{\"a\":1}"), (server.Method, server.Path, server.Received));
            Assert.StartsWith("application/json", server.ContentType);
            Assert.True(await JsonRestApi.PutAsync(server.Url, "/api/x", "{\"a\":2}"));
            Assert.Equal(("PUT", "/api/x", "{\"a\":2}"), (server.Method, server.Path, server.Received));
            Assert.StartsWith("application/json", server.ContentType);

            // 500 is outside the 2xx range, so both verbs must report false here.
            server.Status = 500;
            Assert.False(await JsonRestApi.PostAsync(server.Url, "/api/x", "{}"));
            Assert.False(await JsonRestApi.PutAsync(server.Url, "/api/x", "{}"));
        }

        [Fact]
        public async Task DeleteAsync_IsTrueOn200_AndFalseOn404()
        {
            using var server = new Listener();
            Assert.True(await JsonRestApi.DeleteAsync(server.Url, "/api/x"));
            Assert.Equal(("DELETE", "/api/x"), (server.Method, server.Path));

            server.Status = 404;
            Assert.False(await JsonRestApi.DeleteAsync(server.Url, "/api/x"));
        }
    }
}
