/*
 * Builds a parking-information page entirely in code, with a left column of query controls and a
 * right column of results, all bound by string paths to a ParkingSpotViewModel. Buttons run
 * view-model commands, and the pickers, date and time pickers and day check boxes write the query
 * inputs. Each results section shows or hides through a bound visibility flag. Because bindings
 * are plain strings, a path that no longer matches a view-model property leaves that control
 * unbound instead of failing the build.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AdminApplication.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ParkingSpotPage : ContentPage
    {
        public ParkingSpotPage()
        {
            // Builds the page in code; the controls stay null until this runs.
            InitializeComponent();
        }

        /// <summary>
        /// The binding context is set before the controls are built, and each child inherits it, so
        /// every path below resolves against the view model. The spot picker's items come from the
        /// selected lot's ParkingSpots, so picking a lot refreshes the spot list. The open and
        /// taken lists both read Stack2ParkingSpots and differ only in their visibility flags.
        /// </summary>
        private void InitializeComponent()
        {
            double buttonTitleSize = Device.GetNamedSize(NamedSize.Title, typeof(Button));
            double labelTitleSize = Device.GetNamedSize(NamedSize.Title, typeof(Label));
            double pickerBodySize = Device.GetNamedSize(NamedSize.Body, typeof(Picker));

            BackgroundColor = Color.WhiteSmoke;
            Title = "Parking Information";
            BindingContext = new ViewModels.ParkingSpotViewModel();

            var grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

            // Left column: queries
            var queryStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Padding = new Thickness(25, 25, 25, 25),
                Spacing = 15,
                Margin = new Thickness(25)
            };

            queryStack.Children.Add(CreateButton("Refresh Values", "RefreshValuesCommand", buttonTitleSize));

            var spotSelection = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 5 };
            spotSelection.Children.Add(new Label
            {
                Text = "For: ",
                TextColor = Color.Black,
                FontSize = labelTitleSize,
                VerticalOptions = LayoutOptions.End
            });
            var lotPicker = new Picker
            {
                Title = "Select Lot",
                TitleColor = Color.White,
                FontSize = pickerBodySize,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                ItemDisplayBinding = new Binding("Name")
            };
            lotPicker.SetBinding(Picker.SelectedItemProperty, "Stack1ParkingLot", BindingMode.TwoWay);
            lotPicker.SetBinding(Picker.ItemsSourceProperty, "ParkingLots", BindingMode.TwoWay);
            spotSelection.Children.Add(lotPicker);
            var spotPicker = new Picker
            {
                Title = "Select Spot",
                TitleColor = Color.White,
                FontSize = pickerBodySize,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                ItemDisplayBinding = new Binding("SpotNumber")
            };
            spotPicker.SetBinding(Picker.SelectedItemProperty, "Stack1ParkingSpot", BindingMode.TwoWay);
            spotPicker.SetBinding(Picker.ItemsSourceProperty, "Stack1ParkingLot.ParkingSpots", BindingMode.TwoWay);
            spotSelection.Children.Add(spotPicker);
            queryStack.Children.Add(spotSelection);

            queryStack.Children.Add(CreateButton("Find who has the spot reserved", "Stack1CurrentCommand", buttonTitleSize));
            queryStack.Children.Add(new Label());

            var dateSelection = new StackLayout { Orientation = StackOrientation.Horizontal };
            dateSelection.Children.Add(new Label
            {
                Text = "For: ",
                TextColor = Color.Black,
                FontSize = labelTitleSize
            });
            var datePicker = new DatePicker
            {
                WidthRequest = 125,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.End
            };
            datePicker.SetBinding(DatePicker.MinimumDateProperty, "Stack2MinDate");
            datePicker.SetBinding(DatePicker.MaximumDateProperty, "Stack2MaxDate");
            datePicker.SetBinding(DatePicker.DateProperty, "Stack2CurrentDate");
            dateSelection.Children.Add(datePicker);
            dateSelection.Children.Add(CreateTimePicker("Stack2StartTime"));
            dateSelection.Children.Add(CreateDashLabel(labelTitleSize));
            dateSelection.Children.Add(CreateTimePicker("Stack2EndTime"));
            queryStack.Children.Add(dateSelection);

            queryStack.Children.Add(CreateButton("Find open parking spots", "Stack2OpenCommand", buttonTitleSize));
            queryStack.Children.Add(CreateButton("Find taken parking spots", "Stack2TakenCommand", buttonTitleSize));
            queryStack.Children.Add(new Label());

            var daySelection = new StackLayout { Orientation = StackOrientation.Horizontal };
            daySelection.Children.Add(new Label
            {
                Text = "For: ",
                FontSize = labelTitleSize,
                TextColor = Color.Black,
                HorizontalOptions = LayoutOptions.Start
            });
            AddDayCheckBox(daySelection, "M", "Stack3IsMChecked", labelTitleSize);
            AddDayCheckBox(daySelection, "T", "Stack3IsTChecked", labelTitleSize);
            AddDayCheckBox(daySelection, "W", "Stack3IsWChecked", labelTitleSize);
            AddDayCheckBox(daySelection, "R", "Stack3IsRChecked", labelTitleSize);
            AddDayCheckBox(daySelection, "F", "Stack3IsFChecked", labelTitleSize);
            AddDayCheckBox(daySelection, "S", "Stack3IsSChecked", labelTitleSize);
            AddDayCheckBox(daySelection, "U", "Stack3IsUChecked", labelTitleSize);
            queryStack.Children.Add(daySelection);

            var hourSelection = new StackLayout { Orientation = StackOrientation.Horizontal };
            hourSelection.Children.Add(CreateTimePicker("Stack3StartTime"));
            hourSelection.Children.Add(CreateDashLabel(labelTitleSize));
            hourSelection.Children.Add(CreateTimePicker("Stack3EndTime"));
            queryStack.Children.Add(hourSelection);

            queryStack.Children.Add(CreateButton("Find most used parking spots", "Stack3MostUsedCommand", buttonTitleSize));

            var queryScroll = new ScrollView
            {
                Orientation = ScrollOrientation.Both,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Content = queryStack
            };
            Grid.SetRow(queryScroll, 0);
            Grid.SetColumn(queryScroll, 0);
            grid.Children.Add(queryScroll);

            // Right column: results
            var resultStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Padding = new Thickness(25, 25, 25, 25),
                Spacing = 15,
                Margin = new Thickness(25)
            };

            var notReservedLabel = new Label
            {
                Text = "The spot is currently not reserved.",
                VerticalOptions = LayoutOptions.Center,
                FontSize = labelTitleSize,
                TextColor = Color.Black
            };
            notReservedLabel.SetBinding(VisualElement.IsVisibleProperty, "Stack1CurrentNotFoundIsVisible");
            resultStack.Children.Add(notReservedLabel);

            var currentStack = new StackLayout { Orientation = StackOrientation.Vertical };
            currentStack.SetBinding(VisualElement.IsVisibleProperty, "Stack1CurrentIsVisible");

            var spotRow = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.StartAndExpand };
            var spotText = new FormattedString();
            spotText.Spans.Add(new Span { Text = "Current reservation for: " });
            spotText.Spans.Add(CreateBoundSpan("Stack1CurrentSpotReservation.ParkingSpot.ParkingLot.Name"));
            spotText.Spans.Add(new Span { Text = ", " });
            spotText.Spans.Add(CreateBoundSpan("Stack1CurrentSpotReservation.ParkingSpot.SpotNumber"));
            spotRow.Children.Add(new Label
            {
                FontSize = labelTitleSize,
                TextColor = Color.Black,
                VerticalOptions = LayoutOptions.Center,
                FormattedText = spotText
            });
            currentStack.Children.Add(spotRow);

            var timeRow = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.StartAndExpand };
            timeRow.Children.Add(new Label
            {
                Text = "Time of reservation: ",
                FontSize = labelTitleSize,
                Padding = new Thickness(0, 15, 0, 0),
                VerticalOptions = LayoutOptions.Center,
                TextColor = Color.Black
            });
            var timeValue = new Label
            {
                FontSize = labelTitleSize,
                Padding = new Thickness(0, 15, 0, 0),
                TextColor = Color.Black
            };
            timeValue.SetBinding(Label.TextProperty, "Stack1CurrentSpotReservationParameters");
            timeRow.Children.Add(timeValue);
            currentStack.Children.Add(timeRow);

            var vehicleRow = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.StartAndExpand };
            vehicleRow.Children.Add(new Label
            {
                Text = "Registered vehicle: ",
                FontSize = labelTitleSize,
                Padding = new Thickness(0, 15, 0, 0),
                TextColor = Color.Black,
                VerticalOptions = LayoutOptions.Center
            });
            var vehicleText = new FormattedString();
            vehicleText.Spans.Add(CreateBoundSpan("Stack1CurrentSpotReservation.Vehicle.Make"));
            vehicleText.Spans.Add(new Span { Text = " " });
            vehicleText.Spans.Add(CreateBoundSpan("Stack1CurrentSpotReservation.Vehicle.Model"));
            vehicleText.Spans.Add(new Span { Text = ", " });
            vehicleText.Spans.Add(CreateBoundSpan("Stack1CurrentSpotReservation.Vehicle.Color"));
            vehicleText.Spans.Add(new Span { Text = ", License Plate: " });
            vehicleText.Spans.Add(CreateBoundSpan("Stack1CurrentSpotReservation.Vehicle.LicensePlate"));
            vehicleText.Spans.Add(new Span { Text = ", State: " });
            vehicleText.Spans.Add(CreateBoundSpan("Stack1CurrentSpotReservation.Vehicle.LicensePlateState"));
            vehicleRow.Children.Add(new Label
            {
                FontSize = labelTitleSize,
                TextColor = Color.Black,
                VerticalOptions = LayoutOptions.Center,
                Padding = new Thickness(0, 15, 0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                FormattedText = vehicleText
            });
            currentStack.Children.Add(vehicleRow);

            var ownerRow = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.StartAndExpand };
            ownerRow.Children.Add(new Label
            {
                Text = "Vehicle owner: ",
                FontSize = labelTitleSize,
                Padding = new Thickness(0, 15, 0, 0),
                TextColor = Color.Black,
                VerticalOptions = LayoutOptions.Center
            });
            var ownerText = new FormattedString();
            ownerText.Spans.Add(CreateBoundSpan("Stack1CurrentSpotReservation.Vehicle.Account.Person.FirstName"));
            ownerText.Spans.Add(new Span { Text = " " });
            ownerText.Spans.Add(CreateBoundSpan("Stack1CurrentSpotReservation.Vehicle.Account.Person.LastName"));
            ownerText.Spans.Add(new Span { Text = ", Phone #" });
            ownerText.Spans.Add(CreateBoundSpan("Stack1CurrentSpotReservation.Vehicle.Account.Person.PhoneNumber"));
            ownerRow.Children.Add(new Label
            {
                FontSize = labelTitleSize,
                Padding = new Thickness(0, 15, 0, 0),
                TextColor = Color.Black,
                VerticalOptions = LayoutOptions.Center,
                FormattedText = ownerText
            });
            currentStack.Children.Add(ownerRow);

            resultStack.Children.Add(currentStack);

            resultStack.Children.Add(CreateSpotList("Open Spots: ", "Stack2OpenIsVisible", "Stack2ParkingSpots",
                new DataTemplate(LoadOpenSpotTemplate), labelTitleSize));
            resultStack.Children.Add(CreateSpotList("Taken Spots: ", "Stack2TakenIsVisible", "Stack2ParkingSpots",
                new DataTemplate(LoadTakenSpotTemplate), labelTitleSize));
            resultStack.Children.Add(CreateSpotList("Spots by use: ", "Stack3MostUsedIsVisible", "Stack3ParkingSpots",
                new DataTemplate(LoadMostUsedSpotTemplate), labelTitleSize));

            var resultScroll = new ScrollView { Content = resultStack };
            Grid.SetRow(resultScroll, 0);
            Grid.SetColumn(resultScroll, 1);
            grid.Children.Add(resultScroll);

            Content = grid;
        }

        /// <summary>
        /// The command comes only from the binding, so a button whose path matches no command does
        /// nothing when tapped.
        /// </summary>
        private static Button CreateButton(string text, string commandPath, double fontSize)
        {
            var button = new Button
            {
                Text = text,
                TextColor = Color.White,
                FontSize = fontSize
            };
            button.SetBinding(Button.CommandProperty, commandPath);
            return button;
        }

        /// <summary>
        /// The standard "t" format shows the bound time in the short time pattern of the current
        /// culture.
        /// </summary>
        private static TimePicker CreateTimePicker(string timePath)
        {
            var timePicker = new TimePicker
            {
                Format = "t",
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.End
            };
            timePicker.SetBinding(TimePicker.TimeProperty, timePath);
            return timePicker;
        }

        private static Label CreateDashLabel(double fontSize)
        {
            return new Label
            {
                Text = "-",
                FontSize = fontSize,
                TextColor = Color.Black,
                HorizontalOptions = LayoutOptions.Start
            };
        }

        /// <summary>
        /// Each call adds two children, the day letter and then its check box. The seven calls
        /// therefore put fourteen controls after the "For: " label.
        /// </summary>
        private static void AddDayCheckBox(StackLayout row, string day, string isCheckedPath, double fontSize)
        {
            row.Children.Add(new Label
            {
                Text = day,
                FontSize = fontSize,
                TextColor = Color.Black,
                HorizontalOptions = LayoutOptions.Start
            });
            var checkBox = new CheckBox
            {
                BackgroundColor = Color.Gray,
                Color = Color.White,
                HorizontalOptions = LayoutOptions.Center
            };
            checkBox.SetBinding(CheckBox.IsCheckedProperty, isCheckedPath);
            row.Children.Add(checkBox);
        }

        /// <summary>
        /// Spans cannot take bindings in an object initializer, so this helper applies the binding
        /// before returning the span.
        /// </summary>
        private static Span CreateBoundSpan(string path)
        {
            var span = new Span();
            span.SetBinding(Span.TextProperty, path);
            return span;
        }

        /// <summary>
        /// Binding visibility on the outer stack hides the header together with the list. Selection
        /// is turned off, so the rows are display-only.
        /// </summary>
        private static StackLayout CreateSpotList(string header, string isVisiblePath, string itemsPath, DataTemplate itemTemplate, double fontSize)
        {
            var stack = new StackLayout { Orientation = StackOrientation.Vertical };
            stack.SetBinding(VisualElement.IsVisibleProperty, isVisiblePath);
            stack.Children.Add(new Label
            {
                Text = header,
                FontSize = fontSize,
                Padding = new Thickness(0, 15, 0, 15),
                TextColor = Color.Black,
                VerticalOptions = LayoutOptions.Start
            });
            var listView = new ListView
            {
                SelectionMode = ListViewSelectionMode.None,
                HasUnevenRows = true,
                BackgroundColor = Color.LightGray,
                Margin = new Thickness(10),
                ItemTemplate = itemTemplate
            };
            listView.SetBinding(ListView.ItemsSourceProperty, itemsPath);
            stack.Children.Add(listView);
            return stack;
        }

        private static ViewCell LoadOpenSpotTemplate()
        {
            return CreateSpotCell();
        }

        /// <summary>
        /// Taken spots use the same cell as open spots, because both lists hold spot objects.
        /// </summary>
        private static ViewCell LoadTakenSpotTemplate()
        {
            return CreateSpotCell();
        }

        private static ViewCell LoadMostUsedSpotTemplate()
        {
            return CreateSpotReservationsCell();
        }

        private static ViewCell CreateSpotCell()
        {
            var text = new FormattedString();
            text.Spans.Add(CreateBoundSpan("ParkingLot.Name"));
            text.Spans.Add(new Span { Text = ", " });
            text.Spans.Add(CreateBoundSpan("SpotNumber"));
            return CreateCell(text);
        }

        /// <summary>
        /// Each item is expected to expose Key as a spot and Value as its reservation count. For a
        /// Key of lot "A", spot 3 and a Value of 7, the cell reads "A, 3, total reservations: 7".
        /// </summary>
        private static ViewCell CreateSpotReservationsCell()
        {
            var text = new FormattedString();
            text.Spans.Add(CreateBoundSpan("Key.ParkingLot.Name"));
            text.Spans.Add(new Span { Text = ", " });
            text.Spans.Add(CreateBoundSpan("Key.SpotNumber"));
            text.Spans.Add(new Span { Text = ", total reservations: " });
            text.Spans.Add(CreateBoundSpan("Value"));
            return CreateCell(text);
        }

        /// <summary>
        /// The DataTemplate calls its loader once for each cell it creates. Each cell therefore
        /// gets its own label, and the subtitle size is looked up again every time.
        /// </summary>
        private static ViewCell CreateCell(FormattedString text)
        {
            var label = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Subtitle, typeof(Label)),
                TextColor = Color.Black,
                FormattedText = text
            };

            var layout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(5, 5, 5, 5)
            };
            layout.Children.Add(label);

            return new ViewCell { View = layout };
        }
    }
}
