/*
 * Builds the localized list of first-aid topics for the emergency screen and opens a detail page
 * when one is picked. SetDynamicLabels sets Title and replaces Emergencies with six topics, each
 * an image, a title and numbered steps, with every text read from Resources. It runs at
 * construction and again on every "ChangeLanguage" message, so the list follows the current
 * language. Setting SelectedEmergency to a non-null item runs OnSelectedItemCommand, which pushes
 * an EmergencyDetailView for that item; IsBusy blocks a second push while one is running.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Xamarin.Forms;
using IxraTia.Sante.Commons;
using IxraTia.Sante.ViewModels.Wrappers;
using IxraTia.Sante.Views;

namespace IxraTia.Sante.ViewModels
{
    public class EmergencyViewModel : BaseViewModel
    {
        /// <summary>
        /// Init runs before the subscription, so the list and title already exist when the first
        /// language message can arrive.
        /// </summary>
        public EmergencyViewModel(INavigation navigation) : base (navigation)
        {
            Init();

            // Removing this instance's registration first keeps it to a single handler for the
            // message, so one language change rebuilds the list once.
            MessagingCenter.Unsubscribe<object, string>(this, "ChangeLanguage");
            MessagingCenter.Subscribe<object, string>(this, "ChangeLanguage", (sender, message) =>
            {
                // The message payload is ignored; the new language is picked up through Resources
                // when the labels are rebuilt.
                SetDynamicLabels();
            });
        }

        /// <summary>
        /// Init only delegates to SetDynamicLabels, the same rebuild the language handler uses.
        /// </summary>
        private void Init()
        {
            SetDynamicLabels();
        }

        private ObservableCollection<EmergencyWrapper> _emergencies;
        public ObservableCollection<EmergencyWrapper> Emergencies
        {
            get
            {
                return _emergencies;
            }
            set
            {
                _emergencies = value;
                // Replacing the whole collection, rather than editing it, is what lets a bound
                // list show the rebuilt, re-translated items, because the change notification
                // comes from this setter.
                RaisePropertyChanged("Emergencies");
            }
        }

        private EmergencyWrapper _selectedEmergency;
        public EmergencyWrapper SelectedEmergency
        {
            get
            {
                return _selectedEmergency;
            }

            set
            {
                _selectedEmergency = value;
                RaisePropertyChanged("SelectedEmergency");

                // A null assignment, such as a view clearing its selection, only raises the
                // notification and opens nothing. Any non-null item runs the command, even when it
                // is the item already selected, since the setter has no equality check.
                if (_selectedEmergency != null)
                    OnSelectedItemCommand.Execute(_selectedEmergency);
            }
        }

        private ICommand _onSelectedItemCommand;
        public ICommand OnSelectedItemCommand
        {
            get
            {
                // The command is built on first read and cached in the field, so every later read
                // returns the same instance. Its async lambda is not awaited by Execute, so
                // SelectedEmergency's setter returns before navigation finishes.
                return _onSelectedItemCommand ??
                    (_onSelectedItemCommand = new Command(async x =>
                    {
                        await DoOnSelectedItemCommand(x);
                    }));
            }
        }

        private async Task DoOnSelectedItemCommand(object param)
        {
            // A pick made while a push is still running is dropped rather than queued, which stops
            // rapid taps from stacking several detail pages.
            if (IsBusy) return;

            try
            {
                IsBusy = true;

                // The parameter is cast with as, so anything that is not an EmergencyWrapper
                // reaches the detail view as null instead of throwing here.
                await _navigation.PushAsync(new EmergencyDetailView(param as EmergencyWrapper));
            }
            catch (Exception ex)
            {
                // Navigation failures go to SetExceptionAndShowMessage and are not rethrown out of
                // the command.
                await SetExceptionAndShowMessage(ex);
            }
            finally
            {
                // Cleared in finally so a failed push does not leave every later pick ignored.
                IsBusy = false;
            }
        }

        private void SetDynamicLabels()
        {
            // Title is re-read here so it also changes with the language.
            Title = Resources["BtnMenuEmergency"];

            // Steps are numbered from 1 in display order within each topic, and the topics hold 4,
            // 6, 4, 6, 13 and 8 steps. A step with no span list carries only its label, while a
            // step with spans uses them as its body text. Help step 3 is the only item marked
            // isLinkable. Its body is three spans: the text, a single space, and the link text
            // upper-cased in bold with Constants.Green. Suffocation step 6 turns each "[#]" marker
            // in its resource text into a line break, so "a[#]b" shows as two lines.
            Emergencies = new ObservableCollection<EmergencyWrapper>
            {
                new EmergencyWrapper(ImageSource.FromFile("portersecours.png"),
                                        Resources["LblEmergencyHelpTitle"],
                                            new ObservableCollection<EmergencyDetailWrapper>
                                            {
                                                new EmergencyDetailWrapper(1, Resources["LblEmergencyHelp1"], new List<Span>{
                                                    new Span { Text = Resources["LblEmergencyHelp1Text"] }
                                                }),
                                                new EmergencyDetailWrapper(2, Resources["LblEmergencyHelp2"], new List<Span>{
                                                    new Span { Text = Resources["LblEmergencyHelp2Text"] }
                                                }),
                                                new EmergencyDetailWrapper(3, Resources["LblEmergencyHelp3"], new List<Span>{
                                                    new Span { Text = Resources["LblEmergencyHelp3Text"] },
                                                    new Span { Text = " "},
                                                    new Span { Text = Resources["LblEmergencyHelp3Link"].ToUpper(), FontAttributes = FontAttributes.Bold, ForegroundColor = Constants.Green }
                                                }, isLinkable: true),
                                                new EmergencyDetailWrapper(4, Resources["LblEmergencyHelp4"], new List<Span>{
                                                    new Span { Text = Resources["LblEmergencyHelp4Text"] }
                                                })
                                            }),

                new EmergencyWrapper(ImageSource.FromFile("etouffement.png"),
                                        Resources["LblEmergencySuffocationTitle"],
                                            new ObservableCollection<EmergencyDetailWrapper>
                                            {
                                                new EmergencyDetailWrapper(1, Resources["LblEmergencySuffocation1"]),
                                                new EmergencyDetailWrapper(2, Resources["LblEmergencySuffocation2"]),
                                                new EmergencyDetailWrapper(3, Resources["LblEmergencySuffocation3"]),
                                                new EmergencyDetailWrapper(4, Resources["LblEmergencySuffocation4"]),
                                                new EmergencyDetailWrapper(5, Resources["LblEmergencySuffocation5"]),
                                                new EmergencyDetailWrapper(6, Resources["LblEmergencySuffocation6"], new List<Span>{
                                                    new Span { Text = Resources["LblEmergencySuffocation6Text"].Replace("[#]", "\n") }
                                                })
                                            }),

                new EmergencyWrapper(ImageSource.FromFile("saignement.png"),
                                        Resources["LblEmergencyBleedingTitle"],
                                            new ObservableCollection<EmergencyDetailWrapper>
                                            {
                                                new EmergencyDetailWrapper(1, Resources["LblEmergencyBleeding1"]),
                                                new EmergencyDetailWrapper(2, Resources["LblEmergencyBleeding2"]),
                                                new EmergencyDetailWrapper(3, Resources["LblEmergencyBleeding3"]),
                                                new EmergencyDetailWrapper(4, Resources["LblEmergencyBleeding4"])
                                            }),

                 new EmergencyWrapper(ImageSource.FromFile("inconscient.png"),
                                         Resources["LblEmergencyUnconsciousTitle"],
                                             new ObservableCollection<EmergencyDetailWrapper>
                                             {
                                                new EmergencyDetailWrapper(1, Resources["LblEmergencyUnconscious1"]),
                                                new EmergencyDetailWrapper(2, Resources["LblEmergencyUnconscious2"]),
                                                new EmergencyDetailWrapper(3, Resources["LblEmergencyUnconscious3"]),
                                                new EmergencyDetailWrapper(4, Resources["LblEmergencyUnconscious4"]),
                                                new EmergencyDetailWrapper(5, Resources["LblEmergencyUnconscious5"]),
                                                new EmergencyDetailWrapper(6, Resources["LblEmergencyUnconscious6"], new List<Span>{
                                                    new Span { Text = Resources["LblEmergencyUnconscious6Text"] }
                                                })
                                             }),

                new EmergencyWrapper(ImageSource.FromFile("positionlateral.png"),
                                        Resources["LblEmergencyPlsTitle"],
                                            new ObservableCollection<EmergencyDetailWrapper>
                                            {
                                                new EmergencyDetailWrapper(1, Resources["LblEmergencyPls1"]),
                                                new EmergencyDetailWrapper(2, Resources["LblEmergencyPls2"]),
                                                new EmergencyDetailWrapper(3, Resources["LblEmergencyPls3"]),
                                                new EmergencyDetailWrapper(4, Resources["LblEmergencyPls4"]),
                                                new EmergencyDetailWrapper(5, Resources["LblEmergencyPls5"]),
                                                new EmergencyDetailWrapper(6, Resources["LblEmergencyPls6"]),
                                                new EmergencyDetailWrapper(7, Resources["LblEmergencyPls7"]),
                                                new EmergencyDetailWrapper(8, Resources["LblEmergencyPls8"]),
                                                new EmergencyDetailWrapper(9, Resources["LblEmergencyPls9"]),
                                                new EmergencyDetailWrapper(10, Resources["LblEmergencyPls10"]),
                                                new EmergencyDetailWrapper(11, Resources["LblEmergencyPls11"]),
                                                new EmergencyDetailWrapper(12, Resources["LblEmergencyPls12"]),
                                                new EmergencyDetailWrapper(13, Resources["LblEmergencyPls13"])
                                            }),

                 new EmergencyWrapper(ImageSource.FromFile("arretcardiaque.png"),
                                         Resources["LblEmergencyCardiacArrest"],
                                             new ObservableCollection<EmergencyDetailWrapper>
                                             {
                                                new EmergencyDetailWrapper(1, Resources["LblEmergencyCardiacArrest1"]),
                                                new EmergencyDetailWrapper(2, Resources["LblEmergencyCardiacArrest2"]),
                                                new EmergencyDetailWrapper(3, Resources["LblEmergencyCardiacArrest3"]),
                                                new EmergencyDetailWrapper(4, Resources["LblEmergencyCardiacArrest4"]),
                                                new EmergencyDetailWrapper(5, Resources["LblEmergencyCardiacArrest5"]),
                                                new EmergencyDetailWrapper(6, Resources["LblEmergencyCardiacArrest6"]),
                                                new EmergencyDetailWrapper(7, Resources["LblEmergencyCardiacArrest7"], new List<Span>{
                                                    new Span { Text = Resources["LblEmergencyCardiacArrest7Text"] }
                                                }),
                                                new EmergencyDetailWrapper(8, Resources["LblEmergencyCardiacArrest8"], new List<Span>{
                                                    new Span { Text = Resources["LblEmergencyCardiacArrest8Text"] }
                                                })
                                             })
            };
        }
    }
}
