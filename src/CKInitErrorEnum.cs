namespace SelsaNo
{
    /// <summary>
    /// Results of InitElsalin. CKInitMultipleCallToInit (-10) means the engine was already
    /// initialized, so initialization must happen only once per process.
    /// </summary>
    public enum CKInitErrorEnum
    {
        CKInitPreV6MasterKey = -21,
        CKInitThunk16Unknown = -20,
        CKInitThunk32Unknown = -19,
        CKInitThunk16Tampered = -18,
        CKInitThunk32Tampered = -17,
        CKInitThunk16Version = -16,
        CKInitThunk32Version = -15,
        CKInit32Corrupt = -14,
        CKInitThunk16Corrupt = -13,
        CKInitThunk32Corrupt = -12,
        CKInitThunkLibNotFound = -11,
        CKInitMultipleCallToInit = -10,
        CKInitWin32SNotPurchased = -9,
        CKInitWin95NotPurchased = -8,
        CKInitNT32BitNotPurchased = -7,
        CKInitNTNotPurchased = -6,
        CKInitNetworkNotPurchased = -5,
        CKInitKeyfileCreationFail = -4,
        CKInitBadProductName = -3,
        CKInitMasterKeyCRCFail = -2,
        CKInitFileNotFound = -1,
        CKInitOk,
    }
}
