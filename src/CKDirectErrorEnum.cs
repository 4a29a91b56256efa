/*
 * Names results -9 through -1 explicitly. CKDirectOk has no initializer and gets 0 by counting up
 * from -1, so a member inserted before it would shift it.
 */
namespace SelsaNo
{
    public enum CKDirectErrorEnum
    {
        CKDirectTargetHasLicense = -9,
        CKDirectSourceSameAsTarget = -8,
        CKDirectSourceWriteProtected = -7,
        CKDirectCouldNotWriteSiteKeyFile = -6,
        CKDirectRstKeyFileNotFound = -5,
        CKDirectSiteKeyFileNotFound = -4,
        CKDirectFloppyNotAllowed = -3,
        CKDirectTargetAppNotFound = -2,
        CKDirectThisNotAuthorized = -1,
        CKDirectOk,
    }
}
