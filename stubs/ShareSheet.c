/* Stand-in for the iOS native share sheet (not iOS): ShareController's showShareView hands the
   request to the engine stand-in's log, which the host prints. */
#include <stdio.h>

static void (*shareLog)(const char *);

void setShareLog(void (*log)(const char *)) {
	shareLog = log;
}

void showShareView(const char *gameobjectName, const char *message) {
	char line[1024];
	snprintf(line, sizeof line, "share sheet from %s: %s", gameobjectName, message);
	if (shareLog) {
		shareLog(line);
	}
}
