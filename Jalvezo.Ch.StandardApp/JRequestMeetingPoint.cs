/*
 * Requests meeting points with a session token and an instructor identifier.
 */
namespace Jalvezo.Ch.StandardApp
{
    public class JRequestMeetingPoint : BaseJson
    {
        //---MEMBER---------------------------------------------------------------

        //** Propriétés et Attributs **//
        public string Token { get; set; }
        public int InstructorId { get; set; }

        //---STATIC---------------------------------------------------------------
        public override bool IsNull()
        {
            // Only the token decides emptiness; InstructorId is ignored.
            return Token == null;
        }
        //---PUBLIC METHODS-------------------------------------------------------


    }
}
