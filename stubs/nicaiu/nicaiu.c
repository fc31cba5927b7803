/*
 * Stand-in for NI-DAQmx, the National Instruments DAQ driver that AcquisitionNI reaches through
 * DllImport("nicaiu.dll"). MED16.csproj builds this file to libnicaiu.so beside the assembly, where
 * Mono finds it for that name. It holds only the DAQmx functions AcquisitionNI calls, under their
 * real names, argument lists and constants, and behaves like a device in these ways:
 *
 * - Tasks are real allocations; a handle that was never created or is already cleared gets
 *   DAQmxErrorInvalidTask. Channels count the physical channels named ("Dev1/ai0:15" is 16).
 * - Analog input returns the samples of the raw file named by the environment variable
 *   MED16_DAQ_INPUT: 16 little-endian doubles (volts) per scan, channel 0 first, read in order and
 *   looping at the end of the file; without the variable (or the file) every sample is 0. A task
 *   with fewer channels takes the first ones of each scan. A read of N samples per channel at the
 *   configured rate returns once the task has been running long enough for those samples to
 *   exist (start time + samples read so far / rate), so reads keep the device's pace; a read
 *   that would wait longer than its timeout fails with DAQmxErrorSamplesNotYetAvailable. A read
 *   on a task that is not running starts it for that read only.
 * - Analog output keeps the samples written to it. Each start generates the task's samples (the
 *   finite sample count of its timing, regenerating the buffer if it is shorter, or the buffer
 *   once when untimed) and, when the environment variable MED16_DAQ_OUTPUT names a file, appends
 *   them there as text, one value per line ("%g"), scan by scan: with channels ao0 and ao1 the
 *   lines alternate ao0, ao1, ao0, ... DAQmxWaitUntilTaskDone waits until the finite generation
 *   has had its time (sample count / rate) since the start.
 * - Digital output tasks keep the value written; nothing else follows from it.
 */
#include <errno.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

typedef int32_t int32;
typedef uint32_t uInt32;
typedef uint64_t uInt64;
typedef double float64;
typedef uInt32 bool32;
typedef void *TaskHandle;

#define DAQmx_Val_ChanForAllLines 1
#define DAQmx_Val_GroupByChannel 0
#define DAQmx_Val_GroupByScanNumber 1
#define DAQmx_Val_FiniteSamps 10178
#define DAQmx_Val_ContSamps 10123

#define DAQmxErrorInvalidTask -200088
#define DAQmxErrorInvalidChannel -200087
#define DAQmxErrorNULLPtrForC_Api -200230
#define DAQmxErrorReadBufferTooSmall -200229
#define DAQmxErrorSamplesNotYetAvailable -200284
#define DAQmxErrorTaskAlreadyRunning -200479
#define DAQmxErrorMultiChanTypesInTask -200559
#define DAQmxErrorWaitUntilDoneDoesNotIndicateDone -200560

#define INPUT_SCAN 16   /* doubles per scan in the MED16_DAQ_INPUT file */

enum { KIND_NONE, KIND_AI, KIND_AO, KIND_DO };

typedef struct Task {
    struct Task *next;
    int kind;
    int nchan;
    int timed;
    float64 rate;
    int32 sampleMode;
    uInt64 sampsPerChan;
    int running;
    double startTime;     /* monotonic seconds at the start */
    uInt64 samplesDone;   /* analog input: samples per channel read since the start */
    FILE *input;          /* analog input: MED16_DAQ_INPUT, opened at the first read */
    int inputOpened;
    double *buffer;       /* analog output: the written samples, scan by scan */
    uInt64 bufferScans;
    uInt32 digital;       /* digital output: the last value written */
} Task;

static Task *tasks;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

static double now(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return ts.tv_sec + ts.tv_nsec * 1e-9;
}

static void sleepFor(double seconds)
{
    struct timespec ts;
    if (seconds <= 0)
        return;
    ts.tv_sec = (time_t)seconds;
    ts.tv_nsec = (long)((seconds - (double)ts.tv_sec) * 1e9);
    while (nanosleep(&ts, &ts) != 0 && errno == EINTR)
        ;
}

/* The task behind a handle, or NULL when the handle names no live task. Call with lock held. */
static Task *findTask(TaskHandle taskHandle)
{
    Task *t;
    for (t = tasks; t != NULL; t = t->next)
        if (t == (Task *)taskHandle)
            return t;
    return NULL;
}

/* Physical channels in a list such as "Dev1/ai0:15" or "Dev1/ai0, Dev1/ai3". A name without a
 * range counts one. */
static int countChannels(const char *list)
{
    int count = 0;
    const char *p = list;
    if (list == NULL)
        return 0;
    while (*p != '\0') {
        const char *end = strchr(p, ',');
        size_t len = end != NULL ? (size_t)(end - p) : strlen(p);
        const char *colon = NULL, *slash = NULL, *q;
        for (q = p; q < p + len; q++) {
            if (*q == ':')
                colon = q;
            if (*q == '/')
                slash = q;
        }
        if (len > 0) {
            if (colon != NULL && (slash == NULL || colon > slash)) {
                const char *d = colon;
                long first, last;
                while (d > p && d[-1] >= '0' && d[-1] <= '9')
                    d--;
                first = strtol(d, NULL, 10);
                last = strtol(colon + 1, NULL, 10);
                count += (int)(last >= first ? last - first + 1 : first - last + 1);
            } else {
                count += 1;
            }
        }
        p += len;
        if (*p == ',')
            p++;
    }
    return count;
}

/* Appends the samples one start generates to MED16_DAQ_OUTPUT. Call with lock held. */
static void appendOutput(Task *t)
{
    const char *path = getenv("MED16_DAQ_OUTPUT");
    uInt64 total, i;
    int c;
    FILE *f;
    if (path == NULL || *path == '\0' || t->bufferScans == 0)
        return;
    total = (t->timed && t->sampleMode == DAQmx_Val_FiniteSamps) ? t->sampsPerChan : t->bufferScans;
    f = fopen(path, "a");
    if (f == NULL)
        return;
    for (i = 0; i < total; i++)
        for (c = 0; c < t->nchan; c++)
            fprintf(f, "%g\n", t->buffer[(i % t->bufferScans) * t->nchan + c]);
    fclose(f);
}

/* One scan of the input file into values[0..nchan-1], looping at its end; zeros without a file. */
static void nextScan(Task *t, double *values)
{
    double scan[INPUT_SCAN];
    int c;
    if (!t->inputOpened) {
        const char *path = getenv("MED16_DAQ_INPUT");
        t->inputOpened = 1;
        if (path != NULL && *path != '\0')
            t->input = fopen(path, "rb");
    }
    memset(scan, 0, sizeof scan);
    if (t->input != NULL && fread(scan, sizeof(double), INPUT_SCAN, t->input) != INPUT_SCAN) {
        rewind(t->input);
        if (fread(scan, sizeof(double), INPUT_SCAN, t->input) != INPUT_SCAN)
            memset(scan, 0, sizeof scan);
    }
    for (c = 0; c < t->nchan; c++)
        values[c] = c < INPUT_SCAN ? scan[c] : 0.0;
}

int32 DAQmxCreateTask(const char taskName[], TaskHandle *taskHandle)
{
    Task *t;
    (void)taskName;
    if (taskHandle == NULL)
        return DAQmxErrorNULLPtrForC_Api;
    t = calloc(1, sizeof(Task));
    if (t == NULL)
        return DAQmxErrorNULLPtrForC_Api;
    pthread_mutex_lock(&lock);
    t->next = tasks;
    tasks = t;
    pthread_mutex_unlock(&lock);
    *taskHandle = t;
    return 0;
}

static int32 addChannels(TaskHandle taskHandle, int kind, int count)
{
    Task *t;
    int32 status = 0;
    pthread_mutex_lock(&lock);
    t = findTask(taskHandle);
    if (t == NULL)
        status = DAQmxErrorInvalidTask;
    else if (count <= 0)
        status = DAQmxErrorInvalidChannel;
    else if (t->kind != KIND_NONE && t->kind != kind)
        status = DAQmxErrorMultiChanTypesInTask;
    else {
        t->kind = kind;
        t->nchan += count;
    }
    pthread_mutex_unlock(&lock);
    return status;
}

int32 DAQmxCreateAIVoltageChan(TaskHandle taskHandle, const char physicalChannel[], const char nameToAssignToChannel[], int32 terminalConfig, float64 minVal, float64 maxVal, int32 units, const char customScaleName[])
{
    (void)nameToAssignToChannel; (void)terminalConfig; (void)minVal; (void)maxVal; (void)units; (void)customScaleName;
    return addChannels(taskHandle, KIND_AI, countChannels(physicalChannel));
}

int32 DAQmxCreateAOVoltageChan(TaskHandle taskHandle, const char physicalChannel[], const char nameToAssignToChannel[], float64 minVal, float64 maxVal, int32 units, const char customScaleName[])
{
    (void)nameToAssignToChannel; (void)minVal; (void)maxVal; (void)units; (void)customScaleName;
    return addChannels(taskHandle, KIND_AO, countChannels(physicalChannel));
}

int32 DAQmxCreateDOChan(TaskHandle taskHandle, const char lines[], const char nameToAssignToLines[], int32 lineGrouping)
{
    int count = countChannels(lines);
    (void)nameToAssignToLines;
    if (lineGrouping == DAQmx_Val_ChanForAllLines && count > 0) {
        /* one channel for each name in the list, whatever lines or ports it spans */
        const char *p;
        count = 1;
        for (p = lines; *p != '\0'; p++)
            if (*p == ',')
                count++;
    }
    return addChannels(taskHandle, KIND_DO, count);
}

int32 DAQmxCfgSampClkTiming(TaskHandle taskHandle, const char source[], float64 rate, int32 activeEdge, int32 sampleMode, uInt64 sampsPerChan)
{
    Task *t;
    int32 status = 0;
    (void)source; (void)activeEdge;
    pthread_mutex_lock(&lock);
    t = findTask(taskHandle);
    if (t == NULL)
        status = DAQmxErrorInvalidTask;
    else {
        t->timed = 1;
        t->rate = rate;
        t->sampleMode = sampleMode;
        t->sampsPerChan = sampsPerChan;
    }
    pthread_mutex_unlock(&lock);
    return status;
}

int32 DAQmxStartTask(TaskHandle taskHandle)
{
    Task *t;
    int32 status = 0;
    pthread_mutex_lock(&lock);
    t = findTask(taskHandle);
    if (t == NULL)
        status = DAQmxErrorInvalidTask;
    else if (t->running)
        status = DAQmxErrorTaskAlreadyRunning;
    else {
        if (t->kind == KIND_AO)
            appendOutput(t);
        t->running = 1;
        t->startTime = now();
        t->samplesDone = 0;
    }
    pthread_mutex_unlock(&lock);
    return status;
}

int32 DAQmxStopTask(TaskHandle taskHandle)
{
    Task *t;
    int32 status = 0;
    pthread_mutex_lock(&lock);
    t = findTask(taskHandle);
    if (t == NULL)
        status = DAQmxErrorInvalidTask;
    else
        t->running = 0;
    pthread_mutex_unlock(&lock);
    return status;
}

int32 DAQmxClearTask(TaskHandle taskHandle)
{
    Task **link;
    Task *t = NULL;
    pthread_mutex_lock(&lock);
    for (link = &tasks; *link != NULL; link = &(*link)->next) {
        if (*link == (Task *)taskHandle) {
            t = *link;
            *link = t->next;
            break;
        }
    }
    pthread_mutex_unlock(&lock);
    if (t == NULL)
        return DAQmxErrorInvalidTask;
    if (t->input != NULL)
        fclose(t->input);
    free(t->buffer);
    free(t);
    return 0;
}

int32 DAQmxReadAnalogF64(TaskHandle taskHandle, int32 numSampsPerChan, float64 timeout, bool32 fillMode, float64 readArray[], uInt32 arraySizeInSamps, int32 *sampsPerChanRead, bool32 *reserved)
{
    Task *t;
    double deadline, wait, values[64];
    int started = 0, nchan, c;
    int32 n = numSampsPerChan, i;
    (void)reserved;
    if (sampsPerChanRead != NULL)
        *sampsPerChanRead = 0;
    pthread_mutex_lock(&lock);
    t = findTask(taskHandle);
    if (t == NULL || t->kind != KIND_AI) {
        pthread_mutex_unlock(&lock);
        return DAQmxErrorInvalidTask;
    }
    if (!t->running) {
        t->running = 1;
        t->startTime = now();
        t->samplesDone = 0;
        started = 1;
    }
    nchan = t->nchan;
    if (n < 0) /* DAQmx_Val_Auto: what has been acquired so far */
        n = t->timed ? (int32)((now() - t->startTime) * t->rate - (double)t->samplesDone) : 1;
    if (n < 0)
        n = 0;
    if ((uInt64)n * (uInt64)nchan > arraySizeInSamps || nchan > 64) {
        if (started)
            t->running = 0;
        pthread_mutex_unlock(&lock);
        return DAQmxErrorReadBufferTooSmall;
    }
    deadline = t->timed && t->rate > 0 ? t->startTime + (double)(t->samplesDone + (uInt64)n) / t->rate : 0.0;
    pthread_mutex_unlock(&lock);

    wait = deadline - now();
    if (timeout >= 0 && wait > timeout) {
        sleepFor(timeout);
        pthread_mutex_lock(&lock);
        t = findTask(taskHandle);
        if (t != NULL && started)
            t->running = 0;
        pthread_mutex_unlock(&lock);
        return DAQmxErrorSamplesNotYetAvailable;
    }
    sleepFor(wait);

    pthread_mutex_lock(&lock);
    t = findTask(taskHandle);
    if (t == NULL) {
        pthread_mutex_unlock(&lock);
        return DAQmxErrorInvalidTask;
    }
    for (i = 0; i < n; i++) {
        nextScan(t, values);
        for (c = 0; c < nchan; c++) {
            if (fillMode == DAQmx_Val_GroupByScanNumber)
                readArray[(size_t)i * nchan + c] = values[c];
            else
                readArray[(size_t)c * n + i] = values[c];
        }
    }
    t->samplesDone += (uInt64)n;
    if (started)
        t->running = 0;
    pthread_mutex_unlock(&lock);
    if (sampsPerChanRead != NULL)
        *sampsPerChanRead = n;
    return 0;
}

int32 DAQmxWriteAnalogF64(TaskHandle taskHandle, int32 numSampsPerChan, bool32 autoStart, float64 timeout, bool32 dataLayout, const float64 writeArray[], int32 *sampsPerChanWritten, bool32 *reserved)
{
    Task *t;
    double *buffer;
    int32 i;
    int c, nchan;
    (void)timeout; (void)reserved;
    if (sampsPerChanWritten != NULL)
        *sampsPerChanWritten = 0;
    if (numSampsPerChan < 0 || (numSampsPerChan > 0 && writeArray == NULL))
        return DAQmxErrorNULLPtrForC_Api;
    pthread_mutex_lock(&lock);
    t = findTask(taskHandle);
    if (t == NULL || t->kind != KIND_AO) {
        pthread_mutex_unlock(&lock);
        return DAQmxErrorInvalidTask;
    }
    nchan = t->nchan;
    buffer = malloc(((size_t)numSampsPerChan * nchan + 1) * sizeof(double));
    if (buffer == NULL) {
        pthread_mutex_unlock(&lock);
        return DAQmxErrorNULLPtrForC_Api;
    }
    for (i = 0; i < numSampsPerChan; i++)
        for (c = 0; c < nchan; c++)
            buffer[(size_t)i * nchan + c] = dataLayout == DAQmx_Val_GroupByScanNumber
                ? writeArray[(size_t)i * nchan + c]
                : writeArray[(size_t)c * numSampsPerChan + i];
    free(t->buffer);
    t->buffer = buffer;
    t->bufferScans = (uInt64)numSampsPerChan;
    pthread_mutex_unlock(&lock);
    if (sampsPerChanWritten != NULL)
        *sampsPerChanWritten = numSampsPerChan;
    if (autoStart)
        return DAQmxStartTask(taskHandle);
    return 0;
}

int32 DAQmxWriteDigitalU32(TaskHandle taskHandle, int32 numSampsPerChan, bool32 autoStart, float64 timeout, bool32 dataLayout, const uInt32 writeArray[], int32 *sampsPerChanWritten, bool32 *reserved)
{
    Task *t;
    int32 status = 0;
    (void)autoStart; (void)timeout; (void)dataLayout; (void)reserved;
    if (sampsPerChanWritten != NULL)
        *sampsPerChanWritten = 0;
    if (numSampsPerChan > 0 && writeArray == NULL)
        return DAQmxErrorNULLPtrForC_Api;
    pthread_mutex_lock(&lock);
    t = findTask(taskHandle);
    if (t == NULL || t->kind != KIND_DO)
        status = DAQmxErrorInvalidTask;
    else if (numSampsPerChan > 0)
        t->digital = writeArray[numSampsPerChan - 1];
    pthread_mutex_unlock(&lock);
    if (status == 0 && sampsPerChanWritten != NULL)
        *sampsPerChanWritten = numSampsPerChan;
    return status;
}

int32 DAQmxWaitUntilTaskDone(TaskHandle taskHandle, float64 timeToWait)
{
    double begin = now();
    for (;;) {
        Task *t;
        double end, left;
        pthread_mutex_lock(&lock);
        t = findTask(taskHandle);
        if (t == NULL) {
            pthread_mutex_unlock(&lock);
            return DAQmxErrorInvalidTask;
        }
        if (!t->running) {
            pthread_mutex_unlock(&lock);
            return 0;
        }
        if (t->timed && t->sampleMode != DAQmx_Val_FiniteSamps)
            end = -1.0; /* a continuous task is never done */
        else if (t->timed && t->rate > 0)
            end = t->startTime + (double)t->sampsPerChan / t->rate;
        else
            end = t->startTime;
        pthread_mutex_unlock(&lock);
        if (end >= 0 && now() >= end)
            return 0;
        if (timeToWait >= 0 && now() - begin >= timeToWait)
            return DAQmxErrorWaitUntilDoneDoesNotIndicateDone;
        left = end >= 0 ? end - now() : 0.01;
        if (timeToWait >= 0 && begin + timeToWait - now() < left)
            left = begin + timeToWait - now();
        sleepFor(left < 0.01 ? left : 0.01);
    }
}
