/*
 * Thin HTTP layer that every service call goes through. Each instance owns its own HttpClient
 * aimed at the API base address. Its GET, POST and DELETE helpers catch any exception thrown while
 * sending and return a made-up 400 Bad Request instead, so callers only check IsSuccessStatusCode.
 * The services create a new Requests for every call, so no client is shared between calls.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using System.Net.Http.Headers;

namespace _460_Application.WebService
{
    public class Requests
    {
        /// <summary>
        /// Created when the instance is created, so each Requests object, and thus each service
        /// call, gets a separate client.
        /// </summary>
        private HttpClient _client = new HttpClient();

        private JsonSerializerOptions _jsonOptions;

        public Requests()
        {
            // The trailing slash lets relative paths like "ParkingLots" resolve under "api/".
            // Dropping it, or starting a path with "/", would lose that segment. PARKING_API_URL,
            // when set, replaces the default address.
            _client.BaseAddress = new Uri(Environment.GetEnvironmentVariable("PARKING_API_URL")
                ?? "http://parking-api.example:3910/api/");

            // inialize any json options
            _jsonOptions = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = true
            };
        }

        public async Task<HttpResponseMessage> GetRequest(string path)
        {
            HttpResponseMessage response;
            try
            {
                response = await _client.GetAsync(path)
                    .ConfigureAwait(false);
            }
            catch (Exception)
            {
                response = new HttpResponseMessage(HttpStatusCode.BadRequest);
            }

            return response;
        }

        public async Task<HttpResponseMessage> PostRequest(string path, string objectToPost)
        {
            // objectToPost must already be serialized JSON text; it is sent as UTF-8 with an
            // application/json content type.
            var request = new StringContent(objectToPost, Encoding.UTF8, "application/json");

            HttpResponseMessage response;
            try
            {
                response = await _client.PostAsync(path, request)
                    .ConfigureAwait(false);
            }
            catch (Exception)
            {
                // A failed send is reported the same way as in GetRequest, as a plain 400.
                response = new HttpResponseMessage(HttpStatusCode.BadRequest);
            }

            return response;
        }

        public async Task<HttpResponseMessage> DeleteRequest(string path)
        {
            HttpResponseMessage response;
            try
            {
                // Unlike the other two helpers, this await has no ConfigureAwait(false), so it
                // resumes on the captured synchronization context.
                response = await _client.DeleteAsync(path);
            }
            catch (Exception)
            {
                response = new HttpResponseMessage(HttpStatusCode.BadRequest);
            }

            return response;
        }
    }
}
