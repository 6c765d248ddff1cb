/*
 * Holds a card picture and its datamatrix, both decoded from base64 strings, along with a zoom
 * flag, an update time and a year. No change notification is raised.
 */
using System;
using System.IO;
using Xamarin.Forms;

namespace IxraTia.Sante.ViewModels.Wrappers
{
    public class TpCardWrapper
    {
        /// <summary>
        /// The year of the card, given to the constructor.
        /// </summary>
        public int Year;
        public TpCardWrapper(string card, bool isZoomAvailable, string  datamatrix, DateTime? updatedAt, int year)
        {
            // Decoding runs inside the stream factory each time the image asks for a stream, so
            // bad base64 throws then, not here.
            Card = ImageSource.FromStream(() => new MemoryStream(Convert.FromBase64String(card)));
            IsZoomAvailable = isZoomAvailable;
            Datamatrix = ImageSource.FromStream(() => new MemoryStream(Convert.FromBase64String(datamatrix)));
            UpdatedAt = updatedAt;
            Year = year;
        }

        public ImageSource Card { get; set; }

        public bool IsZoomAvailable { get; set; }

        public ImageSource Datamatrix { get; set; }

        public DateTime? UpdatedAt { get; set; }

    }
}
