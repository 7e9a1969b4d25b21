/*
 * A booking request holding a session token, currency and check-only flags, the client, and the
 * lessons to book.
 */
using System.Collections.Generic;
namespace Jalvezo.Ch.StandardApp
{
    /// <summary>
    /// Request de Booking
    /// </summary>
    public class JRequestBooking : BaseJson
    {
        //---MEMBER---------------------------------------------------------------

        //** Propriétés et Attributs **//
        public string Token { get; set; }
        public bool IsInEuro { get; set; }
        public bool CheckOnly { get; set; }
        public JClient Client { get; set; }
        public List<JLesson> Lessons { get; set; }
        //---STATIC---------------------------------------------------------------

        //---PUBLIC STATIC METHODS-----------------------------------------------
        public override bool IsNull()
        {
            // The two flags are not part of this test, so a request with only IsInEuro or
            // CheckOnly set still counts as null.
            return (Token == null && Client == null && Lessons == null );
        }
        //---PUBLIC METHODS-------------------------------------------------------


    }
}
