/*
 * Sends GET, POST and DELETE through Requests to the fixture's service and uses the status codes
 * to show that each request arrived.
 */
using System.Net;
using System.Threading.Tasks;
using _460_Application.WebService;
using Xunit;

namespace AdminApplication.Tests
{
    [Collection("App")]
    public class RequestsTests
    {
        [Fact]
        public async Task RequestsReachTheServiceAtItsBaseAddress()
        {
            // No address is given here, so the relative paths resolve against the base held in
            // PARKING_API_URL.
            var requests = new Requests();

            Assert.Equal(HttpStatusCode.OK, (await requests.GetRequest("ParkingLots")).StatusCode);
            // The stand-in serves ParkingLots for GET alone, so it answers the others itself.
            Assert.Equal(HttpStatusCode.MethodNotAllowed, (await requests.PostRequest("ParkingLots", "{}")).StatusCode);
            Assert.Equal(HttpStatusCode.MethodNotAllowed, (await requests.DeleteRequest("ParkingLots")).StatusCode);
        }
    }
}
