// Stand-in for Android.Content.Res.Resources (Mono.Android): the app's resources by id. As aapt's table in an
// APK would, the app's Resource class (named by its [assembly: ResourceDesigner(..., IsApplication = true)])
// gives the type and name of an id, and the file is the one packed into the app's assembly as
// Resources/<type>/<name>.<extension>.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.Runtime;

namespace Android.Content.Res
{
    public sealed class Resources : Java.Lang.Object
    {
        private static Assembly App => AppDomain.CurrentDomain.GetAssemblies()
            .First(a => a.GetCustomAttribute<ResourceDesignerAttribute>()?.IsApplication == true);

        private static Type Designer => App.GetType(App.GetCustomAttribute<ResourceDesignerAttribute>().FullName);

        /// <summary>The id of a resource, e.g. ("id", "tvName") for @+id/tvName.</summary>
        internal static int IdOf(string type, string name) =>
            (int)Designer.GetNestedTypes().First(t => t.Name.Equals(type, StringComparison.OrdinalIgnoreCase)).GetField(name).GetRawConstantValue();

        /// <summary>Opens the file of a resource; NotFoundException for an id the app does not have.</summary>
        internal static Stream Open(int id)
        {
            var field = Designer.GetNestedTypes().SelectMany(t => t.GetFields()).FirstOrDefault(f => f.IsLiteral && (int)f.GetRawConstantValue() == id)
                ?? throw new NotFoundException("Resource ID #0x" + id.ToString("x"));
            var prefix = "Resources/" + field.DeclaringType.Name + "/" + field.Name + ".";
            var file = App.GetManifestResourceNames().FirstOrDefault(n => n.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                ?? throw new NotFoundException("Resource ID #0x" + id.ToString("x") + " has no file");
            return App.GetManifestResourceStream(file);
        }

        public class NotFoundException : Java.Lang.Throwable
        {
            public NotFoundException(string message) : base(message)
            {
            }
        }
    }
}
