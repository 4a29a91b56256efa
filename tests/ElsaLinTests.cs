/*
 * Runs each engine call against an empty temporary licensed file and a private folder, asserting
 * the returned enum value and the code that GetLastErrorCode reports afterwards. xUnit builds a
 * fresh instance per test, so the constructor's initialisation and Dispose's cleanup bracket every
 * test. Most tests also pin the last-code rule: after a call, GetLastErrorCode usually holds that
 * call's result, cast to int. Floating-licence tests add a ".net" table beside the licensed file,
 * and transfer tests write into the folder.
 */
using System;
using System.IO;
using System.Text;
using SelsaNo;
using Xunit;

// Each test starts with the engine stand-in initialised on a licensed file of its own, and ends it.
public sealed class ElsaLinTests : IDisposable
{
	private readonly ElsaLin elsa = new ElsaLin();
	/// <summary>
	/// GetTempFileName creates the file empty, so InitElsaLin finds an existing file rather than
	/// failing with file-not-found.
	/// </summary>
	private readonly string licensedFile = Path.GetTempFileName();
	/// <summary>
	/// A GUID keeps each test's folder separate, so registration files from one test cannot affect
	/// another.
	/// </summary>
	private readonly string folder = Path.Combine(Path.GetTempPath(), "elsalin-" + Guid.NewGuid().ToString("N"));

	public ElsaLinTests()
	{
		Directory.CreateDirectory(folder);
		// Asserting here means a failed start stops every test before its own checks run.
		Assert.Equal(CKInitErrorEnum.CKInitOk, elsa.InitElsaLin(licensedFile, "master", "user", 0, 0));
	}

	public void Dispose()
	{
		// Dispose ends the engine even when the test already did, as KillTheLicence does.
		elsa.EndElsaLin();
		File.Delete(licensedFile);
		// Some tests write this table beside the licensed file; File.Delete does not throw when
		// the file is absent.
		File.Delete(licensedFile + ".net");
		Directory.Delete(folder, true);
	}

	[Fact]
	public void StartAndEndTheEngine()
	{
		Assert.Equal(0, elsa.GetLastErrorCode());
		Assert.Equal(CKInitErrorEnum.CKInitMultipleCallToInit, elsa.InitElsaLin(licensedFile, "master", "user", 0, 0));
		// The rejected second start sets the last code to -10.
		Assert.Equal(-10, elsa.GetLastErrorCode());
		elsa.EndElsaLin();
		Assert.Equal(0, elsa.GetLastErrorCode());
		// After EndElsaLin, GetAuthorization2 returns the general init-not-called code, cast to
		// the auth enum.
		Assert.Equal((CKAuthErrorEnum)CKGeneralErrorEnum.CKGeneralInitNotCalled, elsa.GetAuthorization2(0));
		Assert.Equal(CKInitErrorEnum.CKInitFileNotFound, elsa.InitElsaLin(licensedFile + ".missing", "master", "user", 0, 0));
		// The engine can be started again after ending, here with -1 as the last argument.
		Assert.Equal(CKInitErrorEnum.CKInitOk, elsa.InitElsaLin(licensedFile, "master", "user", 0, -1));
	}

	[Fact]
	public unsafe void CheckTheLicence()
	{
		// Starting at 7 shows that GetAuthorization overwrites the level, setting 0 when no
		// licence is present.
		int level = 7;
		Assert.Equal(CKAuthErrorEnum.CKAuthNotPresent, elsa.GetAuthorization(&level, 1));
		Assert.Equal(0, level);
		Assert.Equal(CKAuthErrorEnum.CKAuthNotPresent, elsa.GetAuthorization2(1));
		Assert.Equal((int)CKAuthErrorEnum.CKAuthNotPresent, elsa.GetLastErrorCode());
	}

	[Fact]
	public void ReadTheLicenceDetails()
	{
		Assert.Equal(0, elsa.GetLevel(4));
		Assert.Equal(CKOptionErrorEnum.CKOptionUnauthorized, elsa.GetOption(4, 2));
		Assert.Equal(CKCopiesErrorEnum.CKCopiesOk, elsa.GetNumCopies());
		Assert.Equal(0, elsa.GetNumMultiUsers());
		Assert.Equal(CKGet1ErrorEnum.CKGet1Ok, elsa.Get1RestInfo(CKWhichEnum.CKWhichNumUsed));
		// Zero is not a valid selector, so it is reported as out of range.
		Assert.Equal(CKGet1ErrorEnum.CKGet1OutOfRange, elsa.Get1RestInfo((CKWhichEnum)0));
		Assert.Equal(-4, elsa.GetLicenseInfo("standalone", "local", folder));
		// IsEasyLicense leaves the last codes as they were.
		Assert.Equal(0, elsa.IsEasyLicense());
		Assert.Equal(-4, elsa.GetLastErrorCode());
	}

	[Fact]
	public void ShowTheSiteCodeAndSaveASiteKey()
	{
		Assert.Matches("^[0-9A-F]{4}(-[0-9A-F]{4}){3}$", elsa.GetSiteCode2());
		// A short key fails the entry check and leaves -1 as the last code.
		Assert.Equal(CKKeyErrorEnum.CKKeyEntryCheckFail, elsa.SaveSiteKey("1234-5678"));
		Assert.Equal(-1, elsa.GetLastErrorCode());
	}

	[Fact]
	public void StartATrial()
	{
		Assert.Equal(CKTryErrorEnum.CKTryCouldNotSaveSiteKey, elsa.ReadyToTry(1, 30));
		Assert.Equal(CKTryErrorEnum.CKTryCouldNotSaveSiteKey, elsa.ReadyToTryDays(1, 30, 2, 1));
		Assert.Equal(CKTryErrorEnum.CKTryCouldNotSaveSiteKey, elsa.ReadyToTryRuns(1, 10, 2, 1));
		// Each trial variant fails the same way; -3 is the code left by the last one.
		Assert.Equal(-3, elsa.GetLastErrorCode());
	}

	[Fact]
	public void MoveALicenceBetweenMachines()
	{
		// Before RegisterTransfer the folder has no registration file; afterwards the same call
		// gets further and reports that the source has no licence.
		Assert.Equal(CKInErrorEnum.CKInRegFileNotFound, elsa.TransferIn(folder));
		Assert.Equal(CKRegisterErrorEnum.CKRegisterOk, elsa.RegisterTransfer(folder));
		Assert.Equal(CKInErrorEnum.CKInSourceHasNoLicense, elsa.TransferIn(folder));
		Assert.Equal(CKOutErrorEnum.CKOutThisNotAuthorized, elsa.TransferOut(folder));
		Assert.Equal(CKDirectErrorEnum.CKDirectThisNotAuthorized, elsa.DirectTransfer(folder));
		Assert.Equal(CKAcquireErrorEnum.CKAcquireSourceNotAuthorized, elsa.AcquireLicense(folder));
		Assert.Equal(CKAcquireErrorEnum.CKAcquireLicenseSourceNotFound, elsa.AcquireLicense(Path.Combine(folder, "none")));
		// The last code is -10, left by the acquire from the missing subfolder.
		Assert.Equal(-10, elsa.GetLastErrorCode());
	}

	[Fact]
	public void KillTheLicence()
	{
		var text = new StringBuilder("Kill: ");
		// The builder's existing text is kept and the message is appended after "Kill: ".
		Assert.Equal(CKKillErrorEnum.CKKillElsaLinNotAuthorized, elsa.KillLicense(text));
		Assert.StartsWith("Kill: This copy is not authorised", text.ToString());
		Assert.Equal(-2, elsa.GetLastErrorCode());
		elsa.EndElsaLin();
		// The string overload returns the message directly once the engine has ended.
		Assert.Contains("not initialised", elsa.KillLicense());
		Assert.Equal((int)CKKillErrorEnum.CKKillElsaLinNotInitialized, elsa.GetLastErrorCode());
	}

	[Fact]
	public void ExplainAnErrorCode()
	{
		// SaveSiteKey runs first, so the 0 checked below comes from ExplainErr rather than from
		// the test's start.
		elsa.SaveSiteKey("key");
		// The explanation is the enum name followed by the code, for example "CKAuthError -4".
		Assert.Equal("CKAuthError -4", elsa.ExplainErr(CKExplainEnum.CKAuthError, -4));
		Assert.Equal(0, elsa.GetLastErrorCode());
	}

	[Fact]
	public void ReadVersions()
	{
		Assert.Equal(100, elsa.ElsaLinVersion());
		Assert.Equal(100, elsa.GetLibraryVersion());
		Assert.Equal(1, elsa.GetLibraryType());
		Assert.Equal(1, elsa.GetLastErrorCode());
	}

	[Fact]
	public void AnswerAChallenge()
	{
		// ckChallenge keeps only the low 16 bits of each value; CKChallenge32 keeps them all.
		Assert.Equal(elsa.ckChallenge(4464, 65535), elsa.ckChallenge(70000, -1));
		// 70000 - 65536 = 4464, so both calls above pass the same low 16 bits, and the result
		// stays within 16 bits.
		Assert.InRange(elsa.ckChallenge(70000, -1), 0, 65535);
		Assert.NotEqual(elsa.CKChallenge32(4464, 1), elsa.CKChallenge32(70000, 1));
		// The last code holds the challenge answer itself.
		Assert.Equal(elsa.CKChallenge32(70000, 1), elsa.GetLastErrorCode());
	}

	[Fact]
	public void KeepTheNetworkHandle()
	{
		// Only the low 16 bits are kept: 65537 becomes 1.
		elsa.SetNetHandle(65537);
		Assert.Equal(1, elsa.GetNetHandle());
	}

	[Fact]
	public void ReadTheFloatingLicenceUsers()
	{
		// Each line is computer name, user name, start time, status, update, id; the argument to
		// FloatingLicenseSnapshot picks a zero-based line, so 1 reads bob's line.
		File.WriteAllLines(licensedFile + ".net", new[] { "pc-one alice 1000 1 1010 7", "pc-two bob 2000 2 2020 8" });
		Assert.Equal(CKFloatSnapErrorEnum.CKFloatSnapOk, elsa.FloatingLicenseSnapshot(1));
		Assert.Equal(2, elsa.FloatingLicenseGetNumEntries());
		ElsaLinFloatRecord record = elsa.FloatingLicenseGetRecord();
		Assert.Equal(new[] { 2000, 2, 2020, 8 }, new[] { record.get_nStartTime(), record.get_nStatus(), record.get_nUpdate(), record.get_nId() });
	}

	[Fact]
	public void FloatingLicenceErrors()
	{
		// Without the ".net" table, the snapshot fails.
		Assert.Equal(CKFloatSnapErrorEnum.CKFloatSnapNetworkTableNotFound, elsa.FloatingLicenseSnapshot(0));
		File.WriteAllLines(licensedFile + ".net", new[] { "pc-one alice 1000 1 1010 7" });
		Assert.Equal(CKFloatSnapErrorEnum.CKFloatSnapOk, elsa.FloatingLicenseSnapshot(0));
		// With one line, index 1 is past the end; no record is kept, the count stays 1, and the
		// last code is -1002.
		Assert.Equal((CKFloatSnapErrorEnum)CKInternalErrorEnum.CKInternalFloatRecordNumber, elsa.FloatingLicenseSnapshot(1));
		Assert.Null(elsa.FloatingLicenseGetRecord());
		Assert.Equal(1, elsa.FloatingLicenseGetNumEntries());
		Assert.Equal(-1002, elsa.GetLastErrorCode());
	}

	[Fact]
	public void ReadTheDriveSerialData()
	{
		// Drive fields stay null until GetDrivePermanentSerialData has run.
		Assert.Null(elsa.GetDriveModel());
		Assert.Equal(CKHardErrorEnum.CKHardOk, elsa.GetDrivePermanentSerialData());
		Assert.Equal("STAND-IN DRIVE", elsa.GetDriveModel());
		Assert.Equal("SI0000000001", elsa.GetDriveSerial());
		Assert.Equal("1.0", elsa.GetDriveFirmware());
	}

	[Fact]
	public unsafe void NullArgumentsNeverReachTheEngine()
	{
		// The engine is already running, yet -1001 comes back instead of the multiple-init error,
		// so the null check comes first.
		Assert.Equal((CKInitErrorEnum)(-1001), elsa.InitElsaLin(licensedFile, "master", null, 0, 0));
		Assert.Equal(-1001, elsa.GetLicenseInfo("standalone", null, folder));
		Assert.Equal((CKAuthErrorEnum)(-1001), elsa.GetAuthorization(null, 0));
		Assert.Equal((CKKeyErrorEnum)(-1001), elsa.SaveSiteKey(null));
		Assert.Equal((CKRegisterErrorEnum)(-1001), elsa.RegisterTransfer(null));
		Assert.Equal((CKInErrorEnum)(-1001), elsa.TransferIn(null));
		Assert.Equal((CKOutErrorEnum)(-1001), elsa.TransferOut(null));
		Assert.Equal((CKDirectErrorEnum)(-1001), elsa.DirectTransfer(null));
		Assert.Equal((CKAcquireErrorEnum)(-1001), elsa.AcquireLicense(null));
		Assert.Equal((CKKillErrorEnum)(-1001), elsa.KillLicense(null));
		Assert.Equal(-1001, elsa.GetLastErrorCode());
	}

	[Fact]
	public void NonAsciiDirectoryReachesTheEngineAsUtf8()
	{
		string café = Path.Combine(folder, "café-ü");
		Directory.CreateDirectory(café);
		Assert.Equal(CKAcquireErrorEnum.CKAcquireSourceNotAuthorized, elsa.AcquireLicense(café));
		Assert.Equal(CKRegisterErrorEnum.CKRegisterOk, elsa.RegisterTransfer(café));
		// The registration file appears inside the non-ASCII folder, showing the path reached the
		// engine intact.
		Assert.True(File.Exists(Path.Combine(café, "elsalin.reg")));
	}
}
