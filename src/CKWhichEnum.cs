/*
 * Starts at 1, so no member is 0; the values run from 1 to 3.
 */
namespace SelsaNo
{
    public enum CKWhichEnum
    {
        CKWhichLicenseType = 1,
        CKWhichNumAllowed,
        CKWhichNumUsed,
    }
}
