using Xamarin.Forms;


namespace AdminApplication.Views
{
    public partial class ParkingSpotPage : ContentPage
    {
        /// <summary>
        /// Row for a list whose items are the spots themselves, since the paths resolve against the
        /// cell's binding context.
        /// </summary>
        private static ViewCell CreateSpotCell()
        {
            var text = new FormattedString();
            text.Spans.Add(CreateBoundSpan("ParkingLot.Name"));
            text.Spans.Add(new Span { Text = ", " });
            text.Spans.Add(CreateBoundSpan("SpotNumber"));
            return CreateCell(text);
        }

        /// <summary>
        /// Items here carry the spot as Key and its reservation total as Value, so the paths differ
        /// from CreateSpotCell.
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

        private static Span CreateBoundSpan(string path)
        {
            var span = new Span();
            span.SetBinding(Span.TextProperty, path);
            return span;
        }

        /// <summary>
        /// Builds new views on every call, so rows never share a label.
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
