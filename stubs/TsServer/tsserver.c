/*
 * Stand-in for the PC test server (tsserver.dll), a native host library that is not here. It serves the test-server
 * messaging of Nokia.Chi.Connectivity.FuseAdaptation.TestServer (BaseMessaging): TS_StartServer opens a server on the
 * modem connection that the transport GUID names and calls back with the MTC_STATE_INFO_IND that a modem sends when the
 * server connects; TS_Send hands each message to the transport (the FUSE stand-in,
 * stubs/FuseLib/TestServerTransport.cs, registers it with TS_SetTransport) and calls back with the phone's reply, if it
 * gives one. Built by stubs/FuseLib/FuseLib.csproj.
 */
#include <stdlib.h>
#include <string.h>

#ifdef _WIN32
#define EXPORT __declspec(dllexport)
#define CALL __stdcall
#else
#define EXPORT
#define CALL
#endif

#define MAX_SERVERS 8
#define MAX_MESSAGE 65536

typedef void (CALL *ts_callback)(const unsigned char *message, unsigned int length);
typedef int (CALL *ts_transport)(const char *transport_guid, const unsigned char *message, unsigned int length,
                                 unsigned char *reply, unsigned int capacity);

static struct
{
    ts_callback callback;
    char guid[128];
    int used;
} servers[MAX_SERVERS];

static ts_transport transport;

/* MTC_STATE_INFO_IND: PhoNet header (media, devices, resource PN_MTC 0x15, length 6, objects), transaction id,
   message id 0xC0 (192), state MTC_NORMAL and action. */
static const unsigned char mtc_state_info_ind[] = { 0x1B, 0x00, 0x00, 0x15, 0x00, 0x06, 0x00, 0x00, 0x00, 0xC0, 0x01, 0x00 };

EXPORT void CALL TS_SetTransport(ts_transport function)
{
    transport = function;
}

EXPORT int CALL TS_StartServer(ts_callback callback, const char *transport_guid)
{
    int handle;
    if (callback == NULL || transport_guid == NULL || strlen(transport_guid) >= sizeof servers[0].guid)
    {
        return -1;
    }

    for (handle = 0; handle < MAX_SERVERS && servers[handle].used; handle++)
    {
    }

    if (handle == MAX_SERVERS)
    {
        return -2;
    }

    servers[handle].used = 1;
    servers[handle].callback = callback;
    strcpy(servers[handle].guid, transport_guid);
    callback(mtc_state_info_ind, sizeof mtc_state_info_ind);
    return handle;
}

EXPORT int CALL TS_StopServer(int handle)
{
    if (handle < 0 || handle >= MAX_SERVERS || !servers[handle].used)
    {
        return -1;
    }

    servers[handle].used = 0;
    return 0;
}

EXPORT int CALL TS_Send(int handle, const unsigned char *data, unsigned int size)
{
    unsigned char *reply;
    int length;
    if (handle < 0 || handle >= MAX_SERVERS || !servers[handle].used || data == NULL)
    {
        return -1;
    }

    if (transport == NULL)
    {
        return -2;
    }

    reply = malloc(MAX_MESSAGE);
    if (reply == NULL)
    {
        return -3;
    }

    length = transport(servers[handle].guid, data, size, reply, MAX_MESSAGE);
    if (length > 0)
    {
        servers[handle].callback(reply, (unsigned int)length);
    }

    free(reply);
    return length < 0 ? -4 : 0;
}
