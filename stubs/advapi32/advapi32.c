/* Stand-in for the Windows account lookup of advapi32.dll, which Linux lacks: the three functions
   that SidUtil calls. Built with cc into libadvapi32.so beside FileEventMgr.exe, where Mono loads it
   for advapi32.dll; on Windows the real advapi32 serves. A SID S-1-5-21-...-RID names the account of
   this machine whose user id is RID, with the host name as its domain. Errors go through errno,
   which Mono reads as the last Win32 error. */
#include <errno.h>
#include <pwd.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_NONE_MAPPED 1332
#define ERROR_INVALID_SID 1337
#define MAX_SUB_AUTHORITIES 15

typedef struct {
    uint8_t revision;
    uint8_t count;
    uint8_t authority[6];
    uint32_t sub_authority[];
} SID;

/* Reads a decimal number of at most max at *text, moving *text past it. */
static int read_number(const char **text, uint64_t max, uint64_t *value)
{
    if (**text < '0' || **text > '9')
        return 0;
    for (*value = 0; **text >= '0' && **text <= '9'; (*text)++) {
        *value = *value * 10 + (**text - '0');
        if (*value > max)
            return 0;
    }
    return 1;
}

int ConvertStringSidToSid(const char *text, SID **result)
{
    uint64_t authority, sub_authority[MAX_SUB_AUTHORITIES];
    int count = 0;
    if (text == NULL || strncmp(text, "S-1-", 4) != 0)
        goto invalid;
    text += 4;
    if (!read_number(&text, 0xFFFFFFFFFFFFULL, &authority))
        goto invalid;
    while (*text == '-' && count < MAX_SUB_AUTHORITIES) {
        text++;
        if (!read_number(&text, UINT32_MAX, &sub_authority[count++]))
            goto invalid;
    }
    if (*text != '\0')
        goto invalid;

    SID *sid = malloc(sizeof(SID) + count * sizeof(uint32_t));
    sid->revision = 1;
    sid->count = count;
    for (int i = 0; i < 6; i++)
        sid->authority[i] = (uint8_t)(authority >> (8 * (5 - i)));
    for (int i = 0; i < count; i++)
        sid->sub_authority[i] = (uint32_t)sub_authority[i];
    *result = sid;
    return 1;

invalid:
    errno = ERROR_INVALID_SID;
    return 0;
}

uint32_t GetLengthSid(const SID *sid)
{
    return sizeof(SID) + sid->count * sizeof(uint32_t);
}

int LookupAccountSid(const char *system_name, const SID *sid, char *name, uint32_t *name_size,
                     char *domain, uint32_t *domain_size, int *use)
{
    static const uint8_t nt_authority[6] = { 0, 0, 0, 0, 0, 5 };
    struct passwd *account = NULL;
    char host[256];
    if (sid->count >= 2 && sid->sub_authority[0] == 21 && memcmp(sid->authority, nt_authority, 6) == 0)
        account = getpwuid(sid->sub_authority[sid->count - 1]);
    if (account == NULL || gethostname(host, sizeof host) != 0) {
        errno = ERROR_NONE_MAPPED;
        return 0;
    }
    host[sizeof host - 1] = '\0';

    uint32_t name_length = strlen(account->pw_name), domain_length = strlen(host);
    if (*name_size <= name_length || *domain_size <= domain_length) {
        *name_size = name_length + 1;
        *domain_size = domain_length + 1;
        errno = ERROR_INSUFFICIENT_BUFFER;
        return 0;
    }
    memcpy(name, account->pw_name, name_length + 1);
    memcpy(domain, host, domain_length + 1);
    *name_size = name_length;
    *domain_size = domain_length;
    *use = 1; /* SidTypeUser */
    return 1;
}
