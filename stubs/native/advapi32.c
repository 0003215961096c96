/* Native stand-in for advapi32.dll: there are no Windows accounts here, so a logon or an account
   look-up fails answers FALSE. */
int LogonUser(const void *user, const void *domain, const void *password, int type, int provider, void **token) { if (token) *token = 0; return 0; }
int LogonUserA(const void *user, const void *domain, const void *password, int type, int provider, void **token) { return LogonUser(user, domain, password, type, provider, token); }
int LogonUserW(const void *user, const void *domain, const void *password, int type, int provider, void **token) { return LogonUser(user, domain, password, type, provider, token); }
int LookupAccountName(const void *server, const void *account, void *sid, int *sid_size, void *domain, int *domain_size, short *use) { return 0; }
int LookupAccountNameA(const void *server, const void *account, void *sid, int *sid_size, void *domain, int *domain_size, short *use) { return 0; }
int LookupAccountNameW(const void *server, const void *account, void *sid, int *sid_size, void *domain, int *domain_size, short *use) { return 0; }
