/* Stand-in for the NetAct native library, the action game's and its lobby's net play with the
 * game's realtime server (called by DllImport from src/NetActMng.cs). That server is not here, so
 * this is a room the player has alone, kept as state: no socket, no server address. Init boots and
 * creates or joins the room at once (SPD_SUCCESS); the player is number 0 and the only user, every
 * other number has left; data and chat sent reach no one and nothing is received; a resurrection
 * request finds no target. Marshalled as NetActMng declares it: SPE_BOOL TRUE is -1. */
#include <stdint.h>
#include <string.h>

#define TRUE	(-1)
#define FALSE	0

#define SPD_SUCCESS			0
#define SPD_ROOM_NOT_FOUND	16
#define NET_ACT_RESURRECT_ERROR_NO_TGT	5

/* NetActMng.InitParam, LayoutKind.Sequential with Ansi strings */
typedef struct {
	int32_t m_CreateRoom;
	int32_t m_UseCryptFlag;
	int32_t m_DebugConsoleFlag;
	int32_t m_world_id;
	int32_t m_userId;
	const char *m_user_name;
	int32_t m_job_id;
	int32_t m_level;
	uint32_t m_distributorSPID;
	uint32_t m_lobbySPID;
	uint32_t m_lobbyAttr;
	uint32_t m_roomSPID;
	const char *m_roomPasswd;
	int32_t m_room_type;
	int32_t m_stage_id;
	const char *m_ServerIP;
	uint16_t m_ServerPort;
} InitParam;

/* NetActMng.UserData: the name an inline buffer of 17 chars */
typedef struct {
	int32_t m_world_id;
	int32_t m_user_id;
	int32_t m_user_spid;
	int32_t m_job_id;
	int32_t m_level;
	char m_user_name[17];
} UserData;

static struct {
	InitParam param;
	char user_name[17];
	int boot, term, in_room, game_start, abort;
	int all_clear, floor_clear, floor_exit, player_dead, item_id;
	int treasure_id, treasure_floor, treasure_idx;
	int resurrection;
} s;

int NETACT_Init(InitParam *param)
{
	memset(&s, 0, sizeof s);
	s.param = *param;
	/* the strings live only for the call: the name is kept, the rest is not used */
	if (param->m_user_name != NULL)
		strncpy(s.user_name, param->m_user_name, sizeof s.user_name - 1);
	s.param.m_user_name = s.user_name;
	s.param.m_roomPasswd = NULL;
	s.param.m_ServerIP = NULL;
	s.boot = TRUE;
	s.in_room = TRUE;
	return 0;
}

void NETACT_Exec(void) {}
int NETACT_IsBoot(void) { return s.boot; }
void NETACT_TermReq(void) { s.in_room = FALSE; s.term = TRUE; }
int NETACT_IsTerm(void) { return s.term; }
void NETACT_TermFinish(void) { memset(&s, 0, sizeof s); }

void NETACT_SendData(const uint8_t *data, uint16_t size, int32_t sendAllUser) {}

int NETACT_RecvData(uint16_t *uOutSize, uint8_t *data, uint16_t size)
{
	*uOutSize = 0;
	return 0;
}

int NETACT_GetUserNum(void) { return s.in_room ? 1 : 0; }
int NETACT_GetPlayerNo(void) { return 0; }
int NETACT_IsActPlay(void) { return s.game_start; }
void NETACT_GameStart(void) { s.game_start = TRUE; }
int NETACT_IsGameStart(void) { return s.game_start; }

void Debug_GetLogString(uint8_t *mes, int32_t size)
{
	if (size > 0)
		memset(mes, 0, size);
}

int NETACT_IsPlayerLeave(int32_t iNo) { return iNo != 0 ? TRUE : FALSE; }
void NETACT_Ping(void) {}
void NETACT_Abort(void) { s.abort = TRUE; }
int NETACT_IsAbort(void) { return s.abort; }
void NETACT_AllClear(void) { s.all_clear = TRUE; }
void NETACT_SetFloorClear(int32_t floorNo) { s.floor_clear = floorNo; }
void NETACT_SetFloorExit(void) { s.floor_exit = TRUE; }

void NETACT_GetUserData(UserData *data, int32_t iNo)
{
	memset(data, 0, sizeof *data);
	if (iNo == 0 && s.in_room) {
		data->m_world_id = s.param.m_world_id;
		data->m_user_id = s.param.m_userId;
		data->m_job_id = s.param.m_job_id;
		data->m_level = s.param.m_level;
		memcpy(data->m_user_name, s.user_name, sizeof s.user_name);
	}
}

void NETACT_LeaveRoom(void) { s.in_room = FALSE; }
int NETACT_IsDissolutionRoom(void) { return FALSE; }
int NETACT_IsResultCreateCheck(void) { return s.in_room && s.param.m_CreateRoom ? TRUE : FALSE; }
int NETACT_IsResultJoinCheck(void) { return s.in_room; }
int NETACT_IsResultDispatchCheck(void) { return s.game_start; }
int NETACT_GetResultCreateOrJoinCheck(void) { return s.in_room ? SPD_SUCCESS : SPD_ROOM_NOT_FOUND; }
int NETACT_IsUpdateRoom(void) { return FALSE; }
void NETACT_ClearUpdateRoom(void) {}

void NETACT_GetTreasureBox(int32_t treasureId, int32_t floorNo, int32_t floorIdx)
{
	s.treasure_id = treasureId;
	s.treasure_floor = floorNo;
	s.treasure_idx = floorIdx;
}

void NETACT_SetResurrection(int32_t target_world_id, int32_t target_user_id, int32_t method)
{
	s.resurrection = NET_ACT_RESURRECT_ERROR_NO_TGT;
}

int NETACT_RecvResurrection(void)
{
	int result = s.resurrection;
	s.resurrection = 0;
	return result;
}

void NETACT_SetPlayerDead(void) { s.player_dead = TRUE; }
void NETACT_UsetItem(int32_t item_id) { s.item_id = item_id; }
void NETACT_SendChatString(const char *mes) {}
void NETACT_SendChatMsgNo(const char *name, int32_t iNo) {}

int NETACT_ReciveChatString(const char **chatMsg, int32_t ChatMsgSize, uint8_t *mes, int32_t size)
{
	return 0;
}
