/*
 * Every member is set explicitly, running from -112 to -100 without gaps. There is no zero member,
 * so default(CKGeneralErrorEnum) has no name and prints as 0.
 */
namespace SelsaNo
{
    public enum CKGeneralErrorEnum
    {
        CKGeneralEasyLicNotAllowed = -112,
        CKGeneralInitNotCalled = -111,
        CKGeneralNetworkBadCrc = -110,
        CKGeneralThunkBlocked = -109,
        CKGeneralOldThunk = -108,
        CKGeneralNoMemory = -107,
        CKGeneralBadThunk = -106,
        CKGeneralThunkFailure = -105,
        CKGeneralInitNotSucceeded = -104,
        CKGeneralNetworkBadReply = -103,
        CKGeneralNetworkNoCKServe = -102,
        CKGeneralNetworkDisconnected = -101,
        CKGeneralFileInfoFail = -100,
    }
}
