/*
 * Provides a fixed list of emergency numbers and lets the user call or text one of them. The
 * constructor starts Init without awaiting it; after a one-second delay, Init fills Numbers with
 * five localized entries. OnCallCommand receives the tapped entry. DoOnCallCommand checks the
 * entry's IsCallCommand flag and either opens the phone dialer or starts an SMS. Both methods wrap
 * their work between busy-true and busy-false "UsefulIsBusy" messages, sending the second from a
 * finally block.
 */
using IxraTia.Sante.Commons;
using IxraTia.Sante.ViewModels.Wrappers;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace IxraTia.Sante.ViewModels
{
    public class UsefulNumbersViewModel : BaseViewModel
    {
        #region Fields

        private ObservableCollection<UsefulNumberWrapper> _numbers;
        private ICommand _onCallCommand;

        #endregion

        #region Constructor

        public UsefulNumbersViewModel(INavigation navigation) 
            : base(navigation)
        {
            // Init runs only until its delay here, so Numbers is still null when the constructor
            // returns.
            Init();
        }

        #endregion

        #region Methods

        private async void Init()
        {
            try
            {
                // The same "UsefulIsBusy" sender and empty message name are used as on the links
                // page, so one subscriber can follow both pages.
                MessagingCenter.Send("UsefulIsBusy", string.Empty, true);

                await Task.Delay(TimeSpan.FromSeconds(1));

                // The five entries are assigned in one step, so the view receives a single change
                // notification. Each title is uppercased with the current culture. The first four
                // entries pass true with the BtnCall label; the last passes false with the
                // BtnMessage label.
                Numbers = new ObservableCollection<UsefulNumberWrapper>()
                {
                    new UsefulNumberWrapper(Resources["LblPoliceTitle"].ToUpper(), Resources["LblPoliceNumber"], Resources["LblPoliceMessage"], Resources["BtnCall"], true),
                    new UsefulNumberWrapper(Resources["LblFirefighterTitle"].ToUpper(), Resources["LblFirefighterNumber"], Resources["LblFirefighterMessage"], Resources["BtnCall"], true),
                    new UsefulNumberWrapper(Resources["LblEmergencyTitle"].ToUpper(), Resources["LblEmergencyNumber"], Resources["LblEmergencyMessage"], Resources["BtnCall"], true),
                    new UsefulNumberWrapper(Resources["LblSamuTitle"].ToUpper(), Resources["LblSamuNumber"], Resources["LblSamuMessage"], Resources["BtnCall"], true),
                    new UsefulNumberWrapper(Resources["LblVoicelessEmergencyTitle"].ToUpper(), Resources["LblVoicelessEmergencyNumber"], Resources["LblVoicelessEmergencyMessage"], Resources["BtnMessage"], false),
                };
            }
            catch (Exception ex)
            {
                Constants.Exception = ex;
                Constants.Status = new Models.Statut() { Message = ex.Message };

                await ShowExceptionOrErrorMessage(Resources["MsgServiceDown"]);

                // Logging happens after the error message has been shown.
                _loggerService.Error(ex);
            }
            finally
            {
                MessagingCenter.Send("UsefulIsBusy", string.Empty, false);
            }
        }

        #endregion

        #region Notified properties

        public ObservableCollection<UsefulNumberWrapper> Numbers
        {
            get { return _numbers; }
            set
            {
                _numbers = value;
                RaisePropertyChanged(nameof(Numbers));
            }
        }

        public ICommand OnCallCommand
        {
            // The command is created once and cached; the awaited lambda keeps exceptions inside
            // DoOnCallCommand.
            get { return _onCallCommand ?? (_onCallCommand = new Command(async x => await DoOnCallCommand(x))); }
        }

        private async Task DoOnCallCommand(object param)
        {
            try
            {
                // Taps while IsBusy is true open nothing, yet the finally block still sends
                // busy-false.
                if (!IsBusy)
                {
                    MessagingCenter.Send("UsefulIsBusy", string.Empty, true);

                    // A parameter of another type gives null here, and the next line then throws
                    // into the catch.
                    UsefulNumberWrapper wrapper = param as UsefulNumberWrapper;

                    if (wrapper.IsCallCommand)
                    {
                        // Opens the dialer with the number filled in; this call is synchronous,
                        // and on a device without telephony it throws, which ends in the catch.
                        PhoneDialer.Open(wrapper.Number);
                    }
                    else
                    {
                        // The message has an empty body and one recipient; the user writes and
                        // sends the text in the SMS app that opens.
                        SmsMessage message = new SmsMessage(string.Empty, new[] { wrapper.Number });
                        await Sms.ComposeAsync(message);
                    }
                }
            }
            catch (Exception ex)
            {
                await SetExceptionAndShowMessage(ex);
            }
            finally
            {
                MessagingCenter.Send("UsefulIsBusy", string.Empty, false);
            }
        }

        #endregion

    }
}
