/*
 * Holds one numbered step of an emergency explanation: a number, a title and, when present,
 * formatted detail text built from a sequence of spans. IsDetailsVisible is derived from Details
 * once, inside the constructor. After that, each property is an independent notifying value.
 */
using IxraTia.Sante.Commons;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace IxraTia.Sante.ViewModels.Wrappers
{
    public class EmergencyDetailWrapper : BaseRaiseEvent
    {
        #region Fields

        private int _number;
        private string _title;
        private FormattedString _details;
        private bool _isLinkable;
        private bool _isDetailsVisible;

        #endregion

        #region Constructor

        /// <summary>
        /// Leaves every property at its default: Number 0, Title and Details null, both flags
        /// false.
        /// </summary>
        public EmergencyDetailWrapper()
        {

        }

        public EmergencyDetailWrapper(int number, string title, IEnumerable<Span> details = null, bool isLinkable = false)
        {
            Number = number;
            Title = title;
            IsLinkable = isLinkable;

            // Details is built only when the sequence is non-null and non-empty; otherwise it
            // stays null.
            if (details != null && details.Any())
            {
                FormattedString description = new FormattedString();
                // ToList enumerates the sequence once, and the spans keep their given order in the
                // new text.
                details.ToList().ForEach(x => description.Spans.Add(x));

                Details = description;
            }

            // This is evaluated only here; setting Details later does not update the visibility
            // flag.
            IsDetailsVisible = Details != null;
        }

        #endregion

        #region Notified properties

        public int Number
        {
            get { return _number; }
            set
            {
                _number = value;
                RaisePropertyChanged(nameof(Number));
            }
        }

        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                RaisePropertyChanged(nameof(Title));
            }
        }

        public FormattedString Details
        {
            get { return _details; }
            set
            {
                _details = value;
                RaisePropertyChanged(nameof(Details));
            }
        }

        public bool IsLinkable
        {
            get { return _isLinkable; }
            set
            {
                _isLinkable = value;
                RaisePropertyChanged(nameof(IsLinkable));
            }
        }

        public bool IsDetailsVisible
        {
            get { return _isDetailsVisible; }
            set
            {
                _isDetailsVisible = value;
                RaisePropertyChanged(nameof(IsDetailsVisible));
            }
        }

        #endregion

    }
}
