// Stand-in for the Mac plugin's native library (XCodePlugin): the two calls MyNativePlugin imports, built by Stubs.csproj.
#include <stdbool.h>
#include <stdio.h>

// Starts the plugin: prints where it runs and answers 1 (started).
int InitPlugin(bool isDevice)
{
	printf("XCodePlugin: InitPlugin on %s\n", isDevice ? "device" : "simulator");
	fflush(stdout);
	return 1;
}

// Writes the message to the console, as the plugin's log does; answers the count of characters written.
int DebugLog(const char *message)
{
	int n = printf("%s\n", message);
	fflush(stdout);
	return n;
}
