/*
 * Backs a page with three spot queries: the current reservation of a chosen spot in a chosen lot,
 * the spots open or taken on one date within a time window, and a most-used query over seven
 * checked flags and a time window. Each command reads its bound inputs, awaits ParkingSpotService
 * and stores the answer. It then clears every result flag and turns on the one that fits.
 * RefreshValues resets all inputs and then loads the lot list from ParkingLotService, so the lots
 * can still be missing when the constructor returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using _460_Application.WebService;
using Parking_Project.Models;
using Xamarin.Forms;

namespace AdminApplication.ViewModels
{
    /// <summary>
    /// Binding context of the Spots page. Each command shows its own result and hides the others.
    /// </summary>
    public class ParkingSpotViewModel : BaseViewModel
    {
        /// <summary>
        /// Two services: the lot one only fills the lot list, the spot one answers all three
        /// queries.
        /// </summary>
        private readonly ParkingLotService _parkingLotService = new ParkingLotService();
        private readonly ParkingSpotService _parkingSpotService = new ParkingSpotService();

        /// <summary>
        /// The lots offered for choosing; null until the first RefreshValues finishes its request,
        /// then never null.
        /// </summary>
        private List<ParkingLot> _parkingLots;
        /// <summary>
        /// Lot and spot chosen for the reservation lookup; FindCurrentReservation sends the lot's
        /// Name and the spot's SpotNumber.
        /// </summary>
        private ParkingLot _stack1ParkingLot;
        private ParkingSpot _stack1ParkingSpot;
        /// <summary>
        /// The last lookup's answer, null when none was found.
        /// </summary>
        private ParkingReservation _stack1CurrentSpotReservation;
        /// <summary>
        /// Text built from the found reservation; it keeps its last value when a later lookup finds
        /// nothing, so read it together with Stack1CurrentIsVisible.
        /// </summary>
        private string _stack1CurrentSpotReservationParameters;
        /// <summary>
        /// After a lookup exactly one of these two is true; both are false before any lookup.
        /// </summary>
        private bool _stack1CurrentIsVisible;
        private bool _stack1CurrentNotFoundIsVisible;
        /// <summary>
        /// The Stack2 fields are the inputs and result of FindSpots; the Stack3 fields serve
        /// FindMostUsedSpots.
        /// </summary>
        private DateTime _stack2MinDate;
        private DateTime _stack2MaxDate;
        private DateTime _stack2CurrentDate;
        private TimeSpan _stack2StartTime;
        private TimeSpan _stack2EndTime;
        private List<ParkingSpot> _stack2ParkingSpots;
        private bool _stack2OpenIsVisible;
        private bool _stack2TakenIsVisible;
        /// <summary>
        /// These seven flags are passed to the service in the order declared here.
        /// </summary>
        private bool _stack3IsMChecked;
        private bool _stack3IsTChecked;
        private bool _stack3IsWChecked;
        private bool _stack3IsRChecked;
        private bool _stack3IsFChecked;
        private bool _stack3IsSChecked;
        private bool _stack3IsUChecked;
        private TimeSpan _stack3StartTime;
        private TimeSpan _stack3EndTime;
        private List<KeyValuePair<ParkingSpot, int>> _stack3ParkingSpots;
        private bool _stack3MostUsedIsVisible;

        public ParkingSpotViewModel()
        {
            // RefreshValues is async because it loads the lots; wrapping it in a command lets the
            // constructor start it without waiting for the lot request.
            RefreshValuesCommand = new Command(async () => await RefreshValues());
            Stack1CurrentCommand = new Command(async () => await FindCurrentReservation());
            // The service method is the request, and true marks the answer as open spots; the
            // Taken command passes false.
            Stack2OpenCommand = new Command(async () => await FindSpots(_parkingSpotService.GetOpenParkingSpotsForDayTime, true));
            Stack2TakenCommand = new Command(async () => await FindSpots(_parkingSpotService.GetTakenParkingSpotsForDayTime, false));
            Stack3MostUsedCommand = new Command(async () => await FindMostUsedSpots());

            // The lots are loaded when the page opens.
            RefreshValuesCommand.Execute(null);
        }

        public ICommand RefreshValuesCommand { get; }
        public ICommand Stack1CurrentCommand { get; }
        public ICommand Stack2OpenCommand { get; }
        public ICommand Stack2TakenCommand { get; }
        public ICommand Stack3MostUsedCommand { get; }

        public List<ParkingLot> ParkingLots { get => _parkingLots; set => SetProperty(ref _parkingLots, value); }
        public ParkingLot Stack1ParkingLot { get => _stack1ParkingLot; set => SetProperty(ref _stack1ParkingLot, value); }
        public ParkingSpot Stack1ParkingSpot { get => _stack1ParkingSpot; set => SetProperty(ref _stack1ParkingSpot, value); }
        public ParkingReservation Stack1CurrentSpotReservation { get => _stack1CurrentSpotReservation; set => SetProperty(ref _stack1CurrentSpotReservation, value); }
        public string Stack1CurrentSpotReservationParameters { get => _stack1CurrentSpotReservationParameters; set => SetProperty(ref _stack1CurrentSpotReservationParameters, value); }
        public bool Stack1CurrentIsVisible { get => _stack1CurrentIsVisible; set => SetProperty(ref _stack1CurrentIsVisible, value); }
        public bool Stack1CurrentNotFoundIsVisible { get => _stack1CurrentNotFoundIsVisible; set => SetProperty(ref _stack1CurrentNotFoundIsVisible, value); }
        public DateTime Stack2MinDate { get => _stack2MinDate; set => SetProperty(ref _stack2MinDate, value); }
        public DateTime Stack2MaxDate { get => _stack2MaxDate; set => SetProperty(ref _stack2MaxDate, value); }
        public DateTime Stack2CurrentDate { get => _stack2CurrentDate; set => SetProperty(ref _stack2CurrentDate, value); }
        public TimeSpan Stack2StartTime { get => _stack2StartTime; set => SetProperty(ref _stack2StartTime, value); }
        public TimeSpan Stack2EndTime { get => _stack2EndTime; set => SetProperty(ref _stack2EndTime, value); }
        public List<ParkingSpot> Stack2ParkingSpots { get => _stack2ParkingSpots; set => SetProperty(ref _stack2ParkingSpots, value); }
        public bool Stack2OpenIsVisible { get => _stack2OpenIsVisible; set => SetProperty(ref _stack2OpenIsVisible, value); }
        public bool Stack2TakenIsVisible { get => _stack2TakenIsVisible; set => SetProperty(ref _stack2TakenIsVisible, value); }
        public bool Stack3IsMChecked { get => _stack3IsMChecked; set => SetProperty(ref _stack3IsMChecked, value); }
        public bool Stack3IsTChecked { get => _stack3IsTChecked; set => SetProperty(ref _stack3IsTChecked, value); }
        public bool Stack3IsWChecked { get => _stack3IsWChecked; set => SetProperty(ref _stack3IsWChecked, value); }
        public bool Stack3IsRChecked { get => _stack3IsRChecked; set => SetProperty(ref _stack3IsRChecked, value); }
        public bool Stack3IsFChecked { get => _stack3IsFChecked; set => SetProperty(ref _stack3IsFChecked, value); }
        public bool Stack3IsSChecked { get => _stack3IsSChecked; set => SetProperty(ref _stack3IsSChecked, value); }
        public bool Stack3IsUChecked { get => _stack3IsUChecked; set => SetProperty(ref _stack3IsUChecked, value); }
        public TimeSpan Stack3StartTime { get => _stack3StartTime; set => SetProperty(ref _stack3StartTime, value); }
        public TimeSpan Stack3EndTime { get => _stack3EndTime; set => SetProperty(ref _stack3EndTime, value); }
        public List<KeyValuePair<ParkingSpot, int>> Stack3ParkingSpots { get => _stack3ParkingSpots; set => SetProperty(ref _stack3ParkingSpots, value); }
        public bool Stack3MostUsedIsVisible { get => _stack3MostUsedIsVisible; set => SetProperty(ref _stack3MostUsedIsVisible, value); }

        /// <summary>
        /// Clears all five result flags so only the newest answer is shown.
        /// </summary>
        private void HideResults()
        {
            Stack1CurrentIsVisible = false;
            Stack1CurrentNotFoundIsVisible = false;
            Stack2OpenIsVisible = false;
            Stack2TakenIsVisible = false;
            Stack3MostUsedIsVisible = false;
        }

        private async Task RefreshValues()
        {
            HideResults();
            // Clears the selections and the last reservation so a refresh starts with nothing
            // chosen.
            Stack1ParkingLot = null;
            Stack1ParkingSpot = null;
            Stack1CurrentSpotReservation = null;
            Stack1CurrentSpotReservationParameters = null;
            // Same defaults as the lot page: dates from today to a month ahead and times 00:00 to
            // 23:59, since a 24-hour end would split into hour 0.
            Stack2MinDate = DateTime.Today;
            Stack2MaxDate = DateTime.Today.AddMonths(1);
            Stack2CurrentDate = DateTime.Today;
            Stack2StartTime = TimeSpan.Zero;
            Stack2EndTime = new TimeSpan(23, 59, 0);
            // Result lists start empty rather than null.
            Stack2ParkingSpots = new List<ParkingSpot>();
            Stack3IsMChecked = false;
            Stack3IsTChecked = false;
            Stack3IsWChecked = false;
            Stack3IsRChecked = false;
            Stack3IsFChecked = false;
            Stack3IsSChecked = false;
            Stack3IsUChecked = false;
            Stack3StartTime = TimeSpan.Zero;
            Stack3EndTime = new TimeSpan(23, 59, 0);
            Stack3ParkingSpots = new List<KeyValuePair<ParkingSpot, int>>();

            // The lots are fetched after all resets, so the cleared inputs already show while the
            // request waits.
            var parkingLots = await _parkingLotService.GetParkingLots();
            // A null answer becomes an empty list, and ToList gives the List type the property
            // holds.
            ParkingLots = parkingLots?.ToList() ?? new List<ParkingLot>();
        }

        private async Task FindCurrentReservation()
        {
            // Without both a lot and a spot no request is sent and every earlier result stays as
            // it was.
            if (Stack1ParkingLot == null || Stack1ParkingSpot == null)
            {
                return;
            }
            // The spot is found by lot name and spot number, not by an ID.
            var reservation = await _parkingSpotService.GetParkingSpotCurrentReservation(
                Stack1ParkingLot.Name, Stack1ParkingSpot.SpotNumber);
            // Cleared after the answer arrives, so an earlier result stays visible while the
            // lookup runs.
            HideResults();
            // Stored even when null, so an earlier reservation does not remain in the property.
            Stack1CurrentSpotReservation = reservation;
            if (reservation == null)
            {
                Stack1CurrentNotFoundIsVisible = true;
                return;
            }
            // The date in the culture's short form ("d") and the times as hh:mm, giving text like
            // "<date>, 09:30 - 11:00".
            Stack1CurrentSpotReservationParameters = $"{reservation.DateOfReservation:d}, " +
                $"{reservation.StartTime:hh\\:mm} - {reservation.EndTime:hh\\:mm}";
            Stack1CurrentIsVisible = true;
        }

        /// <summary>
        /// Works like FindLots on the lot page: date as year, month and day, each time as hour and
        /// minute, seconds dropped.
        /// </summary>
        private async Task FindSpots(Func<int, int, int, int, int, int, int, Task<List<ParkingSpot>>> request, bool open)
        {
            var parkingSpots = await request(Stack2CurrentDate.Year, Stack2CurrentDate.Month, Stack2CurrentDate.Day,
                Stack2StartTime.Hours, Stack2StartTime.Minutes, Stack2EndTime.Hours, Stack2EndTime.Minutes);
            HideResults();
            // A null answer becomes an empty list; open selects the Open flag, otherwise Taken.
            Stack2ParkingSpots = parkingSpots ?? new List<ParkingSpot>();
            Stack2OpenIsVisible = open;
            Stack2TakenIsVisible = !open;
        }

        private async Task FindMostUsedSpots()
        {
            // No date is sent; the seven flags and the two times make up the request.
            var parkingSpots = await _parkingSpotService.GetMostUsedParkingSpotsForDaysAndTime(
                Stack3IsMChecked, Stack3IsTChecked, Stack3IsWChecked, Stack3IsRChecked, Stack3IsFChecked, Stack3IsSChecked, Stack3IsUChecked,
                Stack3StartTime.Hours, Stack3StartTime.Minutes, Stack3EndTime.Hours, Stack3EndTime.Minutes);
            HideResults();
            Stack3ParkingSpots = parkingSpots ?? new List<KeyValuePair<ParkingSpot, int>>();
            // Set true even when the list is empty.
            Stack3MostUsedIsVisible = true;
        }
    }
}
