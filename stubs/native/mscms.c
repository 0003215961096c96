/* Native stand-in for mscms.dll (Windows colour management): no printer to give a profile to. */
int InstallColorProfileW(const void *machine, const void *profile) { return 0; }
int AssociateColorProfileWithDeviceW(const void *machine, const void *profile, const void *device) { return 0; }
