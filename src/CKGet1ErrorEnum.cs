/*
 * Two explicit values: -1 and 0.
 */
namespace SelsaNo
{
    public enum CKGet1ErrorEnum
    {
        CKGet1OutOfRange = -1,
        CKGet1Ok = 0,
    }
}
