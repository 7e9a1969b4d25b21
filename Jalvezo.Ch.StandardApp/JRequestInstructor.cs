/*
 * Asks for the instructors available for a booking. It carries a token, an activity span, a free
 * span, category and subcategory, a meeting point and up to two languages.
 */
using System;
namespace Jalvezo.Ch.StandardApp
{
    /// <summary>
    /// Request de BookingCenter pour savoir les instructeurs disponilble pour ce booking
    /// </summary>
    public class JRequestInstructor : BaseJson
    {
        //---MEMBER---------------------------------------------------------------

        //** Propriétés et Attributs **//

        public string Token { get; set; }
        /// <summary>
        /// ActivFrom with ActivTo and FreeFrom with FreeTo are separate ranges; an unset bound
        /// keeps the DateTime default and tests as null.
        /// </summary>
        public DateTime ActivFrom { get; set; }
        public DateTime ActivTo { get; set; }
        public DateTime FreeFrom { get; set; }
        public DateTime FreeTo { get; set; }
        public string Category { get; set; }
        public string SubCategory { get; set; }
        public int MeetingPoint { get; set; }
        public string Language { get; set; }
        public string Language2 { get; set; }


        public override bool IsNull()
        {
            // All ten properties must be unset for the request to count as empty.
            return (Token == null && BaseJson.IsNull(ActivFrom) && BaseJson.IsNull(ActivTo) && BaseJson.IsNull(FreeFrom) && BaseJson.IsNull(FreeTo)
                && Category == null && SubCategory == null && MeetingPoint == 0 && Language == null && Language2 == null);
        }

        //---STATIC---------------------------------------------------------------

        //---PUBLIC STATIC METHODS-----------------------------------------------
        
        //---PUBLIC METHODS-------------------------------------------------------


    }
}
