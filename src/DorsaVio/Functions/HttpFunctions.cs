/*
 * Downloads the body at a URL as a byte array with a new HttpClient per call and returns null for
 * a null or empty URL; request errors reach the caller through the awaited task.
 */
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net.Http;

namespace DorsaVio.Functions
{
    public static class HttpFunctions
    {
        public static async Task<byte[]>    _downloadAsync(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return null;
            }

            using (HttpClient client = new HttpClient())
            {
                return await client.GetByteArrayAsync(url);
            }
        }    
    }
}
