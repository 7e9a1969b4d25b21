#region Using Directives
using System;
using System.Xml;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Xml.Serialization;
#endregion

namespace Jalvezo.Ch.AppBase
{
    //?doc Tool class: tool business class

    //-<summary>
    //- Shared business tool class
    //-<para>
    //-   . Literal Constants
    //-    . Business utilities : resources, serialization, validate data
    //-</para>
    //-<para>
    //- <code>
    //- Example: Tool.Text("Error");
    //- </code>
    //-</para>
    //-</summary>
    /// <summary>
    /// Shared business tool class
    /// <para>
    ///    . Literal Constants
    ///    . Business utilities : resources, serialization, validate data
    /// </para>
    /// <para>
    ///  <code>
    ///  Example: Tool.Text("Error");
    ///  </code>
    /// </para>
    /// </summary>
    public sealed class Tool
    {
        #region Attributes

        // ---- Literal declaration ----
        //-<summary>
        //- Language literals last update : 27.07.2008
        //-</summary>
        /// <summary>
        /// Language literals last update : 27.07.2008
        /// </summary>
        public const string FRENCH = "fr";
        //-<summary>
        //- Language literals last update : 27.07.2008
        //-</summary>
        /// <summary>
        /// Language literals last update : 27.07.2008
        /// </summary>
        public const string GERMAN = "de";
        //-<summary>
        //- Language literals last update : 27.07.2008
        //-</summary>
        /// <summary>
        /// Language literals last update : 27.07.2008
        /// </summary>
        public const string ITALIAN = "it";
        //-<summary>
        //- Language literals last update : 27.07.2008
        //-</summary>
        /// <summary>
        /// Language literals last update : 27.07.2008
        /// </summary>
        public const string HOLLAND = "nl";
        //-<summary>
        //- Language literals last update : 27.07.2008
        //-</summary>
        /// <summary>
        /// Language literals last update : 27.07.2008
        /// </summary>
        public const string ENGLISH = "en";

        //-<summary>
        //- Literal "true"
        //-</summary>
        /// <summary>
        /// Literal "true"
        /// </summary>
        public const string TRUE = "true";
        //-<summary>
        //- Literal "false"
        //-</summary>
        /// <summary>
        /// Literal "false"
        /// </summary>
        public const string FALSE = "false";

        #region Not authorised
        //-<summary>
        //- Message appened if not authorized
        //-</summary>
        /// <summary>
        /// Message appened if not authorized
        /// </summary>
        private static string NOT_AUTHORIZED_MSG = "You are not authorized to use AppBase";
        #endregion

        // ---- Language management ----
        //-<summary>
        //- Authorized languages
        //-</summary>
        /// <summary>
        /// Authorized languages
        /// </summary>
        private static string[] authorizedLanguages = new string[] {
			FRENCH,
			GERMAN,
			ITALIAN,
			HOLLAND,
			ENGLISH
		};

        // ---- Resource Management ----
        //-<summary>
        //- Values for French table
        //-</summary>
        /// <summary>
        /// Values for French table
        /// </summary>
        private static Dictionary<string, string> resourceManagerFr = new Dictionary<string, string>();
        //-<summary>
        //- Values for German table
        //-</summary>
        /// <summary>
        /// Values for German table
        /// </summary>
        private static Dictionary<string, string> resourceManagerDe = new Dictionary<string, string>();
        //-<summary>
        //- Values for Italian table
        //-</summary>
        /// <summary>
        /// Values for Italian table
        /// </summary>
        private static Dictionary<string, string> resourceManagerIt = new Dictionary<string, string>();
        //-<summary>
        //- Values for Holland table
        //-</summary>
        /// <summary>
        /// Values for Holland table
        /// </summary>
        private static Dictionary<string, string> resourceManagerNl = new Dictionary<string, string>();
        //-<summary>
        //- Values for English table
        //-</summary>
        /// <summary>
        /// Values for English table
        /// </summary>
        private static Dictionary<string, string> resourceManagerEn = new Dictionary<string, string>();

        // ---- Serialisation ----
        //-<summary>
        //- Value for null string
        //-</summary>
        /// <summary>
        /// Value for null string
        /// </summary>
        public const string NULL_STRING_VALUE = "~#%]£";

        //-<summary>
        //- Default language
        //-</summary>
        /// <summary>
        /// Default language
        /// </summary>
        public const string LANGUAGE_DEFAULT = "en";
        //-<summary>
        //- Literal for all languages
        //-</summary>
        /// <summary>
        /// Literal for all languages
        /// </summary>
        public const string LANGUAGE_ALL = "";

        // ---- Connection key ----
        //-<summary>
        //- First part of the connection key
        //-</summary>
        /// <summary>
        /// First part of the connection key
        /// </summary>
        private static long KeyConnectionA = 0L;
        //-<summary>
        //- Second part of the connection key
        //-</summary>
        /// <summary>
        /// Second part of the connection key
        /// </summary>
        private static long KeyConnectionB = 0L;

        //-<summary>
        //- Current language
        //-</summary>
        /// <summary>
        /// Current language
        /// </summary>
        private static string _currentLanguage = LANGUAGE_DEFAULT;
        #endregion

        #region Constructors
        //-<summary>
        //- Static constructor, fills the text tables
        //-</summary>
        /// <summary>
        /// Static constructor, fills the text tables
        /// </summary>
        static Tool()
        {
            // Runs once, before the first use of any static member. The tables must be full before
            // Text can be called. A duplicate id in FillMultiText would throw here and leave the
            // type unusable.
            FillMultiText();
        }

        //-<summary>
        //- No instance allowed
        //-</summary>
        /// <summary>
        /// No instance allowed
        /// </summary>
        private Tool()
        {
        }
        #endregion

        #region Connection key
        //-<summary>
        //- Set the connection key
        //-</summary>
        //-<param name="codeA">first part of the key</param>
        //-<param name="codeB">second part of the key</param>
        /// <summary>
        /// Set the connection key
        /// </summary>
        /// <param name="codeA">first part of the key</param>
        /// <param name="codeB">second part of the key</param>
        public static void SetKeyConnection(long codeA, long codeB)
        {
            // The pair is only stored here. It is checked later, on each call to CheckCode.
            KeyConnectionA = codeA;
            KeyConnectionB = codeB;
        }

        //-<summary>
        //- Throws if the connection key is not valid
        //-</summary>
        /// <summary>
        /// Throws if the connection key is not valid
        /// </summary>
        internal static void CheckCode()
        {
            // Every serialise and encode entry point calls this first, so SetKeyConnection must
            // already have been given this exact pair. Until then those calls throw, and so does
            // any call after a different pair is set.
            if (KeyConnectionA != 6126985556245747812L || KeyConnectionB != 2139949134178189675L)
            {
                throw new Exception(NOT_AUTHORIZED_MSG);
            }
        }
        #endregion

        #region Validation
        //-<summary>
        //- Check whether the email is valid, empty is not allowed
        //-</summary>
        //-<param name="email">the email to check</param>
        //-<returns>true if valid</returns>
        /// <summary>
        /// Check whether the email is valid, empty is not allowed
        /// </summary>
        /// <param name="email">the email to check</param>
        /// <returns>true if valid</returns>
        public static bool IsValidEmail(string email)
        {
            return IsValidEmail(email, false);
        }

        //-<summary>
        //- Check whether the email is valid
        //-</summary>
        //-<param name="email">the email to check</param>
        //-<param name="allowEmpty">result for an empty email</param>
        //-<returns>true if valid</returns>
        /// <summary>
        /// Check whether the email is valid
        /// </summary>
        /// <param name="email">the email to check</param>
        /// <param name="allowEmpty">result for an empty email</param>
        /// <returns>true if valid</returns>
        public static bool IsValidEmail(string email, bool allowEmpty)
        {
            try
            {
                // Only the empty string returns allowEmpty. A null email does not take this path.
                if (email == String.Empty)
                {
                    return allowEmpty;
                }
                // The pattern is not anchored, so it only has to occur somewhere in the text. The
                // checks below tighten the result.
                bool matches = Regex.IsMatch(email, "([a-z0-9_\\-\\.\\x21\\x23\\x24\\x25\\x26\\x27\\x2a\\x2b\\x2d\\x2f\\x3d\\x3f\\x5e\\x5f\\x60\\x7b\\x7c\\x7d\\x7e]+)@([a-z0-9]([a-z0-9\\-]*[0-9a-z])?[.])+[a-z]{2,6}", RegexOptions.IgnoreCase);
                if (!matches || email.IndexOf(".@") >= 0 || email.IndexOf('@') != email.LastIndexOf('@'))
                {
                    return false;
                }
                // The check runs on the lower-case form, so the upper-case accented letters are
                // rejected as well.
                char[] invalidChars = new char[] { ' ', '<', '>', 'é', 'è', 'ë', 'ê', 'ü', 'û', 'ù', 'ö', 'ô', 'ò', 'ä', 'â', 'à', ',', ';', ':', '[', ']', '(', ')' };
                if (email.ToLower().IndexOfAny(invalidChars) >= 0)
                {
                    return false;
                }
                int lastDot = email.LastIndexOf('.');
                if (lastDot < 1)
                {
                    return false;
                }
                string extension = email.Substring(lastDot + 1);
                if (extension.Length < 2 || extension.Length > 6)
                {
                    return false;
                }
                return Regex.IsMatch(extension, "[a-z]", RegexOptions.IgnoreCase);
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #region Language
        //-<summary>
        //- Current language, the default language if not authorized
        //-</summary>
        /// <summary>
        /// Current language, the default language if not authorized
        /// </summary>
        public static string CurrentLanguage
        {
            get
            {
                return _currentLanguage;
            }
            set
            {
                // An unknown value falls back to the culture language, not directly to English.
                // The comparison is case-sensitive, so "FR" is rejected.
                _currentLanguage = IsAuthorizedLanguage(value) ? value : DefaultLanguage;
            }
        }

        //-<summary>
        //- Language of the current culture if authorized, otherwise English
        //-</summary>
        /// <summary>
        /// Language of the current culture if authorized, otherwise English
        /// </summary>
        public static string DefaultLanguage
        {
            get
            {
                // The result is "en" whenever the culture's language is not one of the five.
                string language = CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
                if (IsAuthorizedLanguage(language))
                {
                    return language;
                }
                return LANGUAGE_DEFAULT;
            }
        }

        //-<summary>
        //- Check whether the language is authorized
        //-</summary>
        //-<param name="language">the two letters language</param>
        //-<returns>true if authorized</returns>
        /// <summary>
        /// Check whether the language is authorized
        /// </summary>
        /// <param name="language">the two letters language</param>
        /// <returns>true if authorized</returns>
        public static bool IsAuthorizedLanguage(string language)
        {
            foreach (string authorized in authorizedLanguages)
            {
                // An exact, case-sensitive match is required. A null language returns false.
                if (authorized.Equals(language))
                {
                    return true;
                }
            }
            return false;
        }

        //-<summary>
        //- Copy of the authorized languages
        //-</summary>
        /// <summary>
        /// Copy of the authorized languages
        /// </summary>
        public static string[] AuthorizedLanguages
        {
            get
            {
                // Callers get a new array, so changing it cannot alter the authorized list.
                string[] copy = new string[authorizedLanguages.Length];
                Array.Copy(authorizedLanguages, copy, authorizedLanguages.Length);
                return copy;
            }
        }
        #endregion

        #region Resources
        //-<summary>
        //- Add a text in all languages
        //-</summary>
        /// <summary>
        /// Add a text in all languages
        /// </summary>
        public static void AddText(string resourceId, string txtFr, string txtDe, string txtIt, string txtNl, string txtEn)
        {
            // Only the French table is checked. This is enough because every id is added to all
            // five tables together, so the tables always hold the same keys. A duplicate throws
            // before any table is touched.
            if (resourceManagerFr.ContainsKey(resourceId))
            {
                throw new Exception(String.Format("Resource '{0}' already exists", resourceId));
            }
            resourceManagerFr.Add(resourceId, txtFr);
            resourceManagerDe.Add(resourceId, txtDe);
            resourceManagerIt.Add(resourceId, txtIt);
            resourceManagerNl.Add(resourceId, txtNl);
            resourceManagerEn.Add(resourceId, txtEn);
        }

        //-<summary>
        //- Fill the text tables
        //-</summary>
        /// <summary>
        /// Fill the text tables
        /// </summary>
        private static void FillMultiText()
        {
            // Each call adds one id in the order French, German, Italian, Dutch, English. An id
            // used twice here makes the static constructor fail.
            AddText("Error", "Erreur", "Fehler", "Errore", "Fout", "Error");
            AddText("Success", "Succès", "Erfolg", "Successo", "Succes", "Success");
            AddText("Info", "Information", "Information", "Informazione", "Information", "Information");
            AddText("Warning", "Avertissement", "Warnung", "Avviso", "Waarschuwing", "Warning");
            AddText("UserID", "ID utilisateur", "Benutzer ID", "ID utilizzatore", "Gebruikers-ID", "User ID");
            AddText("Password", "Mot de passe", "Kennwort", "Parola d'ordine", "Wachtwoord", "Password");
            AddText("Logon", "Logon", "Anmelden", "Logon", "Logon", "Logon");
            AddText("Cancel", "Abandonner", "Abrechen", "Abbandonare", "Annuleren", "Cancel");
            AddText("InternalError", "Erreur interne dans {0}.", "Interner Fehler in {0}.", "Errore interno in {0}.", "Internal error in {0}.", "Internal error in {0}.");
            AddText("RetryProblem", "Un problème est survenu. Veuillez essayer à nouveau", "Ein Problem ist passiert. Versuchen Sie bitte wieder einmal", "Un problema si è verificato. Provare nuovamente", "Een probleem is opgetreden. Wees zo goed, probeer het opnieuw", "A problem has occured. Please, try again");
            AddText("GreaterOrEqual", "La valeur doit être supérieure ou égale à {0}.", "Wert muss grösser oder gleich als {0} sein.", "Il valore deve essere più grande o uguale a {0}.", "Value must be greater or equal than {0}.", "Value must be greater or equal than {0}.");
            AddText("GreaterOrEqualFor", "La valeur pour '{0}' doit être supérieure ou égale à {1}.", "Wert für '{0}' muss grösser oder gleich als {1} sein.", "Il valore per {0} deve essere più grande o uguale a {1}.", "Value for '{0}' must be greater or equal than {1}.", "Value for '{0}' must be greater or equal than {1}.");
            AddText("GreaterThan", "La valeur doit être supérieure à {0}.", "Wert muss grösser als {0} sein.", "Il valore deve essere più grande a {0}.", "Value must be greater than {0}.", "Value must be greater than {0}.");
            AddText("GreaterThanFor", "La valeur pour '{0}' doit être supérieure à {1}.", "Wert für '{0}' muss grösser als {1} sein.", "Il valore per {0} deve essere più grande a {1}.", "Value for '{0}' must be greater than {1}.", "Value for '{0}' must be greater than {1}.");
            AddText("Between", "La valeur doit être comprise entre {0} et {1}.", "Wert muss zwischen {0} und {1} sein.", "Il valore deve essere compreso tra {0} e {1}.", "Value must be between {0} and {1}.", "Value must be between {0} and {1}.");
            AddText("BetweenFor", "La valeur pour '{0}' doit être comprise entre {1} et {2}.", "Wert für '{0}' muss zwischen {1} und {2} sein.", "Il valore per '{0}' deve essere compreso tra {1} e {2}.", "Value for '{0}' must be between {1} and {2}.", "Value for '{0}' must be between {1} and {2}.");
            AddText("LittleOrEqual", "La valeur doit être inféreure ou égale à {0}.", "Wert muss kleiner oder gleich als {0} sein.", "Il valore deve essere inféreure o uguaglia a {0}.", "Value must be little or equal than {0}.", "Value must be little or equal than {0}.");
            AddText("LittleOrEqualFor", "La valeur pour '{0}' doit être inférieure ou égale à {1}.", "Wert für '{0}' muss kleiner oder gleich als {1} sein.", "Il valore per '{0}' deve essere inferiore o uguale a {1}.", "Value for '{0}' must be little or equal than {1}.", "Value for '{0}' must be little or equal than {1}.");
            AddText("LittleThan", "La valeur doit être inféreure à {0}.", "Wert muss kleiner als {0} sein.", "Il valore deve essere inféreure a {0}.", "Value must be little than {0}.", "Value must be little than {0}.");
            AddText("LittleThanFor", "La valeur pour '{0}' doit être inférieure à {1}.", "Wert für '{0}' muss kleiner als {1} sein.", "Il valore per '{0}' deve essere inferiore a {1}.", "Value for '{0}' must be little than {1}.", "Value for '{0}' must be little than {1}.");
            AddText("Client", "Client", "Kunde", "Cliente", "Klant", "Customer");
            AddText("Instructor", "Moniteur", "Lehrer", "Monitore", "Instructeur", "Instructor");
            AddText("CannotLoadCfg", "Peut pas charger la configuration", "Die Konfiguration kann nicht geladen werden", "Non è possibile caricare la configurazione", "De configuratie kan niet worden geladen", "Can not load the configuration");
            AddText("InternetRequired", "Une connection internet est requise", "Eine Internetverbindung ist nötig", "È necessaria una connessione internet", "Een internetverbinding is vereist", "An internet connection is required");
            AddText("LoadLastVersion", "Veuillez charger la dernière version", "Bitte laden Sie die neueste version", "Si prega di caricare la versione più recente", "Veuillez charger la dernière version", "Please load the last version !");
            AddText("Connected", "{0} Vous êtes maintenant connectés", "{0} Sie sind jetzt verbunden", "{0} Ora sei connesso", "{0} u bent nu verbonden", "{0} you are now connected");
            AddText("WelcomeBookingEvent", "Bienvenue dans l'App Booking Event", "Willkommen bei Booking Event App", "Benvenuto alla Booking Event App", "WELCOME to Booking Event App", "WELCOME to Booking Event App");
            AddText("MnuCodebar", "Afficher les billets", "Tickets anzeigen", "Mostra biglietti", "Display tickets", "Display tickets");
            AddText("MnuImport", "Importer des billets", "Tickets importieren", "Importazione di biglietti", "Importing tickets", "Importing tickets");
            AddText("MnuWebsite", "Réserver des nouveaux billets", "Neue Tickets buchen", "Prenota nuovi biglietti", "Book New Tickets", "Book New Tickets");
            AddText("EnterInfo", "Vous avez 2 possibilités pour ajouter des billets", "Sie haben 2 Optionen, um Tickets hinzuzufügen", "Hai 2 opzioni per aggiungere i biglietti", "You have 2 options to add tickets", "You have 2 options to add tickets");
            AddText("EnterRepriseCode", "Entrez le code que vous trouvez sur la page de confirmation ou dans l'email de confirmation, format 9999.9999", "Geben Sie den Code, den Sie auf der Seite der Bestätigungsseite oder in der Bestätigungs-Email finden, Format 9999.9999", "Inserisci il codice che trovi nella pagina di conferma o nell'e-mail di conferma, formato 9999.9999", "Enter the code that you find on the confirmation page or in the confirmation email, format 9999.9999", "Enter the code that you find on the confirmation page or in the confirmation email, format 9999.9999");
            AddText("EnterQrCode", "Scannez tout simplement le QR-Code que vous trouvez sur la page de confirmation", "Scannen Sie einfach den QR-Code, die Sie auf der Bestätigungsseite finden", "Semplicemente la scansione del codice QR che trovi nella pagina di conferma", "Simply scan the QR Code that you find on the confirmation page", "Simply scan the QR Code that you find on the confirmation page");
            AddText("Code", "Code", "Code", "Codice", "Code", "Code");
            AddText("Validate", "Valider", "Validieren", "Convalidare", "Validate", "Validate");
            AddText("NoTicketFound", "Aucun billet n'a été trouvé", "Keine Tickets gefunden", "Nessun biglietto trovato", "No tickets found", "No tickets found");
            AddText("InvalidCode", "Le code '{0}' est invalide", "Code '{0}' ist ungültig", "Il codice '{0}' non è valido", "Code '{0}' is invalid", "Code '{0}' is invalid");
            AddText("TicketAdded", "{0} billet(s) ont été ajouté(s)", "{0} Tickets wurden hinzugefügt", "{0} biglietti sono stati aggiunti", "{0} ticket(s) were added", "{0} ticket(s) were added");
            AddText("PreviousTickets", "Billets précédents", "Bisherige Tickets", "Precedenti biglietti", "Previous tickets", "Previous tickets");
            AddText("NextTickets", "Billets suivants", "Nächste Tickets", "Prossimi biglietti", "Next tickets", "Next tickets");
            AddText("Scan", "Scanner", "Scannen", "Scanner", "Scan", "Scan");
            AddText("HoldPhoneUpToBarcode", "Maintenez votre téléphone à l'emplacement du code barre", "Halten Sie Ihr Telefon bis zum Barcode", "Tenere il telefono al codice a barre", "Hold your phone up to the barcode", "Hold your phone up to the barcode");
            AddText("ScanningStartAuto", "La numérisation se fera automatiquement", "Das Scannen erfolgt automatisch", "La scansione avverrà automaticamente", "Scanning will happen automatically", "Scanning will happen automatically");
            AddText("NotNumeric", "La valeur doit être numérique.", "Wert muss numerisch sein.", "Il valore deve essere numerico.", "Waarde moet numeriek zijn.", "Value must be numeric.");
            AddText("NotNumericFor", "La valeur pour '{0}' doit être numérique.", "Wert für '{0}' muss numerisch sein.", "Il valore per '{0}' deve essere numerico.", "Waarde voor '{0}' moet numeriek zijn.", "Value for '{0}' must be numeric.");
            AddText("InvalidDate", "La date n'est pas valide.", "Das Datum ist ungültig.", "La data non è valida.", "De datum is ongeldig.", "The date is invalid.");
            AddText("InvalidDateFor", "La date pour '{0}' n'est pas valide.", "Das Datum für '{0}' ist ungültig.", "La data per '{0}' non è valida.", "De datum voor '{0}' is ongeldig.", "The date for '{0}' is invalid.");
            AddText("InvalidTime", "L'heure n'est pas valide.", "Die Zeit ist ungültig.", "L'ora non è valida.", "De tijd is ongeldig.", "The time is invalid.");
            AddText("InvalidTimeFor", "L'heure pour '{0}' n'est pas valide.", "Die Zeit für '{0}' ist ungültig.", "L'ora per '{0}' non è valida.", "De tijd voor '{0}' is ongeldig.", "The time for '{0}' is invalid.");
            AddText("InvalidDatetime", "La date et l'heure ne sont pas valides.", "Datum und Zeit sind ungültig.", "La data e l'ora non sono valide.", "De datum en tijd zijn ongeldig.", "The date and time are invalid.");
            AddText("InvalidDatetimeFor", "La date et l'heure pour '{0}' ne sont pas valides.", "Datum und Zeit für '{0}' sind ungültig.", "La data e l'ora per '{0}' non sono valide.", "De datum en tijd voor '{0}' zijn ongeldig.", "The date and time for '{0}' are invalid.");
            AddText("MissingValue", "Une valeur est requise.", "Ein Wert ist erforderlich.", "Un valore è richiesto.", "Een waarde is vereist.", "A value is required.");
            AddText("MissingValueFor", "Une valeur est requise pour '{0}'.", "Ein Wert ist für '{0}' erforderlich.", "Un valore è richiesto per '{0}'.", "Een waarde is vereist voor '{0}'.", "A value is required for '{0}'.");
            AddText("BadValue", "Valeur invalide.", "Ungültiger Wert.", "Valore non valido.", "Ongeldige waarde.", "Bad value.");
            AddText("CannotFindObj", "Impossible de trouver l'objet {1} avec l'ID {0}.", "Das Objekt {1} mit der ID {0} wurde nicht gefunden.", "Impossibile trovare l'oggetto {1} con l'ID {0}.", "Object {1} met ID {0} niet gevonden.", "Cannot find the object {1} with ID {0}.");
            AddText("Monday", "Lundi", "Montag", "Lunedì", "Maandag", "Monday");
            AddText("Tuesday", "Mardi", "Dienstag", "Martedì", "Dinsdag", "Tuesday");
            AddText("Wednesday", "Mercredi", "Mittwoch", "Mercoledì", "Woensdag", "Wednesday");
            AddText("Thursday", "Jeudi", "Donnerstag", "Giovedì", "Donderdag", "Thursday");
            AddText("Friday", "Vendredi", "Freitag", "Venerdì", "Vrijdag", "Friday");
            AddText("Saturday", "Samedi", "Samstag", "Sabato", "Zaterdag", "Saturday");
            AddText("Sunday", "Dimanche", "Sonntag", "Domenica", "Zondag", "Sunday");
            AddText("MondayShort", "Lun", "Mo", "Lun", "Ma", "Mon");
            AddText("TuesdayShort", "Mar", "Di", "Mar", "Di", "Tue");
            AddText("WednesdayShort", "Mer", "Mi", "Mer", "Wo", "Wed");
            AddText("ThursdayShort", "Jeu", "Do", "Gio", "Do", "Thu");
            AddText("FridayShort", "Ven", "Fr", "Ven", "Vr", "Fri");
            AddText("SaturdayShort", "Sam", "Sa", "Sab", "Za", "Sat");
            AddText("SundayShort", "Dim", "So", "Dom", "Zo", "Sun");
            AddText("January", "Janvier", "Januar", "Gennaio", "Januari", "January");
            AddText("February", "Février", "Februar", "Febbraio", "Februari", "February");
            AddText("March", "Mars", "März", "Marzo", "Maart", "March");
            AddText("April", "Avril", "April", "Aprile", "April", "April");
            AddText("May", "Mai", "Mai", "Maggio", "Mei", "May");
            AddText("June", "Juin", "Juni", "Giugno", "Juni", "June");
            AddText("July", "Juillet", "Juli", "Luglio", "Juli", "July");
            AddText("August", "Août", "August", "Agosto", "Augustus", "August");
            AddText("September", "Septembre", "September", "Settembre", "September", "September");
            AddText("October", "Octobre", "Oktober", "Ottobre", "Oktober", "October");
            AddText("November", "Novembre", "November", "Novembre", "November", "November");
            AddText("December", "Décembre", "Dezember", "Dicembre", "December", "December");
        }

        //-<summary>
        //- Get the text in the current language
        //-</summary>
        /// <summary>
        /// Get the text in the current language
        /// </summary>
        public static string Text(string resourceId)
        {
            return TextIntern(GetResourceManager(CurrentLanguage), resourceId);
        }

        //-<summary>
        //- Get the formatted text in the current language
        //-</summary>
        /// <summary>
        /// Get the formatted text in the current language
        /// </summary>
        public static string Text(string resourceId, params object[] args)
        {
            // The placeholders {0}, {1}, ... in the text are filled from args. Too few args makes
            // String.Format throw FormatException.
            return String.Format(Text(resourceId), args);
        }

        //-<summary>
        //- Get the text in the given language
        //-</summary>
        /// <summary>
        /// Get the text in the given language
        /// </summary>
        public static string Text(string resourceId, string language)
        {
            return TextIntern(GetResourceManager(language), resourceId);
        }

        //-<summary>
        //- Get the formatted text in the given language
        //-</summary>
        /// <summary>
        /// Get the formatted text in the given language
        /// </summary>
        public static string Text(string resourceId, string language, params object[] args)
        {
            return String.Format(Text(resourceId, language), args);
        }

        //-<summary>
        //- Get the text table of a language, English if unknown
        //-</summary>
        /// <summary>
        /// Get the text table of a language, English if unknown
        /// </summary>
        private static Dictionary<string, string> GetResourceManager(string language)
        {
            // Null is treated as English. Any unknown code also ends in the English table through
            // the default case.
            if (language == null)
            {
                language = LANGUAGE_DEFAULT;
            }
            switch (language)
            {
                case FRENCH:
                    return resourceManagerFr;
                case GERMAN:
                    return resourceManagerDe;
                case ITALIAN:
                    return resourceManagerIt;
                case HOLLAND:
                    return resourceManagerNl;
                default:
                    return resourceManagerEn;
            }
        }

        //-<summary>
        //- Resource name built from the namespace of the object
        //-</summary>
        /// <summary>
        /// Resource name built from the namespace of the object
        /// </summary>
        public static string ResourceName(object toolObj)
        {
            // The type name is cut at its last dot. "A.B.Form" gives "A.B.Text", and a name
            // without a dot gives "Form.Text".
            string name = toolObj.GetType().FullName;
            int lastDot = name.LastIndexOf(".");
            if (lastDot >= 0)
            {
                name = name.Substring(0, lastDot);
            }
            return String.Format("{0}.Text", name);
        }

        //-<summary>
        //- Get a text from a table, or a not found message
        //-</summary>
        /// <summary>
        /// Get a text from a table, or a not found message
        /// </summary>
        private static string TextIntern(Dictionary<string, string> resourceManager, string resourceId)
        {
            if (resourceManager.ContainsKey(resourceId))
            {
                return resourceManager[resourceId];
            }
            // The not-found message follows CurrentLanguage, even when a different language was
            // asked for.
            return String.Format(TextNullResourceNotFound(CurrentLanguage), resourceId);
        }

        //-<summary>
        //- Message for a resource not found
        //-</summary>
        /// <summary>
        /// Message for a resource not found
        /// </summary>
        private static string TextNullResourceNotFound(string language)
        {
            switch (language)
            {
                case GERMAN:
                    return "Die Ressource ID '{0}' könnte nicht gefunden werden";
                case FRENCH:
                    return "La ressource ID '{0}' n'est pas disponible";
                case ITALIAN:
                    return "La risorsa ID '{0}' non è disponibile";
                case HOLLAND:
                    return "Resource ID '{0}' niet gevonden";
                default:
                    return "Resource ID '{0}' not found";
            }
        }
        #endregion

        #region Conversion
        //-<summary>
        //- Convert an hexadecimal string, unknown digits count as 0
        //-</summary>
        /// <summary>
        /// Convert an hexadecimal string, unknown digits count as 0
        /// </summary>
        public static int ConvertToHexa(string val)
        {
            // Digits outside 0-9, a-f and A-F count as 0. "1F" gives 1*16+15 = 31, and "G1" gives
            // 1. More than 8 digits overflows int without an error.
            int result = 0;
            foreach (char digit in val.ToCharArray())
            {
                result = result * 16 + ConvertToHexa(digit);
            }
            return result;
        }

        //-<summary>
        //- Convert an hexadecimal digit, unknown digits give 0
        //-</summary>
        /// <summary>
        /// Convert an hexadecimal digit, unknown digits give 0
        /// </summary>
        public static int ConvertToHexa(char hexa)
        {
            if (hexa >= '0' && hexa <= '9')
            {
                return hexa - '0';
            }
            if (hexa >= 'a' && hexa <= 'f')
            {
                return hexa - 'a' + 10;
            }
            if (hexa >= 'A' && hexa <= 'F')
            {
                return hexa - 'A' + 10;
            }
            return 0;
        }

        //-<summary>
        //- Capitalize the first letter of each part of a name
        //-</summary>
        /// <summary>
        /// Capitalize the first letter of each part of a name
        /// </summary>
        public static string StandardizeName(string origin)
        {
            if (origin == String.Empty)
            {
                return origin;
            }
            // The original instance is returned when no letter changed, which avoids a new string.
            bool changed = false;
            char[] chars = origin.ToCharArray();
            char previous = '\uFFFF';
            for (int i = 0; i < chars.Length; i++)
            {
                // A letter starts a word at the beginning or after a space, hyphen, dot or
                // apostrophe. All other letters are lowered, so "jean-paul O'NEIL" becomes
                // "Jean-Paul O'Neil".
                bool startOfWord = i == 0 || previous == ' ' || previous == '-' || previous == '.' || previous == '\'';
                char standard = startOfWord ? Char.ToUpper(chars[i]) : Char.ToLower(chars[i]);
                if (standard != chars[i])
                {
                    chars[i] = standard;
                    changed = true;
                }
                previous = chars[i];
            }
            return changed ? new string(chars) : origin;
        }

        //-<summary>
        //- Remove spaces and accents, upper case, cut to max length (0 for none)
        //-</summary>
        /// <summary>
        /// Remove spaces and accents, upper case, cut to max length (0 for none)
        /// </summary>
        public static string Standardize(string origin, int maxLength)
        {
            if (origin == String.Empty)
            {
                return origin;
            }
            string result = Regex.Replace(origin, "(\\s+)", String.Empty);
            // The umlauts must become two letters before PurgeAccent runs, or ö would end up as
            // plain O. For example, "Müller Jörg" becomes "MUELLERJOERG".
            result = Regex.Replace(result, "(ö|Ö)", "OE");
            result = Regex.Replace(result, "(ü|Ü)", "UE");
            result = Regex.Replace(result, "(ä|Ä)", "AE");
            result = PurgeAccent(result).ToUpper();
            // A maxLength of 0 means no limit. "Ab Cd" with maxLength 3 gives "ABC".
            if (maxLength != 0 && result.Length > maxLength)
            {
                return result.Substring(0, maxLength);
            }
            return result;
        }

        //-<summary>
        //- Replace accented letters by plain letters
        //-</summary>
        /// <summary>
        /// Replace accented letters by plain letters
        /// </summary>
        public static string PurgeAccent(string origin)
        {
            if (origin == String.Empty)
            {
                return origin;
            }
            // Each accent is mapped to a single plain letter. ç has no upper-case form in the
            // mapping.
            string result = Regex.Replace(origin, "(à|ä|â)", "a");
            result = Regex.Replace(result, "(À|Ä|Â)", "A");
            result = Regex.Replace(result, "(è|ë|ê|é)", "e");
            result = Regex.Replace(result, "(È|Ë|Ê|É)", "E");
            result = Regex.Replace(result, "(ò|ö|ô)", "o");
            result = Regex.Replace(result, "(Ò|Ö|Ô)", "O");
            result = Regex.Replace(result, "(ù|ü|û)", "u");
            result = Regex.Replace(result, "(Ù|Ü|Û)", "U");
            result = Regex.Replace(result, "(ì|ï|î)", "i");
            result = Regex.Replace(result, "(Ì|Ï|Î)", "I");
            return Regex.Replace(result, "(ç)", "c");
        }

        //-<summary>
        //- Replace double spaces by single ones
        //-</summary>
        /// <summary>
        /// Replace double spaces by single ones
        /// </summary>
        public static string PurgeDoubleSpaces(string text)
        {
            // A single Replace pass can leave doubles, since "    " becomes "  ". The loop runs
            // until none remain.
            while (text.IndexOf("  ") >= 0)
            {
                text = text.Replace("  ", " ");
            }
            return text;
        }

        //-<summary>
        //- Make a following url parameter
        //-</summary>
        /// <summary>
        /// Make a following url parameter
        /// </summary>
        public static string MakeParameter(string parameter, string val)
        {
            // Neither name nor value is escaped. This form goes after a first parameter made by
            // MakeParameterFirst.
            return String.Format("&{0}={1}", parameter, val);
        }

        //-<summary>
        //- Make the first url parameter
        //-</summary>
        /// <summary>
        /// Make the first url parameter
        /// </summary>
        public static string MakeParameterFirst(string parameter, string val)
        {
            return String.Format("?{0}={1}", parameter, val);
        }
        #endregion

        #region Serialization
        //-<summary>
        //- Serialize an object to xml
        //-</summary>
        /// <summary>
        /// Serialize an object to xml
        /// </summary>
        public static string Serialize(object obj)
        {
            return Serialize(obj, false, false);
        }

        //-<summary>
        //- Serialize an object to xml, optionally without namespaces and line breaks
        //-</summary>
        /// <summary>
        /// Serialize an object to xml, optionally without namespaces and line breaks
        /// </summary>
        public static string Serialize(object obj, bool removeXmlNs, bool removeCrLf)
        {
            // The key is checked before anything is written, so an invalid key throws without
            // producing output.
            CheckCode();
            using (StringWriter writer = new StringWriter())
            {
                XmlSerializer serializer = new XmlSerializer(obj.GetType());
                serializer.Serialize(writer, obj);
                string result = writer.ToString();
                // Only the two standard xsi and xsd declarations are removed, matched exactly with
                // a leading space. Any other namespace stays.
                if (removeXmlNs && result.IndexOf("xmlns:") >= 0)
                {
                    result = result.Replace(" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"", String.Empty);
                    result = result.Replace(" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"", String.Empty);
                }
                if (removeCrLf)
                {
                    // Both \n and \r are removed, so CRLF line ends are stripped entirely.
                    if (result.IndexOf('\n') >= 0)
                    {
                        result = result.Replace("\n", String.Empty);
                    }
                    if (result.IndexOf('\r') >= 0)
                    {
                        result = result.Replace("\r", String.Empty);
                    }
                }
                return result;
            }
        }

        //-<summary>
        //- Serialize an object to an UTF-8 xml file
        //-</summary>
        /// <summary>
        /// Serialize an object to an UTF-8 xml file
        /// </summary>
        public static void SerializeToFile(object obj, string pathAndFilename)
        {
            SerializeToFile(obj, pathAndFilename, Encoding.UTF8);
        }

        //-<summary>
        //- Serialize an object to a xml file
        //-</summary>
        /// <summary>
        /// Serialize an object to a xml file
        /// </summary>
        public static void SerializeToFile(object obj, string pathAndFilename, Encoding encoding)
        {
            CheckCode();
            // FileMode.Create truncates an existing file. Encoding.UTF8 writes a byte order mark.
            using (FileStream stream = new FileStream(pathAndFilename, FileMode.Create))
            using (TextWriter writer = new StreamWriter(stream, encoding))
            {
                XmlSerializer serializer = new XmlSerializer(obj.GetType());
                serializer.Serialize(writer, obj);
            }
        }

        //-<summary>
        //- Deserialize an object from xml
        //-</summary>
        /// <summary>
        /// Deserialize an object from xml
        /// </summary>
        public static object Deserialize(string serialized, Type type)
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            // DTDs are skipped and no resolver is set, so no external entity is fetched while
            // reading. No key check is made here.
            settings.DtdProcessing = DtdProcessing.Ignore;
            settings.XmlResolver = null;
            using (StringReader reader = new StringReader(serialized))
            using (XmlReader xmlReader = XmlReader.Create(reader, settings))
            {
                XmlSerializer serializer = new XmlSerializer(type);
                return serializer.Deserialize(xmlReader);
            }
        }

        //-<summary>
        //- Deserialize an object from an UTF-8 xml file
        //-</summary>
        /// <summary>
        /// Deserialize an object from an UTF-8 xml file
        /// </summary>
        public static object DeserializeFromFile(string pathAndFilename, Type type)
        {
            return DeserializeFromFile(pathAndFilename, type, Encoding.UTF8);
        }

        //-<summary>
        //- Deserialize an object from a xml file
        //-</summary>
        /// <summary>
        /// Deserialize an object from a xml file
        /// </summary>
        public static object DeserializeFromFile(string pathAndFilename, Type type, Encoding encoding)
        {
            // The whole file is read into a string with the given encoding, then parsed like any
            // other serialized string.
            using (FileStream stream = new FileStream(pathAndFilename, FileMode.Open))
            using (StreamReader reader = new StreamReader(stream, encoding))
            {
                return Deserialize(reader.ReadToEnd(), type);
            }
        }
        #endregion

        #region Encoding
        //-<summary>
        //- Build an identity from a text and the day of year, followed by its encoded form
        //-</summary>
        /// <summary>
        /// Build an identity from a text and the day of year, followed by its encoded form
        /// </summary>
        public static string Jid(string origin, DateTime aTimstp)
        {
            CheckCode();
            // Only the day of year (1 to 366) is used, so the same text gives the same identity on
            // that day each year. "abc" on 2 February gives "abc;33;" followed by the UTF-8 Base64
            // of "abc;33".
            string jid = String.Format("{0};{1}", origin, aTimstp.DayOfYear);
            jid = jid + ";" + EncodeUTF8Base64(jid);
            return jid;
        }

        //-<summary>
        //- Encode an unicode text in base 64
        //-</summary>
        /// <summary>
        /// Encode an unicode text in base 64
        /// </summary>
        public static string EncodeBase64(string text)
        {
            CheckCode();
            // Null is encoded as NULL_STRING_VALUE, so DecodeBase64 can give null back. The bytes
            // are UTF-16, so only DecodeBase64 reads them correctly.
            byte[] bytes = Encoding.Unicode.GetBytes(text ?? NULL_STRING_VALUE);
            return Convert.ToBase64String(bytes);
        }

        //-<summary>
        //- Encode an UTF-8 text in base 64
        //-</summary>
        /// <summary>
        /// Encode an UTF-8 text in base 64
        /// </summary>
        public static string EncodeUTF8Base64(string text)
        {
            CheckCode();
            // Null is encoded as NULL_STRING_VALUE so that DecodeUTF8Base64 can restore it. This
            // must be paired with the UTF-8 decoder.
            byte[] bytes = Encoding.UTF8.GetBytes(text ?? NULL_STRING_VALUE);
            return Convert.ToBase64String(bytes);
        }

        //-<summary>
        //- Decode a base 64 unicode text
        //-</summary>
        /// <summary>
        /// Decode a base 64 unicode text
        /// </summary>
        public static string DecodeBase64(string encodedText)
        {
            CheckCode();
            // An empty string gives an empty result, which matches how the encoder turns empty
            // text into empty Base64. Input that is not valid Base64 throws FormatException.
            if (encodedText == String.Empty)
            {
                return String.Empty;
            }
            byte[] bytes = Convert.FromBase64String(encodedText);
            string text = Encoding.Unicode.GetString(bytes, 0, bytes.Length);
            // The marker is turned back into null. A text equal to the marker itself cannot
            // survive the round trip.
            return text.Equals(NULL_STRING_VALUE) ? null : text;
        }

        //-<summary>
        //- Decode a base 64 UTF-8 text
        //-</summary>
        /// <summary>
        /// Decode a base 64 UTF-8 text
        /// </summary>
        public static string DecodeUTF8Base64(string encodedText)
        {
            CheckCode();
            if (encodedText == String.Empty)
            {
                return String.Empty;
            }
            // This follows the same rules as DecodeBase64, but reads the bytes as UTF-8.
            byte[] bytes = Convert.FromBase64String(encodedText);
            string text = Encoding.UTF8.GetString(bytes, 0, bytes.Length);
            return text.Equals(NULL_STRING_VALUE) ? null : text;
        }
        #endregion
    }
}
