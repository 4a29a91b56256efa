// A short application of the library: it starts the licensing engine on its licensed file, shows the
// site code, saves a site key when one is given, and checks the licence.
// Usage: Example.exe <licensed file> <master key> <user key> [site key]
using System;
using SelsaNo;

static class Program
{
	static unsafe int Main(string[] args)
	{
		if (args.Length < 3)
		{
			Console.Error.WriteLine("usage: Example.exe <licensed file> <master key> <user key> [site key]");
			return 2;
		}
		ElsaLin elsa = new ElsaLin();
		CKInitErrorEnum init = elsa.InitElsaLin(args[0], args[1], args[2], 0, 0);
		Console.WriteLine("InitElsaLin: {0} ({1})", init, elsa.ExplainErr(CKExplainEnum.CKInitializeError, (int)init));
		if (init != CKInitErrorEnum.CKInitOk)
		{
			return 1;
		}
		Console.WriteLine("Site code: {0}", elsa.GetSiteCode2());
		if (args.Length > 3)
		{
			CKKeyErrorEnum key = elsa.SaveSiteKey(args[3]);
			Console.WriteLine("SaveSiteKey: {0} ({1})", key, elsa.ExplainErr(CKExplainEnum.CKSaveSiteKeyError, (int)key));
		}
		int level = 0;
		CKAuthErrorEnum auth = elsa.GetAuthorization(&level, 0);
		Console.WriteLine("GetAuthorization: {0} ({1}), level {2}", auth, elsa.ExplainErr(CKExplainEnum.CKAuthError, (int)auth), level);
		elsa.EndElsaLin();
		return 0;
	}
}
