/*
 * Names the integer results -22 through 0 with no gaps. Every value is set explicitly, so
 * reordering the members leaves each value unchanged.
 */
namespace SelsaNo
{
    public enum CKAuthErrorEnum
    {
        /// <summary>
        /// This is the lowest member, but casting an int below -22 still succeeds and yields an
        /// unnamed value, so use Enum.IsDefined to spot one.
        /// </summary>
        CKAuthKeyBadLocation = -22,
        CKAuthTimeClockTampering = -21,
        CKAuthRstFileWriteProtect = -20,
        CKAuthNetworkNotAllowed = -19,
        CKAuthNetMaxExceeded = -18,
        CKAuthNetTableFileFail = -17,
        CKAuthEntryCheckFail = -16,
        CKAuthRstBadLocation = -15,
        CKAuthRstBadCRC = -14,
        CKAuthMissingRstFile = -13,
        CKAuthNotEnoughRuns = -12,
        CKAuthRunsRestricted = -11,
        CKAuthTimeRunOut = -10,
        CKAuthTimeSetBack = -9,
        CKAuthTimeTooEarly = -8,
        CKAuthSiteKeyCRC = -7,
        CKAuthBadMasterKey = -6,
        CKAuthDifferent = -5,
        CKAuthNotPresent = -4,
        CKAuthBadPath = -3,
        CKAuthDisallowFloppy = -2,
        CKAuthInitFail = -1,
        CKAuthOk = 0,
    }
}
