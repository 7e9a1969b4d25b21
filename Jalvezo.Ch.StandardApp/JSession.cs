/*
 * Holds a session token, and the object counts as null exactly when Token is null.
 */
namespace Jalvezo.Ch.StandardApp 
{
    public class JSession : BaseJson
    {
        //---MEMBER---------------------------------------------------------------

        //** Propriétés et Attributs **//
        public string Token { get; set; }

        public override bool IsNull()
        {
            return Token == null;
        }
    }
}
