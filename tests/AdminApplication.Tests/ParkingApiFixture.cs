using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using AdminApplication;
using Microsoft.AspNetCore.Builder;
using Parking_Project.Models;
using ParkingApi;
using Xamarin.Forms;
using Xunit;

namespace AdminApplication.Tests
{
    /// <summary>
    /// Starts the web service stand-in on a free port of 127.0.0.1 with data written here, points
    /// PARKING_API_URL at it and sets up the platform stand-in, once for all tests.
    /// </summary>
    public class ParkingApiFixture : IAsyncLifetime
    {
        public static readonly DateTime Today = DateTime.Today;

        // The weekday that the most-used tests check: no reservation of today or tomorrow falls on it.
        public static readonly DateTime CheckedDay = Today.AddDays(3);

        private WebApplication _app;
        private string _dataPath;

        public string ApiUrl { get; private set; }

        public async Task InitializeAsync()
        {
            AdminHost.PlatformServices.Init();
            _dataPath = Path.GetTempFileName();
            File.WriteAllText(_dataPath, JsonSerializer.Serialize(CreateData()));
            _app = ParkingApiHost.Build(new[] { "--urls", "http://127.0.0.1:0", "--data", _dataPath });
            await _app.StartAsync();
            ApiUrl = _app.Urls.First() + "/api/";
            Environment.SetEnvironmentVariable("PARKING_API_URL", ApiUrl);
        }

        public async Task DisposeAsync()
        {
            await _app.StopAsync();
            File.Delete(_dataPath);
        }

        /// <summary>
        /// Lot A holds spots 1 to 3 and lot B spots 1 and 2. A1 is reserved all day today by
        /// Ada Moss's vehicle; tomorrow 9:00 to 11:00 B1 and B2 are taken, while A2 and A3 are
        /// reserved only outside that window. On the checked weekday from 7:00 to 10:00, B2 is
        /// used twice and A2 once.
        /// </summary>
        private static ParkingData CreateData()
        {
            var lotA = new ParkingLot { ParkingLotID = 1, Name = "A", ParkingSpots = new List<ParkingSpot>
            {
                new ParkingSpot { ParkingSpotID = 1, ParkingLotID = 1, SpotNumber = 1 },
                new ParkingSpot { ParkingSpotID = 2, ParkingLotID = 1, SpotNumber = 2 },
                new ParkingSpot { ParkingSpotID = 3, ParkingLotID = 1, SpotNumber = 3 }
            } };
            var lotB = new ParkingLot { ParkingLotID = 2, Name = "B", ParkingSpots = new List<ParkingSpot>
            {
                new ParkingSpot { ParkingSpotID = 4, ParkingLotID = 2, SpotNumber = 1 },
                new ParkingSpot { ParkingSpotID = 5, ParkingLotID = 2, SpotNumber = 2 }
            } };
            return new ParkingData
            {
                ParkingLots = new List<ParkingLot> { lotA, lotB },
                Persons = new List<Person> { new Person { PersonID = 1, FirstName = "Ada", LastName = "Moss", PhoneNumber = "555-0101" } },
                Accounts = new List<Account> { new Account { AccountID = 1, PersonID = 1, Username = "ada" } },
                Vehicles = new List<Vehicle>
                {
                    new Vehicle { VehicleID = 1, AccountID = 1, Make = "Honda", Model = "Civic", Color = "Blue", LicensePlate = "ABC123", LicensePlateState = "WA" }
                },
                ParkingReservations = new List<ParkingReservation>
                {
                    new ParkingReservation
                    {
                        ParkingReservationID = 1, ParkingSpotID = 1, VehicleID = 1, TimeCreated = Today.AddDays(-1),
                        DateOfReservation = Today, StartTime = TimeSpan.Zero, EndTime = new TimeSpan(23, 59, 59)
                    },
                    Reservation(2, 4, Today.AddDays(1), 9, 11),
                    Reservation(3, 5, Today.AddDays(1), 10, 12),
                    Reservation(4, 2, Today.AddDays(1), 11, 14),
                    Reservation(5, 3, Today.AddDays(1), 8, 9),
                    Reservation(6, 5, CheckedDay, 8, 9),
                    Reservation(7, 5, CheckedDay.AddDays(7), 8, 9),
                    Reservation(8, 2, CheckedDay, 9, 10),
                    Reservation(9, 4, CheckedDay.AddDays(1), 8, 9),
                    Reservation(10, 2, CheckedDay.AddDays(7), 18, 19)
                }
            };
        }

        private static ParkingReservation Reservation(int id, int parkingSpotId, DateTime date, int startHour, int endHour)
        {
            return new ParkingReservation
            {
                ParkingReservationID = id, ParkingSpotID = parkingSpotId, VehicleID = 1, TimeCreated = Today.AddDays(-1),
                DateOfReservation = date, StartTime = TimeSpan.FromHours(startHour), EndTime = TimeSpan.FromHours(endHour)
            };
        }

        /// <summary>
        /// Starts the App as the platform head does and opens the tab with this title.
        /// </summary>
        public static Page OpenPage(string title)
        {
            var shell = (Shell)new App().MainPage;
            var content = AdminHost.Program.Tabs(shell).Single(c => c.Title == title);
            return ((IShellContentController)content).GetOrCreateContent();
        }

        public static IEnumerable<T> Find<T>(Element element)
        {
            foreach (var child in ((IElementController)element).LogicalChildren)
            {
                if (child is T found)
                {
                    yield return found;
                }
                foreach (var descendant in Find<T>(child))
                {
                    yield return descendant;
                }
            }
        }

        /// <summary>
        /// Clicks the button with this text and waits until the condition holds.
        /// </summary>
        public static void Press(Page page, string text, Func<bool> until)
        {
            ((IButtonController)Find<Button>(page).Single(button => button.Text == text)).SendClicked();
            WaitUntil(until);
        }

        public static void WaitUntil(Func<bool> condition)
        {
            for (var waited = 0; !condition(); waited += 20)
            {
                Assert.True(waited < 10000, "timed out");
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Points the app at a closed port of 127.0.0.1 while the action runs.
        /// </summary>
        public void WithServiceDown(Action action)
        {
            var listener = new TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            var port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Environment.SetEnvironmentVariable("PARKING_API_URL", $"http://127.0.0.1:{port}/api/");
            try
            {
                action();
            }
            finally
            {
                Environment.SetEnvironmentVariable("PARKING_API_URL", ApiUrl);
            }
        }
    }

    [CollectionDefinition("App")]
    public class AppCollection : ICollectionFixture<ParkingApiFixture>
    {
    }
}
