using System;
namespace Jalvezo.Ch.StandardApp
{
    /// <summary>
    /// Request liste De BookingCenter
    /// </summary>
    public class BCRequestProduct : BCRequestBasic
    {
        //---MEMBER---------------------------------------------------------------

        //** Propriétés et Attributs **//
        public DateTime From { get; set; }

        //---STATIC---------------------------------------------------------------

        //---PUBLIC STATIC METHODS-----------------------------------------------
        public override bool IsNull()
        {
            // Empty only when both the token is null and From is still at its default date.
            return (base.IsNull() && BaseJson.IsNull(From));
        }
        //---PUBLIC METHODS-------------------------------------------------------


    }
}
