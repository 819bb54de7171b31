/*
 * Looks up one vehicle through VehicleService from a typed plate and a state code picked from a
 * fixed list, and shows either the vehicle or a not-found flag. RefreshValues clears inputs and
 * result; the constructor does not call it, so every field starts at its default, null or false.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using _460_Application.WebService;
using Parking_Project.Models;
using Xamarin.Forms;

namespace AdminApplication.ViewModels
{
    /// <summary>
    /// Binding context of the Vehicles page: looks up a vehicle's owner by plate and state.
    /// </summary>
    public class VehicleViewModel : BaseViewModel
    {
        /// <summary>
        /// One service instance per view model, used by the lookup.
        /// </summary>
        private readonly VehicleService _vehicleService = new VehicleService();

        private string _stack1VehicleLicensePlate;
        private string _stack1VehicleLicensePlateState;
        private Vehicle _stack1CurrentVehicle;
        private bool _stack1CurrentVehicleIsVisible;
        private bool _stack1CurrentVehicleNotFoundIsVisible;

        public VehicleViewModel()
        {
            RefreshValuesCommand = new Command(RefreshValues);
            Stack1CurrentVehicleCommand = new Command(async () => await FindCurrentVehicle());
        }

        public ICommand RefreshValuesCommand { get; }
        public ICommand Stack1CurrentVehicleCommand { get; }

        // The two-letter codes of the 50 US states and DC.
        public List<string> Stack1States { get; } = new List<string>
        {
            "AL", "AK", "AZ", "AR", "CA", "CO", "CT", "DE", "DC", "FL", "GA", "HI", "ID", "IL", "IN", "IA", "KS",
            "KY", "LA", "ME", "MD", "MA", "MI", "MN", "MS", "MO", "MT", "NE", "NV", "NH", "NJ", "NM", "NY", "NC",
            "ND", "OH", "OK", "OR", "PA", "RI", "SC", "SD", "TN", "TX", "UT", "VT", "VA", "WA", "WV", "WI", "WY"
        };

        /// <summary>
        /// Plate and state go to the service exactly as bound, with no trimming or case change
        /// here.
        /// </summary>
        public string Stack1VehicleLicensePlate { get => _stack1VehicleLicensePlate; set => SetProperty(ref _stack1VehicleLicensePlate, value); }
        public string Stack1VehicleLicensePlateState { get => _stack1VehicleLicensePlateState; set => SetProperty(ref _stack1VehicleLicensePlateState, value); }
        public Vehicle Stack1CurrentVehicle { get => _stack1CurrentVehicle; set => SetProperty(ref _stack1CurrentVehicle, value); }
        public bool Stack1CurrentVehicleIsVisible { get => _stack1CurrentVehicleIsVisible; set => SetProperty(ref _stack1CurrentVehicleIsVisible, value); }
        public bool Stack1CurrentVehicleNotFoundIsVisible { get => _stack1CurrentVehicleNotFoundIsVisible; set => SetProperty(ref _stack1CurrentVehicleNotFoundIsVisible, value); }

        /// <summary>
        /// Nothing here needs loading, so unlike the spot page the reset is synchronous and passed
        /// to its command directly.
        /// </summary>
        private void RefreshValues()
        {
            Stack1VehicleLicensePlate = null;
            Stack1VehicleLicensePlateState = null;
            Stack1CurrentVehicle = null;
            Stack1CurrentVehicleIsVisible = false;
            Stack1CurrentVehicleNotFoundIsVisible = false;
        }

        private async Task FindCurrentVehicle()
        {
            // No input check precedes the call, so a null plate or state is sent as it stands.
            var vehicle = await _vehicleService.GetCurrentVehicleByLicensePlate(
                Stack1VehicleLicensePlate, Stack1VehicleLicensePlateState);
            // Stored even when null, so a lookup that finds nothing replaces the earlier vehicle.
            Stack1CurrentVehicle = vehicle;
            // Exactly one flag ends true after each lookup; with a single result this page needs
            // no HideResults step.
            Stack1CurrentVehicleIsVisible = vehicle != null;
            Stack1CurrentVehicleNotFoundIsVisible = vehicle == null;
        }
    }
}
