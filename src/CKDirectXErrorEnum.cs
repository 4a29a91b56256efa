/*
 * Explicit values run from -13 to -1 with no gaps. CKDirectXOk has no initializer and gets 0 from
 * the -1 before it, so a member inserted just before it would take 0 and push it to 1.
 */
namespace SelsaNo
{
    public enum CKDirectXErrorEnum
    {
        CKDirectXLicenseRestrictionCountersDiffer = -13,
        CKDirectXLicenseRestrictionTypesDiffer = -12,
        CKDirectXLicenseOptionsDiffer = -11,
        CKDirectXLicenseLevelsDiffer = -10,
        CKDirectXLicenseTypesDiffer = -9,
        CKDirectXTargetEasyLicenseNotAllowed = -8,
        CKDirectXCouldNotWriteSiteKeyFile = -7,
        CKDirectXFloppyNotAllowed = -6,
        CKDirectXSourceSameAsTarget = -5,
        CKDirectXTargetAppNotFound = -4,
        CKDirectXSourceWriteProtected = -3,
        CKDirectXNotEnoughLicenses = -2,
        CKDirectXThisNotAuthorized = -1,
        CKDirectXOk,
    }
}
