/*
 * Fetches parking spot data from the web API: a spot's current reservation, open or taken spots
 * for a time window, and spot usage counts. Each call sends a relative path through a new Requests
 * instance and deserializes the JSON body only when the status is a success. Otherwise it returns
 * null, and this includes a connection failure, which Requests reports as a 400.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using Parking_Project.Models;

namespace _460_Application.WebService
{
    public class ParkingSpotService
    {
        /// <summary>
        /// Case-insensitive so that server property names differing only in letter case still bind
        /// to the models.
        /// </summary>
        private JsonSerializerOptions _jsonOptions;

        public ParkingSpotService()
        {
            _jsonOptions = new JsonSerializerOptions {
                PropertyNameCaseInsensitive = true
            };
        }

        public async Task<ParkingReservation> GetParkingSpotCurrentReservation(string lotName, int spotNumber)
        {
            // The spot is named by its lot's name and its spot number, not by ParkingSpotID.
            var response = await new Requests().GetRequest($"ParkingSpots/CurrentReservation/{lotName}/{spotNumber}");
            ParkingReservation reservation = null;
            if (response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync()
                    .ConfigureAwait(false);
                // A literal JSON null body also deserializes to null, so a null result looks the
                // same whether the request failed or the server returned null.
                reservation = JsonSerializer.Deserialize<ParkingReservation>(
                    content, _jsonOptions);

                return reservation;
            }
            return reservation;

        }

        public async Task<List<ParkingSpot>> GetOpenParkingSpotsForDayTime(
            int year, int month, int day, int startHour, int startMinute, int endHour, int endMinute)
        {
            // Example: startHour 13, startMinute 15, endHour 14, endMinute 0 give the tail
            // "/Time/13/15/14/0"; the date parts are inserted the same way, unpadded.
            var response = await new Requests().GetRequest($"ParkingSpots/Open/Date/{year}/{month}/{day}" +
                $"/Time/{startHour}/{startMinute}/{endHour}/{endMinute}");
            List<ParkingSpot> parkingSpots = null;
            if (response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync()
                    .ConfigureAwait(false);
                // Deserialize throws JsonException on a body that is not a JSON array of spots, so
                // callers must handle exceptions as well as a null result.
                parkingSpots = JsonSerializer.Deserialize<List<ParkingSpot>>(
                    content, _jsonOptions);

                return parkingSpots;
            }
            return parkingSpots;
        }

        public async Task<List<ParkingSpot>> GetTakenParkingSpotsForDayTime(
            int year, int month, int day, int startHour, int startMinute, int endHour, int endMinute)
        {
            // Mirrors the open-spot query under the "Taken" segment, with the same null-on-failure
            // result.
            var response = await new Requests().GetRequest($"ParkingSpots/Taken/Date/{year}/{month}/{day}" +
                $"/Time/{startHour}/{startMinute}/{endHour}/{endMinute}");  
            List<ParkingSpot> parkingSpots = null;
            if (response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync()
                    .ConfigureAwait(false);
                parkingSpots = JsonSerializer.Deserialize<List<ParkingSpot>>(
                    content, _jsonOptions);

                return parkingSpots;
            }
            return parkingSpots;
        }

        public async Task<List<KeyValuePair<ParkingSpot, int>>> GetMostUsedParkingSpotsForDaysAndTime(
            bool m, bool t, bool w, bool r, bool f, bool s, bool u, int startHour, int startMinute, int endHour, int endMinute)
        {
            // Each flag is written as "True" or "False", so seven flags plus four time numbers
            // always make eleven segments after "ParkingSpots".
            var response = await new Requests().GetRequest($"ParkingSpots/{m}/{t}/{w}/{r}/{f}/{s}/{u}"+
                $"/time/{startHour}/{startMinute}/{endHour}/{endMinute}");
            List<KeyValuePair<ParkingSpot,int>> parkingSpots = null;
            if (response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync()
                    .ConfigureAwait(false);
                // Each pair holds a spot and an integer.
                parkingSpots = JsonSerializer.Deserialize<List<KeyValuePair<ParkingSpot, int>>>(
                    content, _jsonOptions);

                return parkingSpots;
            }
            return parkingSpots;
        }
    }
}
