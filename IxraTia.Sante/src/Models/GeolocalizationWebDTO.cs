/*
 * Maps a geolocation list reply. The GeolocalisationListeResponse payload splits partners into
 * in-network and out-of-network groups and also lists external URLs. Each of these lists is read
 * through SingleOrArrayConverter, and each Network group holds its HealthPartner entries under
 * "PS".
 */
using IxraTia.Sante.DataTransferService;
using IxraTia.Sante.Helpers;

using Newtonsoft.Json;
using System.Collections.Generic;
namespace IxraTia.Sante.Models
{
	public class GeolocalizationWebDTO : DataTransferHandlerResult
	{
		[JsonProperty("GeolocalisationListeResponse")]
		public Geolocalization Data { get; set; }
	}

	public class Geolocalization
	{
		[JsonConverter(typeof(SingleOrArrayConverter<Network>))]
		[JsonProperty("ListePSHorsReseau")]
		public List<Network> OutNetworks { get; set; }

		[JsonConverter(typeof(SingleOrArrayConverter<Network>))]
		[JsonProperty("ListePSReseau")]
		public List<Network> Networks { get; set; }


		[JsonProperty("Statut")]
		public Statut Statut { get; set; }

		[JsonConverter(typeof(SingleOrArrayConverter<ExternalNetworkObject>))]
		[JsonProperty("ListeURL")]
		public List<ExternalNetworkObject> ExternalNetworks { get; set; }

	}

	public class Network
	{
		[JsonConverter(typeof(SingleOrArrayConverter<HealthPartner>))]
		[JsonProperty("PS")]
		public List<HealthPartner> Partners { get; set; }
	}

	/// <summary>
	/// Has the same shape as Network, but Geolocalization types OutNetworks as Network, not as this
	/// class.
	/// </summary>
	public class OutNetwork
	{
		[JsonConverter(typeof(SingleOrArrayConverter<HealthPartner>))]
		[JsonProperty("PS")]
		public List<HealthPartner> Partners { get; set; }
	}
	/// <summary>
	/// Each ListeURL entry nests the partner name and the link one level down, under a second "URL"
	/// key.
	/// </summary>
	public class ExternalNetworkObject
	{
		[JsonProperty("URL")]
		public ExternalNetwork Network { get; set; }
	}
	public class ExternalNetwork
	{
		[JsonProperty("PSName")]
		public string NetworkName { get; set; }
		[JsonProperty("URL")]
		public string NetworkUrl { get; set; }
	}
}
