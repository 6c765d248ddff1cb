/*
 * Lists, for a picker, the full names of beneficiaries across all memberships who hold at least
 * one CarteTP card, and stores the chosen one in Constants.SelectedBeneficiary. Init fills the
 * names once when the view model is built, and picking a name maps it back to a Beneficiary by
 * FullName. A language change refreshes only the title, not the list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using IxraTia.Sante.Commons;
using IxraTia.Sante.DTOs;
using IxraTia.Sante.Extensions;
using IxraTia.Sante.Models;
using Xamarin.Forms;

namespace IxraTia.Sante.ViewModels
{
    public class TpCardSelectBeneficiaryViewModel : BaseViewModel
    {
		#region Private fields

		/// <summary>
		/// Holds every beneficiary, with or without cards, so that a selected name can be mapped
		/// back to its object.
		/// </summary>
		private List<Beneficiary> _beneficiaryList;
		private ObservableCollection<string> _beneficiaries;
		private string _selectedBeneficiary;

		#endregion

		#region Public properties

		public ObservableCollection<string> Beneficiaries
		{
			get => _beneficiaries;
			set
			{
				_beneficiaries = value;
				RaisePropertyChanged(nameof(Beneficiaries));
			}
		}

		public string SelectedBeneficiary
		{
			get => _selectedBeneficiary;
			set
			{
				_selectedBeneficiary = value;
				RaisePropertyChanged(nameof(SelectedBeneficiary));

                if(_selectedBeneficiary != null)
                {
					// Picks the first beneficiary in the flattened list with that name. A name
					// absent from the list makes First throw.
					Constants.SelectedBeneficiary = _beneficiaryList.First(x => x.FullName == _selectedBeneficiary);
				}
			}
		}

		#endregion

		#region Constructor

		public TpCardSelectBeneficiaryViewModel(INavigation navigation) : base(navigation)
		{
			Title = Resources["BtnMenuTPCard"];
			Init();

			MessagingCenter.Unsubscribe<object, string>(this, "ChangeLanguage");
			MessagingCenter.Subscribe<object, string>(this, "ChangeLanguage", (sender, message) =>
			{
				Title = Resources["BtnMenuTPCard"];
			});
		}

		private async void Init()
		{
			try
			{
				IsBusy = true;

				_beneficiaryList = new List<Beneficiary>();
				// A membership with a null BeneficiariesList or Beneficiaries makes this throw.
				// The catch only logs, which leaves Beneficiaries null.
				Member.Memberships.Select(x => x.BeneficiariesList).ToList().ForEach(x => _beneficiaryList.AddRange(x.Beneficiaries));

                if (_beneficiaryList?.Any() == true)
                {
                    // Names are de-duplicated and sorted, so a person on two memberships appears
                    // once.
                    Beneficiaries = new ObservableCollection<string>(_beneficiaryList
                        .Where(y => y.CarteTPList?.CarteTPs?.Any() == true)
                        .DistinctBy(x => x.FullName)
                        .OrderBy(x => x.FullName)
                        .Select(x => x.FullName));
                }
                else
                {
                    Beneficiaries = new ObservableCollection<string>();
                }

                // Preselects the member; if the member has no card, nothing is preselected.
                SelectedBeneficiary = Beneficiaries.FirstOrDefault(x => x == Member.Person.FullName);
			}
			catch (Exception ex)
			{
				Constants.Exception = ex;
				Constants.Status = new Statut { Message = ex.Message };
                _loggerService.Error(ex);
			}
            finally
            {
                IsBusy = false;
            }
		}

        #endregion
    }
}
