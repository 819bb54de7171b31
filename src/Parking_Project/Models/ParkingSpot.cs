/*
 * Describes one numbered spot within a lot and orders spots by SpotNumber alone, which is the
 * order ParkingLot restores when it re-sorts its spot list.
 */
using System;
using System.Text.Json.Serialization;

namespace Parking_Project.Models
{
    public class ParkingSpot:IComparable<ParkingSpot>
    {
        public int ParkingSpotID {get; set;}

        public int ParkingLotID {get; set;}

        public int SpotNumber {get; set;}

        public ParkingLot ParkingLot {get; set;}

        public int CompareTo(ParkingSpot other)
        {
            // Any spot ranks above null, so nulls sort first; two different spots with the same
            // SpotNumber compare as equal.
            if (other == null)
            {
                return 1;
            }
            if (this.SpotNumber < other.SpotNumber)
            {
                return -1;
            }
            else if (this.SpotNumber == other.SpotNumber)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }
    }
}
