/*
 * Stand-in for ClientDLL.dll, the vendor's native casting engine (capture, encoding, streaming,
 * discovery, query client) that QClientS.SOperation calls. It is not rebuilt here: this plain
 * stand-in casts nothing and sends nothing over the network. It keeps the callback and the
 * FinderDeviceData buffer, reads its receivers from the text file named by the environment
 * variable CLIENTDLL_RECEIVERS (one a line: address,name,version,six-digit code,password or
 * nothing) and answers each call with the message it leads to, through the callback, numbered
 * as QClientS.CastMessage.
 * Build: gcc -shared -fPIC -o libClientDLL.so ClientDLL.c (Mono), or as ClientDLL.dll on Windows.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#ifdef _WIN32
#define API __declspec(dllexport)
#define CALL __cdecl
#else
#define API __attribute__((visibility("default")))
#define CALL
#endif

enum
{
    DEVICE_FOUND = 1,
    QUERY_FOUND, QUERY_NOT_FOUND,
    DETECT_FOUND, DETECT_NOT_FOUND,
    CONNECTED, PASSWORD_WANTED, PASSWORD_RIGHT, PASSWORD_WRONG,
    CASTING_STARTED, CASTING_STOPPED,
    REVMIRROR_READY,
    DISCONNECTED
};

/* QClientS.CastSituation */
enum { CONNECTION, SHOOTING, REVMORR };

/* QClientS.FinderDeviceData as marshalled: ANSI strings, bool as a 4-byte BOOL. */
typedef struct
{
    unsigned char localIp;
    char ipAddr[16];
    char deviceName[48];
    char deviceVersion[16];
    int canbefilled;
} FinderDeviceData;

typedef struct
{
    char address[16];
    char name[48];
    char version[16];
    char code[8];
    char password[64];
} Receiver;

typedef void (CALL *MsgCenterProcess)(unsigned int type, unsigned int para_1, unsigned int para_2);

static MsgCenterProcess callback = NULL;
static FinderDeviceData *device_buffer = NULL;
static Receiver receivers[64];
static int receiver_count = 0;
static int target = -1;       /* the receiver found by query or detection */
static int connected = -1;    /* the receiver connected to */
static int pending_mode = CONNECTION;
static int casting = 0;

static void send_message(unsigned int type)
{
    if (callback != NULL)
        callback(type, 0, 0);
}

static void copy_field(char *dst, size_t size, const char *src, size_t len)
{
    if (len >= size)
        len = size - 1;
    memcpy(dst, src, len);
    dst[len] = '\0';
}

/* Reads the receivers file; missing fields stay empty. */
static void load_receivers(void)
{
    const char *path = getenv("CLIENTDLL_RECEIVERS");
    char line[512];
    FILE *f;
    receiver_count = 0;
    if (path == NULL || (f = fopen(path, "r")) == NULL)
        return;
    while (receiver_count < 64 && fgets(line, sizeof line, f) != NULL)
    {
        Receiver *r = &receivers[receiver_count];
        char *fields[5] = { r->address, r->name, r->version, r->code, r->password };
        size_t sizes[5] = { sizeof r->address, sizeof r->name, sizeof r->version, sizeof r->code, sizeof r->password };
        char *p = line;
        int i;
        line[strcspn(line, "\r\n")] = '\0';
        if (line[0] == '\0')
            continue;
        memset(r, 0, sizeof *r);
        for (i = 0; i < 5 && p != NULL; i++)
        {
            char *comma = strchr(p, ',');
            copy_field(fields[i], sizes[i], p, comma != NULL ? (size_t)(comma - p) : strlen(p));
            p = comma != NULL ? comma + 1 : NULL;
        }
        receiver_count++;
    }
    fclose(f);
}

/* The receiver whose code (by_code) or address is value, or -1. */
static int find_receiver(const char *value, int by_code)
{
    int i;
    for (i = 0; i < receiver_count; i++)
        if (strcmp(by_code ? receivers[i].code : receivers[i].address, value) == 0)
            return i;
    return -1;
}

/* A connection asked for: a password first where the receiver has one. */
static void connect_to(int mode)
{
    if (target < 0)
        return;
    pending_mode = mode;
    if (receivers[target].password[0] != '\0')
    {
        send_message(PASSWORD_WANTED);
        return;
    }
    connected = target;
    send_message(CONNECTED);
    if (mode == SHOOTING)
    {
        casting = 1;
        send_message(CASTING_STARTED);
    }
}

API void CALL ClientDllAPI_Init(MsgCenterProcess msg)
{
    callback = msg;
    load_receivers();
}

API void CALL ClientDllAPI_Destroy(void)
{
    callback = NULL;
    device_buffer = NULL;
    target = connected = -1;
    casting = 0;
}

API void CALL ClientDllAPI_QueryServer_Init(const char *QuerySrvIP, int QuerySrvPort) { }
API void CALL ClientDllAPI_QueryServer_ReleaseQuery(void) { }

API void CALL ClientDllAPI_QueryServer_Start2Query(const char *pincode)
{
    target = find_receiver(pincode, 1);
    send_message(target >= 0 ? QUERY_FOUND : QUERY_NOT_FOUND);
}

API void CALL ClientDllAPI_QueryServer_ConnectFindedDstDev(unsigned char localip, int RevmOrMirrorOrConnectOnly)
{
    connect_to(RevmOrMirrorOrConnectOnly);
}

API void CALL ClientDllAPI_DeviceFinder_Init(void *listWnd, FinderDeviceData *pdevice)
{
    device_buffer = pdevice;
}

API void CALL ClientDllAPI_DeviceFinder_StartOrStop_Broadcasting(int start_or_stop)
{
    int i;
    if (!start_or_stop || device_buffer == NULL)
        return;
    for (i = 0; i < receiver_count; i++)
    {
        const char *last_dot = strrchr(receivers[i].address, '.');
        memset(device_buffer, 0, sizeof *device_buffer);
        device_buffer->localIp = (unsigned char)(last_dot != NULL ? atoi(last_dot + 1) : 0);
        strcpy(device_buffer->ipAddr, receivers[i].address);
        strcpy(device_buffer->deviceName, receivers[i].name);
        strcpy(device_buffer->deviceVersion, receivers[i].version);
        device_buffer->canbefilled = 1;
        send_message(DEVICE_FOUND);
    }
}

API void CALL ClientDllAPI_DeviceFinder_DetectingDstDevice(const char *DstDeviceIP)
{
    target = find_receiver(DstDeviceIP, 0);
    send_message(target >= 0 ? DETECT_FOUND : DETECT_NOT_FOUND);
}

API void CALL ClientDllAPI_AVDataSender_Init(void) { }

API void CALL ClientDllAPI_AVDataSender_ConnectFindedDstDev(int RevmOrMirrorOrConnectOnly)
{
    connect_to(RevmOrMirrorOrConnectOnly);
}

API void CALL ClientDllAPI_AVDataSender_RequestAuthenticate(const char *cPsw)
{
    if (target < 0 || strcmp(receivers[target].password, cPsw) != 0)
    {
        send_message(PASSWORD_WRONG);
        return;
    }
    send_message(PASSWORD_RIGHT);
    connected = target;
    send_message(CONNECTED);
    if (pending_mode == SHOOTING)
    {
        casting = 1;
        send_message(CASTING_STARTED);
    }
}

API void CALL ClientDllAPI_AVDataSender_StopConnecting(void)
{
    if (connected < 0)
        return;
    connected = -1;
    casting = 0;
    send_message(DISCONNECTED);
}

API void CALL ClientDllAPI_AVDataSender_Start_CaptureEncodeSend(void)
{
    if (connected < 0)
        return;
    casting = 1;
    send_message(CASTING_STARTED);
}

API void CALL ClientDllAPI_AVDataSender_Stop_CaptureEncodeSend(void)
{
    if (!casting)
        return;
    casting = 0;
    send_message(CASTING_STOPPED);
}

API void CALL ClientDllAPI_AVDataSender_Click(void)
{
    if (connected < 0)
        return;
    casting = !casting;
    send_message(casting ? CASTING_STARTED : CASTING_STOPPED);
}

API void CALL ClientDllAPI_RequestRevMirror(void)
{
    if (connected >= 0)
        send_message(REVMIRROR_READY);
}

API void CALL ClientDllAPI_AVDataSender_GetVersion(char *ver, int type)
{
    /* type true: the receiver's version; false: this engine's. */
    if (type)
        strcpy(ver, connected >= 0 ? receivers[connected].version : "");
    else
        strcpy(ver, "ClientDLL stand-in 1.0");
}

/* Capture, encoding and reverse-mirror settings: nothing is captured here. */
API void CALL ClientDllAPI_AVDataSender_CaptureScreen(int extendscreen) { }
API void CALL ClientDllAPI_AVDataSender_CursorAcc(int CursorAcc) { }
API void CALL ClientDllAPI_AVDataSender_TransmitAudio(int TransmitAudio) { }
API void CALL ClientDllAPI_AVDataSender_EncodeType(int type, int autoOrnot) { }
API void CALL ClientDllAPI_AVDataSender_MirroringThenRestart(void) { }
API void CALL ClientDllAPI_AVDataSender_Enlarge(void) { }
API void CALL ClientDllAPI_AVDataSender_ReSend(void) { }
API void CALL ClientDllAPI_AVDataSender_PrepareRevM(void *RevMDlgIntPtr, void *cb) { }
API void CALL ClientDllAPI_AVDataSender_StopRevM(void) { }
API void CALL ClientDllAPI_ClickRevPoint(int dx, int dy, int winWidth, int winHeight, int pos) { }
