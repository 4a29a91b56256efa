/*
 * Stand-in for the licensing engine's three native DLLs (CKCALLMN.DLL, CKXTHUNK.DLL, CKFLOATX2.DLL),
 * which can't be had here. It is not the engine: it is built by gcc into each of those names and
 * exports only the entry points that ElsaLin calls, so that the library's own code can run.
 * It never grants a licence: it accepts no site key, starts no trial and refuses every
 * authorization, whatever the setting or the date. Codes are those of the src/CK*Enum.cs files.
 * The drive data is a device stand-in with a fixed identity of its own.
 */
#include <stdio.h>
#include <stdlib.h>
#include <sys/stat.h>
#include <unistd.h>

/* The stand-in's own numbers. */
#define STANDIN_ELSALIN_VERSION 100
#define STANDIN_LIBRARY_VERSION 100
#define STANDIN_LIBRARY_TYPE 1

#define NOT_INITIALISED -111 /* CKGeneralInitNotCalled */
#define REGISTRATION_FILE "elsalin.reg"

typedef struct
{
	char szComputerName[16];
	char szUserName[16];
	int nStartTime;
	int nStatus;
	int nUpdate;
	int nId;
} FLS_REC;

static int initialised;
static char keptPath[4096]; /* the licensed file's path */
static unsigned short netHandle;
static char siteCode[24];
static char explanation[64];

void *new(unsigned int size) { return malloc(size); }
void delete(void *p) { free(p); }

/* A plain loop, built with -fno-builtin so that gcc does not turn it into a call to memset.
   string.h is left out, as its memset takes a size_t count. */
void *memset(void *p, int value, unsigned int count)
{
	unsigned char *bytes = p;
	while (count-- > 0)
		*bytes++ = (unsigned char)value;
	return p;
}

unsigned short ckChallenge(unsigned short random1, unsigned short random2)
{
	unsigned int x = random1 * 0x9E37u ^ random2 * 0x85EBu ^ 0x5A5Au;
	return (unsigned short)(x ^ x >> 16);
}

int _CKChallenge32(int random1, int random2)
{
	unsigned int x = (unsigned int)random1 * 0x9E3779B1u ^ ((unsigned int)random2 + 0x7F4A7C15u);
	x ^= x >> 15;
	x *= 0x85EBCA77u;
	x ^= x >> 13;
	return (int)x;
}

int ElsalinVersion(void) { return STANDIN_ELSALIN_VERSION; }
int GetLibraryVersion(void) { return STANDIN_LIBRARY_VERSION; }
int GetLibraryType(void) { return STANDIN_LIBRARY_TYPE; }

int InitElsalin(const char *path, const char *masterKey, const char *userKey, int allowFloppy, unsigned int timeout)
{
	struct stat st;
	if (initialised)
		return -10; /* CKInitMultipleCallToInit */
	if (stat(path, &st) != 0 || !S_ISREG(st.st_mode))
		return -1; /* CKInitFileNotFound */
	if (!*masterKey)
		return -2; /* CKInitMasterKeyCRCFail */
	if (!*userKey)
		return -3; /* CKInitBadProductName */
	snprintf(keptPath, sizeof keptPath, "%s", path);
	initialised = 1;
	return 0;
}

void EndElsalin(void)
{
	initialised = 0;
}

int GetAuthorization(unsigned int *level, int decrement)
{
	if (!initialised)
		return NOT_INITIALISED;
	*level = 0;
	return -4; /* CKAuthNotPresent */
}

int GetAuthorization2(int decrement) { return initialised ? -4 : NOT_INITIALISED; }
int GetLicenseInfo(char *mode, char *connection, char *location) { return initialised ? -4 : NOT_INITIALISED; }
unsigned int GetLevel(int options) { return initialised ? 0 : (unsigned int)NOT_INITIALISED; }
int GetNumCopies(void) { return initialised ? 0 : -1; /* CKCopiesElsaLinNotInitialized */ }
int GetNumMultiUsers(void) { return initialised ? 0 : NOT_INITIALISED; }
int IsEasyLicense(void) { return initialised ? 0 : NOT_INITIALISED; }
int GetOption(int options, int option) { return initialised ? -1 : NOT_INITIALISED; /* CKOptionUnauthorized */ }

int Get1RestInfo(int which)
{
	if (!initialised)
		return NOT_INITIALISED;
	/* 1, 2 and 3: no restriction, none allowed, none used. */
	return which >= 1 && which <= 3 ? 0 : -1; /* CKGet1OutOfRange */
}

/* FNV-1a over the host name and the kept path, shown as four groups of hex digits. */
static char *computeSiteCode(void)
{
	char host[256];
	unsigned long long hash = 14695981039346656037ull;
	const char *p;
	siteCode[0] = 0;
	if (!initialised)
		return siteCode;
	if (gethostname(host, sizeof host - 1) != 0)
		host[0] = 0;
	host[sizeof host - 1] = 0;
	for (p = host; *p; p++)
		hash = (hash ^ (unsigned char)*p) * 1099511628211ull;
	for (p = keptPath; *p; p++)
		hash = (hash ^ (unsigned char)*p) * 1099511628211ull;
	snprintf(siteCode, sizeof siteCode, "%04llX-%04llX-%04llX-%04llX", hash >> 48, hash >> 32 & 0xFFFF,
		hash >> 16 & 0xFFFF, hash & 0xFFFF);
	return siteCode;
}

char *GetSiteCode2(void) { return computeSiteCode(); }

int SaveSiteKey(char *key) { return initialised ? -1 : NOT_INITIALISED; /* CKKeyEntryCheckFail */ }

/* The three copies of this file may be loaded side by side, so exports call no other export. */
static int refuseTrial(void) { return initialised ? -3 : NOT_INITIALISED; /* CKTryCouldNotSaveSiteKey */ }
int ReadyToTry(unsigned int level, int days) { return refuseTrial(); }
int ReadyToTryDays(unsigned int level, int days, int version, int copies) { return refuseTrial(); }
int ReadyToTryRuns(unsigned int level, int runs, int version, int copies) { return refuseTrial(); }

static FILE *openRegistration(const char *dir, const char *mode)
{
	char name[4096];
	snprintf(name, sizeof name, "%s/%s", dir, REGISTRATION_FILE);
	return fopen(name, mode);
}

int RegisterTransfer(char *dir)
{
	FILE *f;
	if (!initialised)
		return NOT_INITIALISED;
	if (!(f = openRegistration(dir, "w")))
		return -2; /* CKRegisterCouldNotOpenTargetRegFile */
	fprintf(f, "%s\n", computeSiteCode());
	fclose(f);
	return 0;
}

int TransferIn(char *dir)
{
	FILE *f;
	if (!initialised)
		return NOT_INITIALISED;
	if (!(f = openRegistration(dir, "r")))
		return -4; /* CKInRegFileNotFound */
	fclose(f);
	return -8; /* CKInSourceHasNoLicense */
}

int TransferOut(char *dir) { return initialised ? -1 : NOT_INITIALISED; /* CKOutThisNotAuthorized */ }
int DirectTransfer(char *dir) { return initialised ? -1 : NOT_INITIALISED; /* CKDirectThisNotAuthorized */ }

int AcquireLicense(char *dir)
{
	struct stat st;
	if (!initialised)
		return NOT_INITIALISED;
	if (stat(dir, &st) != 0 || !S_ISDIR(st.st_mode))
		return -10; /* CKAcquireLicenseSourceNotFound */
	return -1; /* CKAcquireSourceNotAuthorized */
}

int KillLicense(char *text)
{
	if (!initialised)
	{
		snprintf(text, 99, "The licensing engine is not initialised.");
		return -1; /* CKKillElsaLinNotInitialized */
	}
	snprintf(text, 99, "This copy is not authorised, so there is no licence to kill.");
	return -2; /* CKKillElsaLinNotAuthorized */
}

void SetNetHandle(unsigned short handle) { netHandle = handle; }
unsigned short GetNetHandle(void) { return netHandle; }

char *ExplainErr(int family, int code)
{
	static const char *const names[] = { NULL, "CKAuthError", "CKSiteCodeError", "CKSaveSiteKeyError",
		"CKRegisterTransferError", "CKTransferOutError", "CKTransferInError", "CKDirectTransferError",
		"CKInitializeError", "CKReadyToTryError", "CKKillLicenseError", "CKAcquireError", "CKHardDriveError",
		"CKFloatSnapError", "CKDirectXTransferError" };
	const char *name = "unknown family";
	if (family >= 1 && family <= 14)
		name = names[family];
	else if (family == 999)
		name = "CKElsaLinCOMInternal";
	snprintf(explanation, sizeof explanation, "%s %d", name, code);
	return explanation;
}

/* The network user table is the text file named as the kept path plus ".net": one user a line,
   "computer user start status update id" separated by spaces. */
int FloatingLicenseSnapshot(unsigned int unused, int *count, FLS_REC *records)
{
	char name[4096], line[1024], computer[256], user[256];
	int users = 0;
	FLS_REC rec;
	FILE *f;
	if (!initialised)
		return NOT_INITIALISED;
	snprintf(name, sizeof name, "%s.net", keptPath);
	if (!(f = fopen(name, "r")))
		return -2; /* CKFloatSnapNetworkTableNotFound */
	while (fgets(line, sizeof line, f))
	{
		if (sscanf(line, "%255s %255s %d %d %d %d", computer, user, &rec.nStartTime, &rec.nStatus, &rec.nUpdate,
				&rec.nId) != 6)
			continue;
		if (users < *count)
		{
			snprintf(rec.szComputerName, sizeof rec.szComputerName, "%s", computer);
			snprintf(rec.szUserName, sizeof rec.szUserName, "%s", user);
			records[users] = rec;
		}
		users++;
	}
	fclose(f);
	if (users > *count)
	{
		*count = users;
		return -4; /* CKFloatSnapBufferTooSmall */
	}
	*count = users;
	return 0;
}

int GetDrivePermanentSerialData(char *model, char *serial, char *firmware)
{
	snprintf(model, 41, "STAND-IN DRIVE");
	snprintf(serial, 21, "SI0000000001");
	snprintf(firmware, 9, "1.0");
	return 0;
}
