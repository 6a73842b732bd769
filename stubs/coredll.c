/*
 * Stand-in for Windows CE's coredll.dll: the two memory calls that the library makes, LocalAlloc
 * and LocalFree. Built by stubs.targets with the machine's cc as coredll.dll.so.
 */
#include <stdlib.h>

/* LMEM_ZEROINIT is the only flag the library passes: the memory always comes back zeroed. */
void *LocalAlloc(unsigned int flags, unsigned int bytes)
{
	(void)flags;
	return calloc(1, bytes);
}

void *LocalFree(void *memory)
{
	free(memory);
	return NULL;
}
