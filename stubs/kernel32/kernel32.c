/*
 * Stand-in for Windows' kernel32.dll, which cannot be had here: only SetEnvironmentVariable,
 * the one function of it that NUnitExecutor calls (through Win32Api) before it starts a runner.
 * It sets the variable in this process, or removes it for a null value, so that processes
 * started afterwards inherit it. Mono passes the strings as UTF-8 and reads the result as a
 * Win32 BOOL. Build: gcc -shared -fPIC -o libkernel32.so kernel32.c
 */
#include <stdlib.h>

int SetEnvironmentVariable(const char *name, const char *value)
{
	return (value != NULL ? setenv(name, value, 1) : unsetenv(name)) == 0;
}
