/*
 * Gives 1 and 0 as integer constants rather than a bool.
 */
namespace SelsaNo
{
    public enum CKBooleanValueEnum
    {
        CKBooleanTrue = 1,
        CKBooleanFalse = 0,
    }
}
