namespace Jalvezo.Ch.StandardApp
{
    /// <summary>
    /// Point de reppoit de Booking
    /// </summary>
    public class JMeetingPoint : BaseJson
    {
        //---MEMBER---------------------------------------------------------------

        //** Propriétés et Attributs **//
        public int Id { get; set; }
        public short SortOrder { get; set; }
        public string Text { get; set; }

        //---STATIC---------------------------------------------------------------

        //---PUBLIC STATIC METHODS-----------------------------------------------
        public override bool IsNull()
        {
            // Zero Id and SortOrder count as unset.
            return Id == 0 && SortOrder == 0 && Text == null;
        }


        //---PUBLIC METHODS-------------------------------------------------------

    }
}
