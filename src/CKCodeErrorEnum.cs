/*
 * Only -2 is explicit; the next two members take -1 and 0.
 */
namespace SelsaNo
{
    public enum CKCodeErrorEnum
    {
        CKCodeEntryFileOpenFail = -2,
        CKCodeElsaLinNotInit,
        CKCodeOk,
    }
}
