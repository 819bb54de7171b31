/*
 * Backs a page with two lot queries: lots open or taken on one date within a time window, and a
 * most-used query over seven checked flags and a time window. Each command reads its bound inputs
 * and awaits ParkingLotService. It then stores the returned list and, after clearing every result
 * flag, turns on the one for that answer. RefreshValues runs from the constructor and from its
 * command; it resets all inputs and empties both result lists.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using _460_Application.WebService;
using Parking_Project.Models;
using Xamarin.Forms;

namespace AdminApplication.ViewModels
{
    /// <summary>
    /// Binding context of the Lots page. Each command shows its own result and hides the others.
    /// </summary>
    public class ParkingLotViewModel : BaseViewModel
    {
        private readonly ParkingLotService _parkingLotService = new ParkingLotService();

        /// <summary>
        /// The Stack1 fields are the inputs and result of FindLots; the Stack2 fields below serve
        /// FindMostUsedLots.
        /// </summary>
        private DateTime _stack1MinDate;
        private DateTime _stack1MaxDate;
        private DateTime _stack1CurrentDate;
        private TimeSpan _stack1StartTime;
        private TimeSpan _stack1EndTime;
        private List<KeyValuePair<ParkingLot, int>> _stack1ParkingLots;
        private bool _stack1OpenIsVisible;
        private bool _stack1TakenIsVisible;
        /// <summary>
        /// These seven flags are passed to the service in the order declared here.
        /// </summary>
        private bool _stack2IsMChecked;
        private bool _stack2IsTChecked;
        private bool _stack2IsWChecked;
        private bool _stack2IsRChecked;
        private bool _stack2IsFChecked;
        private bool _stack2IsSChecked;
        private bool _stack2IsUChecked;
        private TimeSpan _stack2StartTime;
        private TimeSpan _stack2EndTime;
        private List<KeyValuePair<ParkingLot, int>> _stack2ParkingLots;
        private bool _stack2MostUsedIsVisible;

        public ParkingLotViewModel()
        {
            // RefreshValues is synchronous, so it is passed directly; the query commands wrap
            // async methods in lambdas.
            RefreshValuesCommand = new Command(RefreshValues);
            // The service method is passed as the request, and true marks the answer as open lots;
            // the Taken command passes false.
            Stack1OpenCommand = new Command(async () => await FindLots(_parkingLotService.GetOpenParkingLotsForDayTime, true));
            Stack1TakenCommand = new Command(async () => await FindLots(_parkingLotService.GetTakenParkingLotsForDayTime, false));
            Stack2MostUsedCommand = new Command(async () => await FindMostUsedLots());
            // Called directly so every bound property holds its default before the constructor
            // returns.
            RefreshValues();
        }

        public ICommand RefreshValuesCommand { get; }
        public ICommand Stack1OpenCommand { get; }
        public ICommand Stack1TakenCommand { get; }
        public ICommand Stack2MostUsedCommand { get; }

        public DateTime Stack1MinDate { get => _stack1MinDate; set => SetProperty(ref _stack1MinDate, value); }
        public DateTime Stack1MaxDate { get => _stack1MaxDate; set => SetProperty(ref _stack1MaxDate, value); }
        public DateTime Stack1CurrentDate { get => _stack1CurrentDate; set => SetProperty(ref _stack1CurrentDate, value); }
        public TimeSpan Stack1StartTime { get => _stack1StartTime; set => SetProperty(ref _stack1StartTime, value); }
        public TimeSpan Stack1EndTime { get => _stack1EndTime; set => SetProperty(ref _stack1EndTime, value); }
        public List<KeyValuePair<ParkingLot, int>> Stack1ParkingLots { get => _stack1ParkingLots; set => SetProperty(ref _stack1ParkingLots, value); }
        public bool Stack1OpenIsVisible { get => _stack1OpenIsVisible; set => SetProperty(ref _stack1OpenIsVisible, value); }
        public bool Stack1TakenIsVisible { get => _stack1TakenIsVisible; set => SetProperty(ref _stack1TakenIsVisible, value); }
        public bool Stack2IsMChecked { get => _stack2IsMChecked; set => SetProperty(ref _stack2IsMChecked, value); }
        public bool Stack2IsTChecked { get => _stack2IsTChecked; set => SetProperty(ref _stack2IsTChecked, value); }
        public bool Stack2IsWChecked { get => _stack2IsWChecked; set => SetProperty(ref _stack2IsWChecked, value); }
        public bool Stack2IsRChecked { get => _stack2IsRChecked; set => SetProperty(ref _stack2IsRChecked, value); }
        public bool Stack2IsFChecked { get => _stack2IsFChecked; set => SetProperty(ref _stack2IsFChecked, value); }
        public bool Stack2IsSChecked { get => _stack2IsSChecked; set => SetProperty(ref _stack2IsSChecked, value); }
        public bool Stack2IsUChecked { get => _stack2IsUChecked; set => SetProperty(ref _stack2IsUChecked, value); }
        public TimeSpan Stack2StartTime { get => _stack2StartTime; set => SetProperty(ref _stack2StartTime, value); }
        public TimeSpan Stack2EndTime { get => _stack2EndTime; set => SetProperty(ref _stack2EndTime, value); }
        public List<KeyValuePair<ParkingLot, int>> Stack2ParkingLots { get => _stack2ParkingLots; set => SetProperty(ref _stack2ParkingLots, value); }
        public bool Stack2MostUsedIsVisible { get => _stack2MostUsedIsVisible; set => SetProperty(ref _stack2MostUsedIsVisible, value); }

        /// <summary>
        /// Clears all three result flags, so a new answer never appears beside an earlier one.
        /// </summary>
        private void HideResults()
        {
            Stack1OpenIsVisible = false;
            Stack1TakenIsVisible = false;
            Stack2MostUsedIsVisible = false;
        }

        private void RefreshValues()
        {
            HideResults();
            // The date choice runs from today to one month ahead; AddMonths clamps to the end of a
            // shorter month, so from a 31st the limit is the next month's last day.
            Stack1MinDate = DateTime.Today;
            Stack1MaxDate = DateTime.Today.AddMonths(1);
            Stack1CurrentDate = DateTime.Today;
            Stack1StartTime = TimeSpan.Zero;
            // The end is 23:59 because a 24-hour TimeSpan reports Hours as 0, which FindLots would
            // send as the end hour.
            Stack1EndTime = new TimeSpan(23, 59, 0);
            // An empty list, not null, so the bound list always has something to enumerate.
            Stack1ParkingLots = new List<KeyValuePair<ParkingLot, int>>();
            Stack2IsMChecked = false;
            Stack2IsTChecked = false;
            Stack2IsWChecked = false;
            Stack2IsRChecked = false;
            Stack2IsFChecked = false;
            Stack2IsSChecked = false;
            Stack2IsUChecked = false;
            Stack2StartTime = TimeSpan.Zero;
            Stack2EndTime = new TimeSpan(23, 59, 0);
            Stack2ParkingLots = new List<KeyValuePair<ParkingLot, int>>();
        }

        private async Task FindLots(Func<int, int, int, int, int, int, int, Task<List<KeyValuePair<ParkingLot, int>>>> request, bool open)
        {
            // The date goes as year, month and day and each time as hour and minute, so seconds
            // are dropped; a start of 13:45 sends 13 and 45.
            var parkingLots = await request(Stack1CurrentDate.Year, Stack1CurrentDate.Month, Stack1CurrentDate.Day,
                Stack1StartTime.Hours, Stack1StartTime.Minutes, Stack1EndTime.Hours, Stack1EndTime.Minutes);
            // Results are cleared only after the answer arrives, so the previous result stays
            // shown while the request runs, and a request that throws leaves everything unchanged.
            HideResults();
            // A null answer is shown as an empty list.
            Stack1ParkingLots = parkingLots ?? new List<KeyValuePair<ParkingLot, int>>();
            // Exactly one of the two flags ends true: open selects the Open result, otherwise
            // Taken.
            Stack1OpenIsVisible = open;
            Stack1TakenIsVisible = !open;
        }

        private async Task FindMostUsedLots()
        {
            // No date is sent here; the seven flags and the two times are the whole request.
            var parkingLots = await _parkingLotService.GetMostUsedParkingLotsForDaysAndTime(
                Stack2IsMChecked, Stack2IsTChecked, Stack2IsWChecked, Stack2IsRChecked, Stack2IsFChecked, Stack2IsSChecked, Stack2IsUChecked,
                Stack2StartTime.Hours, Stack2StartTime.Minutes, Stack2EndTime.Hours, Stack2EndTime.Minutes);
            HideResults();
            Stack2ParkingLots = parkingLots ?? new List<KeyValuePair<ParkingLot, int>>();
            // Set true even when the list is empty.
            Stack2MostUsedIsVisible = true;
        }
    }
}
