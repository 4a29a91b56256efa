/*
 * Values -27 to -13 are written out, and the eight members after them count up to -5.
 * CKTryReserved4 states -4 explicitly, and the last two members reach -1 and 0, so all
 * twenty-eight values are distinct and contiguous.
 */
namespace SelsaNo
{
    public enum CKTryErrorEnum
    {
        CKTryMaxRTTReqExceeded = -27,
        CKTryCloseAllFiles = -26,
        CKTry32BitFileAccess = -25,
        CKTryNoRealDrive = -24,
        CKTryNoGoodPuts = -23,
        CKTryCantFindDrive = -22,
        CKTryNoListFile = -21,
        CKTryNoSig = -20,
        CKTryDoneThis = -19,
        CKTryFileOpen = -18,
        CKTryFileNotFound = -17,
        CKTryFileAccess = -16,
        CKTryFileSearch = -15,
        CKTryBadSectorWrite = -14,
        CKTryBadSectorRead = -13,
        CKTryNoRoom,
        CKTryBadStat,
        CKTryCantGetCluster,
        CKTryNoMem,
        CKTryNoDPB,
        CKTryNoRedirect,
        CKTryBadTrueName,
        CKTryBadDOS,
        CKTryReserved4 = -4,
        CKTryCouldNotSaveSiteKey = -3,
        CKTryCouldNotGetSiteKey = -2,
        CKTryCouldNotGetSiteCode,
        CKTryOk,
    }
}
