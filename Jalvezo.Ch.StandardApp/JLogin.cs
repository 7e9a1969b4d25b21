namespace Jalvezo.Ch.StandardApp
{
    /// <summary>
    /// Class pour les requests du login
    /// </summary>
    public class JLogin : BaseJson
    {
        //---MEMBER---------------------------------------------------------------

        //** Propriétés et Attributs **//
        public string Lang { get; set; }
        public int School { get; set; }
        public string  UserId { get; set; }
        public string Password { get; set; }

        //---STATIC---------------------------------------------------------------

        //---PUBLIC STATIC METHODS-----------------------------------------------
        public override bool IsNull()
        {
            // Empty only when every field is unset; zero School counts as unset.
            return Lang == null && School == 0 && UserId == null && Password == null;
        }
        //---PUBLIC METHODS-------------------------------------------------------


    }
}
