/*
 * Scales and pans its Content from pinch events, keeping the point under the fingers in place and
 * keeping the content covering the view. The scale is stored on Content itself, while the pan
 * reached at the end of each pinch is kept in the offset fields for the next pinch.
 */
using System;
using Xamarin.Forms;

namespace IxraTia.Sante.Customs
{
    /// <summary>
    /// Holds an image that a pinch zooms in and out (from 1 to 4 times), around the pinch point.
    /// </summary>
    public class ZoomImage : ContentView
    {
        private double _startScale = 1;
        private double _xOffset;
        private double _yOffset;

        public void OnPinchUpdated(object sender, PinchGestureUpdatedEventArgs e)
        {
            if (Content == null)
                return;

            switch (e.Status)
            {
                case GestureStatus.Started:
                    _startScale = Content.Scale;
                    // Anchoring at the top-left corner makes TranslationX/Y the position of that
                    // corner, which the math below assumes.
                    Content.AnchorX = 0;
                    Content.AnchorY = 0;
                    break;
                case GestureStatus.Running:
                    // e.Scale is the change since the last update. Example: at scale 2 with a
                    // start scale of 2, an e.Scale of 1.1 gives 2 + 0.1×2 = 2.2, which stays
                    // inside the 1–4 clamp.
                    var scale = Math.Min(Math.Max(Content.Scale + (e.Scale - 1) * _startScale, 1), 4);
                    var renderedX = Content.X + _xOffset;
                    var renderedY = Content.Y + _yOffset;
                    // The fraction of the content's width that lies under the pinch point.
                    var originX = (e.ScaleOrigin.X * Width - renderedX) / (Content.Width * _startScale);
                    var originY = (e.ScaleOrigin.Y * Height - renderedY) / (Content.Height * _startScale);
                    var targetX = _xOffset - originX * Content.Width * (scale - _startScale);
                    var targetY = _yOffset - originY * Content.Height * (scale - _startScale);
                    // Clamped so that no gap shows: a width of 100 at scale 2 allows translations
                    // from −100 to 0.
                    Content.TranslationX = Math.Min(0, Math.Max(targetX, -Content.Width * (scale - 1)));
                    Content.TranslationY = Math.Min(0, Math.Max(targetY, -Content.Height * (scale - 1)));
                    Content.Scale = scale;
                    break;
                case GestureStatus.Completed:
                    // Saved so that the next pinch starts from this pan.
                    _xOffset = Content.TranslationX;
                    _yOffset = Content.TranslationY;
                    break;
            }
        }
    }
}
