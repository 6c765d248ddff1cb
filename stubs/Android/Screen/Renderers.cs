// Part of the stand-in phone's screen, in place of Forms' Android platform creating renderers: an element
// whose type (or base type) has an [assembly: ExportRenderer(typeof(X), typeof(XRenderer))] in a loaded
// assembly is shown through that renderer.
using System;
using System.Runtime.CompilerServices;
using Android.Content;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace StandIn.Phone
{
    /// <summary>
    /// What the screen needs of a renderer: SetElement, as Forms' platform hands it the element, and Print,
    /// which writes the renderer's native view (a TextView's text, a WebView's URL, map markers...) and may
    /// add usable items. The stand-in renderer base classes implement it.
    /// </summary>
    public interface IScreenRenderer
    {
        void SetElement(VisualElement element);

        void Print(ScreenWriter screen);
    }

    internal sealed class Renderers
    {
        private readonly ConditionalWeakTable<Element, IScreenRenderer> _created = new ConditionalWeakTable<Element, IScreenRenderer>();
        private readonly Context _context;

        public Renderers(Context context)
        {
            _context = context;
        }

        /// <summary>The renderer type registered for the element's type, as Forms looks it up.</summary>
        public static Type RendererType(Element element) => Registrar.Registered.GetHandlerType(element.GetType());

        /// <summary>Prints the element through its renderer; false when it has none the screen can show.</summary>
        public bool TryPrint(Element element, ScreenWriter screen)
        {
            if (!(element is VisualElement visual))
                return false;
            if (!_created.TryGetValue(element, out var renderer))
            {
                var type = RendererType(element);
                if (type == null || !typeof(IScreenRenderer).IsAssignableFrom(type))
                    return false;
                renderer = (IScreenRenderer)(type.GetConstructor(new[] { typeof(Context) }) != null
                    ? Activator.CreateInstance(type, _context)
                    : Activator.CreateInstance(type));
                renderer.SetElement(visual);
                _created.Add(element, renderer);
            }
            renderer.Print(screen);
            return true;
        }
    }
}
