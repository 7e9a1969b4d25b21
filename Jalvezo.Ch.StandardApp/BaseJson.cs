/*
 * Base for the JSON data objects. SerializeJson turns the instance into JSON with Newtonsoft.Json,
 * and PostJson sends it to a URL through PostJsonObjects, which can also send several objects in
 * one body. Subclasses override IsNull to report when all their values are unset.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
namespace Jalvezo.Ch.StandardApp
{
    /// <summary>
    /// Base pour la gestion des classes en JSon
    /// </summary>
    public class BaseJson
    {
        //---MEMBER---------------------------------------------------------------

        // ** Les membres privés ** //
        static DateTime dateTimeNull = new DateTime(1, 1, 1, 0, 0, 0);
        

        //---STATIC---------------------------------------------------------------

        //---PUBLIC STATIC METHODS-----------------------------------------------
        //** Is a Json content ?  **//
        public static bool IsJsonContent(string content)
        {
            // Only the first character is tested, so leading whitespace gives false and a null
            // content throws.
            return (content.StartsWith("{") || content.StartsWith("["));
        }
        public virtual bool IsNull()
        {
            // Unless overridden, an object never reports itself empty.
            return(false);
        }
        public static bool IsNull(DateTime val)
        {
            // The sentinel equals DateTime.MinValue, the default of an unassigned DateTime, so
            // unset date properties test as null.
            return( val == dateTimeNull);
        }

        //---PUBLIC METHODS-------------------------------------------------------
        //** Convert en objet JSon  **//
        public string SerializeJson()
        {
            return JsonConvert.SerializeObject(this);
        }
        public static StringContent AsJson(string data)
        {
            return new StringContent(data, Encoding.UTF8, "application/json");
        }

        //** Poste Json  **//
        public async Task<HttpResponseMessage> PostJson(string url)
        {
            List<BaseJson> objects = new List<BaseJson>();
            objects.Add(this);
            return await PostJsonObjects(objects, url);
        }
        public static async Task<HttpResponseMessage> PostJsonObjects(List<BaseJson> objects, string url)
        {
            StringBuilder sb = new StringBuilder();
            foreach (BaseJson obj in objects)
            {
                // Each object is written as its own JSON text on its own line, so two objects give
                // two lines rather than one JSON array.
                sb.AppendLine(obj.SerializeJson());
            }
            HttpClient httpClient = new HttpClient();

            HttpContent content = AsJson(sb.ToString());

            HttpResponseMessage response = await httpClient.PostAsync(url, content);
            return response;
        }
    }
}
