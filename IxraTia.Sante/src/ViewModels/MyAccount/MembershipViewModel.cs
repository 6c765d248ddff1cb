/*
 * Lists the member's memberships as expandable groups of beneficiaries and lets the user request a
 * membership or radiation certificate for one beneficiary or for all of them. Init builds one
 * MembershipGroupWrapper per membership and then calls SetDynamicLabels to fill the beneficiary
 * and certificate pickers; SetDynamicLabels runs again on "ChangeLanguage". DoOnSelectedCommand
 * collapses or refills a group. DoOnValidateCommand checks the chosen beneficiary and certificate
 * against end dates before sending a request. DoOnSelectedBeneficiaryCommand stores the tapped
 * beneficiary in Constants.SelectedBeneficiary, which BeneficiaryDetailsViewModel reads when it is
 * constructed, and then asks for navigation.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using IxraTia.Sante.Commons;
using IxraTia.Sante.DTOs;
using IxraTia.Sante.Models;
using IxraTia.Sante.ViewModels.Wrappers;
using IxraTia.Sante.Views;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace IxraTia.Sante.ViewModels.MyAccount
{
    public class MembershipViewModel : BaseViewModel
    {
        /// <summary>
        /// A flat list of every beneficiary across all memberships, rebuilt by SetDynamicLabels. It
        /// maps a selected full name back to a Beneficiary, and when two entries share a name,
        /// First returns the earliest one.
        /// </summary>
        private List<Beneficiary> _beneficiaryList;

        private bool _isFooterVisible;

        private ObservableCollection<MembershipGroupWrapper> _memberships;

        private ObservableCollection<string> _beneficiaries;

        private string _selectedBeneficiary;

        private ObservableCollection<string> _certificateTypes;

        private string _selectedCertificateType;

        private ICommand _onSelectedCommand;

        private ICommand _onSelectedBeneficiaryCommand;

        public MembershipViewModel(INavigation navigation) : base(navigation)
        {
            Init();

            MessagingCenter.Unsubscribe<object, string>(this, "ChangeLanguage");
            MessagingCenter.Subscribe<object, string>(this, "ChangeLanguage", (sender, message) =>
            {
                SetDynamicLabels();
            });
        }

        private async void Init()
        {
            try
            {
                MessagingCenter.Send("MyAccountIsBusy", "", true);

                // The delay runs while the busy message is already active, so the list appears one
                // second later.
                await Task.Delay(TimeSpan.FromSeconds(1));

                Memberships = new ObservableCollection<MembershipGroupWrapper>();

                // Inside a group, the MembershipWrapper flag is true only for the beneficiary that
                // IndexOf places at position 0. The group's last argument is evaluated while
                // Memberships is still growing, so it is true only for the first group added.
                if (Member.Memberships.Any())
                    Member.Memberships.ForEach(x => Memberships.Add(new MembershipGroupWrapper(x.Details,
                        x.BeneficiariesList.Beneficiaries.Select(y
                        => new MembershipWrapper(y, x.Details, x.BeneficiariesList.Beneficiaries.IndexOf(y) == 0)),
                        !Memberships.Any())));

                SetDynamicLabels();

                // Asks the list view to recompute its height now that the items exist;
                // DoOnSelectedCommand sends the same message after a group changes size.
                MessagingCenter.Send("MemberListView", "Height");
            }
            catch (Exception exc)
            {
                Constants.Exception = exc;
                Constants.Status = new Statut { Message = exc.Message };
                await ShowExceptionOrErrorMessage(Resources["MsgServiceDown"]);
                _loggerService.Error(exc);
            }
            finally
            {
                MessagingCenter.Send("MyAccountIsBusy", "", false);
                // The footer is shown in finally, even when building the list failed.
                IsFooterVisible = true;
            }
        }

        public bool IsFooterVisible
        {
            get
            {
                return _isFooterVisible;
            }
            set
            {
                _isFooterVisible = value;
                RaisePropertyChanged();
            }
        }

        public ObservableCollection<MembershipGroupWrapper> Memberships
        {
            get => _memberships;
            set
            {
                _memberships = value;
                RaisePropertyChanged();
            }
        }

        public ObservableCollection<string> Beneficiaries
        {
            get => _beneficiaries;
            set
            {
                _beneficiaries = value;
                RaisePropertyChanged();
            }
        }

        public string SelectedBeneficiary
        {
            get => _selectedBeneficiary;
            set
            {
                _selectedBeneficiary = value;
                RaisePropertyChanged();
            }
        }

        public ObservableCollection<string> CertificateTypes
        {
            get => _certificateTypes;
            set
            {
                _certificateTypes = value;
                RaisePropertyChanged();
            }
        }

        public string SelectedCertificateType
        {
            get => _selectedCertificateType;
            set
            {
                _selectedCertificateType = value;
                RaisePropertyChanged();
            }
        }

        public ICommand OnSelectedCommand => _onSelectedCommand ?? (_onSelectedCommand = new Command(async x =>
        {
            await DoOnSelectedCommand(x);
        }));

        private async Task DoOnSelectedCommand(object param)
        {
            try
            {
                if (IsBusy)
                    return;

                MessagingCenter.Send("MyAccountIsBusy", "", true);
                 
                // If the parameter is not a MembershipGroupWrapper, group is null and the next
                // line throws into the catch below.
                MembershipGroupWrapper group = param as MembershipGroupWrapper;
                group.IsDetailsVisible = !group.IsDetailsVisible;

                // Collapsing clears the group's items. Expanding finds the membership whose
                // "product name + newline + contract name" equals the group title, so product "A"
                // with contract "B" matches the title "A\nB". It then rebuilds the wrappers with
                // the same first-beneficiary flag as Init. If no membership matches, First throws
                // and the catch handles it.
                if (!group.IsDetailsVisible)
                    group.Clear();
                else
                    Member.Memberships.First(x => group.Title == x.Details.Product.Name + "\n" + x.Details.Contract.Name).BeneficiariesList.Beneficiaries.Select(x => new MembershipWrapper(x, group.Details, Member.Memberships.First(m => group.Title == m.Details.Product.Name + "\n" + m.Details.Contract.Name).BeneficiariesList.Beneficiaries.IndexOf(x) == 0)).ToList().ForEach(x => group.Add(x));

                MessagingCenter.Send("MemberListView", "Height");
            }
            catch (Exception exc)
            {
                Constants.Exception = exc;
                Constants.Status = new Statut { Message = exc.Message };
                await ShowExceptionOrErrorMessage(Resources["MsgServiceDown"]);
                _loggerService.Error(exc);
            }
            finally
            {
                MessagingCenter.Send("MyAccountIsBusy", "", false);
            }
        }

        public override async Task DoOnValidateCommand(object param)
        {
            try
            {
                if (IsBusy)
                    return;

                MessagingCenter.Send("MyAccountIsBusy", "", true);

                // The three checks allow a radiation certificate only for a single beneficiary
                // that has an end date, and a membership certificate only for all beneficiaries or
                // for one without an end date. Example: a beneficiary with an end date plus the
                // membership type stops at MsgMembershipImpossible.
                if (SelectedBeneficiary != Resources["LblAllBeneficiaries"] && _beneficiaryList.First(x => x.FullName == SelectedBeneficiary).EndDate.HasValue && SelectedCertificateType == Resources["LblCertificateMembership"])
                {
                    await _navigation.PushPopupAsync(new PopupAlertView(_navigation, Resources["MsgMembershipImpossible"]));
                    return;
                }

                if (SelectedBeneficiary == Resources["LblAllBeneficiaries"] && SelectedCertificateType == Resources["LblCertificateRadiation"])
                {
                    await _navigation.PushPopupAsync(new PopupAlertView(_navigation, Resources["MsgRadiationImpossible"]));
                    return;
                }

                if (SelectedBeneficiary != Resources["LblAllBeneficiaries"] && !_beneficiaryList.First(x => x.FullName == SelectedBeneficiary).EndDate.HasValue && SelectedCertificateType == Resources["LblCertificateRadiation"])
                {
                    await _navigation.PushPopupAsync(new PopupAlertView(_navigation, Resources["MsgCertificateImpossible"]));
                    return;
                }

                // "All beneficiaries" sends an empty id; otherwise the InternalId of the first
                // beneficiary with the selected name is sent.
                Nullable<bool> result = await _dataTransferHandlerService.SendCertificateRequestAsync(SelectedCertificateType, SelectedBeneficiary == Resources["LblAllBeneficiaries"] ? string.Empty : _beneficiaryList.First(x => x.FullName == SelectedBeneficiary).InternalId);

                if (Constants.IsExpiredSession)
                    return;
                else if (result == null || !(bool)result)
                {
                    // A failed request ends at the error message, never at the success popup.
                    await ShowExceptionOrErrorMessage(Resources["MsgServiceDown"]);
                    return;
                }

                // The success text ends with the stored "oauth_login" preference, or with nothing
                // if none is stored.
                await _navigation.PushPopupAsync(new PopupAlertView(_navigation, Resources["MsgSuccefullyRequestCertificate"] + " " + Preferences.Get("oauth_login", string.Empty), Resources["TitlePopupInfo"]));
            }
            catch (Exception exc)
            {
                Constants.Exception = exc;
                Constants.Status = new Statut { Message = exc.Message };
                await ShowExceptionOrErrorMessage(Resources["MsgServiceDown"]);
                _loggerService.Error(exc);
            }
            finally
            {
                MessagingCenter.Send("MyAccountIsBusy", "", false);
            }
        }

        public ICommand OnSelectedBeneficiaryCommand => _onSelectedBeneficiaryCommand ?? (_onSelectedBeneficiaryCommand = new Command(async x =>
        {
            await DoOnSelectedBeneficiaryCommand(x);
        }));

        private async Task DoOnSelectedBeneficiaryCommand(object param)
        {
            try
            {
                // Unlike the other commands, this one sends no busy message.
                if (IsBusy)
                    return;

                // A parameter that is not a MembershipWrapper causes a null dereference, which the
                // catch handles.
                Constants.SelectedBeneficiary = (param as MembershipWrapper).Beneficiary;

                // The page change itself is performed by whatever subscribes to
                // "MyAccount"/"Navigate".
                MessagingCenter.Send("MyAccount", "Navigate", "beneficiary");
            }
            catch (Exception exc)
            {
                Constants.Exception = exc;
                Constants.Status = new Statut { Message = exc.Message };
                await ShowExceptionOrErrorMessage(Resources["MsgServiceDown"]);
                _loggerService.Error(exc);
            }
        }

        private void SetDynamicLabels()
        {
            // The list is rebuilt on every call, including language changes, so it follows
            // Member.Memberships at that moment.
            _beneficiaryList = new List<Beneficiary>();
            Member.Memberships.Select(x => x.BeneficiariesList).ToList().ForEach(x => _beneficiaryList.AddRange(x.Beneficiaries));

            // Names are sorted and then de-duplicated, so beneficiaries that appear in several
            // memberships are listed once. The "all" label is inserted at position 0 and selected,
            // so each call resets the picker to all beneficiaries.
            Beneficiaries = _beneficiaryList != null && _beneficiaryList.Any() ? new ObservableCollection<string>(_beneficiaryList.OrderBy(x => x.FullName).Select(x => x.FullName).Distinct()) : new ObservableCollection<string>();
            Beneficiaries.Insert(0, Resources["LblAllBeneficiaries"]);
            SelectedBeneficiary = Beneficiaries.First();

            // These two labels are the same resource strings DoOnValidateCommand compares against.
            // Rebuilding them together with the selection keeps those comparisons valid after a
            // language change.
            CertificateTypes = new ObservableCollection<string>
            {
                Resources["LblCertificateMembership"],
                Resources["LblCertificateRadiation"]
            };
            SelectedCertificateType = CertificateTypes.First();
        }
    }
}
