/*
 * Values run 1 through 14 by implicit steps from CKAuthError = 1, then jump to 999. No member is
 * 0, so default(CKExplainEnum) has no name.
 */
namespace SelsaNo
{
    public enum CKExplainEnum
    {
        CKAuthError = 1,
        CKSiteCodeError,
        CKSaveSiteKeyError,
        CKRegisterTransferError,
        CKTransferOutError,
        CKTransferInError,
        CKDirectTransferError,
        CKInitializeError,
        CKReadyToTryError,
        CKKillLicenseError,
        CKAcquireError,
        CKHardDriveError,
        CKFloatSnapError,
        CKDirectXTransferError,
        CKElsaLinCOMInternal = 999,
    }
}
