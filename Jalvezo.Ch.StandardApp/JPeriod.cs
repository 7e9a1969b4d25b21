/*
 * A date range built only through its two-argument constructor, which stores both ends as given
 * without checking their order.
 */
using System;
namespace Jalvezo.Ch.StandardApp
{
    /// <summary>
    /// Periode du booking
    /// </summary>
    public class JPeriod : BaseJson
    {
        //---MEMBER---------------------------------------------------------------

        //** Propriétés et Attributs **//
        public DateTime From { get; set; }
        public DateTime To { get; set; }

        public JPeriod(DateTime from, DateTime to)
        {
            From = from;
            To = to;
        }


        public override bool IsNull()
        {
            // The period is null only when both ends equal the DateTime default.
            return BaseJson.IsNull(From) && BaseJson.IsNull(To);
        }


        //---PUBLIC METHODS-------------------------------------------------------

    }
}
