/*
 * Stand-in for the native I3TraceLib_CAPIA library (outside code that can't be had here), with
 * the entry points PELMEDEX.Logging.I3NetTrace declares. Built by stubs/Stubs.csproj into
 * libI3TraceLib_CAPIA.so beside the assemblies, where Mono finds it for "I3TraceLib_CAPIA.dll".
 *
 * Binding the sinks opens the log folder that the registry key
 * HKLM\SOFTWARE\Example Vendor\TraceLib\LogFiles names in its "Path" value (I3NetTrace.SetupLogPath
 * writes it). The key is read from Mono's registry store: $MONO_REGISTRY_PATH, else
 * /etc/mono/registry; without the key the log goes to the current folder.
 * The log file is <subsystem>[_<instance>][_<process id>].log; each traced message is one line:
 *   2024-05-01 10:00:00.000 <topic> <level> <message type> <message>[ (<file>:<line>)]
 * A message is traced when its level is at or below its topic's level; new topics trace at 41
 * (status). Nothing is written before the sinks are bound.
 */
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/time.h>
#include <time.h>
#include <unistd.h>

#define MAX_TOPICS 1024
#define DEFAULT_LEVEL 41
#define ADD_PROCESS_ID 0x02

static const char *s_MessageTypes[] = {
	"start", "stop", "topic", "context", "enter", "exit", "note", "warning", "error", "blob",
	"stats", "corrupt", "thread", "create", "destroy", "context"
};

static pthread_mutex_t s_Lock = PTHREAD_MUTEX_INITIALIZER;
static char s_Subsystem[256] = "trace";
static char s_LogFile[4096];
static char *s_TopicNames[MAX_TOPICS];
static int s_TopicLevels[MAX_TOPICS];
static int s_TopicCount;

/* Copies the "Path" value of the log files key from Mono's registry store into folder. */
static int read_log_folder(char *folder, size_t size)
{
	const char *store = getenv("MONO_REGISTRY_PATH");
	char path[4096], text[8192], *value, *end, *out;
	FILE *file;
	size_t length;

	snprintf(path, sizeof(path), "%s/LocalMachine/software/example vendor/tracelib/logfiles/values.xml",
		store != NULL ? store : "/etc/mono/registry");
	if ((file = fopen(path, "r")) == NULL) {
		return 0;
	}
	length = fread(text, 1, sizeof(text) - 1, file);
	fclose(file);
	text[length] = '\0';
	if ((value = strstr(text, "name=\"Path\"")) == NULL || (value = strchr(value, '>')) == NULL ||
		(end = strchr(++value, '<')) == NULL || (size_t) (end - value) >= size) {
		return 0;
	}
	/* Mono escapes &, <, >, " and ' in the value. */
	for (out = folder; value < end; value++) {
		static const char *entities[] = { "&amp;", "&lt;", "&gt;", "&quot;", "&apos;" };
		static const char characters[] = "&<>\"'";
		int i;

		*out = *value;
		for (i = 0; *value == '&' && i < 5; i++) {
			if (strncmp(value, entities[i], strlen(entities[i])) == 0) {
				*out = characters[i];
				value += strlen(entities[i]) - 1;
				break;
			}
		}
		out++;
	}
	*out = '\0';
	return 1;
}

int SetSubsystemName(const char *subsystem)
{
	pthread_mutex_lock(&s_Lock);
	snprintf(s_Subsystem, sizeof(s_Subsystem), "%s", subsystem);
	pthread_mutex_unlock(&s_Lock);
	return 1;
}

void BindApplicationTraceSinks2(int logFlags, int instanceID)
{
	char folder[2048], name[512];

	if (!read_log_folder(folder, sizeof(folder))) {
		strcpy(folder, ".");
	}
	pthread_mutex_lock(&s_Lock);
	snprintf(name, sizeof(name), "%s", s_Subsystem);
	if (instanceID > 0) {
		snprintf(name + strlen(name), sizeof(name) - strlen(name), "_%d", instanceID);
	}
	if (logFlags & ADD_PROCESS_ID) {
		snprintf(name + strlen(name), sizeof(name) - strlen(name), "_%d", (int) getpid());
	}
	snprintf(s_LogFile, sizeof(s_LogFile), "%s/%s.log", folder, name);
	pthread_mutex_unlock(&s_Lock);
}

void BindApplicationTraceSinks(void)
{
	BindApplicationTraceSinks2(0, 0);
}

/* Returns the topic's id, registering the name the first time. */
int InitializeTopic(const char *name)
{
	int id;

	pthread_mutex_lock(&s_Lock);
	for (id = 0; id < s_TopicCount && strcmp(s_TopicNames[id], name) != 0; id++) {
	}
	if (id == s_TopicCount && s_TopicCount < MAX_TOPICS) {
		s_TopicNames[id] = strdup(name);
		s_TopicLevels[id] = DEFAULT_LEVEL;
		s_TopicCount++;
	}
	pthread_mutex_unlock(&s_Lock);
	return id < MAX_TOPICS ? id : -1;
}

int ShouldTrace(int topicID, int level)
{
	int should;

	pthread_mutex_lock(&s_Lock);
	should = topicID >= 0 && topicID < s_TopicCount && level <= s_TopicLevels[topicID];
	pthread_mutex_unlock(&s_Lock);
	return should;
}

void SetTraceLevel(int topicID, int level)
{
	pthread_mutex_lock(&s_Lock);
	if (topicID >= 0 && topicID < s_TopicCount) {
		s_TopicLevels[topicID] = level;
	}
	pthread_mutex_unlock(&s_Lock);
}

int GetTraceLevel(int topicID)
{
	int level = 0;

	pthread_mutex_lock(&s_Lock);
	if (topicID >= 0 && topicID < s_TopicCount) {
		level = s_TopicLevels[topicID];
	}
	pthread_mutex_unlock(&s_Lock);
	return level;
}

void Trace_SrcInfo(int topicID, int level, int messageType, const char *message, const char *file,
	int lineNumber)
{
	struct timeval now;
	char stamp[32], type[16];
	FILE *log;

	if (!ShouldTrace(topicID, level)) {
		return;
	}
	gettimeofday(&now, NULL);
	strftime(stamp, sizeof(stamp), "%Y-%m-%d %H:%M:%S", localtime(&now.tv_sec));
	if (messageType >= 0 && messageType < (int) (sizeof(s_MessageTypes) / sizeof(s_MessageTypes[0]))) {
		snprintf(type, sizeof(type), "%s", s_MessageTypes[messageType]);
	} else {
		snprintf(type, sizeof(type), "%d", messageType);
	}
	pthread_mutex_lock(&s_Lock);
	if (s_LogFile[0] != '\0' && (log = fopen(s_LogFile, "a")) != NULL) {
		fprintf(log, "%s.%03d %s %d %s %s", stamp, (int) (now.tv_usec / 1000), s_TopicNames[topicID],
			level, type, message != NULL ? message : "");
		if (file != NULL) {
			fprintf(log, " (%s:%d)", file, lineNumber);
		}
		fputc('\n', log);
		fclose(log);
	}
	pthread_mutex_unlock(&s_Lock);
}

void Trace(int topicID, int level, int messageType, const char *message)
{
	Trace_SrcInfo(topicID, level, messageType, message, NULL, 0);
}

/* The quick functions trace at the levels of I3NetTrace.eTraceLevels_t. */
void Trace_Always_SrcInfo(int topicID, const char *message, const char *file, int lineNumber)
{
	Trace_SrcInfo(topicID, 0, 6, message, file, lineNumber);
}

void Trace_Error_SrcInfo(int topicID, const char *message, const char *file, int lineNumber)
{
	Trace_SrcInfo(topicID, 11, 8, message, file, lineNumber);
}

void Trace_Warning_SrcInfo(int topicID, const char *message, const char *file, int lineNumber)
{
	Trace_SrcInfo(topicID, 21, 7, message, file, lineNumber);
}

void Trace_Note_SrcInfo(int topicID, const char *message, const char *file, int lineNumber)
{
	Trace_SrcInfo(topicID, 61, 6, message, file, lineNumber);
}

void Trace_Always(int topicID, const char *message)
{
	Trace_Always_SrcInfo(topicID, message, NULL, 0);
}

void Trace_Error(int topicID, const char *message)
{
	Trace_Error_SrcInfo(topicID, message, NULL, 0);
}

void Trace_Warning(int topicID, const char *message)
{
	Trace_Warning_SrcInfo(topicID, message, NULL, 0);
}

void Trace_Note(int topicID, const char *message)
{
	Trace_Note_SrcInfo(topicID, message, NULL, 0);
}
