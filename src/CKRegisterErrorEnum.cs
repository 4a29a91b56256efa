/*
 * From -6 the next four members count up to -2. Then -1 is explicit, and CKRegisterOk becomes 0.
 */
namespace SelsaNo
{
    public enum CKRegisterErrorEnum
    {
        CKRegisterCannotWriteRegFile = -6,
        CKRegisterCannotOpenRegFile,
        CKRegisterSourceAlreadyRegistered,
        CKRegisterTargetAlreadyRegistered,
        CKRegisterCouldNotOpenTargetRegFile,
        CKRegisterThisAlreadyAuthorized = -1,
        CKRegisterOk,
    }
}
