/*
 * Turns one act's amounts into four display strings for a reimbursement breakdown. Each string is
 * the amount with two decimals and a comma as separator, followed by a small superscript currency
 * marked up in HTML. "EUR" in any letter case is shown as the euro sign; any other code is shown
 * as it is. All four values are computed once in the constructor and are only changed later
 * through their notifying setters.
 */
using IxraTia.Sante.Commons;
using IxraTia.Sante.DTOs;
using System;

namespace IxraTia.Sante.ViewModels.Wrappers
{
    public class ActWrapper : BaseRaiseEvent
    {
        #region Fields

        private string _realCosts;
        private string _socialSecurity;
        private string _other;
        private string _ixraTia;

        #endregion

        #region Constructor

        public ActWrapper(Act act, string reimbursementCurrencyId)
        {
            // Example: 12.5 with currency "eur" gives "12.50", then "12,50", then
            // "12,50<sup><small>€</small></sup>". With "USD" the superscript holds "USD"; with a
            // null or empty id it is empty. Number formatting uses the current culture, so a
            // culture that already writes a comma is left unchanged by Replace.
            RealCosts = act.RealCostsAmount.ToString("0.00").Replace(".", ",") + "<sup><small>" + (!string.IsNullOrEmpty(act.RealCostsCurrencyId) && act.RealCostsCurrencyId.ToUpper() == "EUR" ? "€" : act.RealCostsCurrencyId) + "</small></sup>";
            // No currency id is read for this amount: the euro sign is always appended.
            SocialSecurity = act.SocialSecurityAmount.ToString("0.00").Replace(".", ",") + "<sup><small>€</small></sup>";
            Other = act.FirstComplementaryAmount.ToString("0.00").Replace(".", ",") + "<sup><small>" + (!string.IsNullOrEmpty(act.FirstComplementaryCurrencyId) && act.FirstComplementaryCurrencyId.ToUpper() == "EUR" ? "€" : act.FirstComplementaryCurrencyId) + "</small></sup>";
            // The currency for this amount comes from the reimbursementCurrencyId argument, not
            // from the act.
            IxraTia = act.PaymentAmount.ToString("0.00").Replace(".", ",") + "<sup><small>" + (!string.IsNullOrEmpty(reimbursementCurrencyId) && reimbursementCurrencyId.ToUpper() == "EUR" ? "€" : reimbursementCurrencyId) + "</small></sup>";
        }

        #endregion

        #region Notified properties

        public string RealCosts
        {
            get { return _realCosts; }
            set
            {
                _realCosts = value;
                RaisePropertyChanged(nameof(RealCosts));
            }
        }

        public string SocialSecurity
        {
            get { return _socialSecurity; }
            set
            {
                _socialSecurity = value;
                RaisePropertyChanged(nameof(SocialSecurity));
            }
        }

        public string Other
        {
            get { return _other; }
            set
            {
                _other = value;
                RaisePropertyChanged(nameof(Other));
            }
        }

        public string IxraTia
        {
            get { return _ixraTia; }
            set
            {
                _ixraTia = value;
                RaisePropertyChanged(nameof(IxraTia));
            }
        }

        #endregion

    }
}
