/*
 * Shared app-wide state held in static members: preference key names, colors read from the
 * application resources, and settable properties that pass the user, the current selections,
 * loaded lists and loading flags between screens. There is no locking and no change notification,
 * so readers see whatever the last writer stored, or the type's default (null, false, 0) before
 * any write.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using IxraTia.Sante.DTOs;
using IxraTia.Sante.Models;
using IxraTia.Sante.ViewModels.Wrappers;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

namespace IxraTia.Sante.Commons
{
    public static class Constants
    {
        #region Shared Preferences KEY

        /// <summary>
        /// Key names under which values are stored; changing a string means values saved under the
        /// old string are no longer found.
        /// </summary>
        public const string Pref_oauth_login = "oauth_login";

        public const string Pref_oauth_token = "oauth_token";

        public const string Pref_language = "language";

        public const string Pref_acceo = "acceo";

        public const string Pref_msx = "msx";

        public const string Pref_showInfoFirstConnectionPopup = "showInfoFirstConnectionPopup";

        /// <summary>
        /// A mutable field starting at false, not a preference key, despite its region.
        /// </summary>
        public static bool IsUserLogIn = false;

        #endregion

        #region IDENTITY KEYS

        public const string Pref_access_token = "access_token";
        public const string Pref_refresh_token = "refresh_token";
        public const string Pref_id_token = "id_token";
        public const string Pref_ipaas_token = "ipaas_token";
        public const string Pref_token_expiration_date = "token_expiration_date";

        #endregion

        #region Colors

        /// <summary>
        /// Static initializers run when Constants is first accessed, so Application.Current and
        /// these resource keys must exist by then; otherwise the exception surfaces as a
        /// TypeInitializationException on any later Constants access.
        /// </summary>
        public static Color Green = (Color)Application.Current.Resources["Green"];
        public static Color DarkBlue = (Color)Application.Current.Resources["DarkBlue"];
        public static Color DarkGray = (Color)Application.Current.Resources["DarkGray"];
        public static Color LightGray = (Color)Application.Current.Resources["LightGray"];

        #endregion

        #region Auth

        public static float StatusBarHeight { get; set; }

        #endregion
        public static string CultureInfo { get; set; }

        public static UserWrapper User { get; set; }

        public static List<Country> Countries { get; set; }

        public static bool IsPendingReimbursement { get; set; }

        public static Beneficiary SelectedBeneficiary { get; set; }

        public static ReimbursementWrapper SelectedAct { get; set; }

        public static string StatementYear { get; set; }

        public static string StatementMonth { get; set; }

        public static bool IsTpCardLoading { get; set; }

        public static QuestionWrapper Question { get; set; }

        public static string Section { get; set; }

        public static double DeviceWidth { get; set; }

        public static bool IsExpiredSession { get; set; }

        /// <summary>
        /// Replacing a collection instance raises no notification, so bindings to the old instance
        /// keep showing the old items.
        /// </summary>
        public static ObservableCollection<HealthPartner> OutNetworkPartners { get; set; }

        public static ObservableCollection<HealthPartner> NetworkPartners { get; set; }

        public static ObservableCollection<ExternalNetwork> ExternalNetworks { get; set; }

        public static ObservableCollection<Reimbursement> Reimbursements { get; set; }

        public static Address Contact { get; set; }

        public static string PraticianCode { get; set; }

        public static List<GeolocalizationWrapper> Pins { get; set; }

        public static GeolocalizationWrapper Partner { get; set; }

        /// <summary>
        /// Position is a struct, so this is never null; before any write it holds latitude 0 and
        /// longitude 0.
        /// </summary>
        public static Position CurrentPosition { get; set; }

        #region Statut

        public static Statut Status { get; set; }

        #endregion

        #region Exception

        public static Exception Exception { get; set; }

        #endregion

        #region Loaders

        public static bool LoadingGaranties { get; set; }

        public static bool LoadingCourrierCarteTP { get; set; }

        #endregion
    }
}
