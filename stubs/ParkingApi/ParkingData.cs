// Part of the stand-in for the parking web service: the data file it serves, as the models.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Parking_Project.Models;

namespace ParkingApi
{
    /// <summary>
    /// The models of the data file, linked by their ID fields.
    /// </summary>
    public class ParkingData
    {
        public List<ParkingLot> ParkingLots { get; set; } = new List<ParkingLot>();
        public List<Person> Persons { get; set; } = new List<Person>();
        public List<Account> Accounts { get; set; } = new List<Account>();
        public List<Vehicle> Vehicles { get; set; } = new List<Vehicle>();
        public List<ParkingReservation> ParkingReservations { get; set; } = new List<ParkingReservation>();

        /// <summary>
        /// Reads the file and sets the navigation properties from the IDs. A spot's lot is the lot
        /// without its spot list, so no answer loops from a lot to its spots and back.
        /// </summary>
        public static ParkingData Load(string path)
        {
            var data = JsonSerializer.Deserialize<ParkingData>(File.ReadAllText(path));
            foreach (var lot in data.ParkingLots)
            {
                lot.ParkingSpots ??= new List<ParkingSpot>();
                foreach (var spot in lot.ParkingSpots)
                {
                    spot.ParkingLot = new ParkingLot { ParkingLotID = lot.ParkingLotID, Name = lot.Name };
                }
            }
            var spots = data.ParkingLots.SelectMany(lot => lot.ParkingSpots).ToList();
            foreach (var account in data.Accounts)
            {
                account.Person = data.Persons.FirstOrDefault(person => person.PersonID == account.PersonID);
            }
            foreach (var vehicle in data.Vehicles)
            {
                vehicle.Account = data.Accounts.FirstOrDefault(account => account.AccountID == vehicle.AccountID);
            }
            foreach (var reservation in data.ParkingReservations)
            {
                reservation.ParkingSpot = spots.FirstOrDefault(spot => spot.ParkingSpotID == reservation.ParkingSpotID);
                reservation.Vehicle = data.Vehicles.FirstOrDefault(vehicle => vehicle.VehicleID == reservation.VehicleID);
            }
            return data;
        }
    }
}
