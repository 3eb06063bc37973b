/*
 * Fetches one JSON resource from the host given as the first argument, or from a fixed default
 * host. It prints the status, then the whole document, then its "results" property.
 */
using System;
using System.Text.Json;
using System.Threading.Tasks;

namespace RestApiCall
{
    class Program
    {
        static async Task Main(string[] args)
        {
            string domain = args.Length > 0 ? args[0] : "https://od-api.oxforddictionaries.com";
            string requestURL = "/api/v2/entries/en-us/ace";

            string json = await JsonRestApi.GetAsync(domain, requestURL);
            Console.WriteLine($"status={(int)JsonRestApi.ResponseStatusCode}({JsonRestApi.ResponseStatusCode})");
            // Null means the status was not 2xx, and that status has already been printed.
            if (json == null)
                return;
            JsonDocument jo = JsonDocument.Parse(json);
            Console.WriteLine(jo.RootElement.ToString());

            // GetProperty throws if the root has no "results" member. The raw text is reparsed
            // into a standalone document.
            var resultsJson = jo.RootElement.GetProperty("results").GetRawText();
            var results = JsonDocument.Parse(resultsJson);
            Console.WriteLine(results.RootElement.ToString());
        }
    }
}
