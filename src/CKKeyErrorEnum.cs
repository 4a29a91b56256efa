/*
 * Explicit values -5 to -1 come before CKKeyOk, which takes 0 implicitly.
 */
namespace SelsaNo
{
    public enum CKKeyErrorEnum
    {
        CKKeyWrongAddOnType = -5,
        CKKeyNoLicenseToAddTo = -4,
        CKKeyFileWriteFail = -3,
        CKKeyEntryCRCFail = -2,
        CKKeyEntryCheckFail = -1,
        CKKeyOk,
    }
}
