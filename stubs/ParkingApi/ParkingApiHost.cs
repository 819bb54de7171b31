// Stand-in for the parking web service: an ASP.NET Core app that serves, under /api/, the paths
// that src/_460_Application/WebService calls, each answer computed from a JSON data file.
// Start: dotnet run --project stubs/ParkingApi [--urls URL] [--data PATH]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Parking_Project.Models;

namespace ParkingApi
{
    public static class ParkingApiHost
    {
        public static void Main(string[] args)
        {
            Build(args).Run();
        }

        /// <summary>
        /// Listens on http://127.0.0.1:3910 unless --urls is given, and serves parking.json beside
        /// the program unless --data is given.
        /// </summary>
        public static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            if (builder.Configuration["urls"] == null)
            {
                builder.WebHost.UseUrls("http://127.0.0.1:3910");
            }
            builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
            // The models' own property names, as the app's services read them.
            builder.Services.ConfigureHttpJsonOptions(options => options.SerializerOptions.PropertyNamingPolicy = null);
            var data = ParkingData.Load(builder.Configuration["data"] ?? Path.Combine(AppContext.BaseDirectory, "parking.json"));

            var app = builder.Build();
            var api = app.MapGroup("/api");
            const string window = "Time/{startHour:int}/{startMinute:int}/{endHour:int}/{endMinute:int}";
            const string days = "{m:bool}/{t:bool}/{w:bool}/{r:bool}/{f:bool}/{s:bool}/{u:bool}";
            const string date = "Date/{year:int}/{month:int}/{day:int}";

            // A reservation holds its spot on its date from StartTime to EndTime.
            bool Overlaps(ParkingReservation reservation, int startHour, int startMinute, int endHour, int endMinute) =>
                reservation.StartTime < new TimeSpan(endHour, endMinute, 0) && reservation.EndTime > new TimeSpan(startHour, startMinute, 0);

            bool IsTaken(ParkingSpot spot, int year, int month, int day, int startHour, int startMinute, int endHour, int endMinute) =>
                data.ParkingReservations.Any(reservation => reservation.ParkingSpotID == spot.ParkingSpotID
                    && reservation.DateOfReservation.Date == new DateTime(year, month, day)
                    && Overlaps(reservation, startHour, startMinute, endHour, endMinute));

            // Days come as Monday to Sunday; DayOfWeek counts from Sunday.
            int CountUses(Func<ParkingReservation, bool> isOf, bool m, bool t, bool w, bool r, bool f, bool s, bool u,
                int startHour, int startMinute, int endHour, int endMinute)
            {
                var isChecked = new[] { u, m, t, w, r, f, s };
                return data.ParkingReservations.Count(reservation => isOf(reservation)
                    && isChecked[(int)reservation.DateOfReservation.DayOfWeek]
                    && Overlaps(reservation, startHour, startMinute, endHour, endMinute));
            }

            IEnumerable<ParkingSpot> AllSpots() =>
                data.ParkingLots.SelectMany(lot => lot.ParkingSpots).OrderBy(spot => spot.ParkingLot.Name).ThenBy(spot => spot.SpotNumber);

            api.MapGet("ParkingLots", () => data.ParkingLots);

            // Open answers the spots that no reservation overlaps, Taken those that one does; lots
            // come with the count of such spots, most first.
            foreach (var (path, taken) in new[] { ("Open", false), ("Taken", true) })
            {
                api.MapGet($"ParkingLots/{path}/{date}/{window}",
                    (int year, int month, int day, int startHour, int startMinute, int endHour, int endMinute) => data.ParkingLots
                        .Select(lot => new KeyValuePair<ParkingLot, int>(lot, lot.ParkingSpots.Count(spot =>
                            IsTaken(spot, year, month, day, startHour, startMinute, endHour, endMinute) == taken)))
                        .OrderByDescending(pair => pair.Value).ToList());

                api.MapGet($"ParkingSpots/{path}/{date}/{window}",
                    (int year, int month, int day, int startHour, int startMinute, int endHour, int endMinute) => AllSpots()
                        .Where(spot => IsTaken(spot, year, month, day, startHour, startMinute, endHour, endMinute) == taken).ToList());
            }

            api.MapGet($"ParkingLots/{days}/{window}",
                (bool m, bool t, bool w, bool r, bool f, bool s, bool u, int startHour, int startMinute, int endHour, int endMinute) => data.ParkingLots
                    .Select(lot => new KeyValuePair<ParkingLot, int>(lot, CountUses(reservation => reservation.ParkingSpot.ParkingLotID == lot.ParkingLotID,
                        m, t, w, r, f, s, u, startHour, startMinute, endHour, endMinute)))
                    .OrderByDescending(pair => pair.Value).ToList());

            api.MapGet("ParkingSpots/CurrentReservation/{lotName}/{spotNumber:int}", (string lotName, int spotNumber) =>
            {
                var now = DateTime.Now;
                return data.ParkingReservations.FirstOrDefault(reservation => reservation.ParkingSpot.ParkingLot.Name == lotName
                    && reservation.ParkingSpot.SpotNumber == spotNumber
                    && reservation.DateOfReservation.Date == now.Date
                    && reservation.StartTime <= now.TimeOfDay && now.TimeOfDay < reservation.EndTime);
            });

            api.MapGet($"ParkingSpots/{days}/{window}",
                (bool m, bool t, bool w, bool r, bool f, bool s, bool u, int startHour, int startMinute, int endHour, int endMinute) => AllSpots()
                    .Select(spot => new KeyValuePair<ParkingSpot, int>(spot, CountUses(reservation => reservation.ParkingSpotID == spot.ParkingSpotID,
                        m, t, w, r, f, s, u, startHour, startMinute, endHour, endMinute)))
                    .OrderByDescending(pair => pair.Value).ToList());

            api.MapGet("Vehicles/{licensePlate}/{state}", (string licensePlate, string state) =>
                data.Vehicles.FirstOrDefault(vehicle => vehicle.LicensePlate == licensePlate && vehicle.LicensePlateState == state));

            return app;
        }
    }
}
