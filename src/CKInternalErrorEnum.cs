/*
 * Counts up from -1004, so CKInternalOk is -1000.
 */
namespace SelsaNo
{
    public enum CKInternalErrorEnum
    {
        CKInternalMax = -1004,
        CKInternalUndef,
        CKInternalFloatRecordNumber,
        CKInternalNullPointer,
        CKInternalOk,
    }
}
