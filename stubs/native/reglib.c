/*
 * Stand-in for reglib.dll, the licence check. It refuses every input with
 * REGISTER_STATUS_LICENSEERROR (10003): there is no key that passes it.
 * The decorated stdcall name _checkRegCode@4 is mapped onto checkRegCode by the dllentry
 * lines of the assemblies' .dll.config files.
 */
#define REGISTER_STATUS_LICENSEERROR 10003

int checkRegCode(void *registrationInfo)
{
    return REGISTER_STATUS_LICENSEERROR;
}
