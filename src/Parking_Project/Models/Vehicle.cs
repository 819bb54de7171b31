/*
 * Describes a vehicle owned by an account; VehicleService looks it up by plate number and plate
 * state together.
 */
namespace Parking_Project.Models
{
    public class Vehicle
    {
        public int VehicleID {get; set;}

        public int AccountID {get; set;}

        public string Make {get; set;}

        public string Model {get; set;}

        public string Color {get; set;}

        public string LicensePlate {get; set;}
        public string LicensePlateState {get; set;}

        public Account Account {get; set;}
    }
}
