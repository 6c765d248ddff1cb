/*
 * Builds, in code, the row cells for the page's two lists. A partner row is a grid: the bound name
 * and address on the left, a map icon on the right beside those two lines, and a full-width
 * tappable "more" strip below. Both taps run commands taken from the partner list's binding
 * context and pass the row's item as the parameter. An address suggestion row is a single bound
 * label. Styles and colours are looked up in the page's resources first, then in the
 * application's, and the nested template classes reach these builders through their root page
 * field.
 */
namespace IxraTia.Sante.Views.Geolocalization
{
    using IxraTia.Sante.Customs;
    using Xamarin.Forms;
    using Xamarin.Forms.Internals;

    public partial class FindDoctorView : ContentPage
    {
        /// <summary>
        /// Returns a new ViewCell on every call, so each row that is shown gets its own controls
        /// and bindings.
        /// </summary>
        private object LoadDataTemplate()
        {
            var partnerListview = PartnerListview;

            // The grid has three Auto rows sized to their content, a star column that takes the
            // remaining width, and an Auto column sized to the map icon.
            var grid = new Grid();
            grid.BackgroundColor = (Color)FindCellResource("VeryLightBlue");
            grid.SetValue(Grid.ColumnSpacingProperty, 0d);
            grid.SetValue(Xamarin.Forms.Layout.PaddingProperty, new Thickness(20d, 10d));
            grid.SetValue(Grid.RowSpacingProperty, 0d);

            var firstRow = new RowDefinition();
            firstRow.SetValue(RowDefinition.HeightProperty, new GridLengthTypeConverter().ConvertFromInvariantString("Auto"));
            grid.RowDefinitions.Add(firstRow);
            var secondRow = new RowDefinition();
            secondRow.SetValue(RowDefinition.HeightProperty, new GridLengthTypeConverter().ConvertFromInvariantString("Auto"));
            grid.RowDefinitions.Add(secondRow);
            var thirdRow = new RowDefinition();
            thirdRow.SetValue(RowDefinition.HeightProperty, new GridLengthTypeConverter().ConvertFromInvariantString("Auto"));
            grid.RowDefinitions.Add(thirdRow);

            var mainColumn = new ColumnDefinition();
            mainColumn.SetValue(ColumnDefinition.WidthProperty, new GridLengthTypeConverter().ConvertFromInvariantString("*"));
            grid.ColumnDefinitions.Add(mainColumn);
            var sideColumn = new ColumnDefinition();
            sideColumn.SetValue(ColumnDefinition.WidthProperty, new GridLengthTypeConverter().ConvertFromInvariantString("Auto"));
            grid.ColumnDefinitions.Add(sideColumn);

            var nameLabel = new Label();
            nameLabel.SetValue(Grid.ColumnProperty, 0);
            nameLabel.SetValue(Grid.RowProperty, 0);
            nameLabel.Style = (Style)FindCellResource("NormalBoldLabel");
            // The path is resolved against the row's item, so the item's Label value becomes the
            // name text.
            nameLabel.SetBinding(Label.TextProperty, new Binding("Label"));
            nameLabel.TextColor = (Color)FindCellResource("DarkBlue");
            grid.Children.Add(nameLabel);

            var addressLabel = new HtmlLabel();
            addressLabel.SetValue(Grid.ColumnProperty, 0);
            addressLabel.SetValue(Grid.RowProperty, 1);
            addressLabel.SetBinding(Label.TextProperty, new Binding("Address"));
            grid.Children.Add(addressLabel);

            var moreLayout = new StackLayout();
            // Spanning both columns makes the strip run under the map icon as well as under the
            // text.
            moreLayout.SetValue(Grid.ColumnSpanProperty, 2);
            moreLayout.SetValue(Grid.RowProperty, 2);
            moreLayout.SetValue(View.MarginProperty, new Thickness(0d, 5d, 0d, 0d));
            moreLayout.SetValue(StackLayout.OrientationProperty, StackOrientation.Horizontal);
            moreLayout.SetValue(StackLayout.SpacingProperty, 0d);

            var moreTap = new TapGestureRecognizer();
            // The row's binding context is the item, so the command is reached through the partner
            // list's BindingContext instead. The "." parameter binding on the next line passes the
            // row's item itself, which lets the handler know which partner was tapped.
            moreTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.OnMoreDetailsCommand") { Source = partnerListview });
            moreTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            moreLayout.GestureRecognizers.Add(moreTap);

            var moreLabel = new Label();
            // This binding has no explicit source, so the indexer path is resolved against the
            // row's item.
            moreLabel.SetBinding(Label.FormattedTextProperty, new Binding("Resources[LblMore]"));
            moreLabel.SetValue(Grid.ColumnProperty, 0);
            moreLabel.SetValue(Grid.RowProperty, 0);
            moreLabel.SetValue(View.HorizontalOptionsProperty, LayoutOptions.EndAndExpand);
            moreLabel.SetValue(Label.HorizontalTextAlignmentProperty, new TextAlignmentConverter().ConvertFromInvariantString("End"));
            // The negative right margin pulls the label 3 units toward the arrow image, since the
            // stack uses zero spacing.
            moreLabel.SetValue(View.MarginProperty, new Thickness(0d, 0d, -3d, 3d));
            moreLabel.Style = (Style)FindCellResource("NormalBoldLabel");
            moreLabel.TextColor = (Color)FindCellResource("Green");
            moreLayout.Children.Add(moreLabel);

            var arrowImage = new Image();
            arrowImage.SetValue(VisualElement.HeightRequestProperty, 30d);
            arrowImage.SetValue(Image.SourceProperty, new ImageSourceConverter().ConvertFromInvariantString("arrowvert"));
            arrowImage.SetValue(VisualElement.WidthRequestProperty, 30d);
            moreLayout.Children.Add(arrowImage);
            grid.Children.Add(moreLayout);

            var mapLayout = new StackLayout();
            mapLayout.SetValue(Grid.ColumnProperty, 1);
            // Row is left at 0, so the icon sits in rows 0 and 1 beside the name and address and
            // leaves row 2 to the "more" strip.
            mapLayout.SetValue(Grid.RowSpanProperty, 2);
            mapLayout.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
            mapLayout.SetValue(Xamarin.Forms.Layout.PaddingProperty, new Thickness(10d));
            mapLayout.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);

            var mapTap = new TapGestureRecognizer();
            // This uses the same source pattern as the "more" tap, but targets the relocalize
            // command and again passes the row's item.
            mapTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.OnMapRelocalizeCommand") { Source = partnerListview });
            mapTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            mapLayout.GestureRecognizers.Add(mapTap);

            var mapImage = new Image();
            mapImage.SetValue(VisualElement.HeightRequestProperty, 40d);
            mapImage.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
            mapImage.SetValue(Image.SourceProperty, new ImageSourceConverter().ConvertFromInvariantString("mapindicator"));
            mapImage.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
            mapLayout.Children.Add(mapImage);
            grid.Children.Add(mapLayout);

            var cell = new ViewCell();
            // Gives each cell its own name scope, separate from the page's scope.
            NameScope.SetNameScope(cell, new NameScope());
            cell.View = grid;
            return cell;
        }

        private object FindCellResource(string key)
        {
            // TryGetValue keeps a key that the page lacks from throwing, so the lookup falls
            // through to the application dictionary.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            // The application dictionary's indexer raises an exception for a key that is found in
            // neither dictionary, rather than returning null.
            return Application.Current.Resources[key];
        }

        /// <summary>
        /// The partner list's row template; the rows are built by the page's LoadDataTemplate.
        /// </summary>
        private class PartnerItemTemplate
        {
            /// <summary>
            /// Must be set before LoadDataTemplate is called, because every cell built here reads
            /// its resources through this page.
            /// </summary>
            internal FindDoctorView root;
            internal object[] parentValues;

            /// <summary>
            /// Delegates to the page, so partner rows share its resource lookup and its partner
            /// list as the command source.
            /// </summary>
            internal object LoadDataTemplate() => root.LoadDataTemplate();
        }

        /// <summary>
        /// The address suggestion list's row template: one label with the address on one line.
        /// </summary>
        private class AddressItemTemplate
        {
            internal FindDoctorView root;
            internal object[] parentValues;

            internal object LoadDataTemplate()
            {
                // A horizontal margin of 10 and none vertically; the text is centred vertically
                // within the cell.
                var addressLabel = new Label { Style = (Style)root.FindCellResource("SmallNormalLabel"), VerticalTextAlignment = TextAlignment.Center, Margin = new Thickness(10d, 0d) };
                // Binds to the suggestion item's FullAddress value.
                addressLabel.SetBinding(Label.TextProperty, new Binding("FullAddress"));
                return new ViewCell { View = addressLabel };
            }
        }
    }
}
