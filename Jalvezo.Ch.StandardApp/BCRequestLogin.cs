namespace Jalvezo.Ch.StandardApp
{
    /// <summary>
    /// Class pour les requests du login
    /// </summary>
    public class BCRequestLogin : BaseJson
    {
        //---MEMBER---------------------------------------------------------------

        //** Propriétés et Attributs **//
        public int SchoolId { get; set; }
        public string  UserId { get; set; }
        public string Password { get; set; }

        //---STATIC---------------------------------------------------------------

        //---PUBLIC STATIC METHODS-----------------------------------------------
        public override bool IsNull()
        {
            // A zero SchoolId counts as unset, so zero cannot be a real school number if this test
            // is relied on.
            return SchoolId == 0 && UserId == null && Password == null;
        }
        //---PUBLIC METHODS-------------------------------------------------------


    }
}
