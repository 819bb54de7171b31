/*
 * Describes one booking of a parking spot by a vehicle: the day of the booking, its start and end
 * times, and when the booking was created.
 */
using System;


namespace Parking_Project.Models
{
    public class ParkingReservation
    {
        public int ParkingReservationID {get; set;}

        public int ParkingSpotID {get; set;}

        public int VehicleID {get; set;}

        public DateTime TimeCreated {get; set;}

        public DateTime DateOfReservation {get; set;}

        public TimeSpan StartTime {get; set;}

        public TimeSpan EndTime {get; set;}

        public ParkingSpot ParkingSpot {get; set;}

		public Vehicle Vehicle {get; set;}
    }
}
