[assembly:Android.Runtime.ResourceDesignerAttribute("IxraTia.Sante.Droid.Resource", IsApplication=true)]

namespace IxraTia.Sante.Droid
{
	
	
	/// <summary>
	///  Auto-generated resource class
	/// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "13.2.2.120")]	
	public partial class Resource
	{
        
        static Resource()
        {
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }
        
        private Resource()
        {
        }

        /// <summary>
        ///  Auto-generated resource class
        /// </summary>
        public partial class Style
        {
            static Style()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Style()
            {
            }
        }
    }
}
