/*
 * Sends GET, POST, PUT and DELETE requests to a URL made by joining a host string and a path. Each
 * call creates and disposes its own HttpClient. Before deciding success, every method stores the
 * response status in a shared static field. GET returns the body only for a 2xx status, and the
 * other three return whether the status was 2xx.
 */
using System;
using System.Text.Json;
using System.Text;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace RestApiCall
{
    public class JsonRestApi
    {
        /// <summary>
        /// Every request overwrites this, so it reflects only the most recent call to finish. Read
        /// it right after awaiting the call you care about.
        /// </summary>
        public static HttpStatusCode ResponseStatusCode;
        public static async Task<string> GetAsync(string domain, string requestURL)
        {
            using (HttpClient _client = new HttpClient())
            {
                _client.BaseAddress = new Uri(domain);
                // The joined string is absolute, so it is used as is and BaseAddress does not
                // change it. new Uri(domain) still throws if domain is not an absolute URI.
                var _responseMsg = await _client.GetAsync(domain + requestURL);
                ResponseStatusCode = _responseMsg.StatusCode;
                // Success means a status from 200 to 299. A 204 yields an empty string, while a
                // 404 yields null, and the status code is then the only detail left.
                if ((int)ResponseStatusCode >= 200 && (int)ResponseStatusCode <= 299)
                {
                    return await _responseMsg.Content.ReadAsStringAsync();
                }
                else
                    return null;
            }
        }
        public static async Task<bool> PostAsync(string domain, string requestURL, string jsonMessage)
        {
            using (HttpClient _client = new HttpClient())
            {
                _client.BaseAddress = new Uri(domain + requestURL);
                var RequestContent = new StringContent(jsonMessage, Encoding.UTF8, "application/json");
                var _responseMsg = await _client.PostAsync(_client.BaseAddress, RequestContent);
                ResponseStatusCode = _responseMsg.StatusCode;
                // Unlike GetAsync, this method never reads the response body.
                if ((int)ResponseStatusCode >= 200 && (int)ResponseStatusCode <= 299)
                    return true;
                else
                    return false;
            }
        }
        public static async Task<bool> PutAsync(string domain, string requestURL, string jsonMessage)
        {
            using (HttpClient _client = new HttpClient())
            {
                _client.BaseAddress = new Uri(domain + requestURL);
                var RequestContent = new StringContent(jsonMessage, Encoding.UTF8, "application/json");
                var _responseMsg = await _client.PutAsync(_client.BaseAddress, RequestContent);
                ResponseStatusCode = _responseMsg.StatusCode;
                if ((int)ResponseStatusCode >= 200 && (int)ResponseStatusCode <= 299)
                    return true;
                else
                    return false;
            }
        }
        /// <summary>
        /// Follows the same steps as PostAsync but sends no request body.
        /// </summary>
        public async static Task<bool> DeleteAsync(string domain, string requestURL)
        {
            using (var _client = new HttpClient())
            {
                _client.BaseAddress = new Uri(domain + requestURL);
                var _responseMsg = await _client.DeleteAsync(_client.BaseAddress);
                ResponseStatusCode = _responseMsg.StatusCode;
                if ((int)ResponseStatusCode >= 200 && (int)ResponseStatusCode <= 299)
                    return true;
                else
                    return false;
            }
        }
    }

}
