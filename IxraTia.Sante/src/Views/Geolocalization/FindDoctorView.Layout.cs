/*
 * Builds the doctor-finder page in code as one white Grid of five rows: four auto-height rows and
 * a star row that takes the rest. Almost every control gets its text, visibility, images and
 * commands by binding paths resolved against the page's BindingContext, so that object must expose
 * members such as Partners, CurrentPosition, Address and the On…Command commands. Several layers
 * share rows 1 to 4, and a later child in Children draws over an earlier one, so the specialties
 * panel, expat overlay, teaser and loading view cover the map and list. Map and PartnerListview
 * are kept as fields so the list's tap handler can move the map.
 */
using IxraTia.Sante.Customs;
using IxraTia.Sante.Helpers;
using IxraTia.Sante.Models;
using IxraTia.Sante.Services;
using IxraTia.Sante.ViewModels.Geolocalization;
using IxraTia.Sante.ViewModels.Wrappers;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Forms.Xaml;

namespace IxraTia.Sante.Views.Geolocalization
{
    public partial class FindDoctorView : ContentPage
    {
        /// <summary>
        /// Text color shared by the list-toggle label in the search bar and the filters label.
        /// </summary>
        private static readonly Color AccentGreen = Color.FromHex("#008F51");

        /// <summary>
        /// Held in a field so ListView_ItemTapped can call MoveToRegion on it.
        /// </summary>
        private BindableMap Map;
        /// <summary>
        /// Held in a field so ListView_ItemTapped can clear its selection after a tap.
        /// </summary>
        private ListView PartnerListview;

        /// <summary>
        /// Assembles the rows: header in 0, search bar in 1, map spanning 2 to 4, and in the star
        /// row 4 the partner list with the direction and filter buttons laid over it. The
        /// out-of-network option and address suggestions sit over the map in rows 2 and 3. The
        /// direction button binds its visibility only on Android and iOS, so on other platforms it
        /// stays visible. Each item template gets the page and its list as parentValues before
        /// being assigned.
        /// </summary>
        private void InitializeComponent()
        {
            var content = new Grid
            {
                BackgroundColor = Color.White,
                RowSpacing = 0
            };
            content.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            content.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            content.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            content.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            content.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var header = new HeaderView();
            Grid.SetRow(header, 0);
            content.Children.Add(header);

            content.Children.Add(CreateSearchBar());

            Map = new BindableMap();
            Grid.SetRow(Map, 2);
            Grid.SetRowSpan(Map, 3);
            Map.SetBinding(BindableMap.ItemsSourceProperty, "Partners");
            Map.SetBinding(BindableMap.MapPinsProperty, "Partners");
            Map.SetBinding(BindableMap.MapPositionProperty, "CurrentPosition");
            Map.MapType = MapType.Street;
            content.Children.Add(Map);

            var directionButton = new StackLayout
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.End
            };
            Grid.SetRow(directionButton, 4);
            if (Device.RuntimePlatform == Device.Android || Device.RuntimePlatform == Device.iOS)
            {
                directionButton.SetBinding(VisualElement.IsVisibleProperty, "IsDirectionVisible");
            }
            directionButton.GestureRecognizers.Add(CreateTap("OnDriveCommand"));
            directionButton.Children.Add(new Image
            {
                Margin = new Thickness(20, 20, 10, 10),
                Source = "direction"
            });
            content.Children.Add(directionButton);

            PartnerListview = new ListView
            {
                BackgroundColor = Color.White,
                HasUnevenRows = true
            };
            Grid.SetRow(PartnerListview, 4);
            PartnerListview.SetBinding(VisualElement.IsVisibleProperty, "IsListVisible");
            PartnerListview.ItemTapped += ListView_ItemTapped;
            PartnerListview.SetBinding(ListView.ItemsSourceProperty, "Partners");
            PartnerListview.SetBinding(ListView.SelectedItemProperty, "SelectedPartner");
            PartnerListview.Footer = new BoxView
            {
                BackgroundColor = Color.White,
                HeightRequest = 50
            };
            var partnerItemTemplate = new PartnerItemTemplate { root = this };
            var partnerTemplate = new DataTemplate(partnerItemTemplate.LoadDataTemplate);
            partnerItemTemplate.parentValues = new object[] { partnerTemplate, PartnerListview, content, this };
            PartnerListview.ItemTemplate = partnerTemplate;
            content.Children.Add(PartnerListview);

            var outOfNetworkOption = new StackLayout
            {
                BackgroundColor = Color.White,
                HeightRequest = 80,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(10, 10, 10, 5)
            };
            Grid.SetRow(outOfNetworkOption, 2);
            outOfNetworkOption.SetBinding(VisualElement.IsVisibleProperty, "IsOptionOutNetWorkVisible");
            outOfNetworkOption.GestureRecognizers.Add(CreateTap("OnShowPartnerCommand"));
            var checkBoxImage = new Image
            {
                HeightRequest = 20,
                Margin = new Thickness(0, 0, 5, 0),
                VerticalOptions = LayoutOptions.Start,
                WidthRequest = 20
            };
            checkBoxImage.SetBinding(Image.SourceProperty, "OutNetworkCheckBoxImage");
            outOfNetworkOption.Children.Add(checkBoxImage);
            var partnerLabel = new HtmlLabel
            {
                FontSize = 15,
                VerticalOptions = LayoutOptions.Start
            };
            partnerLabel.SetBinding(Label.TextProperty, "Resources[LblPartner]");
            outOfNetworkOption.Children.Add(partnerLabel);
            content.Children.Add(outOfNetworkOption);

            var addressListview = new ListView
            {
                BackgroundColor = Color.White,
                RowHeight = 49
            };
            Grid.SetRow(addressListview, 3);
            addressListview.SetBinding(VisualElement.HeightRequestProperty, "AddressHeight");
            addressListview.SetBinding(VisualElement.IsVisibleProperty, "IsAutoCompleteVisible");
            addressListview.SetBinding(ListView.ItemsSourceProperty, "Addresses");
            addressListview.SetBinding(ListView.SelectedItemProperty, "SelectedAddress");
            var addressItemTemplate = new AddressItemTemplate { root = this };
            var addressTemplate = new DataTemplate(addressItemTemplate.LoadDataTemplate);
            addressItemTemplate.parentValues = new object[] { addressTemplate, addressListview, content, this };
            addressListview.ItemTemplate = addressTemplate;
            content.Children.Add(addressListview);

            var filterButton = new Grid
            {
                HeightRequest = 50,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.End
            };
            Grid.SetRow(filterButton, 4);
            filterButton.SetBinding(VisualElement.IsVisibleProperty, "IsFilterVisible");
            filterButton.GestureRecognizers.Add(CreateTap("OnFilterCommand"));
            filterButton.Children.Add(new Image { Source = "filtres" });
            var filterLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0, 10, 0, 0),
                TextColor = AccentGreen
            };
            filterLabel.SetBinding(Label.TextProperty, "Resources[LblFilters]");
            filterButton.Children.Add(filterLabel);
            content.Children.Add(filterButton);

            content.Children.Add(CreateSpecialties());

            var expatOverlay = new Grid();
            Grid.SetRow(expatOverlay, 1);
            Grid.SetRowSpan(expatOverlay, 4);
            expatOverlay.SetBinding(VisualElement.IsVisibleProperty, "IsExpatAvailable");
            content.Children.Add(expatOverlay);

            var teaser = new CustomTeaserView();
            Grid.SetRowSpan(teaser, 5);
            content.Children.Add(teaser);

            var loading = new LoadingView();
            Grid.SetRowSpan(loading, 5);
            loading.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");
            content.Children.Add(loading);

            Content = content;
        }

        /// <summary>
        /// Builds the row-1 search bar with three columns: a star-width address field, a fixed
        /// 70-unit list button and an auto-width partner button.
        /// </summary>
        private Grid CreateSearchBar()
        {
            var searchBar = new Grid
            {
                BackgroundColor = Color.White,
                ColumnSpacing = 0,
                HeightRequest = 45,
                Padding = new Thickness(0, 2, 0, 5),
                RowSpacing = 0,
                VerticalOptions = LayoutOptions.Start
            };
            // Placing the bar in row 1 here lets the caller add it without positioning it.
            Grid.SetRow(searchBar, 1);
            searchBar.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            searchBar.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(70) });
            searchBar.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            // The 45-unit first row matches the bar's HeightRequest. The second auto row receives
            // no child here.
            searchBar.RowDefinitions.Add(new RowDefinition { Height = new GridLength(45) });
            searchBar.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            // The LightGray background with 1-unit padding around the white addressBox shows as a
            // thin border. The cast fails if that resource is not a Color.
            var addressBorder = new StackLayout
            {
                BackgroundColor = (Color)Application.Current.Resources["LightGray"],
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(10, 0, 5, 0),
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(1),
                Spacing = 0,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetColumn(addressBorder, 0);
            Grid.SetRow(addressBorder, 0);
            var addressBox = new StackLayout
            {
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal
            };
            var addressEntry = new CustomEntry
            {
                BackgroundColor = Color.White,
                FontFamily = (string)Application.Current.Resources["NormalFont"],
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(5, 0, 0, 0),
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            addressEntry.SetBinding(Entry.PlaceholderProperty, "Resources[LblAdress]");
            // Entry.Text binds two-way by default, so typed text is written back to Address.
            addressEntry.SetBinding(Entry.TextProperty, "Address");
            addressBox.Children.Add(addressEntry);
            var relocalizeImage = new Image
            {
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.End,
                Source = "localisation"
            };
            // Tapping the location icon runs OnRelocalizeCommand with no parameter.
            relocalizeImage.GestureRecognizers.Add(CreateTap("OnRelocalizeCommand"));
            addressBox.Children.Add(relocalizeImage);
            addressBorder.Children.Add(addressBox);
            searchBar.Children.Add(addressBorder);

            // Same 1-unit gray-border technique as the address field.
            var listBorder = new StackLayout
            {
                BackgroundColor = (Color)Application.Current.Resources["LightGray"],
                Padding = new Thickness(1)
            };
            Grid.SetColumn(listBorder, 1);
            Grid.SetRow(listBorder, 0);
            var listButton = new StackLayout
            {
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            listButton.GestureRecognizers.Add(CreateTap("OnListCommand"));
            var listLabel = new Label
            {
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(5, 0),
                TextColor = AccentGreen
            };
            // The caption comes from ListCardButtonName, so the view model decides what the button
            // reads.
            listLabel.SetBinding(Label.TextProperty, "ListCardButtonName");
            listButton.Children.Add(listLabel);
            listBorder.Children.Add(listButton);
            searchBar.Children.Add(listBorder);

            var partnerButton = new StackLayout();
            Grid.SetColumn(partnerButton, 2);
            Grid.SetRow(partnerButton, 0);
            partnerButton.GestureRecognizers.Add(CreateTap("OnPartnerCommand"));
            var partnerImage = new Image
            {
                HeightRequest = 30,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(15, 5),
                VerticalOptions = LayoutOptions.Center
            };
            // The icon comes from OptionOutNetworkButtonImage, so it can follow the out-of-network
            // state.
            partnerImage.SetBinding(Image.SourceProperty, "OptionOutNetworkButtonImage");
            partnerButton.Children.Add(partnerImage);
            searchBar.Children.Add(partnerButton);

            return searchBar;
        }

        /// <summary>
        /// Builds a half-transparent black panel (alpha 0x80) over rows 1 to 4, shown while
        /// IsSpecialitiesVisible is true, holding a grid of tappable specialty tiles.
        /// </summary>
        private Grid CreateSpecialties()
        {
            var specialties = new Grid
            {
                BackgroundColor = Color.FromHex("#80000000"),
                RowSpacing = 0
            };
            Grid.SetRow(specialties, 1);
            Grid.SetRowSpan(specialties, 4);
            specialties.SetBinding(VisualElement.IsVisibleProperty, "IsSpecialitiesVisible");
            // Five equal rows by three equal columns give 15 cells. The 13 tiles below leave
            // column 1 and column 2 of row 4 empty.
            for (int i = 0; i < 5; i++)
            {
                specialties.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            }
            for (int i = 0; i < 3; i++)
            {
                specialties.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            }

            specialties.Children.Add(CreateSpecialty(0, 4, "psy", "psy", "Resources[LblPsy]", new Label()));
            specialties.Children.Add(CreateSpecialty(0, 0, "optician", "opticien", "Resources[LblOptician]", new Label()));
            specialties.Children.Add(CreateSpecialty(1, 0, "refractive", "chirurgierefractive", "Resources[LblRefractiveSurgery]", new Label()));
            // Only the dentist tile uses a centered HtmlLabel; the others use a plain Label.
            specialties.Children.Add(CreateSpecialty(2, 0, "dentist", "dentiste", "Resources[LblDentist]", new HtmlLabel { HorizontalTextAlignment = TextAlignment.Center }));
            specialties.Children.Add(CreateSpecialty(0, 1, "implantology", "implantologiedentaire", "Resources[LblDentalImplantology]", new Label()));
            specialties.Children.Add(CreateSpecialty(1, 1, "pharmacy", "pharmacie", "Resources[LblPharmacy]", new Label()));
            specialties.Children.Add(CreateSpecialty(2, 1, "hospitalisation", "hospitalisation", "Resources[LblHospitalization]", new Label()));
            specialties.Children.Add(CreateSpecialty(0, 2, "hearing", "audioprothese", "Resources[LblHearingAid]", new Label()));
            specialties.Children.Add(CreateSpecialty(1, 3, "auxiliaries", "auxiliaires", "Resources[LblAuxiliaries]", new Label()));
            specialties.Children.Add(CreateSpecialty(2, 3, "laboratory", "laboratoire", "Resources[LblLaboratory]", new Label()));
            specialties.Children.Add(CreateSpecialty(0, 3, "radiology", "radiologie", "Resources[Lblradiology]", new Label()));
            specialties.Children.Add(CreateSpecialty(1, 2, "nurses", "infirmiers", "Resources[LblNurses]", new Label()));
            specialties.Children.Add(CreateSpecialty(2, 2, "kine", "kine", "Resources[LblPhysiotherapist]", new Label()));

            return specialties;
        }

        /// <summary>
        /// Places one tile at column and row. Tapping it sends the specialty key as
        /// CommandParameter to OnSelectedSpecialtiesCommand. For example, the "pharmacy" tile shows
        /// image "pharmacie" at column 1, row 1.
        /// </summary>
        private static StackLayout CreateSpecialty(int column, int row, string specialty, string image, string textPath, Label label)
        {
            var tile = new StackLayout { Padding = new Thickness(10) };
            Grid.SetColumn(tile, column);
            Grid.SetRow(tile, row);
            tile.GestureRecognizers.Add(CreateTap("OnSelectedSpecialtiesCommand", specialty));
            tile.Children.Add(new Image
            {
                Margin = new Thickness(10, 0),
                Source = image
            });
            // The negative top margin pulls the caption 10 units up toward the image.
            label.Margin = new Thickness(0, -10, 0, 0);
            // The cast fails if SmallNormalLabel is missing or is not a Style.
            label.Style = (Style)Application.Current.Resources["SmallNormalLabel"];
            label.SetBinding(Label.TextProperty, textPath);
            tile.Children.Add(label);
            return tile;
        }

        /// <summary>
        /// Creates a tap recognizer whose Command binds to commandPath on the inherited
        /// BindingContext. A null parameter leaves CommandParameter at its default.
        /// </summary>
        private static TapGestureRecognizer CreateTap(string commandPath, string parameter = null)
        {
            var tap = new TapGestureRecognizer();
            tap.SetBinding(TapGestureRecognizer.CommandProperty, commandPath);
            if (parameter != null)
            {
                tap.CommandParameter = parameter;
            }
            return tap;
        }

        /// <summary>
        /// Handles taps on the partner list. Items that are not GeolocalizationWrapper are ignored.
        /// </summary>
        private void ListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            GeolocalizationWrapper partner = e.Item as GeolocalizationWrapper;
            if (partner != null)
            {
                // Centers the map on the tapped partner with a 1 km radius.
                Map.MoveToRegion(MapSpan.FromCenterAndRadius(partner.Position, Distance.FromKilometers(1)));
                // Clearing the selection removes the row highlight after the map moves.
                PartnerListview.SelectedItem = null;
            }
        }
    }
}
