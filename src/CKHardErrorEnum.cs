/*
 * Only -19, -1 and 0 are written out. The seventeen members in between count up from -18, so
 * CKHardBlankSerial is -3 and CKHardFailure is -2, which meets the explicit -1 with no gap or
 * duplicate.
 */
namespace SelsaNo
{
    public enum CKHardErrorEnum
    {
        CKHardUnknown = -19,
        CKHardOutdatedNtDriver,
        CKHardCodeStubbedOut,
        CKHard16BitWin9xNotSupported,
        CKHardRing0Modified,
        CKHardKmdNotLoaded,
        CKHardUnsupportedOs,
        CKHardScsiDrive,
        CKHardNoAspi,
        CKHardVxdError,
        CKHardRemovableDrive,
        CKHardCallFailure,
        CKHardDriveNotSupported,
        CKHardNonStandardSerial,
        CKHardRepeatingSerial,
        CKHardNullSerial,
        CKHardBlankSerial,
        CKHardFailure,
        CKHardMultipleScsi = -1,
        CKHardOk = 0,
    }
}
