/*
 * Checks the lot model on its own, with no service: removing a spot succeeds once, and refreshing
 * the lot restores removed spots in spot-number order.
 */
using System.Collections.Generic;
using System.Linq;
using Parking_Project.Models;
using Xunit;

namespace AdminApplication.Tests
{
    public class ParkingLotTests
    {
        [Fact]
        public void RefreshParkingLotSpotsPutsRemovedSpotsBackInNumberOrder()
        {
            var spots = new[] { 1, 2, 3 }.Select(number => new ParkingSpot { SpotNumber = number }).ToList();
            var lot = new ParkingLot { ParkingSpots = new List<ParkingSpot>(spots) };

            Assert.True(lot.RemoveParkingSpot(spots[1]));
            // The spot is no longer in the list, so the second removal returns false.
            Assert.False(lot.RemoveParkingSpot(spots[1]));
            Assert.Equal(new[] { 1, 3 }, lot.ParkingSpots.Select(spot => spot.SpotNumber));

            lot.RefreshParkingLotSpots();
            Assert.Equal(new[] { 1, 2, 3 }, lot.ParkingSpots.Select(spot => spot.SpotNumber));
        }
    }
}
