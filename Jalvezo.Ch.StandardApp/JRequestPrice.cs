/*
 * A price request for a lesson span, category, subcategory and number of persons, with a token and
 * a euro flag.
 */
using System;
namespace Jalvezo.Ch.StandardApp
{
    /// <summary>
    /// Request de Prix de BookingCenter
    /// </summary>
    public class JRequestPrice : BaseJson
    {
        //---MEMBER---------------------------------------------------------------

        //** Propriétés et Attributs **//
        public string Token { get; set; }
        public DateTime From { get; set; }
        public DateTime To { get; set; }
        public string Category { get; set; }
        public string SubCategory { get; set; }
        public int NbPerson { get; set; }
        public bool IsInEuro { get; set; }

        //---STATIC---------------------------------------------------------------

        //---PUBLIC STATIC METHODS-----------------------------------------------
        public override bool IsNull()
        {
            // IsInEuro is left out of the test, so a request whose only set value is that flag
            // still reports null.
            return (Token == null && BaseJson.IsNull(From) && BaseJson.IsNull(To) && Category == null && SubCategory == null && NbPerson == 0);
        }
        //---PUBLIC METHODS-------------------------------------------------------


    }
}
