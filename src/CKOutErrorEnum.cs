/*
 * Every member from -11 to 0 is set explicitly, with no gaps or shared values, so reordering the
 * declarations changes no value.
 */
namespace SelsaNo
{
    public enum CKOutErrorEnum
    {
        CKOutSourceWriteProtected = -11,
        CKOutCouldNotWriteRegKeyFile = -10,
        CKOutCouldNotWriteRstKeyFile = -9,
        CKOutRstKeyFileNotFound = -8,
        CKOutCouldNotWriteSiteKeyFile = -7,
        CKOutSiteKeyFileNotFound = -6,
        CKOutTargetAlreadyHasLicense = -5,
        CKOutDifferentApplication = -4,
        CKOutRegFileCRCFail = -3,
        CKOutRegFileNotFound = -2,
        CKOutThisNotAuthorized = -1,
        CKOutOk = 0,
    }
}
