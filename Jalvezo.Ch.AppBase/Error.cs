namespace Jalvezo.Ch.AppBase
{
    //-<summary>
    //- Numbers of the standard bad value messages, short names of BadValuePredefinedException's
    //-</summary>
    /// <summary>
    /// Numbers of the standard bad value messages, short names of BadValuePredefinedException's
    /// </summary>
    public sealed class Error
    {
        public const short BAD_VALUE_NUMBER = BadValuePredefinedException.NOT_NUMERIC;
        public const short BAD_VALUE_DATE = BadValuePredefinedException.DATE_INVALID;
        public const short BAD_VALUE_TIME = BadValuePredefinedException.TIME_INVALID;
        public const short BAD_VALUE_TIMSTP = BadValuePredefinedException.DATETIME_INVALID;

        //-<summary>
        //- No instance allowed
        //-</summary>
        /// <summary>
        /// No instance allowed
        /// </summary>
        private Error()
        {
        }
    }
}
