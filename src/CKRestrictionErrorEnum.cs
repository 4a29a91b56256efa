/*
 * CKRestrictionOk takes 0 by counting up from -1.
 */
namespace SelsaNo
{
    public enum CKRestrictionErrorEnum
    {
        CKRestrictionInvalid = -1,
        CKRestrictionOk,
    }
}
