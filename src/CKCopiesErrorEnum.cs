/*
 * CKCopiesOk takes 0 implicitly, one above the explicit -1.
 */
namespace SelsaNo
{
    public enum CKCopiesErrorEnum
    {
        CKCopiesElsaLinNotInitialized = -1,
        CKCopiesOk,
    }
}
