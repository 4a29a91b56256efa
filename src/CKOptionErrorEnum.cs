/*
 * Counts up from -1, so CKOptionOff is 0 and CKOptionOn is 1.
 */
namespace SelsaNo
{
    public enum CKOptionErrorEnum
    {
        CKOptionUnauthorized = -1,
        CKOptionOff,
        CKOptionOn,
    }
}
