/*
 * Looks up a vehicle by plate number and plate state through the API, returning the deserialized
 * Vehicle, or null when the call does not succeed.
 */
using System;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using Parking_Project.Models;

namespace _460_Application.WebService
{
    public class VehicleService
    {
        private JsonSerializerOptions _jsonOptions;

        public VehicleService()
        {
            _jsonOptions = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = true
            };
        }
        public async Task<Vehicle> GetCurrentVehicleByLicensePlate(string licensePlate, string state)
        {
            // Both values go straight into the path, so plate "ABC123" in state "NY" requests
            // "Vehicles/ABC123/NY".
            var response = await new Requests().GetRequest($"Vehicles/{licensePlate}/{state}");
            Vehicle vehicle = null;
            if (response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync()
                    .ConfigureAwait(false);
                // A non-JSON body throws JsonException here rather than yielding null.
                vehicle = JsonSerializer.Deserialize<Vehicle>(
                    content, _jsonOptions);

                return vehicle;
            }
            return vehicle;
        }
    }
}
