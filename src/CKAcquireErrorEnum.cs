/*
 * Names the integer results -11 through 0, one per value with no gaps; CKAcquireOk is 0 and every
 * other member is negative.
 */
namespace SelsaNo
{
    public enum CKAcquireErrorEnum
    {
        CKAcquireCouldNotInitializeSource = -11,
        CKAcquireLicenseSourceNotFound = -10,
        CKAcquireThisIsAuthorized = -9,
        CKAcquireSourceSameAsTarget = -8,
        CKAcquireTargetWriteProtected = -7,
        CKAcquireCouldNotWriteSiteKeyFile = -6,
        CKAcquireRstKeyFileNotFound = -5,
        CKAcquireSiteKeyFileNotFound = -4,
        CKAcquireFloppyNotAllowed = -3,
        CKAcquireTargetAppNotFound = -2,
        CKAcquireSourceNotAuthorized = -1,
        CKAcquireOk = 0,
    }
}
