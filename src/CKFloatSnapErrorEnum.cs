/*
 * Counts up one per member from -4, ending with CKFloatSnapOk at 0.
 */
namespace SelsaNo
{
    public enum CKFloatSnapErrorEnum
    {
        CKFloatSnapBufferTooSmall = -4,
        CKFloatSnapCouldNotOpenUserTableFile,
        CKFloatSnapNetworkTableNotFound,
        CKFloatSnapNoNetworkLicense,
        CKFloatSnapOk,
    }
}
