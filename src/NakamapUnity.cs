#define OVERWRITE_UNITY_DEBUG
using UnityEngine;
#if UNITY_IPHONE
using System.Runtime.InteropServices;
#endif
using System.Collections.Generic;

public class NakamapUnity {
    public enum RankingRange : int {
        Today = 0,
        Week = 1,
        All = 2,
        LastWeek = 3 
    }
    
    public enum RankingCursorOrigin : int {
        Top = 0,
        Self = 1
    }
    
    // for NakamapOpenChat
    public enum ArrowDirection : int {
        Up = 0,
        Left = 1,
        Right = 2
    }

    public static class NKAPIStatusCode {
        public static string Success = "0";
        public static string NetworkError = "100";
        public static string ResponseError = "101";
        public static string FatalError = "102";
    }


    public static void NakamapChatView()
    {
        #if UNITY_IPHONE
        NakamapChatViewIOS();
        #elif UNITY_ANDROID
        NakamapChatViewAndroid();
        #else
        #endif
    }

    public static void NakamapChatView(float origin_x, float origin_y, ArrowDirection direction)
    {
        NakamapChatView();
    }


    public static void NakamapChatViewAndroid()
    {
        AndroidJavaClass bridge = new AndroidJavaClass("com.kayac.nakamap.sdk.unity.NakamapBridge");
        bridge.CallStatic("NakamapChatView");
    }

    #if UNITY_IPHONE
    [DllImport("__Internal")]
    private static extern void NakamapChatViewIOS();

    #endif


    public static void NakamapOpenChatWithGroupId(string group_ex_id)
    {
        #if UNITY_IPHONE
        NakamapOpenChatWithGroupIdIOS(group_ex_id);
        #elif UNITY_ANDROID
        NakamapOpenChatWithGroupIdAndroid(group_ex_id);
        #else
        #endif
    }

    public static void NakamapOpenChatWithGroupId(string group_ex_id, float origin_x, float origin_y, ArrowDirection direction)
    {
        NakamapOpenChatWithGroupId(group_ex_id);
    }

    public static void NakamapOpenChatWithGroupIdAndroid(string group_ex_id)
    {
        AndroidJavaClass bridge = new AndroidJavaClass("com.kayac.nakamap.sdk.unity.NakamapBridge");
        bridge.CallStatic("NakamapOpenChatWithGroupId", group_ex_id);
    }

    #if UNITY_IPHONE
    [DllImport("__Internal")]
    private static extern void NakamapOpenChatWithGroupIdIOS(string group_ex_id);

    #endif


    public static void NakamapOpenChatWithGroupName(string group_ex_id, string group_name)
    {
        #if UNITY_IPHONE
        NakamapOpenChatWithGroupNameIOS(group_ex_id, group_name);
        #elif UNITY_ANDROID
        NakamapOpenChatWithGroupNameAndroid(group_ex_id, group_name);
        #else
        #endif
    }

    public static void NakamapOpenChatWithGroupName(string group_ex_id, string group_name, float origin_x, float origin_y, ArrowDirection direction)
    {
        NakamapOpenChatWithGroupName(group_ex_id, group_name);
    }
    
    public static void NakamapOpenChatWithGroupNameAndroid(string group_ex_id, string group_name)
    {
        AndroidJavaClass bridge = new AndroidJavaClass("com.kayac.nakamap.sdk.unity.NakamapBridge");
        bridge.CallStatic("NakamapOpenChatWithGroupName", group_ex_id, group_name);
    }

    #if UNITY_IPHONE
    [DllImport("__Internal")]
    private static extern void NakamapOpenChatWithGroupNameIOS(string group_ex_id, string group_name);

    #endif


    public static void NakamapOpenChatWithMessage(string group_ex_id, string message)
    {
        #if UNITY_IPHONE
        NakamapOpenChatWithMessageIOS(group_ex_id, message);
        #elif UNITY_ANDROID
        NakamapOpenChatWithMessageAndroid(group_ex_id, message);
        #else
        #endif
    }

    public static void NakamapOpenChatWithMessage(string group_ex_id, string message, float origin_x, float origin_y, ArrowDirection direction)
    {
        NakamapOpenChatWithMessage(group_ex_id, message);
    }

    public static void NakamapOpenChatWithMessageAndroid(string group_ex_id, string message)
    {
        AndroidJavaClass bridge = new AndroidJavaClass("com.kayac.nakamap.sdk.unity.NakamapBridge");
        bridge.CallStatic("NakamapOpenChatWithMessage", group_ex_id, message);
    }

    #if UNITY_IPHONE
    [DllImport("__Internal")]
    private static extern void NakamapOpenChatWithMessageIOS(string group_ex_id, string message);

    #endif


    public static void NakamapOpenInvite(string url)
    {
        #if UNITY_IPHONE
        NakamapOpenInviteIOS(url);
        #elif UNITY_ANDROID
        NakamapOpenInviteAndroid(url);
        #else
        #endif
    }

    public static void NakamapOpenInvite(string url, float origin_x, float origin_y, ArrowDirection direction)
    {
        NakamapOpenInvite(url);
    }

    public static void NakamapOpenInviteAndroid(string url)
    {
        AndroidJavaClass bridge = new AndroidJavaClass("com.kayac.nakamap.sdk.unity.NakamapBridge");
        bridge.CallStatic("NakamapOpenInvite", url);
    }
    
    #if UNITY_IPHONE
    [DllImport("__Internal")]
    private static extern void NakamapOpenInviteIOS(string url);

    #endif
    
    
    public static void NakamapOpenRanking()
    {
        #if UNITY_IPHONE
        NakamapOpenRankingIOS();
        #elif UNITY_ANDROID
        NakamapOpenRankingAndroid();
        #endif
    }

    public static void NakamapOpenRanking(float origin_x, float origin_y, ArrowDirection direction)
    {
        NakamapOpenRanking();
    }

    public static void NakamapOpenRankingAndroid()
    {
        AndroidJavaClass bridge = new AndroidJavaClass("com.kayac.nakamap.sdk.unity.NakamapBridge");
        bridge.CallStatic("NakamapOpenRanking");
    }

    #if UNITY_IPHONE
    [DllImport("__Internal")]
    private static extern void NakamapOpenRankingIOS();

    #endif
    
    
    public static void NakamapOpenRankingEntries(string ranking_id)
    {
        #if UNITY_IPHONE
        NakamapOpenRankingEntriesIOS(ranking_id);
        #elif UNITY_ANDROID
        NakamapOpenRankingEntriesAndroid(ranking_id);
        #endif
    }

    public static void NakamapOpenRankingEntries(string ranking_id, float origin_x, float origin_y, ArrowDirection direction)
    {
        NakamapOpenRankingEntries(ranking_id);
    }

    public static void NakamapOpenRankingEntriesAndroid(string ranking_id)
    {
        AndroidJavaClass bridge = new AndroidJavaClass("com.kayac.nakamap.sdk.unity.NakamapBridge");
        bridge.CallStatic("NakamapOpenRankingWithRankingId", ranking_id);
    }

    #if UNITY_IPHONE
    [DllImport("__Internal")]
    private static extern void NakamapOpenRankingEntriesIOS(string ranking_id);

    #endif
    
    
    public static bool NakamapIsReady()
    {
        bool ret = false;
        #if UNITY_IPHONE
        ret = NakamapIsReadyIOS();
        #elif UNITY_ANDROID
        AndroidJavaClass bridge = new AndroidJavaClass("com.kayac.nakamap.sdk.unity.NakamapBridge");
        ret = (bridge.CallStatic<int>("NakamapIsReady") == 1);
        #endif
        return ret;
    }

    #if UNITY_IPHONE
    [DllImport("__Internal")]
    private static extern bool NakamapIsReadyIOS();

    #endif


    public static bool NakamapIsInstalled()
    {
        bool ret = false;
        #if UNITY_IPHONE
        ret = NakamapIsInstalledIOS();
        #elif UNITY_ANDROID
        AndroidJavaClass bridge = new AndroidJavaClass("com.kayac.nakamap.sdk.unity.NakamapBridge");
        ret = (bridge.CallStatic<int>("NakamapIsInstalled") == 1);
        #endif
        return ret;
    }

    #if UNITY_IPHONE
    [DllImport("__Internal")]
    private static extern bool NakamapIsInstalledIOS();

    #endif


    public static void NakamapUserReset()
    {
        #if UNITY_IPHONE
        NakamapUserResetIOS();
        #elif UNITY_ANDROID
        NakamapUserResetAndroid();
        #else
        #endif
    }

    public static void NakamapUserResetAndroid()
    {
        AndroidJavaClass bridge = new AndroidJavaClass("com.kayac.nakamap.sdk.unity.NakamapBridge");
        bridge.CallStatic("NakamapUserReset");
    }

    #if UNITY_IPHONE
    [DllImport("__Internal")]
    private static extern void NakamapUserResetIOS();

    #endif


    public static void NakamapSetClientId(string client_id)
    {
        #if UNITY_IPHONE
        NakamapSetClientIdIOS(client_id);
        #elif UNITY_ANDROID
        Debug.Log("NakamapSetClientId is iOS only");
        #endif
    }

    #if UNITY_IPHONE
    [DllImport("__Internal")]
    private static extern void NakamapSetClientIdIOS(string client_id);

    #endif


    public static void NakamapSetAccountBaseName(string user_name)
    {
        #if UNITY_IPHONE
        NakamapSetAccountBaseNameIOS(user_name);
        #elif UNITY_ANDROID
        NakamapSetAccountBaseNameAndroid(user_name);
        #else
        #endif
    }

    public static void NakamapSetAccountBaseNameAndroid(string user_name)
    {
        AndroidJavaClass bridge = new AndroidJavaClass("com.kayac.nakamap.sdk.unity.NakamapBridge");
        bridge.CallStatic("NakamapSetAccountBaseName", user_name);
    }

    #if UNITY_IPHONE
    [DllImport("__Internal")]
    private static extern void NakamapSetAccountBaseNameIOS(string user_name);

    #endif


    public static void NakamapSetInvitation(string message_title, string download_url)
    {
        #if UNITY_IPHONE
        NakamapSetInvitationIOS(message_title, download_url);
        #else
        Debug.Log("NakamapSetInvitation does not currently support.");
        #endif
    }

    #if UNITY_IPHONE
    [DllImport("__Internal")]
    private static extern void NakamapSetInvitationIOS(string message_title, string download_url);

    #endif


    public static void NakamapSetInvitationWithCode(string message_title, string download_url, string code)
    {
        #if UNITY_IPHONE
        NakamapSetInvitationWithCodeIOS(message_title, download_url, code);
        #else
        Debug.Log("NakamapSetInvitationWithCode does not currently support.");
        #endif
    }

    #if UNITY_IPHONE
    [DllImport("__Internal")]
    private static extern void NakamapSetInvitationWithCodeIOS(string message_title, string download_url, string code);

    #endif


    public static void NakamapSetInvitationText(string invitation_text)
    {
        #if UNITY_IPHONE
        NakamapSetInvitationTextIOS(invitation_text);
        #elif UNITY_ANDROID
        Debug.Log("In Android, please replace string resource named lobisdk_invitation_message.");
        Debug.Log("ex.");
        Debug.Log("<string name=\"lobisdk_invitation_message\">message for invitation</string>");
        #else
        #endif
    }

    #if UNITY_IPHONE
    [DllImport("__Internal")]
    private static extern void NakamapSetInvitationTextIOS(string invitation_text);

    #endif


    public static void NakamapSetInvitationURL(string invitation_url)
    {
        #if UNITY_IPHONE
        NakamapSetInvitationURLIOS(invitation_url);
        #elif UNITY_ANDROID
        Debug.Log("NakamapSetInvitationURL is iOS only.");
        #else
        #endif
    }

    #if UNITY_IPHONE
    [DllImport("__Internal")]
    private static extern void NakamapSetInvitationURLIOS(string invitation_url);

    #endif
    
    
    public static void NakamapSignupWithBaseName(string game_object_name, string callback_method_name, string id, string user_name)
    {
        #if UNITY_IPHONE
        NakamapSignupWithBaseNameIOS(game_object_name, callback_method_name, id, user_name);
        #elif UNITY_ANDROID
        NakamapSignupWithBaseNameAndroid(game_object_name, callback_method_name, id, user_name);
        #else
        #endif
    }

    public static void NakamapSignupWithBaseNameAndroid(string game_object_name, string callback_method_name, string id, string user_name)
    {
        AndroidJavaClass bridge = new AndroidJavaClass("com.kayac.nakamap.sdk.unity.NakamapBridge");
        bridge.CallStatic("NakamapSignupWithBaseName", game_object_name, callback_method_name, id, user_name);
    }

    #if UNITY_IPHONE
    [DllImport("__Internal")]
    private static extern void NakamapSignupWithBaseNameIOS(string game_object_name, string callback_method_name, string id, string user_name);

    #endif


    public static void NakamapSignupWithEncryptedExternalId(string game_object_name, string callback_method_name, string id, string user_name, string encrypted_ex_id, string iv)
    {
        #if UNITY_IPHONE
        NakamapSignupWithEncryptedExternalIdIOS(game_object_name, callback_method_name, id, user_name, encrypted_ex_id, iv);
        #elif UNITY_ANDROID
        NakamapSignupWithEncryptedExternalIdAndroid(game_object_name, callback_method_name, id, user_name, encrypted_ex_id, iv);
        #else
        #endif
    }

    public static void NakamapSignupWithEncryptedExternalIdAndroid(string game_object_name, string callback_method_name, string id, string user_name, string encrypted_ex_id, string iv)
    {
        AndroidJavaClass bridge = new AndroidJavaClass("com.kayac.nakamap.sdk.unity.NakamapBridge");
        bridge.CallStatic("NakamapSignupWithEncryptedExternalId", game_object_name, callback_method_name, id, user_name, encrypted_ex_id, iv);
    }

    #if UNITY_IPHONE
    [DllImport("__Internal")]
    private static extern void NakamapSignupWithEncryptedExternalIdIOS(string game_object_name, string callback_method_name, string id, string user_name, string encrypted_ex_id, string iv);

    #endif


    public static void NakamapUpdateEncryptedExternalId(string game_object_name, string callback_method_name, string id, string encrypted_ex_id , string iv)
    {
        #if UNITY_IPHONE
        NakamapUpdateEncryptedExternalIdIOS(game_object_name, callback_method_name, id, encrypted_ex_id, iv);
        #elif UNITY_ANDROID
        NakamapUpdateEncryptedExternalIdAndroid(game_object_name, callback_method_name, id, encrypted_ex_id, iv);
        #else
        #endif
    }

    public static void NakamapUpdateEncryptedExternalIdAndroid(string game_object_name, string callback_method_name, string id, string encrypted_ex_id, string iv)
    {
        AndroidJavaClass bridge = new AndroidJavaClass("com.kayac.nakamap.sdk.unity.NakamapBridge");
        bridge.CallStatic("NakamapUpdateEncryptedExternalId", game_object_name, callback_method_name, id, encrypted_ex_id, iv);
    }

    #if UNITY_IPHONE
    [DllImport("__Internal")]
    private static extern void NakamapUpdateEncryptedExternalIdIOS(string game_object_name, string callback_method_name, string id, string encrypted_ex_id, string iv);
    
    #endif


    public static void NakamapUpdateUserName(string game_object_name, string callback_method_name, string id, string user_name)
    {
        #if UNITY_IPHONE
        NakamapUpdateUserNameIOS(game_object_name, callback_method_name, id, user_name);
        #elif UNITY_ANDROID
        NakamapUpdateUserNameAndroid(game_object_name, callback_method_name, id, user_name);
        #else
        #endif
    }

    public static void NakamapUpdateUserNameAndroid(string game_object_name, string callback_method_name, string id, string user_name)
    {
        AndroidJavaClass bridge = new AndroidJavaClass("com.kayac.nakamap.sdk.unity.NakamapBridge");
        bridge.CallStatic("NakamapUpdateUserName", game_object_name, callback_method_name, id, user_name);
    }

    #if UNITY_IPHONE
    [DllImport("__Internal")]
    private static extern void NakamapUpdateUserNameIOS(string game_object_name, string callback_method_name, string id, string user_name);

    #endif


    public static void NakamapUpdateUserIcon(string game_object_name, string callback_method_name, string id, string file_path)
    {
        #if UNITY_IPHONE
        NakamapUpdateUserIconIOS(game_object_name, callback_method_name, id, file_path);
        #elif UNITY_ANDROID
        NakamapUpdateUserIconAndroid(game_object_name, callback_method_name, id, file_path);
        #else
        #endif
    }

    public static void NakamapUpdateUserIconAndroid(string game_object_name, string callback_method_name, string id, string file_path)
    {
        AndroidJavaClass bridge = new AndroidJavaClass("com.kayac.nakamap.sdk.unity.NakamapBridge");
        bridge.CallStatic("NakamapUpdateUserIcon", game_object_name, callback_method_name, id, file_path);
    }

    #if UNITY_IPHONE
    [DllImport("__Internal")]
    private static extern void NakamapUpdateUserIconIOS(string game_object_name, string callback_method_name, string id, string file_path);

    #endif


    public static void NakamapGetUnreadGroupCount(string game_object_name, string callback_method_name, string id)
    {
        #if UNITY_IPHONE
        NakamapGetUnreadGroupCountIOS(game_object_name, callback_method_name, id);
        #elif UNITY_ANDROID
        Debug.Log("Not supported yet");
        #else
        #endif
    }

    #if UNITY_IPHONE
    [DllImport("__Internal")]
    private static extern void NakamapGetUnreadGroupCountIOS(string game_object_name, string callback_method_name, string id);

    #endif
    
    
    public static void NakamapPostChatWithGroupExternalID(string game_object_name, string callback_method_name, string id, string group_external_id, string message, string file_path)
    {
        #if UNITY_IPHONE
        NakamapPostChatWithGroupExternalIDIOS(game_object_name, callback_method_name, id, group_external_id, message, file_path);
        #elif UNITY_ANDROID
        NakamapPostChatWithGroupExternalIDAndroid(game_object_name, callback_method_name, id, group_external_id, message, file_path);
        #else
        #endif
    }

    public static void NakamapPostChatWithGroupExternalIDAndroid(string game_object_name, string callback_method_name, string id, string group_external_id, string message, string file_path)
    {
        AndroidJavaClass bridge = new AndroidJavaClass("com.kayac.nakamap.sdk.unity.NakamapBridge");
        bridge.CallStatic("postChatWithGroupExternalId", game_object_name, callback_method_name, id, group_external_id, message, file_path);
    }

    #if UNITY_IPHONE
    [DllImport("__Internal")]
    private static extern void NakamapPostChatWithGroupExternalIDIOS(string game_object_name, string callback_method_name, string id, string group_external_id, string message, string file_path);

    #endif


    public static void NakamapCreateGroupWithExternalId(string game_object_name, string callback_method_name, string id, string group_external_id, string group_name)
    {
        #if UNITY_IPHONE
        NakamapCreateGroupWithExternalIdIOS(game_object_name, callback_method_name, id, group_external_id, group_name);
        #elif UNITY_ANDROID
        NakamapCreateGroupWithExternalIdAndroid(game_object_name, callback_method_name, id, group_external_id, group_name);
        #else  
        #endif 
    }

    public static void NakamapCreateGroupWithExternalIdAndroid(string game_object_name, string callback_method_name, string id, string group_external_id, string group_name)
    {
        AndroidJavaClass bridge = new AndroidJavaClass("com.kayac.nakamap.sdk.unity.NakamapBridge");
        bridge.CallStatic("NakamapCreateGroupWithExternalId", game_object_name, callback_method_name, id, group_external_id, group_name);
    }

    #if UNITY_IPHONE
    [DllImport("__Internal")]
    private static extern void NakamapCreateGroupWithExternalIdIOS(string game_object_name, string callback_method_name, string id, string group_external_id, string group_name);

    #endif


    public static void NakamapUpdateGroupWithExternalId(string game_object_name, string callback_method_name, string id, string group_external_id, string group_name, string description)
    {
        #if UNITY_IPHONE
        NakamapUpdateGroupWithExternalIdIOS(game_object_name, callback_method_name, id, group_external_id, group_name, description);
        #elif UNITY_ANDROID
        NakamapUpdateGroupWithExternalIdAndroid(game_object_name, callback_method_name, id, group_external_id, group_name, description);
        #else  
        #endif 
    }

    public static void NakamapUpdateGroupWithExternalIdAndroid(string game_object_name, string callback_method_name, string id, string group_external_id, string group_name, string description)
    {
        AndroidJavaClass bridge = new AndroidJavaClass("com.kayac.nakamap.sdk.unity.NakamapBridge");
        bridge.CallStatic("NakamapUpdateGroupWithExternalId", game_object_name, callback_method_name, id, group_external_id, group_name, description);
    }

    #if UNITY_IPHONE
    [DllImport("__Internal")]
    private static extern void NakamapUpdateGroupWithExternalIdIOS(string game_object_name, string callback_method_name, string id, string group_external_id, string group_name, string description);

    #endif


    public static void NakamapDeleteGroupWithExternalId(string game_object_name, string callback_method_name, string id, string group_external_id)
    {
        #if UNITY_IPHONE
        NakamapDeleteGroupWithExternalIdIOS(game_object_name, callback_method_name, id, group_external_id);
        #elif UNITY_ANDROID
        NakamapDeleteGroupWithExternalIdAndroid(game_object_name, callback_method_name, id, group_external_id);
        #else  
        #endif 
    }

    public static void NakamapDeleteGroupWithExternalIdAndroid(string game_object_name, string callback_method_name, string id, string group_external_id)
    {
        AndroidJavaClass bridge = new AndroidJavaClass("com.kayac.nakamap.sdk.unity.NakamapBridge");
        bridge.CallStatic("NakamapDeleteGroupWithExternalId", game_object_name, callback_method_name, id, group_external_id);
    }

    #if UNITY_IPHONE
    [DllImport("__Internal")]
    private static extern void NakamapDeleteGroupWithExternalIdIOS(string game_object_name, string callback_method_name, string id, string group_external_id);

    #endif


    public static void NakamapMakeGroupWithName(string game_object_name, string callback_method_name, string id, string group_name, List<string> user_external_ids)
    {
        #if UNITY_IPHONE
        NakamapMakeGroupWithNameIOS(game_object_name, callback_method_name, id, group_name, user_external_ids.ToArray(), user_external_ids.Count);
        #elif UNITY_ANDROID
        string userIds = string.Join( "," , user_external_ids.ToArray() );
        NakamapMakeGroupWithNameAndroid(game_object_name, callback_method_name, id, group_name, userIds);
        #endif
    }

    #if UNITY_IPHONE
    [DllImport("__Internal")]
    private static extern void NakamapMakeGroupWithNameIOS(string game_object_name, string callback_method_name, string id, string group_name, string[] user_external_ids, int num);

    #endif

    public static void NakamapMakeGroupWithNameAndroid(string game_object_name, string callback_method_name, string id, string group_name, string user_external_ids)
    {
        AndroidJavaClass bridge = new AndroidJavaClass("com.kayac.nakamap.sdk.unity.NakamapBridge");
        bridge.CallStatic("NakamapMakeGroupWithName", game_object_name, callback_method_name, id, group_name, user_external_ids);
    }


    public static void NakamapJoinGroupWithExternalId(string game_object_name, string callback_method_name, string id, string group_external_id, string group_name)
    {
        #if UNITY_IPHONE
        NakamapJoinGroupWithExternalIdIOS(game_object_name, callback_method_name, id, group_external_id, group_name);
        #elif UNITY_ANDROID
        NakamapJoinGroupWithExternalIdAndroid(game_object_name, callback_method_name, id, group_external_id, group_name);
        #else  
        #endif 
    }

    public static void NakamapJoinGroupWithExternalIdAndroid(string game_object_name, string callback_method_name, string id, string group_external_id, string group_name)
    {
        AndroidJavaClass bridge = new AndroidJavaClass("com.kayac.nakamap.sdk.unity.NakamapBridge");
        bridge.CallStatic("NakamapJoinGroupWithExternalId", game_object_name, callback_method_name, id, group_external_id, group_name);
    }

    #if UNITY_IPHONE
    [DllImport("__Internal")]
    private static extern void NakamapJoinGroupWithExternalIdIOS(string game_object_name, string callback_method_name, string id, string group_external_id, string group_name);

    #endif


    public static void NakamapPartGroupWithExternalId(string game_object_name, string callback_method_name, string id, string group_external_id)
    {
        #if UNITY_IPHONE
        NakamapPartGroupWithExternalIdIOS(game_object_name, callback_method_name, id, group_external_id);
        #elif UNITY_ANDROID
        NakamapPartGroupWithExternalIdAndroid(game_object_name, callback_method_name, id, group_external_id);
        #else  
        #endif 
    }

    public static void NakamapPartGroupWithExternalIdAndroid(string game_object_name, string callback_method_name, string id, string group_external_id)
    {
        AndroidJavaClass bridge = new AndroidJavaClass("com.kayac.nakamap.sdk.unity.NakamapBridge");
        bridge.CallStatic("NakamapPartGroupWithExternalId", game_object_name, callback_method_name, id, group_external_id);
    }

    #if UNITY_IPHONE
    [DllImport("__Internal")]
    private static extern void NakamapPartGroupWithExternalIdIOS(string game_object_name, string callback_method_name, string id, string group_external_id);

    #endif


    public static void NakamapAddGroupMembersWithExternalIds(string game_object_name, string callback_method_name, string id, List<string> user_external_ids, string group_external_id)
    {
        #if UNITY_IPHONE
        NakamapAddGroupMembersWithExternalIdsIOS(game_object_name, callback_method_name, id, user_external_ids.ToArray(), user_external_ids.Count, group_external_id);
        #elif UNITY_ANDROID
        string userIds = string.Join( "," , user_external_ids.ToArray() );
        NakamapAddGroupMembersWithExternalIdsAndroid(game_object_name, callback_method_name, id, userIds, group_external_id);
        #endif
    }

    #if UNITY_IPHONE
    [DllImport("__Internal")]
    private static extern void NakamapAddGroupMembersWithExternalIdsIOS(string game_object_name, string callback_method_name, string id, string[] user_external_ids, int num, string group_external_id);

    #endif

    public static void NakamapAddGroupMembersWithExternalIdsAndroid(string game_object_name, string callback_method_name, string id, string user_external_ids, string group_external_id) 
    {
        AndroidJavaClass bridge = new AndroidJavaClass("com.kayac.nakamap.sdk.unity.NakamapBridge");
        bridge.CallStatic("NakamapAddGroupMembersWithExternalIds", game_object_name, callback_method_name, id, user_external_ids, group_external_id);
    }
    

    public static void NakamapKickUserWithExternalId(string game_object_name, string callback_method_name, string id, string user_external_id, string group_external_id)
    {
        #if UNITY_IPHONE
        NakamapKickUserWithExternalIdIOS(game_object_name, callback_method_name, id, user_external_id, group_external_id);
        #elif UNITY_ANDROID
        NakamapKickUserWithExternalIdAndroid(game_object_name, callback_method_name, id, user_external_id, group_external_id);
        #else  
        #endif 
    }

    public static void NakamapKickUserWithExternalIdAndroid(string game_object_name, string callback_method_name, string id, string user_external_id, string group_external_id)
    {
        AndroidJavaClass bridge = new AndroidJavaClass("com.kayac.nakamap.sdk.unity.NakamapBridge");
        bridge.CallStatic("NakamapKickUserWithExternalId", game_object_name, callback_method_name, id, user_external_id, group_external_id);
    }

    #if UNITY_IPHONE
    [DllImport("__Internal")]
    private static extern void NakamapKickUserWithExternalIdIOS(string game_object_name, string callback_method_name, string id, string user_external_id, string group_external_id);

    #endif


    public static void NakamapChangeLeaderWithExternalId(string game_object_name, string callback_method_name, string id, string user_external_id, string group_external_id)
    {
        #if UNITY_IPHONE
        NakamapChangeLeaderWithExternalIdIOS(game_object_name, callback_method_name, id, user_external_id, group_external_id);
        #elif UNITY_ANDROID
        NakamapChangeLeaderWithExternalIdAndroid(game_object_name, callback_method_name, id, user_external_id, group_external_id);
        #else  
        #endif 
    }

    public static void NakamapChangeLeaderWithExternalIdAndroid(string game_object_name, string callback_method_name, string id, string user_external_id, string group_external_id)
    {
        AndroidJavaClass bridge = new AndroidJavaClass("com.kayac.nakamap.sdk.unity.NakamapBridge");
        bridge.CallStatic("NakamapChangeLeaderWithExternalId", game_object_name, callback_method_name, id, user_external_id, group_external_id);
    }

    #if UNITY_IPHONE
    [DllImport("__Internal")]
    private static extern void NakamapChangeLeaderWithExternalIdIOS(string game_object_name, string callback_method_name, string id, string user_external_id, string group_external_id);

    #endif
    
    
    public static void NakamapAddFriendsWithExternalIds(string game_object_name, string callback_method_name, string id, List<string> user_external_ids)
    {
        #if UNITY_IPHONE
        NakamapAddFriendsWithExternalIdsIOS(game_object_name, callback_method_name, id, user_external_ids.ToArray(), user_external_ids.Count);
        #elif UNITY_ANDROID
        string userIds = string.Join( "," , user_external_ids.ToArray() );
        NakamapAddFriendsWithExternalIdsAndroid(game_object_name, callback_method_name, id, userIds);
        #endif
    }

    #if UNITY_IPHONE
    [DllImport("__Internal")]
    private static extern void NakamapAddFriendsWithExternalIdsIOS(string game_object_name, string callback_method_name, string id, string[] user_external_ids, int num);

    #endif

    public static void NakamapAddFriendsWithExternalIdsAndroid(string game_object_name, string callback_method_name, string id, string user_external_ids)
    {
        AndroidJavaClass bridge = new AndroidJavaClass("com.kayac.nakamap.sdk.unity.NakamapBridge");
        bridge.CallStatic("NakamapAddFriendsWithExternalIds", game_object_name, callback_method_name, id, user_external_ids);
    }


    public static void NakamapRemoveFriendWithExternalId(string game_object_name, string callback_method_name, string id, string user_external_id)
    {
        #if UNITY_IPHONE
        NakamapRemoveFriendWithExternalIdIOS(game_object_name, callback_method_name, id, user_external_id);
        #elif UNITY_ANDROID
        NakamapRemoveFriendWithExternalIdAndroid(game_object_name, callback_method_name, id, user_external_id);
        #else  
        #endif 
    }

    public static void NakamapRemoveFriendWithExternalIdAndroid(string game_object_name, string callback_method_name, string id, string user_external_id)
    {
        AndroidJavaClass bridge = new AndroidJavaClass("com.kayac.nakamap.sdk.unity.NakamapBridge");
        bridge.CallStatic("NakamapRemoveFriendWithExternalId", game_object_name, callback_method_name, id, user_external_id);
    }

    #if UNITY_IPHONE
    [DllImport("__Internal")]
    private static extern void NakamapRemoveFriendWithExternalIdIOS(string game_object_name, string callback_method_name, string id, string user_external_id);

    #endif


    public static void NakamapUnlockStamp(string game_object_name, string callback_method_name, string id, string stamp_uid)
    {
        #if UNITY_IPHONE
        NakamapUnlockStampIOS(game_object_name, callback_method_name, id, stamp_uid);
        #elif UNITY_ANDROID
        NakamapUnlockStampAndroid(game_object_name, callback_method_name, id, stamp_uid);
        #else  
        #endif 
    }

    public static void NakamapUnlockStampAndroid(string game_object_name, string callback_method_name, string id, string stamp_uid)
    {
        AndroidJavaClass bridge = new AndroidJavaClass("com.kayac.nakamap.sdk.unity.NakamapBridge");
        bridge.CallStatic("NakamapUnlockStamp", game_object_name, callback_method_name, id, stamp_uid);
    }

    #if UNITY_IPHONE
    [DllImport("__Internal")]
    private static extern void NakamapUnlockStampIOS(string game_object_name, string callback_method_name, string id, string stamp_uid);

    #endif


    public static void NakamapAskUnlockStamp(string game_object_name, string callback_method_name, string id, string stamp_uid)
    {
        #if UNITY_IPHONE
        NakamapAskUnlockStampIOS(game_object_name, callback_method_name, id, stamp_uid);
        #elif UNITY_ANDROID
        NakamapAskUnlockStampAndroid(game_object_name, callback_method_name, id, stamp_uid);
        #endif
    }

    public static void NakamapAskUnlockStampAndroid(string game_object_name, string callback_method_name, string id, string stamp_uid)
    {
        AndroidJavaClass bridge = new AndroidJavaClass("com.kayac.nakamap.sdk.unity.NakamapBridge");
        bridge.CallStatic("NakamapAskUnlockStamp", game_object_name, callback_method_name, id, stamp_uid);
    }

    #if UNITY_IPHONE
    [DllImport("__Internal")]
    private static extern void NakamapAskUnlockStampIOS(string game_object_name, string callback_method_name, string id, string stamp_uid);

    #endif


    public static void NakamapSendRanking(string game_object_name, string callback_method_name, string id, string ranking_id, long score, bool save)
    {
        #if UNITY_IPHONE
        NakamapSendRankingIOS(game_object_name, callback_method_name, id, ranking_id, score, save ? 1 : 0);
        #elif UNITY_ANDROID
        NakamapSendRankingAndroid(game_object_name, callback_method_name, id, ranking_id, score, save);
        #else  
        #endif 
    }

    public static void NakamapSendRankingAndroid(string game_object_name, string callback_method_name, string id, string ranking_id, long score, bool save)
    {
        AndroidJavaClass bridge = new AndroidJavaClass("com.kayac.nakamap.sdk.unity.NakamapBridge");
        bridge.CallStatic("NakamapSendRanking", game_object_name, callback_method_name, id, ranking_id, score, save);
    }

    #if UNITY_IPHONE
    [DllImport("__Internal")]
    private static extern void NakamapSendRankingIOS(string game_object_name, string callback_method_name, string id, string ranking_id, long score, int save);

    #endif


    public static void NakamapDeleteSavedRankings()
    {
        #if UNITY_IPHONE
        NakamapDeleteSavedRankingsIOS();
        #elif UNITY_ANDROID
        Debug.Log("Not supported yet");
        #endif
    }

    #if UNITY_IPHONE
    [DllImport("__Internal")]
    private static extern void NakamapDeleteSavedRankingsIOS();

    #endif


    public static void NakamapSendRankingSavedScores(string game_object_name, string callback_method_name, string id)
    {
        #if UNITY_IPHONE
        NakamapSendRankingSavedScoresIOS(game_object_name, callback_method_name, id);
        #elif UNITY_ANDROID
        Debug.Log("Not supported yet");
        #endif
    }

    #if UNITY_IPHONE
    [DllImport("__Internal")]
    private static extern void NakamapSendRankingSavedScoresIOS(string game_object_name, string callback_method_name, string id);

    #endif


    public static void NakamapGetRanking(string game_object_name, string callback_method_name, string id, string ranking_id, RankingRange type, RankingCursorOrigin origin, int cursor, int limit)
    {
        #if UNITY_IPHONE
        NakamapGetRankingIOS(game_object_name, callback_method_name, id, ranking_id, (int)type, (int)origin, cursor, limit);
        #elif UNITY_ANDROID
        NakamapGetRankingAndroid(game_object_name, callback_method_name, id, ranking_id, (int)type, (int)origin, cursor, limit);
        #else  
        #endif 
    }

    public static void NakamapGetRankingAndroid(string game_object_name, string callback_method_name, string id, string ranking_id, int type, int origin, int cursor, int limit)
    {
        AndroidJavaClass bridge = new AndroidJavaClass("com.kayac.nakamap.sdk.unity.NakamapBridge");
        bridge.CallStatic("NakamapGetRanking", game_object_name, callback_method_name, id, ranking_id, type, origin, cursor, limit);
    }

    #if UNITY_IPHONE
    [DllImport("__Internal")]
    private static extern void NakamapGetRankingIOS(string game_object_name, string callback_method_name, string id, string ranking_id, int type, int origin, int cursor, int limit);

    #endif


    public static void NakamapGetRankingList(string game_object_name, string callback_method_name, string id, RankingRange type)
    {
        #if UNITY_IPHONE
        NakamapGetRankingListIOS(game_object_name, callback_method_name, id, (int)type);
        #elif UNITY_ANDROID
        NakamapGetRankingListAndroid(game_object_name, callback_method_name, id, (int)type);
        #else  
        #endif 
    }

    public static void NakamapGetRankingListAndroid(string game_object_name, string callback_method_name, string id, int type)
    {
        AndroidJavaClass bridge = new AndroidJavaClass("com.kayac.nakamap.sdk.unity.NakamapBridge");
        bridge.CallStatic("NakamapGetRankingList", game_object_name, callback_method_name, id, type);
    }

    #if UNITY_IPHONE
    [DllImport("__Internal")]
    private static extern void NakamapGetRankingListIOS(string game_object_name, string callback_method_name, string id, int type);

    #endif


    public static void NakamapGetUserRankingList(string game_object_name, string callback_method_name, string id, RankingRange type, string user_uid)
    {
        #if UNITY_IPHONE
        NakamapGetUserRankingListIOS(game_object_name, callback_method_name, id, (int)type, user_uid);
        #elif UNITY_ANDROID
        NakamapGetUserRankingListAndroid(game_object_name, callback_method_name, id, (int)type, user_uid);
        #else  
        #endif 
    }

    public static void NakamapGetUserRankingListAndroid(string game_object_name, string callback_method_name, string id, int type, string user_uid)
    {
        AndroidJavaClass bridge = new AndroidJavaClass("com.kayac.nakamap.sdk.unity.NakamapBridge");
        bridge.CallStatic("NakamapGetUserRankingList", game_object_name, callback_method_name, id, type, user_uid);
    }

    #if UNITY_IPHONE
    [DllImport("__Internal")]
    private static extern void NakamapGetUserRankingListIOS(string game_object_name, string callback_method_name, string id, int type, string user_uid);

    #endif


    public static void NakamapSendAppData(string game_object_name, string callback_method_name, string id, string data)
    {
        #if UNITY_IPHONE
        NakamapSendAppDataIOS(game_object_name, callback_method_name, id, data);
        #elif UNITY_ANDROID
        Debug.Log("Not supported yet");
        #endif
    }

    #if UNITY_IPHONE
    [DllImport("__Internal")]
    private static extern void NakamapSendAppDataIOS(string game_object_name, string callback_method_name, string id, string data);

    #endif


    public static void NakamapGetAppData(string game_object_name, string callback_method_name, string id, List<string> fields)
    {
        #if UNITY_IPHONE
        NakamapGetAppDataIOS(game_object_name, callback_method_name, id, fields.ToArray(), fields.Count);
        #elif UNITY_ANDROID
        Debug.Log("Not supported yet");
        #endif
    }

    #if UNITY_IPHONE
    [DllImport("__Internal")]
    private static extern void NakamapGetAppDataIOS(string game_object_name, string callback_method_name, string id, string[] user_external_ids, int num);

    #endif


    public static void NakamapRemoveAppData(string game_object_name, string callback_method_name, string id, List<string> fields)
    {
        #if UNITY_IPHONE
        NakamapRemoveAppDataIOS(game_object_name, callback_method_name, id, fields.ToArray(), fields.Count);
        #elif UNITY_ANDROID
        Debug.Log("Not supported yet");
        #endif
    }

    #if UNITY_IPHONE
    [DllImport("__Internal")]
    private static extern void NakamapRemoveAppDataIOS(string game_object_name, string callback_method_name, string id, string[] user_external_ids, int num);

    #endif




    public static void NakamapRegisterUnreadObserver(string game_object_name, string callback_method_name, bool ignore_official_groups)
    {
        #if UNITY_IPHONE
        NakamapRegisterUnreadObserverIOS(game_object_name, callback_method_name, ignore_official_groups ? 1 : 0);   
        #elif UNITY_ANDROID
        AndroidJavaClass bridge = new AndroidJavaClass("com.kayac.nakamap.sdk.unity.NakamapBridge");
        #endif
    }

    #if UNITY_IPHONE
    [DllImport("__Internal")]
    private static extern void NakamapRegisterUnreadObserverIOS(string game_object_name, string callback_method_name, int ignore_official_groups);

    #endif


    public static void NakamapUnregisterUnreadObserver()
    {
        #if UNITY_IPHONE
        NakamapUnregisterUnreadObserverIOS();
        #elif UNITY_ANDROID
        AndroidJavaClass bridge = new AndroidJavaClass("com.kayac.nakamap.sdk.unity.NakamapBridge");
        bridge.CallStatic("NakamapUnregisterUnreadObserver");
        #endif
    }

    #if UNITY_IPHONE
    [DllImport("__Internal")]
    private static extern void NakamapUnregisterUnreadObserverIOS();

    #endif


    public static void NakamapRegisterChatViewCloseObserver(string game_object_name, string callback_method_name)
    {
        #if UNITY_IPHONE
        NakamapRegisterChatViewCloseObserverIOS(game_object_name, callback_method_name);
        #elif UNITY_ANDROID
        AndroidJavaClass bridge = new AndroidJavaClass("com.kayac.nakamap.sdk.unity.NakamapBridge");
        bridge.CallStatic("NakamapRegisterChatViewCloseObserver", game_object_name, callback_method_name );
        #endif
    }

    #if UNITY_IPHONE
    [DllImport("__Internal")]
    private static extern void NakamapRegisterChatViewCloseObserverIOS(string game_object_name, string callback_method_name);

    #endif


    public static void NakamapUnregisterChatViewCloseObserver()
    {
        #if UNITY_IPHONE
        NakamapUnregisterChatViewCloseObserverIOS();
        #elif UNITY_ANDROID
        AndroidJavaClass bridge = new AndroidJavaClass("com.kayac.nakamap.sdk.unity.NakamapBridge");
        bridge.CallStatic("NakamapUnregisterChatViewCloseObserver");
        #endif
    }

    #if UNITY_IPHONE
    [DllImport("__Internal")]
    private static extern void NakamapUnregisterChatViewCloseObserverIOS();

    #endif


    public static void NakamapRegisterJumpObserver(string game_object_name, string callback_method_name)
    {
        #if UNITY_IPHONE
        NakamapRegisterJumpObserverIOS(game_object_name, callback_method_name);
        #elif UNITY_ANDROID
        AndroidJavaClass bridge = new AndroidJavaClass("com.kayac.nakamap.sdk.unity.NakamapBridge");
        bridge.CallStatic("NakamapRegisterJumpObserver", game_object_name, callback_method_name );
        #endif
    }

    #if UNITY_IPHONE
    [DllImport("__Internal")]
    private static extern void NakamapRegisterJumpObserverIOS(string game_object_name, string callback_method_name);

    #endif


    public static void NakamapUnregisterJumpObserver()
    {
        #if UNITY_IPHONE
        NakamapUnregisterJumpObserverIOS();
        #elif UNITY_ANDROID
        AndroidJavaClass bridge = new AndroidJavaClass("com.kayac.nakamap.sdk.unity.NakamapBridge");
        bridge.CallStatic("NakamapUnregisterJumpObserver");
        #endif
    }

    #if UNITY_IPHONE
    [DllImport("__Internal")]
    private static extern void NakamapUnregisterJumpObserverIOS();

    #endif

    // Android only
    public static void NakamapGetJumpObserverMessage()
    {
        #if UNITY_ANDROID
        AndroidJavaClass bridge = new AndroidJavaClass("com.kayac.nakamap.sdk.unity.NakamapBridge");
        bridge.CallStatic("NakamapGetJumpObserverMessage");
        #endif
    }


}
