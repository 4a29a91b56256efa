/*
 * Explicit values run from -14 to -1 without gaps. CKInOk has no initializer, so its 0 depends on
 * the member before it staying at -1.
 */
namespace SelsaNo
{
    public enum CKInErrorEnum
    {
        CKInCouldNotWriteRstKeyFile = -14,
        CKInDifferentRstFile = -13,
        CKInRstKeyFileNotFound = -12,
        CKInCouldNotWriteSiteKeyFile = -11,
        CKInDifferentSiteKey = -10,
        CKInSiteKeyFileNotFound = -9,
        CKInSourceHasNoLicense = -8,
        CKInRegFilesDontMatch = -7,
        CKInHardDiskRegFileMoved = -6,
        CKInRegFileCRCFail = -5,
        CKInRegFileNotFound = -4,
        CKInHardDiskRegFileCRCFail = -3,
        CKInHardDiskRegFileNotFound = -2,
        CKInThisAlreadyAuthorized = -1,
        CKInOk,
    }
}
