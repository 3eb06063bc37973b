/*
 * Sends GET, POST, PUT and DELETE requests to a base address plus a relative path, each through a
 * new HttpClient that is disposed when the method returns. Every method logs the response body or
 * exception message to debug output and stores the status in the shared static field, so callers
 * read it right after awaiting; concurrent calls overwrite each other's value. Only a 200 status
 * counts as success.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace RestApiCall
{
    /// <summary>
    /// All members are static, so the only shared state is ResponseStatusCode.
    /// </summary>
    public class JsonRestApi
    {
        /// <summary>
        /// Set when a response is received; a thrown exception resets it to 0.
        /// </summary>
        public static HttpStatusCode ResponseStatusCode;

        /// <summary>
        /// Returns the body only on exactly 200; a 204 or 201 yields null even though
        /// ResponseStatusCode holds the real code.
        /// </summary>
        public static async Task<string> GetAsync(string domain,string requestURL)  //domain = "https://localhost:44385"  , requestURL =  "/api/SmsReceiver/10000"
        {
            try
            {
                using var httpClient = new HttpClient();
               
                // A relative or malformed domain makes the Uri constructor throw, which the catch
                // turns into null with status 0.
                httpClient.BaseAddress = new Uri(domain);
                httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                // The path resolves against BaseAddress, so a leading slash as in
                // "/api/SmsReceiver/10000" replaces any path already in domain.
                HttpResponseMessage result = await httpClient.GetAsync(requestURL);
                // The body is read before the status check so error responses are logged too.
                string resultContent = await result.Content.ReadAsStringAsync();
                Debug.WriteLine(resultContent);
                ResponseStatusCode = result.StatusCode;
                if (result.StatusCode == HttpStatusCode.OK)
                {
                    return resultContent;
                }
                return null;
            }
            catch (Exception e)
            {
                Debug.WriteLine(e.Message);
                // Zero is not a defined HttpStatusCode, so it separates "no response" from every
                // real status.
                ResponseStatusCode = 0;
                return null;
            }
        }

        /// <summary>
        /// True only for 200; a 201 Created reply returns false.
        /// </summary>
        public static async Task<bool> PostAsync(string domain,string requestURL,string jsonMessage)
        {
            try
            {
                using var httpClient = new HttpClient();
                
                httpClient.BaseAddress = new Uri(domain);
                // A null jsonMessage makes StringContent throw, giving false with status 0.
                var content = new StringContent(jsonMessage, Encoding.UTF8, "application/json");
                HttpResponseMessage result = await httpClient.PostAsync(requestURL, content);
                string resultContent = await result.Content.ReadAsStringAsync();
                Debug.WriteLine(resultContent);
                ResponseStatusCode = result.StatusCode;
                if (result.StatusCode == HttpStatusCode.OK)
                {
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                Debug.WriteLine(e.Message);
                ResponseStatusCode = 0;
                return false;
            }
        }

        public static async Task<bool> PutAsync(string domain, string requestURL, string jsonMessage)
        {
            try
            {
                using var httpClient = new HttpClient();
                
                httpClient.BaseAddress = new Uri(domain);
                var content = new StringContent(jsonMessage, Encoding.UTF8, "application/json");
                HttpResponseMessage result = await httpClient.PutAsync(requestURL, content);
                string resultContent = await result.Content.ReadAsStringAsync();
                Debug.WriteLine(resultContent);
                ResponseStatusCode = result.StatusCode;
                if (result.StatusCode == HttpStatusCode.OK)
                {
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                Debug.WriteLine(e.Message);
                ResponseStatusCode = 0;
                return false;
            }
        }

        /// <summary>
        /// Sends no body and no Accept header; a 204 No Content reply returns false.
        /// </summary>
        public static async Task<bool> DeleteAsync(string domain, string requestURL)
        {
            try
            {
                using var httpClient = new HttpClient();
                
                httpClient.BaseAddress = new Uri(domain);
                HttpResponseMessage result = await httpClient.DeleteAsync(requestURL);
                string resultContent = await result.Content.ReadAsStringAsync();
                Debug.WriteLine(resultContent);
                ResponseStatusCode = result.StatusCode;
                if (result.StatusCode == HttpStatusCode.OK)
                {
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {

                Debug.WriteLine(e.Message);
                ResponseStatusCode = 0;
                return false;
            }
        }

    }
}
