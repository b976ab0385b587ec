// Stand-in for the phone's System.Security.Cryptography.ProtectedData (data protection for the app's
// user): it hands on to the framework's ProtectedData with the current user's scope.
extern alias framework;

using Framework = framework::System.Security.Cryptography;

namespace System.Security.Cryptography
{
    public static class ProtectedData
    {
        public static byte[] Protect(byte[] userData, byte[] optionalEntropy)
        {
            return Framework.ProtectedData.Protect(userData, optionalEntropy, Framework.DataProtectionScope.CurrentUser);
        }

        public static byte[] Unprotect(byte[] encryptedData, byte[] optionalEntropy)
        {
            return Framework.ProtectedData.Unprotect(encryptedData, optionalEntropy, Framework.DataProtectionScope.CurrentUser);
        }
    }
}
