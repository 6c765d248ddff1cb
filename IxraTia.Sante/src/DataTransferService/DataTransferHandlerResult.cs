/*
 * Maps a data transfer reply's CodeRetour, MsgRetour and IndicateurTRT JSON fields onto a generic
 * result class with an empty base.
 */
using System.Dynamic;
using System.Net.Http;
using Newtonsoft.Json;

namespace IxraTia.Sante.DataTransferService
{
    public class DataTransferHandlerResult<T> : DataTransferHandlerResult
    {

        [JsonProperty("CodeRetour")]
        public string CodeRetour { get; set; }

        /// <summary>
        /// The JSON name is MsgRetour, so renaming the property leaves serialization unchanged.
        /// </summary>
        [JsonProperty("MsgRetour")]
        public string Message { get; set; }

        [JsonProperty("IndicateurTRT")]
        public string IndicateurTRT { get; set; }
    }

   
    public class DataTransferHandlerResult
    {
        
    }
}
