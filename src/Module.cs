/*
 * Declares static externs, with no managed bodies, for the exports of three native libraries: most
 * come from CKCALLMN.DLL, while new, delete, memset, _CKChallenge32 and _GenLicHash come from
 * CKXTHUNK.DLL, and ckChallenge from CKFLOATX2.DLL. Text crosses as sbyte* pointers and results as
 * int, ushort, uint or raw pointers, all blittable, so the runtime copies and converts nothing.
 * Callers must compile with unsafe code, keep each pointer fixed or natively allocated for the
 * whole call, and turn returned pointers into strings themselves. The class has no fields, so any
 * state shared between calls, such as a handle passed to SetNetHandle, is held only inside the
 * native libraries.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

/// <summary>
/// Instances carry nothing, so call the members statically. Each DllImport binds on first use, so a
/// missing DLL raises DllNotFoundException, and a missing export raises
/// EntryPointNotFoundException, at that call rather than at startup.
/// </summary>
class ElsaLinModule
{
    /// <summary>
    /// SuppressUnmanagedCodeSecurity skips the code-access-security stack walk on each call, so any
    /// caller holding this type's access can reach the native engine. PreserveSig keeps the native
    /// return value as is, so results arrive as the raw codes listed in the SelsaNo enums
    /// rather than as exceptions.
    /// </summary>
    [SuppressUnmanagedCodeSecurity] [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)] [DllImport("CKFLOATX2.DLL", EntryPoint = "ckChallenge")] public static extern ushort ckChallenge(ushort nRandom1, ushort nRandom2);
    [SuppressUnmanagedCodeSecurity] [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)] [DllImport("CKCALLMN.DLL", EntryPoint = "ElsalinVersion")] public static extern int ElsalinVersion();
    [SuppressUnmanagedCodeSecurity] [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)] [DllImport("CKXTHUNK.DLL", EntryPoint = "delete")] public static extern unsafe void delete(void* pMemory);
    /// <summary>
    /// No length is passed, so the directory text needs a terminating zero byte, held in fixed or
    /// native memory until the call returns.
    /// </summary>
    [SuppressUnmanagedCodeSecurity] [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)] [DllImport("CKCALLMN.DLL", EntryPoint = "DirectTransfer")] public static extern unsafe int DirectTransfer(sbyte* lpszDirectory);
    /// <summary>
    /// The @ escapes the C# keyword new; the EntryPoint string, not the method name, picks the
    /// export. nSize is uint, so an int of -1 cast to it becomes 4294967295.
    /// </summary>
    [SuppressUnmanagedCodeSecurity] [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)] [DllImport("CKXTHUNK.DLL", EntryPoint = "new")] public static extern unsafe void* @new(uint nSize);
    [SuppressUnmanagedCodeSecurity] [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)] [DllImport("CKCALLMN.DLL", EntryPoint = "EndElsalin")] public static extern void EndElsalin();
    /// <summary>
    /// The result is a raw pointer, so the caller converts it, for example with
    /// Marshal.PtrToStringAnsi((IntPtr)p), before using the text.
    /// </summary>
    [SuppressUnmanagedCodeSecurity] [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)] [DllImport("CKCALLMN.DLL", EntryPoint = "ExplainErr")] public static extern unsafe sbyte* ExplainErr(int nFunctionCode, int nErrorCode);
    /// <summary>
    /// The native side writes the text into lpszText, and no buffer size is passed, so the caller's
    /// buffer must be large enough for any text it can receive.
    /// </summary>
    [SuppressUnmanagedCodeSecurity] [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)] [DllImport("CKCALLMN.DLL", EntryPoint = "ExplainErr2")] public static extern unsafe void ExplainErr2(int nFunctionCode, int nErrorCode, sbyte* lpszText);
    /// <summary>
    /// nCount is uint, so a negative int cast to it wraps to a count near 4294967295 rather than
    /// failing.
    /// </summary>
    [SuppressUnmanagedCodeSecurity] [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)] [DllImport("CKXTHUNK.DLL", EntryPoint = "memset")] public static extern unsafe void* memset(void* pDest, int nValue, uint nCount);
    [SuppressUnmanagedCodeSecurity] [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)] [DllImport("CKCALLMN.DLL", EntryPoint = "Get1RestInfo")] public static extern int Get1RestInfo(int nWhich);
    /// <summary>
    /// pnOptLevel goes by pointer, so the caller passes the address of a uint, such as &amp;level
    /// on a local. GetAuthorization2 takes the same nDecrement but has no such pointer.
    /// </summary>
    [SuppressUnmanagedCodeSecurity] [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)] [DllImport("CKCALLMN.DLL", EntryPoint = "GetAuthorization")] public static extern unsafe int GetAuthorization(uint* pnOptLevel, int nDecrement);
    [SuppressUnmanagedCodeSecurity] [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)] [DllImport("CKCALLMN.DLL", EntryPoint = "GetAuthorization2")] public static extern int GetAuthorization2(int nDecrement);
    [SuppressUnmanagedCodeSecurity] [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)] [DllImport("CKCALLMN.DLL", EntryPoint = "GetLevel")] public static extern uint GetLevel(int nNumberOfOptions);
    [SuppressUnmanagedCodeSecurity] [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)] [DllImport("CKCALLMN.DLL", EntryPoint = "GetLibraryVersion")] public static extern int GetLibraryVersion();
    [SuppressUnmanagedCodeSecurity] [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)] [DllImport("CKCALLMN.DLL", EntryPoint = "GetLibraryType")] public static extern int GetLibraryType();
    /// <summary>
    /// All three are unsized buffers, so each must be large enough for whatever the native code
    /// writes there.
    /// </summary>
    [SuppressUnmanagedCodeSecurity] [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)] [DllImport("CKCALLMN.DLL", EntryPoint = "GetLicenseInfo")] public static extern unsafe int GetLicenseInfo(sbyte* lpszOperationMode, sbyte* lpszConnectionType, sbyte* lpszLicenseLocation);
    /// <summary>
    /// The handle is 16 bits wide both here and in SetNetHandle, so any wider value must fit in a
    /// ushort.
    /// </summary>
    [SuppressUnmanagedCodeSecurity] [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)] [DllImport("CKCALLMN.DLL", EntryPoint = "GetNetHandle")] public static extern ushort GetNetHandle();
    [SuppressUnmanagedCodeSecurity] [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)] [DllImport("CKCALLMN.DLL", EntryPoint = "GetNumCopies")] public static extern int GetNumCopies();
    [SuppressUnmanagedCodeSecurity] [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)] [DllImport("CKCALLMN.DLL", EntryPoint = "GetNumMultiUsers")] public static extern int GetNumMultiUsers();
    [SuppressUnmanagedCodeSecurity] [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)] [DllImport("CKCALLMN.DLL", EntryPoint = "GetOption")] public static extern int GetOption(int nNumberOfOptions, int nOptionNumber);
    /// <summary>
    /// The four pointers are positional and three of them share the type int*. Swapping p0, p2 or
    /// p3 still compiles, so argument order must follow this declaration.
    /// </summary>
    [SuppressUnmanagedCodeSecurity] [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)] [DllImport("CKCALLMN.DLL", EntryPoint = "GetRestrictionInfo")] public static extern unsafe int GetRestrictionInfo(int* p0, uint* p1, int* p2, int* p3);
    /// <summary>
    /// Unlike GetSiteCode2, which returns a pointer, this form fills a caller-supplied buffer, and
    /// no size is passed.
    /// </summary>
    [SuppressUnmanagedCodeSecurity] [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)] [DllImport("CKCALLMN.DLL", EntryPoint = "GetSiteCode")] public static extern unsafe int GetSiteCode(sbyte* p0);
    [SuppressUnmanagedCodeSecurity] [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)] [DllImport("CKCALLMN.DLL", EntryPoint = "GetSiteCode2")] public static extern unsafe sbyte* GetSiteCode2();
    /// <summary>
    /// nAllowFloppy is an int rather than a bool, so the caller passes a numeric flag and no bool
    /// marshaling takes place.
    /// </summary>
    [SuppressUnmanagedCodeSecurity] [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)] [DllImport("CKCALLMN.DLL", EntryPoint = "InitElsalin")] public static extern unsafe int InitElsalin(sbyte* lpszFilePath, sbyte* lpszMasterKey, sbyte* lpszUserKey, int nAllowFloppy, uint nNetworkTimeout);
    [SuppressUnmanagedCodeSecurity] [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)] [DllImport("CKCALLMN.DLL", EntryPoint = "IsEasyLicense")] public static extern int IsEasyLicense();
    [SuppressUnmanagedCodeSecurity] [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)] [DllImport("CKCALLMN.DLL", EntryPoint = "KillLicense")] public static extern unsafe int KillLicense(sbyte* lpszErrorText);
    [SuppressUnmanagedCodeSecurity] [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)] [DllImport("CKCALLMN.DLL", EntryPoint = "ReadyToTry")] public static extern int ReadyToTry(uint nOptLevel, int nDays);
    /// <summary>
    /// ReadyToTryDays and ReadyToTryRuns share one shape, a uint followed by three ints, so swapped
    /// version and copies arguments compile without warning.
    /// </summary>
    [SuppressUnmanagedCodeSecurity] [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)] [DllImport("CKCALLMN.DLL", EntryPoint = "ReadyToTryDays")] public static extern int ReadyToTryDays(uint nOptLevel, int nDays, int nVersion, int nCopies);
    [SuppressUnmanagedCodeSecurity] [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)] [DllImport("CKCALLMN.DLL", EntryPoint = "ReadyToTryRuns")] public static extern int ReadyToTryRuns(uint nOptLevel, int nRuns, int nVersion, int nCopies);
    /// <summary>
    /// This uses the same directory-pointer shape as DirectTransfer, TransferIn, TransferOut and
    /// AcquireLicense, with the same terminator and pinning needs.
    /// </summary>
    [SuppressUnmanagedCodeSecurity] [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)] [DllImport("CKCALLMN.DLL", EntryPoint = "RegisterTransfer")] public static extern unsafe int RegisterTransfer(sbyte* lpszDirectory);
    [SuppressUnmanagedCodeSecurity] [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)] [DllImport("CKCALLMN.DLL", EntryPoint = "SaveSiteKey")] public static extern unsafe int SaveSiteKey(sbyte* lpszSiteKey);
    [SuppressUnmanagedCodeSecurity] [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)] [DllImport("CKCALLMN.DLL", EntryPoint = "SetNetHandle")] public static extern void SetNetHandle(ushort nNetHandle);
    [SuppressUnmanagedCodeSecurity] [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)] [DllImport("CKCALLMN.DLL", EntryPoint = "TransferIn")] public static extern unsafe int TransferIn(sbyte* lpszDirectory);
    [SuppressUnmanagedCodeSecurity] [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)] [DllImport("CKCALLMN.DLL", EntryPoint = "TransferOut")] public static extern unsafe int TransferOut(sbyte* lpszDirectory);
    /// <summary>
    /// The export is found by the exact EntryPoint text, including the leading underscore. Unlike
    /// ckChallenge, this one takes and returns int rather than ushort.
    /// </summary>
    [SuppressUnmanagedCodeSecurity] [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)] [DllImport("CKXTHUNK.DLL", EntryPoint = "_CKChallenge32")] public static extern int CKChallenge32(int nRandom1, int nRandom2);
    [SuppressUnmanagedCodeSecurity] [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)] [DllImport("CKCALLMN.DLL", EntryPoint = "AcquireLicense")] public static extern unsafe int AcquireLicense(sbyte* lpszDirectory);
    /// <summary>
    /// pnCount is in/out: the caller passes the record capacity of pRecords, and the engine can
    /// report CKFloatSnapBufferTooSmall when it is too low.
    /// </summary>
    [SuppressUnmanagedCodeSecurity] [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)] [DllImport("CKCALLMN.DLL", EntryPoint = "FloatingLicenseSnapshot")] public static extern unsafe int FloatingLicenseSnapshot(uint p0, int* pnCount, FLS_REC* pRecords);
    /// <summary>
    /// Like ExplainErr, this returns a raw pointer that the caller must convert to a string.
    /// </summary>
    [SuppressUnmanagedCodeSecurity] [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)] [DllImport("CKCALLMN.DLL", EntryPoint = "CKTimeString")] public static extern unsafe sbyte* CKTimeString(sbyte* p0, uint p1);
    /// <summary>
    /// Three unsized output-style buffers are passed, so each must be large enough for the text the
    /// native code may write.
    /// </summary>
    [SuppressUnmanagedCodeSecurity] [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)] [DllImport("CKCALLMN.DLL", EntryPoint = "GetDrivePermanentSerialData")] public static extern unsafe int GetDrivePermanentSerialData(sbyte* lpszModel, sbyte* lpszSerial, sbyte* lpszFirmware);
    /// <summary>
    /// Hashes nLength bytes starting at pData into pHash. The pHash buffer must be sized for the
    /// hash output.
    /// </summary>
    [SuppressUnmanagedCodeSecurity] [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)] [DllImport("CKXTHUNK.DLL", EntryPoint = "_GenLicHash")] public static extern unsafe int GenLicHash(void* pData, uint nLength, void* pHash);
}
