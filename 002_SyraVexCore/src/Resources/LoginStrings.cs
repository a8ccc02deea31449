/*
 * User-facing texts for the sign-in screen: field labels, the login button, the clock-in
 * confirmation, and the answer to a forgotten password, which points to human resources.
 */
namespace SyraVex.Core.Resources
{
    public static class LoginStrings
    {
        public const string confirmationUserClockIn = "I am at work";
        public const string forgotPasswordTittle = "Forgot your password?";
        public const string informationUserClockIn = "Confirm that you have clocked in before you start";
        public const string loginButton = "Login";
        public const string passwordTittle = "Password";
        public const string pleaseContactHumanResources = "Please contact human resources to recover your password";
        public const string usernameTittle = "Email";
    }
}
