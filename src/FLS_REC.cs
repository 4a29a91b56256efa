/// <summary>
/// The engine's floating-licence record, one a user, as FloatingLicenseSnapshot fills it. The names
/// hold CKMaxLenComputerName and CKMaxLenUserName bytes plus the terminator.
/// </summary>
unsafe struct FLS_REC
{
	public fixed sbyte szComputerName[16];
	public fixed sbyte szUserName[16];
	public int nStartTime;
	public int nStatus;
	public int nUpdate;
	public int nId;
}
