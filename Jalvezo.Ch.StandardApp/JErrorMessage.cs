/*
 * An error result with a message and a return code, where RC_OK, RC_WARNING and RC_ERROR grade the
 * outcome.
 */
namespace Jalvezo.Ch.StandardApp
{
    public class JErrorMessage : BaseJson
    {
        //---MEMBER---------------------------------------------------------------
        public const int RC_OK = 0;
        public const int RC_WARNING = 10;
        public const int RC_ERROR = 100;
        
        public string Message { get; set; }
        public int RetCode { get; set; }

        //---PUBLIC METHODS-------------------------------------------------------

        public JErrorMessage()
        {
            // A parameterless instance defaults to an empty message and RC_ERROR, so IsNull
            // reports it as not empty.
            Message = string.Empty;
            RetCode = RC_ERROR;
        }

        /// <summary>
        /// The one-argument form chains to RC_ERROR.
        /// </summary>
        public JErrorMessage(string msg) : this(msg, RC_ERROR)
        {
        }

        public JErrorMessage(string msg, int retCode)
        {
            Message = msg;
            RetCode = retCode;
        }


        public override bool IsNull()
        {
            return Message == null && RetCode == RC_OK;
        }
    }
}
