/*
 * Stand-in for Windows' kernel32 (LoadLibrary, GetProcAddress, FreeLibrary) under Mono.
 * utilLZH's DllImport("kernel32") finds this library as libkernel32.so in the exe's folder;
 * the calls go to dlopen, dlsym and dlclose, and "Unlha32.dll" is mapped to the Unlha32
 * stand-in, libunlha32.so, in the same folder as this library.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <libgen.h>
#include <stdio.h>
#include <string.h>
#include <strings.h>

void *LoadLibrary(const char *name)
{
    char self[4096], path[4096];
    Dl_info info;

    if (strcasecmp(name, "Unlha32.dll") == 0 && dladdr((void *)LoadLibrary, &info) && info.dli_fname != NULL) {
        snprintf(self, sizeof self, "%s", info.dli_fname);
        snprintf(path, sizeof path, "%s/libunlha32.so", dirname(self));
        name = path;
    }
    return dlopen(name, RTLD_NOW);
}

void *GetProcAddress(void *module, const char *name)
{
    return module == NULL ? NULL : dlsym(module, name);
}

int FreeLibrary(void *module)
{
    return module != NULL && dlclose(module) == 0;
}
