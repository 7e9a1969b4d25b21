/*
 * A booking category with a string identifier, description and memo, serialized through BaseJson.
 * IsNull requires both the base check and all three properties to be null.
 */
using Newtonsoft.Json;
namespace Jalvezo.Ch.StandardApp
{
    /// <summary>
    /// Catégorie du Booking
    /// </summary>
    public class BCCategory : BaseJson
    {
        //---MEMBER---------------------------------------------------------------

        //** Propriétés et Attributs **//
        public string Id { get; set; }
        public string Description { get; set; }
        public string Memo { get; set; }

        //---STATIC---------------------------------------------------------------

        //---PUBLIC STATIC METHODS-----------------------------------------------
        public override bool IsNull()
        {
            // Empty strings count as set here; only null values are treated as missing.
            return (base.IsNull() && (Id == null) && (Description == null) && Memo == null);
        }


        //---PUBLIC METHODS-------------------------------------------------------

    }
}
