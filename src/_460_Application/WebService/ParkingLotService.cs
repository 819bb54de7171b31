/*
 * Fetches parking lot data from the web API. Each method builds a relative path from its arguments
 * and sends it through a new Requests instance. On a success status it deserializes the JSON body;
 * on any other status it returns null instead of throwing. That other status includes the 400 that
 * Requests substitutes when sending fails. Counted queries return a list of lot and integer pairs.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using Parking_Project.Models;

namespace _460_Application.WebService
{
    public class ParkingLotService
    {
        /// <summary>
        /// Case-insensitive matching lets camelCase JSON property names fill the PascalCase model
        /// properties.
        /// </summary>
        private JsonSerializerOptions _jsonOptions;

        public ParkingLotService()
        {
            _jsonOptions = new JsonSerializerOptions {
                PropertyNameCaseInsensitive = true
            };
        }

        public async Task<IEnumerable<ParkingLot>> GetParkingLots()
        {
            var response = await new Requests().GetRequest($"ParkingLots");
            // The result stays null unless the status is a success, so the final return yields
            // null for every failed or rejected call.
            IEnumerable<ParkingLot> lots = null;
            if (response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync()
                    .ConfigureAwait(false);
                // Only transport failures are turned into a response; a malformed or empty body
                // makes Deserialize throw a JsonException out of this method.
                lots = JsonSerializer.Deserialize<IEnumerable<ParkingLot>>(
                    content, _jsonOptions);

                return lots;
            }
            return lots;
        }

        public async Task<List<KeyValuePair<ParkingLot, int>>> GetOpenParkingLotsForDayTime(
            int year, int month, int day, int startHour, int startMinute, int endHour, int endMinute)
        {
            // Numbers are interpolated without padding, so startHour 9, startMinute 0, endHour 17,
            // endMinute 30 produce the tail "/Time/9/0/17/30".
            var response = await new Requests().GetRequest($"ParkingLots/Open/Date/{year}/{month}/{day}" +
                $"/Time/{startHour}/{startMinute}/{endHour}/{endMinute}");
            List<KeyValuePair<ParkingLot, int>> parkingLots = null;
            if (response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync()
                    .ConfigureAwait(false);
                parkingLots = JsonSerializer.Deserialize<List<KeyValuePair<ParkingLot, int>>>(
                    content, _jsonOptions);

                return parkingLots;
            }
            return parkingLots;
        }

        public async Task<List<KeyValuePair<ParkingLot, int>>> GetTakenParkingLotsForDayTime(
            int year, int month, int day, int startHour, int startMinute, int endHour, int endMinute)
        {
            // Same path shape and result handling as the open-lot query, but under the "Taken"
            // segment.
            var response = await new Requests().GetRequest($"ParkingLots/Taken/Date/{year}/{month}/{day}" +
                $"/Time/{startHour}/{startMinute}/{endHour}/{endMinute}");
            List<KeyValuePair<ParkingLot, int>> parkingLots = null;
            if (response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync()
                    .ConfigureAwait(false);
                parkingLots = JsonSerializer.Deserialize<List<KeyValuePair<ParkingLot, int>>>(
                    content, _jsonOptions);
                return parkingLots;
            }
            return parkingLots;
        }

        public async Task<List<KeyValuePair<ParkingLot, int>>> GetMostUsedParkingLotsForDaysAndTime(
            bool m, bool t, bool w, bool r, bool f, bool s, bool u, int startHour, int startMinute, int endHour, int endMinute)
        {
            // Booleans are interpolated with bool.ToString, so m true and every other flag false,
            // over 8:00 to 10:30, give
            // "ParkingLots/True/False/False/False/False/False/False/Time/8/0/10/30".
            var response = await new Requests().GetRequest($"ParkingLots/{m}/{t}/{w}/{r}/{f}/{s}/{u}" +
                $"/Time/{startHour}/{startMinute}/{endHour}/{endMinute}");
            List<KeyValuePair<ParkingLot, int>> parkingLots = null;
            if (response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync()
                    .ConfigureAwait(false);
                parkingLots = JsonSerializer.Deserialize<List<KeyValuePair<ParkingLot, int>>>(
                    content, _jsonOptions);
                return parkingLots;
            }
            return parkingLots;
        }
    }
}
