/*
 * Bundles a Person with its Memberships and Login, and builds display text from the person's
 * fields and localized labels.
 */
using IxraTia.Sante.Commons;
using IxraTia.Sante.DTOs;
using IxraTia.Sante.Helpers;
using IxraTia.Sante.Properties;

using System;
using System.Collections.Generic;

namespace IxraTia.Sante.Models
{
	public class UserWrapper
	{

		private readonly LocalizedResources Resources = new LocalizedResources(typeof(SanteResources), Constants.CultureInfo);

		#region Performance Properties
		public Person Person { get; set; }
		public List<Membership> Memberships { get; set; }
		public string Login { get; set; }

		public string BornOn
		{
			// Strips " :" from the localized label and formats the date as dd/MM/yyyy. It needs
			// Person and a Birthday value to be set.
			get => Resources["LblBirthDate"].Replace(" :", "") + " " + Person.Birthday.Value.ToString("dd/MM/yyyy");
		}

		public string FullNameAndCivility
		{
			// CamelCase recases the first name while the last name is fully uppercased, and both
			// Person and LastName must be set.
			get => Person.Civility + " " + StringHelper.CamelCase(Person.FirstName) + " " + Person.LastName.ToUpper();
		}
		#endregion
	}
}
