/*
 * Runs from -3 to -1 explicitly; CKKillOk then takes 0.
 */
namespace SelsaNo
{
    public enum CKKillErrorEnum
    {
        CKKillLicenseWriteProtected = -3,
        CKKillElsaLinNotAuthorized = -2,
        CKKillElsaLinNotInitialized = -1,
        CKKillOk,
    }
}
