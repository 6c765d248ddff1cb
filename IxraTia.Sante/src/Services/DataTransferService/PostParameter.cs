/*
 * Holds one name and value pair; the parameterless constructor leaves both null until the
 * properties are set.
 */
namespace IxraTia.Sante.Services.DataTransferService {
	public class PostParameter {
		#region Constructors and Destructors
		
		public PostParameter() {

		}

		public PostParameter(string name, string value) {
			Name = name;
			Value = value;
		}

		#endregion

		#region Member Props

		public string Name { get; set; }
		public string Value { get; set; }

		#endregion
	}
}
