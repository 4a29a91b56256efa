/*
 * Wraps a native licensing engine reached through ElsaLinModule, passing arguments to matching
 * engine functions and handing back their results as typed enums or ints. Every wrapper except
 * IsEasyLicense records a function category and a result code in two shared fields.
 * GetLastErrorCode reads the result code, and the pair matches the arguments ExplainErr takes.
 * String arguments are copied into zero-terminated UTF-8 buffers, which are allocated with
 * ElsaLinModule.@new before the call and freed with ElsaLinModule.delete after it.
 * FloatingLicenseSnapshot and GetDrivePermanentSerialData also keep their results in fields. Their
 * getters read those fields without calling the engine, so the snapshot or drive read must run
 * first.
 */
namespace SelsaNo
{
	using System;
	using System.Text;

	public partial class ElsaLin
	{
		public static System.String m_pszErrorText;

		/// <summary>
		/// Category half of the last outcome, paired with m_nLastErrorCode. Many wrappers set
		/// CKAuthError whatever they call, others a category named after the call, and a rejected
		/// null argument sets CKElsaLinCOMInternal.
		/// </summary>
		private CKExplainEnum m_nLastFunctionCode;

		/// <summary>
		/// Holds what the last wrapper returned or recorded. For calls that return a value rather
		/// than a status, such as GetLibraryVersion or GetNetHandle, that value itself is stored.
		/// ExplainErr, EndElsaLin, GetSiteCode2 and SetNetHandle reset it to 0.
		/// </summary>
		private int m_nLastErrorCode;

		/// <summary>
		/// Record picked by the last snapshot that reached CKFloatSnapOk. It is null when that
		/// snapshot was asked for a number outside its range, and left unchanged when the engine
		/// call itself fails.
		/// </summary>
		private ElsaLinFloatRecord m_recFloating;

		/// <summary>
		/// Count from the last snapshot that reached CKFloatSnapOk, stored even when the record
		/// number asked for was out of range; 0 until then.
		/// </summary>
		private int m_nFloatingEntries;

		/// <summary>
		/// The three drive strings stay null until GetDrivePermanentSerialData succeeds, and a
		/// later failed read leaves the earlier values in place.
		/// </summary>
		private System.String m_pstrDriveModel;

		private System.String m_pstrDriveSerial;

		private System.String m_pstrDriveFirmware;

		public int ckChallenge(int nRandom1, int nRandom2)
		{
			int retVal = (int)CKInternalErrorEnum.CKInternalUndef;
			m_nLastFunctionCode = CKExplainEnum.CKAuthError;

			// Both values are cast to UInt16, which in the default unchecked context keeps only
			// the low 16 bits: 70000 becomes 4464 and -1 becomes 65535. CKChallenge32 passes full
			// 32-bit values instead.
			retVal = ElsaLinModule.ckChallenge((System.UInt16)nRandom1, (System.UInt16)nRandom2);
			// The challenge answer itself is stored as the last error code.
			m_nLastErrorCode = retVal;
			return retVal;
		}

		public int ElsaLinVersion()
		{
			int retVal = (int)CKInternalErrorEnum.CKInternalUndef;
			m_nLastFunctionCode = CKExplainEnum.CKAuthError;

			// The version number is returned and is also what GetLastErrorCode reports afterwards.
			retVal = ElsaLinModule.ElsalinVersion();
			m_nLastErrorCode = retVal;
			return retVal;
		}

		/// <summary>
		/// The string-taking calls all follow this pattern. A null argument never reaches the
		/// native library; it returns -1001 and records CKElsaLinCOMInternal. Otherwise the
		/// function code is set before the call, so the stored code names the category of the
		/// native result.
		/// </summary>
		public unsafe CKDirectErrorEnum DirectTransfer(System.String pstrDirectory)
		{
			int i;
			byte[] lpsz8Dir = null;
			System.Text.UTF8Encoding enc = null;
			// CKInternalUndef is only a placeholder, because every path assigns a result before
			// returning.
			CKDirectErrorEnum retVal = (CKDirectErrorEnum)CKInternalErrorEnum.CKInternalUndef;

			if (pstrDirectory != null)
			{
				m_nLastFunctionCode = CKExplainEnum.CKDirectTransferError;

				// Non-ASCII characters take more than one UTF-8 byte, so "é" becomes 2 bytes and a
				// 3-byte native buffer with the terminator. An empty string gives a 1-byte buffer
				// holding only the terminator.
				enc = new System.Text.UTF8Encoding();
				lpsz8Dir = enc.GetBytes(pstrDirectory);
				sbyte* tempLpsz8Dir;
				// The engine takes a zero-terminated sbyte pointer rather than a managed string,
				// so the bytes are copied into memory from ElsaLinModule.@new. That memory is
				// released through ElsaLinModule.delete right after the call.
				tempLpsz8Dir = (sbyte*)ElsaLinModule.@new((uint)(lpsz8Dir.Length + 1));

				// The byte-to-sbyte cast keeps the bit pattern, so UTF-8 bytes of 128 and above
				// arrive as negative sbyte values. A '\0' inside the string becomes a zero byte,
				// and the engine sees the text only up to it.
				for (i = 0; i < lpsz8Dir.Length; i++)
				{
					*(tempLpsz8Dir + i) = (sbyte)lpsz8Dir[i];
				}
				*(tempLpsz8Dir + lpsz8Dir.Length) = 0;
				retVal = (CKDirectErrorEnum)ElsaLinModule.DirectTransfer(tempLpsz8Dir);
				ElsaLinModule.delete(tempLpsz8Dir);
				m_nLastErrorCode = (int)retVal;
			}
			else
			{
				retVal = (CKDirectErrorEnum)CKInternalErrorEnum.CKInternalNullPointer;
				m_nLastErrorCode = (int)CKInternalErrorEnum.CKInternalNullPointer;
				m_nLastFunctionCode = CKExplainEnum.CKElsaLinCOMInternal;
			}
			return retVal;
		}

		public void EndElsaLin()
		{
			m_nLastFunctionCode = CKExplainEnum.CKAuthError;

			// No result is taken from this call, so 0 is stored as the last error code afterwards.
			ElsaLinModule.EndElsalin();
			m_nLastErrorCode = 0;
		}

		public unsafe System.String ExplainErr(CKExplainEnum nFunctionCode, int nErrorCode)
		{
			// Both last-outcome fields are reset before the text is fetched. Read GetLastErrorCode
			// before calling this, or the code to explain is already gone.
			m_nLastFunctionCode = CKExplainEnum.CKAuthError;
			m_nLastErrorCode = 0;
			// The engine's text is copied into a managed string up to its first zero byte; the
			// native pointer is not freed here.
			return new string(ElsaLinModule.ExplainErr((int)nFunctionCode, nErrorCode));
		}

		public CKGet1ErrorEnum Get1RestInfo(CKWhichEnum nWhich)
		{
			CKGet1ErrorEnum retVal = (CKGet1ErrorEnum)CKInternalErrorEnum.CKInternalUndef;
			m_nLastFunctionCode = CKExplainEnum.CKAuthError;

			// The enum goes in as its integer value, and the integer result is cast to
			// CKGet1ErrorEnum without a range check, so values with no enum member pass through
			// unchanged.
			retVal = (CKGet1ErrorEnum)ElsaLinModule.Get1RestInfo((int)nWhich);
			m_nLastErrorCode = (int)retVal;
			return retVal;
		}

		public unsafe CKAuthErrorEnum GetAuthorization(int* pnOptLevel, int nDecrement)
		{
			CKAuthErrorEnum retVal = (CKAuthErrorEnum)CKInternalErrorEnum.CKInternalUndef;

			if (pnOptLevel != null)
			{
				m_nLastFunctionCode = CKExplainEnum.CKAuthError;
				// The caller's int* is reinterpreted as uint*, so the engine writes the option
				// level straight into the caller's variable with the same bits.
				retVal = (CKAuthErrorEnum)ElsaLinModule.GetAuthorization((uint*)pnOptLevel, nDecrement);
				m_nLastErrorCode = (int)retVal;
			}
			else
			{
				retVal = (CKAuthErrorEnum)CKInternalErrorEnum.CKInternalNullPointer;
				m_nLastFunctionCode = CKExplainEnum.CKElsaLinCOMInternal;
				m_nLastErrorCode = (int)CKInternalErrorEnum.CKInternalNullPointer;
			}
			return retVal;
		}

		public CKAuthErrorEnum GetAuthorization2(int nDecrement)
		{
			CKAuthErrorEnum retVal = (CKAuthErrorEnum)CKInternalErrorEnum.CKInternalUndef;
			m_nLastFunctionCode = CKExplainEnum.CKAuthError;

			retVal = (CKAuthErrorEnum)ElsaLinModule.GetAuthorization2(nDecrement);
			m_nLastErrorCode = (int)retVal;
			return retVal;
		}

		public int GetLevel(int nNumberOfOptions)
		{
			int retVal = 0;
			m_nLastFunctionCode = CKExplainEnum.CKAuthError;

			// The engine's result is cast to int and doubles as the stored last error code.
			retVal = (int)ElsaLinModule.GetLevel(nNumberOfOptions);
			m_nLastErrorCode = retVal;
			return retVal;
		}

		public int GetLibraryVersion()
		{
			int retVal = 0;
			m_nLastFunctionCode = CKExplainEnum.CKAuthError;

			retVal = ElsaLinModule.GetLibraryVersion();
			m_nLastErrorCode = retVal;
			return retVal;
		}

		public int GetLibraryType()
		{
			int retVal = 0;
			m_nLastFunctionCode = CKExplainEnum.CKAuthError;

			retVal = ElsaLinModule.GetLibraryType();
			m_nLastErrorCode = retVal;
			return retVal;
		}

		public unsafe int GetLicenseInfo(System.String pstrOperationMode, System.String pstrConnectionType, System.String pstrLicenseLocation)
		{
			int i, j, k;
			byte[] lpStr8OpMode = null;
			byte[] lpStr8ConnectType = null;
			byte[] lpStr8LicenseDir = null;
			int retVal = (int)CKInternalErrorEnum.CKInternalUndef;

			System.Text.UTF8Encoding optEnc = null;
			System.Text.UTF8Encoding connectEnc = null;
			System.Text.UTF8Encoding locateEnc = null;

			// All three strings must be non-null; if any one is null, no buffer is allocated and
			// the engine is not called.
			if (pstrOperationMode != null && pstrConnectionType != null && pstrLicenseLocation != null)
			{
				// Recorded under CKAuthError rather than a category of its own, so ExplainErr
				// reads this result in that category.
				m_nLastFunctionCode = CKExplainEnum.CKAuthError;

				optEnc = new System.Text.UTF8Encoding();
				lpStr8OpMode = optEnc.GetBytes(pstrOperationMode);
				sbyte* tempLpStr8OpMode;
				tempLpStr8OpMode = (sbyte*)ElsaLinModule.@new((uint)(lpStr8OpMode.Length + 1));

				for (i = 0; i < lpStr8OpMode.Length; i++)
				{
					*(tempLpStr8OpMode + i) = (sbyte)lpStr8OpMode[i];
				}
				*(tempLpStr8OpMode + lpStr8OpMode.Length) = 0;
				connectEnc = new System.Text.UTF8Encoding();
				lpStr8ConnectType = connectEnc.GetBytes(pstrConnectionType);
				sbyte* tempLpStr8ConnectType;
				tempLpStr8ConnectType = (sbyte*)ElsaLinModule.@new((uint)(lpStr8ConnectType.Length + 1));

				for (j = 0; j < lpStr8ConnectType.Length; j++)
				{
					*(tempLpStr8ConnectType + j) = (sbyte)lpStr8ConnectType[j];
				}
				*(tempLpStr8ConnectType + lpStr8ConnectType.Length) = 0;
				locateEnc = new System.Text.UTF8Encoding();
				lpStr8LicenseDir = locateEnc.GetBytes(pstrLicenseLocation);
				sbyte* tempLpStr8LicenseDir;
				tempLpStr8LicenseDir = (sbyte*)ElsaLinModule.@new((uint)(lpStr8LicenseDir.Length + 1));

				for (k = 0; k < lpStr8LicenseDir.Length; k++)
				{
					*(tempLpStr8LicenseDir + k) = (sbyte)lpStr8LicenseDir[k];
				}
				*(tempLpStr8LicenseDir + lpStr8LicenseDir.Length) = 0;
				// The three buffers are built in argument order, passed to one native call, and
				// all freed after it.
				retVal = ElsaLinModule.GetLicenseInfo(tempLpStr8OpMode, tempLpStr8ConnectType, tempLpStr8LicenseDir);
				ElsaLinModule.delete(tempLpStr8OpMode);
				ElsaLinModule.delete(tempLpStr8ConnectType);
				ElsaLinModule.delete(tempLpStr8LicenseDir);
				m_nLastErrorCode = retVal;
			}
			else
			{
				retVal = (int)CKInternalErrorEnum.CKInternalNullPointer;
				m_nLastErrorCode = (int)CKInternalErrorEnum.CKInternalNullPointer;
				m_nLastFunctionCode = CKExplainEnum.CKElsaLinCOMInternal;
			}
			return retVal;
		}

		public int GetNetHandle()
		{
			int retVal = 0;
			m_nLastFunctionCode = CKExplainEnum.CKAuthError;

			// The handle is returned as an int and stored as the last error code. SetNetHandle
			// passes a handle back truncated to 16 bits.
			retVal = ElsaLinModule.GetNetHandle();
			m_nLastErrorCode = retVal;
			return retVal;
		}

		public CKCopiesErrorEnum GetNumCopies()
		{
			CKCopiesErrorEnum retVal = (CKCopiesErrorEnum)CKInternalErrorEnum.CKInternalUndef;
			m_nLastFunctionCode = CKExplainEnum.CKAuthError;

			// The engine's integer is cast to CKCopiesErrorEnum, so a number with no matching
			// member still comes through as its value.
			retVal = (CKCopiesErrorEnum)ElsaLinModule.GetNumCopies();
			m_nLastErrorCode = (int)retVal;
			return retVal;
		}

		public int GetNumMultiUsers()
		{
			int retVal = 0;
			m_nLastFunctionCode = CKExplainEnum.CKAuthError;

			retVal = ElsaLinModule.GetNumMultiUsers();
			m_nLastErrorCode = retVal;
			return retVal;
		}

		public CKOptionErrorEnum GetOption(int nNumberOfOptions, int nOptionNumber)
		{
			CKOptionErrorEnum retVal = (CKOptionErrorEnum)CKInternalErrorEnum.CKInternalUndef;
			m_nLastFunctionCode = CKExplainEnum.CKAuthError;

			// Both option arguments pass unchanged, and the integer result is cast to
			// CKOptionErrorEnum.
			retVal = (CKOptionErrorEnum)ElsaLinModule.GetOption(nNumberOfOptions, nOptionNumber);
			m_nLastErrorCode = (int)retVal;
			return retVal;
		}

		public unsafe System.String GetSiteCode2()
		{
			m_nLastFunctionCode = CKExplainEnum.CKSiteCodeError;
			// No status comes from this call, so 0 is stored whatever text the engine returns.
			m_nLastErrorCode = 0;
			// Copied up to the first zero byte; the native pointer is not released here.
			return new string(ElsaLinModule.GetSiteCode2());
		}

		public unsafe CKInitErrorEnum InitElsaLin(System.String pstrFilePath, System.String pstrMasterKey, System.String pstrUserKey, int nAllowFloppy, int nNetworkTimeout)
		{
			int i, j, k;
			byte[] lpStr8PathCode = null;
			byte[] lpStr8Mkey = null;
			byte[] lpStr8Ukey = null;
			CKInitErrorEnum retVal = (CKInitErrorEnum)CKInternalErrorEnum.CKInternalUndef;

			System.Text.UTF8Encoding pathEnc = null;
			System.Text.UTF8Encoding mkeyEnc = null;
			System.Text.UTF8Encoding ukeyEnc = null;

			// Path, master key and user key must all be non-null before any buffer is built.
			if (pstrFilePath != null && pstrMasterKey != null && pstrUserKey != null)
			{
				m_nLastFunctionCode = CKExplainEnum.CKInitializeError;

				pathEnc = new System.Text.UTF8Encoding();
				lpStr8PathCode = pathEnc.GetBytes(pstrFilePath);
				sbyte* tempLpStr8PathCode;
				tempLpStr8PathCode = (sbyte*)ElsaLinModule.@new((uint)(lpStr8PathCode.Length + 1));

				for (i = 0; i < lpStr8PathCode.Length; i++)
				{
					*(tempLpStr8PathCode + i) = (sbyte)lpStr8PathCode[i];
				}
				*(tempLpStr8PathCode + lpStr8PathCode.Length) = 0;
				mkeyEnc = new System.Text.UTF8Encoding();
				lpStr8Mkey = mkeyEnc.GetBytes(pstrMasterKey);
				sbyte* tempLpStr8Mkey;
				tempLpStr8Mkey = (sbyte*)ElsaLinModule.@new((uint)(lpStr8Mkey.Length + 1));

				for (j = 0; j < lpStr8Mkey.Length; j++)
				{
					*(tempLpStr8Mkey + j) = (sbyte)lpStr8Mkey[j];
				}
				*(tempLpStr8Mkey + lpStr8Mkey.Length) = 0;
				ukeyEnc = new System.Text.UTF8Encoding();
				lpStr8Ukey = ukeyEnc.GetBytes(pstrUserKey);
				sbyte* tempLpStr8Ukey;
				tempLpStr8Ukey = (sbyte*)ElsaLinModule.@new((uint)(lpStr8Ukey.Length + 1));

				for (k = 0; k < lpStr8Ukey.Length; k++)
				{
					*(tempLpStr8Ukey + k) = (sbyte)lpStr8Ukey[k];
				}
				*(tempLpStr8Ukey + lpStr8Ukey.Length) = 0;
				// nNetworkTimeout is cast to uint, so in an unchecked context -1 reaches the
				// engine as 4294967295. nAllowFloppy passes unchanged.
				retVal = (CKInitErrorEnum)ElsaLinModule.InitElsalin(tempLpStr8PathCode, tempLpStr8Mkey, tempLpStr8Ukey, nAllowFloppy, (uint)nNetworkTimeout);
				ElsaLinModule.delete(tempLpStr8PathCode);
				ElsaLinModule.delete(tempLpStr8Mkey);
				ElsaLinModule.delete(tempLpStr8Ukey);
				m_nLastErrorCode = (int)retVal;
			}
			else
			{
				retVal = (CKInitErrorEnum)CKInternalErrorEnum.CKInternalNullPointer;
				m_nLastFunctionCode = CKExplainEnum.CKElsaLinCOMInternal;
				m_nLastErrorCode = (int)CKInternalErrorEnum.CKInternalNullPointer;
			}
			return retVal;
		}

		public int IsEasyLicense()
		{
			int retVal = (int)CKInternalErrorEnum.CKInternalUndef;

			// Neither last-outcome field is touched here, so GetLastErrorCode still reports the
			// call before this one.
			retVal = ElsaLinModule.IsEasyLicense();
			return retVal;
		}

		public System.String KillLicense()
		{
			System.Text.StringBuilder pszErrorText = null;

			// A non-null builder is always passed, so the overload's null branch is never taken
			// from here. Its status is discarded, though GetLastErrorCode still holds it.
			pszErrorText = new System.Text.StringBuilder(99);

			KillLicense(pszErrorText);
			return pszErrorText.ToString();
		}

		public unsafe CKKillErrorEnum KillLicense(System.Text.StringBuilder pszErrorText)
		{
			CKKillErrorEnum retVal = (CKKillErrorEnum)CKInternalErrorEnum.CKInternalUndef;

			if (pszErrorText != null)
			{
				m_nLastFunctionCode = CKExplainEnum.CKKillLicenseError;

				// The engine writes its text into a zeroed native buffer of 100 bytes, which is
				// appended to the builder and freed.
				sbyte* tempLpszText = (sbyte*)ElsaLinModule.@new(100);
				ElsaLinModule.memset(tempLpszText, 0, 100);
				retVal = (CKKillErrorEnum)ElsaLinModule.KillLicense(tempLpszText);
				// The text is appended, so anything already in the builder stays in front of the
				// engine's message.
				pszErrorText.Append(new string(tempLpszText));
				ElsaLinModule.delete(tempLpszText);
				m_nLastErrorCode = (int)retVal;
			}
			else
			{
				retVal = (CKKillErrorEnum)CKInternalErrorEnum.CKInternalNullPointer;
				m_nLastFunctionCode = CKExplainEnum.CKElsaLinCOMInternal;
				m_nLastErrorCode = (int)CKInternalErrorEnum.CKInternalNullPointer;
			}
			return retVal;
		}

		public CKTryErrorEnum ReadyToTry(int nOptLevel, int nDays)
		{
			CKTryErrorEnum retVal = (CKTryErrorEnum)CKInternalErrorEnum.CKInternalUndef;
			m_nLastFunctionCode = CKExplainEnum.CKReadyToTryError;

			// nOptLevel is cast to uint, so a negative level such as -1 reaches the engine as
			// 4294967295; nDays passes unchanged.
			retVal = (CKTryErrorEnum)ElsaLinModule.ReadyToTry((uint)nOptLevel, nDays);
			m_nLastErrorCode = (int)retVal;
			return retVal;
		}

		public CKTryErrorEnum ReadyToTryDays(int nOptLevel, int nDays, int nVersion, int nCopies)
		{
			CKTryErrorEnum retVal = (CKTryErrorEnum)CKInternalErrorEnum.CKInternalUndef;
			m_nLastFunctionCode = CKExplainEnum.CKReadyToTryError;

			// Same category and uint cast as ReadyToTry, with version and copy count passed
			// through as they are.
			retVal = (CKTryErrorEnum)ElsaLinModule.ReadyToTryDays((uint)nOptLevel, nDays, nVersion, nCopies);
			m_nLastErrorCode = (int)retVal;
			return retVal;
		}

		public CKTryErrorEnum ReadyToTryRuns(int nOptLevel, int nRuns, int nVersion, int nCopies)
		{
			CKTryErrorEnum retVal = (CKTryErrorEnum)CKInternalErrorEnum.CKInternalUndef;
			m_nLastFunctionCode = CKExplainEnum.CKReadyToTryError;

			// Same shape as ReadyToTryDays, with nRuns in place of nDays.
			retVal = (CKTryErrorEnum)ElsaLinModule.ReadyToTryRuns((uint)nOptLevel, nRuns, nVersion, nCopies);
			m_nLastErrorCode = (int)retVal;
			return retVal;
		}

		public unsafe CKRegisterErrorEnum RegisterTransfer(System.String pstrDirectory)
		{
			int i;
			byte[] lpsz8Dir = null;
			System.Text.UTF8Encoding enc = null;
			CKRegisterErrorEnum retVal = (CKRegisterErrorEnum)CKInternalErrorEnum.CKInternalUndef;

			if (pstrDirectory != null)
			{
				// Marshalled exactly as in DirectTransfer; only the native function and the
				// recorded category differ.
				m_nLastFunctionCode = CKExplainEnum.CKRegisterTransferError;

				enc = new System.Text.UTF8Encoding();
				lpsz8Dir = enc.GetBytes(pstrDirectory);
				sbyte* tempLpsz8Dir;
				tempLpsz8Dir = (sbyte*)ElsaLinModule.@new((uint)(lpsz8Dir.Length + 1));

				for (i = 0; i < lpsz8Dir.Length; i++)
				{
					*(tempLpsz8Dir + i) = (sbyte)lpsz8Dir[i];
				}
				*(tempLpsz8Dir + lpsz8Dir.Length) = 0;
				retVal = (CKRegisterErrorEnum)ElsaLinModule.RegisterTransfer(tempLpsz8Dir);
				ElsaLinModule.delete(tempLpsz8Dir);
				m_nLastErrorCode = (int)retVal;
			}
			else
			{
				retVal = (CKRegisterErrorEnum)CKInternalErrorEnum.CKInternalNullPointer;
				m_nLastFunctionCode = CKExplainEnum.CKElsaLinCOMInternal;
				m_nLastErrorCode = (int)CKInternalErrorEnum.CKInternalNullPointer;
			}
			return retVal;
		}

		public unsafe CKKeyErrorEnum SaveSiteKey(System.String pstrSiteKey)
		{
			int i;
			byte[] lpStr8Key = null;
			System.Text.UTF8Encoding keyEnc = null;
			CKKeyErrorEnum retVal = (CKKeyErrorEnum)CKInternalErrorEnum.CKInternalUndef;

			if (pstrSiteKey != null)
			{
				// The site key is copied as UTF-8 into a zero-terminated native buffer, which is
				// freed right after the engine reads it.
				m_nLastFunctionCode = CKExplainEnum.CKSaveSiteKeyError;

				keyEnc = new System.Text.UTF8Encoding();
				lpStr8Key = keyEnc.GetBytes(pstrSiteKey);
				sbyte* tempLpStr8Key;
				tempLpStr8Key = (sbyte*)ElsaLinModule.@new((uint)(lpStr8Key.Length + 1));

				for (i = 0; i < lpStr8Key.Length; i++)
				{
					*(tempLpStr8Key + i) = (sbyte)lpStr8Key[i];
				}
				*(tempLpStr8Key + lpStr8Key.Length) = 0;
				retVal = (CKKeyErrorEnum)ElsaLinModule.SaveSiteKey(tempLpStr8Key);
				ElsaLinModule.delete(tempLpStr8Key);
				m_nLastErrorCode = (int)retVal;
			}
			else
			{
				retVal = (CKKeyErrorEnum)CKInternalErrorEnum.CKInternalNullPointer;
				m_nLastFunctionCode = CKExplainEnum.CKElsaLinCOMInternal;
				m_nLastErrorCode = (int)CKInternalErrorEnum.CKInternalNullPointer;
			}
			return retVal;
		}

		public void SetNetHandle(int nNetHandle)
		{
			m_nLastFunctionCode = CKExplainEnum.CKAuthError;

			// Truncated to 16 bits in the default unchecked context, so 65537 becomes 1.
			ElsaLinModule.SetNetHandle((System.UInt16)nNetHandle);
			// No result is read, so 0 is stored as the last error code.
			m_nLastErrorCode = 0;
		}

		public unsafe CKInErrorEnum TransferIn(System.String pstrDirectory)
		{
			int i;
			byte[] lpsz8Dir = null;
			System.Text.UTF8Encoding enc = null;
			CKInErrorEnum retVal = (CKInErrorEnum)CKInternalErrorEnum.CKInternalUndef;

			if (pstrDirectory != null)
			{
				// Same buffer handling as DirectTransfer, recorded under CKTransferInError.
				m_nLastFunctionCode = CKExplainEnum.CKTransferInError;

				enc = new System.Text.UTF8Encoding();
				lpsz8Dir = enc.GetBytes(pstrDirectory);
				sbyte* tempLpsz8Dir;
				tempLpsz8Dir = (sbyte*)ElsaLinModule.@new((uint)(lpsz8Dir.Length + 1));

				for (i = 0; i < lpsz8Dir.Length; i++)
				{
					*(tempLpsz8Dir + i) = (sbyte)lpsz8Dir[i];
				}
				*(tempLpsz8Dir + lpsz8Dir.Length) = 0;
				retVal = (CKInErrorEnum)ElsaLinModule.TransferIn(tempLpsz8Dir);
				ElsaLinModule.delete(tempLpsz8Dir);
				m_nLastErrorCode = (int)retVal;
			}
			else
			{
				retVal = (CKInErrorEnum)CKInternalErrorEnum.CKInternalNullPointer;
				m_nLastFunctionCode = CKExplainEnum.CKElsaLinCOMInternal;
				m_nLastErrorCode = (int)CKInternalErrorEnum.CKInternalNullPointer;
			}
			return retVal;
		}

		public unsafe CKOutErrorEnum TransferOut(System.String pstrDirectory)
		{
			int i;
			byte[] lpsz8Dir = null;
			System.Text.UTF8Encoding enc = null;
			CKOutErrorEnum retVal = (CKOutErrorEnum)CKInternalErrorEnum.CKInternalUndef;

			if (pstrDirectory != null)
			{
				// Same buffer handling as DirectTransfer, recorded under CKTransferOutError.
				m_nLastFunctionCode = CKExplainEnum.CKTransferOutError;

				enc = new System.Text.UTF8Encoding();
				lpsz8Dir = enc.GetBytes(pstrDirectory);
				sbyte* tempLpsz8Dir;
				tempLpsz8Dir = (sbyte*)ElsaLinModule.@new((uint)(lpsz8Dir.Length + 1));

				for (i = 0; i < lpsz8Dir.Length; i++)
				{
					*(tempLpsz8Dir + i) = (sbyte)lpsz8Dir[i];
				}
				*(tempLpsz8Dir + lpsz8Dir.Length) = 0;
				retVal = (CKOutErrorEnum)ElsaLinModule.TransferOut(tempLpsz8Dir);
				ElsaLinModule.delete(tempLpsz8Dir);
				m_nLastErrorCode = (int)retVal;
			}
			else
			{
				retVal = (CKOutErrorEnum)CKInternalErrorEnum.CKInternalNullPointer;
				m_nLastFunctionCode = CKExplainEnum.CKElsaLinCOMInternal;
				m_nLastErrorCode = (int)CKInternalErrorEnum.CKInternalNullPointer;
			}
			return retVal;
		}

		public int CKChallenge32(int nRandom1, int nRandom2)
		{
			int retVal = 0;
			m_nLastFunctionCode = CKExplainEnum.CKAuthError;

			// Both values pass as full 32-bit ints, and the answer is stored as the last error
			// code.
			retVal = ElsaLinModule.CKChallenge32(nRandom1, nRandom2);
			m_nLastErrorCode = retVal;
			return retVal;
		}

		public unsafe CKAcquireErrorEnum AcquireLicense(System.String pstrDirectory)
		{
			int i;
			byte[] lpsz8Dir = null;
			System.Text.UTF8Encoding enc = null;
			CKAcquireErrorEnum retVal = (CKAcquireErrorEnum)CKInternalErrorEnum.CKInternalUndef;

			if (pstrDirectory != null)
			{
				// Same buffer handling as DirectTransfer, recorded under CKAcquireError.
				m_nLastFunctionCode = CKExplainEnum.CKAcquireError;

				enc = new System.Text.UTF8Encoding();
				lpsz8Dir = enc.GetBytes(pstrDirectory);
				sbyte* tempLpsz8Dir;
				tempLpsz8Dir = (sbyte*)ElsaLinModule.@new((uint)(lpsz8Dir.Length + 1));

				for (i = 0; i < lpsz8Dir.Length; i++)
				{
					*(tempLpsz8Dir + i) = (sbyte)lpsz8Dir[i];
				}
				*(tempLpsz8Dir + lpsz8Dir.Length) = 0;
				retVal = (CKAcquireErrorEnum)ElsaLinModule.AcquireLicense(tempLpsz8Dir);
				ElsaLinModule.delete(tempLpsz8Dir);
				m_nLastErrorCode = (int)retVal;
			}
			else
			{
				retVal = (CKAcquireErrorEnum)CKInternalErrorEnum.CKInternalNullPointer;
				m_nLastFunctionCode = CKExplainEnum.CKElsaLinCOMInternal;
				m_nLastErrorCode = (int)CKInternalErrorEnum.CKInternalNullPointer;
			}
			return retVal;
		}

		public int GetLastErrorCode()
		{
			// Returns only the stored value with no native call; its meaning depends on which
			// wrapper ran last.
			return m_nLastErrorCode;
		}

		public int FloatingLicenseGetNumEntries()
		{
			return m_nFloatingEntries;
		}

		/// <summary>
		/// Takes a snapshot of the floating-licence users. On success the count is kept for
		/// FloatingLicenseGetNumEntries, and record nRecordNumber, counted from 0, for
		/// FloatingLicenseGetRecord; a number outside the snapshot gives -1002 with
		/// CKElsaLinCOMInternal and keeps no record.
		/// </summary>
		public unsafe CKFloatSnapErrorEnum FloatingLicenseSnapshot(int nRecordNumber)
		{
			int nCount = 0;
			uint nBytes;
			FLS_REC* tempRecords = null;
			CKFloatSnapErrorEnum retVal = (CKFloatSnapErrorEnum)CKInternalErrorEnum.CKInternalUndef;
			m_nLastFunctionCode = CKExplainEnum.CKFloatSnapError;

			// Asked first with no room, the engine answers CKFloatSnapBufferTooSmall with the
			// number of records it holds.
			retVal = (CKFloatSnapErrorEnum)ElsaLinModule.FloatingLicenseSnapshot(0, &nCount, null);
			// Any other answer to the sizing call, success included, skips the allocation and
			// becomes the result handled below.
			if (retVal == CKFloatSnapErrorEnum.CKFloatSnapBufferTooSmall)
			{
				// Space for nCount records of sizeof(FLS_REC) bytes each, so 3 records take three
				// times the struct size. The buffer is zeroed before the second call fills it.
				nBytes = (uint)(nCount * sizeof(FLS_REC));
				tempRecords = (FLS_REC*)ElsaLinModule.@new(nBytes);
				ElsaLinModule.memset(tempRecords, 0, nBytes);
				// nCount is passed again by address, and its value after this call is the one
				// stored as the entry count.
				retVal = (CKFloatSnapErrorEnum)ElsaLinModule.FloatingLicenseSnapshot(0, &nCount, tempRecords);
			}
			if (retVal == CKFloatSnapErrorEnum.CKFloatSnapOk)
			{
				m_nFloatingEntries = nCount;
				m_recFloating = null;
				// Numbers count from 0: with 3 records, 0 to 2 are kept, while 3 or -1 take the
				// else branch.
				if (nRecordNumber >= 0 && nRecordNumber < nCount)
				{
					m_recFloating = new ElsaLinFloatRecord();
					// Only start time, status, update and id are copied into the managed record.
					m_recFloating.put_nStartTime(tempRecords[nRecordNumber].nStartTime);
					m_recFloating.put_nStatus(tempRecords[nRecordNumber].nStatus);
					m_recFloating.put_nUpdate(tempRecords[nRecordNumber].nUpdate);
					m_recFloating.put_nId(tempRecords[nRecordNumber].nId);
				}
				else
				{
					retVal = (CKFloatSnapErrorEnum)CKInternalErrorEnum.CKInternalFloatRecordNumber;
					m_nLastFunctionCode = CKExplainEnum.CKElsaLinCOMInternal;
				}
			}
			// Freed whenever it was allocated, whether or not the second call succeeded.
			if (tempRecords != null)
			{
				ElsaLinModule.delete(tempRecords);
			}
			// Stores the final status, including the out-of-range code, after the buffer is
			// released.
			m_nLastErrorCode = (int)retVal;
			return retVal;
		}

		/// <summary>
		/// Returns the record kept by the last FloatingLicenseSnapshot as is, which may be null. No
		/// native call is made.
		/// </summary>
		public ElsaLinFloatRecord FloatingLicenseGetRecord()
		{
			return m_recFloating;
		}

		/// <summary>
		/// Reads the drive's model, serial and firmware for GetDriveModel, GetDriveSerial and
		/// GetDriveFirmware. They are kept only when the result is CKHardOk.
		/// </summary>
		public unsafe CKHardErrorEnum GetDrivePermanentSerialData()
		{
			CKHardErrorEnum retVal = (CKHardErrorEnum)CKInternalErrorEnum.CKInternalUndef;
			m_nLastFunctionCode = CKExplainEnum.CKHardDriveError;

			// Sized for the drive's identify fields of 40, 20 and 8 characters, each with its
			// terminator.
			sbyte* tempLpszModel = (sbyte*)ElsaLinModule.@new(41);
			sbyte* tempLpszSerial = (sbyte*)ElsaLinModule.@new(21);
			sbyte* tempLpszFirmware = (sbyte*)ElsaLinModule.@new(9);
			// Zeroing first means a field filled to its full width still ends in a zero byte. A
			// field the engine leaves untouched reads back as an empty string.
			ElsaLinModule.memset(tempLpszModel, 0, 41);
			ElsaLinModule.memset(tempLpszSerial, 0, 21);
			ElsaLinModule.memset(tempLpszFirmware, 0, 9);
			retVal = (CKHardErrorEnum)ElsaLinModule.GetDrivePermanentSerialData(tempLpszModel, tempLpszSerial, tempLpszFirmware);
			if (retVal == CKHardErrorEnum.CKHardOk)
			{
				// Each string is copied up to its first zero byte before the buffers are freed
				// below.
				m_pstrDriveModel = new string(tempLpszModel);
				m_pstrDriveSerial = new string(tempLpszSerial);
				m_pstrDriveFirmware = new string(tempLpszFirmware);
			}
			ElsaLinModule.delete(tempLpszModel);
			ElsaLinModule.delete(tempLpszSerial);
			ElsaLinModule.delete(tempLpszFirmware);
			m_nLastErrorCode = (int)retVal;
			return retVal;
		}

		public System.String GetDriveModel()
		{
			return m_pstrDriveModel;
		}

		public System.String GetDriveSerial()
		{
			return m_pstrDriveSerial;
		}

		public System.String GetDriveFirmware()
		{
			return m_pstrDriveFirmware;
		}
	}
}
