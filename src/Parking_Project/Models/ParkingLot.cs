/*
 * Represents a named lot and its spot list, and lets callers hide spots for a while:
 * RemoveParkingSpot moves a spot into a private holding list, and RefreshParkingLotSpots puts
 * every held spot back into the list.
 */
using System;
using System.Collections.Generic;

namespace Parking_Project.Models
{
    public class ParkingLot
    {
        public ParkingLot() { }

        public int ParkingLotID {get; set;}
        public string Name {get; set;}

        public List<ParkingSpot> ParkingSpots { get; set; }

        public bool RemoveParkingSpot(ParkingSpot parkingSpot)
        {
            if (parkingSpot == null)
            {
                return false;
            }
            // ParkingSpots must already be assigned, or this throws; ParkingSpot defines no
            // Equals, so Remove matches by reference, and a spot that is not in the list returns
            // false and is not held.
            bool success = ParkingSpots.Remove(parkingSpot);
            if (success)
            {
                _removedParkingSpots.Add(parkingSpot);
                return true;
            }
            else
            {
                return false;
            }
        }

        public void RefreshParkingLotSpots()
        {
            if (_removedParkingSpots.Count == 0)
            {
                return;
            }
            ParkingSpots.AddRange(_removedParkingSpots);
            // The sort uses ParkingSpot.CompareTo, so restored spots land in ascending SpotNumber
            // order rather than being left at the end.
            ParkingSpots.Sort();
            _removedParkingSpots.Clear();
        }

        // not in database
        private List<ParkingSpot> _removedParkingSpots = new List<ParkingSpot>();
    }
}
