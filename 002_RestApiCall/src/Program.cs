using System;
using System.Threading.Tasks;

namespace RestApiCall
{
    class Program
    {
        static async Task Main(string[] args)
        {
            // A null result means either a non-200 status or an exception; ResponseStatusCode
            // is 0 when no response arrived.
            string response = await JsonRestApi.GetAsync("https://localhost:44385" , "/api/SmsReceiver/10000");
            if (response == null)
            {
                Console.WriteLine("GetAsync(), failed.");
                // If the request threw before any response, this prints 0.
                Console.WriteLine(JsonRestApi.ResponseStatusCode.ToString());
            }
            else
            {
                Console.WriteLine(response);
            }
        }
    }
}
