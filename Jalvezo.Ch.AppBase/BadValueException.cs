using System.Runtime.Serialization;

namespace Jalvezo.Ch.AppBase
{
    /// <summary>
    /// Erreur de type valeur erronée.
    /// </summary>
    [DataContract]
    public class BadValueException : System.Exception
    {
        /// <summary>
        /// Stays empty after the parameterless constructor, so ShortMessage then returns an empty
        /// string even though Message is "Bad value".
        /// </summary>
        string internMsg = string.Empty;

        /// <summary>
        /// Constructeur.
        /// </summary>
        public BadValueException() : base("Bad value") { }

        /// <summary>
        /// Constructeur avec texte d'erreur intermédiaire.
        /// </summary>
        /// <param name="msg">Texte d'erreur.</param>
        public BadValueException( string msg ) : base( msg ) { internMsg = msg; }

        /// <summary>
        /// Constructeur avec texte d'erreur et exception interne.
        /// </summary>
        /// <param name="msg">Texte d'erreur.</param>
        /// <param name="innerException">Exception interne.</param>
        public BadValueException( string msg, System.Exception innerException ) : base( msg, innerException ) { internMsg = msg; }

        /// <summary>
        /// Constructeur avec texte d'erreur STRING FORMAT.
        /// </summary>
        /// <param name="msg">Erreur interne.</param>
        /// <param name="args">Paramètres.</param>
        public BadValueException( string msg, params object[] args ) : base( string.Format( msg, args ) ) { internMsg = string.Format(msg, args); }

        /// <summary>
        /// Retourne une chaîne de caractère juste avec le message d'erreur
        /// </summary>
        /// <returns>Message d'erreur.</returns>
        virtual public string ShortMessage
        {
            // Gives the bare message text, without the type name and stack trace that ToString
            // adds.
            get { return internMsg; }
        }
    }

    /// <summary>
    /// Erreur de type BadValue avec les messages d'erreurs prédifini, utilise BadValuePredefinedException.
    /// </summary>
    [DataContract]
    public class BadValuePredefinedException : BadValueException
    {
        /// <summary>
        /// A value of 0 means ShortMessageLanguage builds the text from the field name and bounds
        /// instead of from a standard message number.
        /// </summary>
        public const short NO_STD_MSG_DEFINED = 0;      // pas de message standard défini

        // Nombers of the standard messages 
        public const short NOT_NUMERIC = 1;
        public const short DATE_INVALID = 2;
        public const short TIME_INVALID = 3;
        public const short DATETIME_INVALID = 4;
        public const short MISSING_VALUE = 5;

        /// <summary>
        /// Stays NO_STD_MSG_DEFINED unless one of the standard-message constructors sets it.
        /// </summary>
        short stdMessageNumber = NO_STD_MSG_DEFINED;
        /// <summary>
        /// An empty string means "no bound". ShortMessageLanguage branches on emptiness, so a bound
        /// whose ToString() is empty counts as absent. Example: min 5 and max 10 are stored as "5"
        /// and "10" and give the "Between" text.
        /// </summary>
        string minValue = string.Empty;
        string maxValue = string.Empty;
        string fieldName = string.Empty;

        /// <summary>
        /// Constructeur simple.
        /// </summary>
        public BadValuePredefinedException() { }

        /// <summary>
        /// Constructeur supérieur  ou égale.
        /// </summary>
        /// <param name="min">Valeur minimum.</param>
        public BadValuePredefinedException(object min) : this(Tool.CurrentLanguage, min) { }

        /// <summary>
        /// Constructeur supérieur ou égale avec language.
        /// </summary>
        /// <param name="language">Language.</param>
        /// <param name="min">Valeur minimum.</param>
        public BadValuePredefinedException(string language, object min) : base(Tool.Text("GreaterOrEqual", language, min)) {
            // min must not be null, because ToString() is called on it.
            minValue = min.ToString();
        }

        /// <summary>
        /// Constructeur Entre.
        /// </summary>
        /// <param name="min">Valeur minimum.</param>
        /// <param name="max">Valeur maximum.</param>
        public BadValuePredefinedException(object min, object max) : this(Tool.CurrentLanguage, min, max) { }

        /// <summary>
        /// Constructeur Entre avec langage.
        /// </summary>
        /// <param name="language">Language.</param>
        /// <param name="min">Valeur minimum.</param>
        /// <param name="max">Valeur maximum.</param>
        public BadValuePredefinedException(string language, object min, object max) : base(Tool.Text("Between", language, min, max)) {
            // Both bounds are kept as text so the message can be rebuilt later in another
            // language.
            minValue = min.ToString();
            maxValue = max.ToString();
        }

        /// <summary>
        /// Constructeur supérieur ou égale avec champ.
        /// </summary>
        /// <param name="min">Valeur minimum.</param>
        /// <param name="fieldName">Champ.</param>
        public BadValuePredefinedException(object min, string fieldName) : this(Tool.CurrentLanguage, min, fieldName) { }

        /// <summary>
        /// Constructeur supérieur ou égale avec champ et language.
        /// </summary>
        /// <param name="language">Language</param>
        /// <param name="min">Valeur minimum.</param>
        /// <param name="fieldName">Champ.</param>
        public BadValuePredefinedException(string language, object min, string fieldName) : base(Tool.Text("GreaterOrEqualFor", language, fieldName, min)) {
            // The "For" texts take the field name before the bounds, so the argument order here
            // must match the text template.
            this.fieldName = fieldName;
            minValue = min.ToString();
        }

        /// <summary>
        /// Constructeur entre.
        /// </summary>
        /// <param name="min">Valeur minimale</param>
        /// <param name="max">Valeur maximala/</param>
        /// <param name="fieldName">Champ.</param>
        public BadValuePredefinedException(object min, object max, string fieldName) : this(Tool.CurrentLanguage, min, max, fieldName) { }

        /// <summary>
        /// Constructeur entre avec langage.
        /// </summary>
        /// <param name="language">Langage</param>
        /// <param name="min">Valeur minimale</param>
        /// <param name="max">Valeur maximala/</param>
        /// <param name="fieldName">Champ.</param>
        public BadValuePredefinedException(string language, object min, object max, string fieldName)
            : base(Tool.Text("BetweenFor", language, fieldName, min, max)) {
            this.fieldName = fieldName;
            minValue = min.ToString();
            maxValue = max.ToString();
        }

        /// <summary>
        /// Constructeur message standard.
        /// </summary>
        /// <param name="stdMessageNumber">Numero du message standard.</param>
        /// <param name="fieldName">Champ.</param>
        public BadValuePredefinedException(short stdMessageNumber, string fieldName) : this(Tool.CurrentLanguage, stdMessageNumber, fieldName) { }

        /// <summary>
        /// Constructeur message standard avec language.
        /// </summary>
        /// <param name="language">Language.</param>
        /// <param name="stdMessageNumber">Numero du message standard.</param>
        /// <param name="fieldName">Champ.</param>
        public BadValuePredefinedException(string language, short stdMessageNumber, string fieldName) : base(StandardMessage(language, stdMessageNumber, fieldName)) {
            // Keeping the number, not only the text, lets ShortMessageLanguage rebuild the message
            // in any authorised language.
            this.stdMessageNumber = stdMessageNumber;
            this.fieldName = fieldName;
        }

        /// <summary>
        /// Constructeur message standard.
        /// </summary>
        /// <param name="stdMessageNumber">Numero du message standard.</param>
        public BadValuePredefinedException(short stdMessageNumber) : this(Tool.CurrentLanguage, stdMessageNumber) { }

        /// <summary>
        /// Constructeur message standard avec language.
        /// </summary>
        /// <param name="language">Language.</param>
        /// <param name="stdMessageNumber">Numero du message standard.</param>
        public BadValuePredefinedException(string language, short stdMessageNumber) : base(StandardMessage(language, stdMessageNumber, string.Empty)) {
            this.stdMessageNumber = stdMessageNumber;
        }

        /// <summary>
        /// Guetter pour valeur minimum
        /// </summary>
        public string MinValue
        {
            get { return minValue; }
        }

        /// <summary>
        /// Guetter pour valeur maximum.
        /// </summary>
        public string MaxValue
        {
            get { return maxValue; }
        }

        /// <summary>
        /// Getter pour champ.
        /// </summary>
        public string FieldName
        {
            get { return fieldName; }
        }

        /// <summary>
        /// Retourne un message d'erreur user-friendly.
        /// </summary>
        override public string ShortMessage
        {
            // The language is resolved at read time, so the message follows language changes made
            // after the exception was created.
            get { return ShortMessageLanguage(Tool.CurrentLanguage); }
        }

        /// <summary>
        /// Retourne un message standard pour la langue demandée.
        /// </summary>
        /// <returns>Message standard.</returns>
        static string StandardMessage(string language, short msgNum, string fieldName)
        {
            // Any number not listed here, including NO_STD_MSG_DEFINED, falls through to the fixed
            // English fallback below.
            switch (msgNum)
            {
                case NOT_NUMERIC:
                    // Only an exactly empty field name selects the variant without "For". A null
                    // field name is not equal to string.Empty and so takes the "For" variant.
                    if (fieldName != string.Empty)
                        return Tool.Text("NotNumericFor", language, fieldName);
                    return Tool.Text("NotNumeric", language);

                case DATE_INVALID:
                    if (fieldName != string.Empty)
                        return Tool.Text("InvalidDateFor", language, fieldName);
                    return Tool.Text("InvalidDate", language);

                case TIME_INVALID:
                    if (fieldName != string.Empty)
                        return Tool.Text("InvalidTimeFor", language, fieldName);
                    return Tool.Text("InvalidTime", language);

                case DATETIME_INVALID:
                    if (fieldName != string.Empty)
                        return Tool.Text("InvalidDatetimeFor", language, fieldName);
                    return Tool.Text("InvalidDatetime", language);

                case MISSING_VALUE:
                    if (fieldName != string.Empty)
                        return Tool.Text("MissingValueFor", language, fieldName);
                    return Tool.Text("MissingValue", language);
            }
            // Example: field "Qty" with number 9 gives "Qty (invalid standard message number :
            // 9)".
            return string.Format("{0} (invalid standard message number : {1})", fieldName, msgNum);
        }

        /// <summary>
        /// Retourne un message d'erreur en texte user-friendly.
        /// </summary>
        public string ShortMessageLanguage(string language)
        {
            // An unauthorised language falls back to the current language instead of failing.
            if (!Tool.IsAuthorizedLanguage(language)) language = Tool.CurrentLanguage;
            // A standard message number takes precedence over any stored field name or bounds.
            if (stdMessageNumber != NO_STD_MSG_DEFINED)
                return StandardMessage(language, stdMessageNumber, fieldName);
            else
                if (fieldName == string.Empty)
                    if (minValue == string.Empty)
                        if (maxValue == string.Empty)
                            if (base.ShortMessage == string.Empty)
                                return Tool.Text("BadValue", language);
                            else
                                return base.ShortMessage;
                        else
                            return Tool.Text("LittleOrEqual", language, maxValue);
                    else
                        if (maxValue == string.Empty)
                            return Tool.Text("GreaterOrEqual", language, minValue);
                        else
                            return Tool.Text("Between", language, minValue, maxValue);
                else
                    if (minValue == string.Empty)
                        if (maxValue == string.Empty)
                            return Tool.Text("BadValue", language, fieldName);
                        else
                            return Tool.Text("LittleOrEqualFor", language, fieldName, maxValue);
                    else
                        if (maxValue == string.Empty)
                            return Tool.Text("GreaterOrEqualFor", language, fieldName, minValue);
                        else
                            return Tool.Text("BetweenFor", language, fieldName, minValue, maxValue);
        }
    }
}
