/*
 * Shared user-facing texts: buttons, titles, and the messages for empty data, errors, timeouts, a
 * missing connection or camera permission, failed sign-in, and saved information.
 */
namespace SyraVex.Core.Resources
{
    public static class GeneralStrings
    {
        public const string Cancel = "Cancel";
        public const string CodeNotRead = "The code could not be read";
        public const string EmptyMessage = "Please fill in your email and password and confirm that you are at work";
        public const string ErrorConvertionExtensions = "The object is not a JavaHolder";
        public const string ErrorEmptyDataMessage = "There is no information to show";
        public const string ErrorMessage = "Something went wrong, please try again";
        /// <summary>
        /// Holds a {0} placeholder, so it must go through string.Format with one argument. Shown as
        /// it is, the braces appear to the user, and a format call with no arguments throws
        /// FormatException.
        /// </summary>
        public const string ErrorProcessingTheTransactionHandlerError = "Error processing the transaction of {0}";
        public const string InformationSaved = "The information was saved";
        public const string MessageConnectionError = "There is no internet connection, please check your network";
        public const string MessageNeedCameraPermission = "The camera permission is needed to scan";
        public const string Ok = "Ok";
        public const string Save = "Save";
        public const string Success = "Success";
        public const string TimeoutErrorMessage = "The server took too long to answer";
        public const string UserAuthenticationError = "The email or the password is not correct";
        public const string Warning = "Warning";
        public const string WarningMessageBeforeSubmit = "You have counts that are not submitted, do you want to close the session anyway?";
        public const string no = "No";
        public const string submit = "Submit";
        public const string yes = "Yes";
    }
}
