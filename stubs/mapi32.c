/*
 * Stand-in for the system mail client (Simple MAPI, MAPI32.DLL on Windows).
 * It is not a mail client: MAPISendMail writes each message it gets (recipients, subject,
 * body, attachment paths) as one text file into the folder named by the environment
 * variable MAPI_OUTBOX and returns success. Build: gcc -shared -fPIC -o libMAPI32.so mapi32.c
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <time.h>
#include <unistd.h>

#define SUCCESS_SUCCESS 0
#define MAPI_E_FAILURE 2

typedef struct {
    int32_t reserved;
    int32_t recipClass;
    char *name;
    char *address;
    int32_t eidSize;
    void *entryId;
} MapiRecipDesc;

typedef struct {
    int32_t reserved;
    int32_t flags;
    int32_t position;
    char *pathName;
    char *fileName;
    void *fileType;
} MapiFileDesc;

typedef struct {
    int32_t reserved;
    char *subject;
    char *noteText;
    char *messageType;
    char *dateReceived;
    char *conversationId;
    int32_t flags;
    MapiRecipDesc *originator;
    int32_t recipCount;
    MapiRecipDesc *recips;
    int32_t fileCount;
    MapiFileDesc *files;
} MapiMessage;

static const char *text(const char *s) { return s ? s : ""; }

int32_t MAPISendMail(uintptr_t session, uintptr_t uiParam, MapiMessage *message, int32_t flags, int32_t reserved)
{
    static int count = 0;
    const char *outbox = getenv("MAPI_OUTBOX");
    char path[4096];
    FILE *f;
    int i;

    if (!outbox || !message)
        return MAPI_E_FAILURE;
    snprintf(path, sizeof path, "%s/message-%ld-%d-%d.txt", outbox, (long)time(NULL), (int)getpid(), ++count);
    f = fopen(path, "w");
    if (!f)
        return MAPI_E_FAILURE;
    for (i = 0; i < message->recipCount; i++)
        fprintf(f, "To: %s\n", text(message->recips[i].address ? message->recips[i].address : message->recips[i].name));
    fprintf(f, "Subject: %s\n", text(message->subject));
    for (i = 0; i < message->fileCount; i++)
        fprintf(f, "Attachment: %s\n", text(message->files[i].pathName));
    fprintf(f, "\n%s\n", text(message->noteText));
    fclose(f);
    return SUCCESS_SUCCESS;
}
