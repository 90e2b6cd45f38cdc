/// <summary>
/// Tracking event type codes, declared in the global namespace so that code in any namespace can
/// name them without a using directive. Only EVT_UNDEFINED is negative (-1). Every other member has
/// an explicit value from 10000 to 90001, so inserting or moving members never renumbers the rest,
/// and the default value 0 matches no member. Values sit in blocks under the inline section
/// comments, with unnamed gaps between some members. The last group reuses values already taken
/// above, so those names are aliases that compare equal, and ToString on such a value may return
/// either name.
/// </summary>
public enum SynergyTrackingEventType
{
    //sent events
    EVT_UNDEFINED = -1,
    //Application Events
    EVT_APP_START_NORMALLY                              = 10000,
    EVT_APP_START_FROMPUSH                              = 10001,
    EVT_APP_START_AFTERINSTALL                          = 10002,
    EVT_APP_START_AFTERUPGRADE                          = 10003,
    /// <summary>
    /// Value 10004 is also given to EVT_APP_SESSION_START in the group at the end.
    /// </summary>
    EVT_APP_RESUME_NORMALLY                             = 10004,
    EVT_APP_SESSION_TIME                                = 10005,
    /// <summary>
    /// Jumps from 10005 to 10009; 10006 to 10008 are not members, so casting those ints gives an
    /// unnamed value that Enum.IsDefined rejects.
    /// </summary>
    EVT_APP_START_FROM_URL                              = 10009,
    /// <summary>
    /// EVT_APP_ENTER_FOREGROUND_FROM_URL at the end reuses 10010.
    /// </summary>
    EVT_APP_RESUME_FROM_URL                             = 10010,

    /// <summary>
    /// Opens the 20000 values; EVT_APPEND_NORMALLY and EVT_APPEND_ABNORMALLY at the end reuse 20000
    /// and 20001.
    /// </summary>
    EVT_APP_END_NORMALLY                                = 20000,
    EVT_APP_END_ABNORMALLY                              = 20001,
    EVT_APP_INTERRUPTED                                 = 20002,
    EVT_APP_SESSION_END                                 = 20003,
    /// <summary>
    /// EVT_APP_ENTER_FOREGROUND_FROM_EBISU at the end shares 20004 with this member.
    /// </summary>
    EVT_APP_RESUME_FROM_EBISU                           = 20004,

    EVT_APP_SESSION_START_EMBED                         = 20005,
    EVT_EMBED_OTD_UPGRADE                               = 20006,

    /// <summary>
    /// Skips 20007 here and 20010 before PN_PASS_FAIL, so neither value is a member.
    /// </summary>
    PN_PROMPT_OS                                        = 20008,
    PN_TRACKING                                         = 20009,
    PN_PASS_FAIL                                        = 20011,

    //Opt Full Purchase
    EVT_OPT_FULL_PURCHASE                               = 30000,
    EVT_MOREGAMES_ENTER                                 = 30001,
    EVT_MOREGAMES_CLICKTHROUGH                          = 30002,
    /// <summary>
    /// Skips 30003, which no member in the enum uses.
    /// </summary>
    EVT_MOREGAMES_GAMESELECT                            = 30004,
    EVT_MOREGAMES_CATEGORYSELECT                        = 30005,
    EVT_MOREGAMES_OVERLAY_APPEARS                       = 30006,
    EVT_MOREGAMES_OVERLAY_BUYCLICK                      = 30007,

		/// <summary>
		/// Indented differently from its neighbours, which has no effect; 30008 continues straight
		/// on from 30007.
		/// </summary>
		EVT_ENTER_FULL_GAME_OVERVIEW_SCREEN                         = 30008,

    EVT_LITE_ED_GAME_DEMO_START                         = 30009,
    EVT_LITE_ED_GAME_DEMO_END                           = 30010,

    //Cross Promotions
    EVT_MAINMENU_BANNER_CLICK                           = 30011,
    /// <summary>
    /// Cross promotion values run 30011 to 30015, then skip 30016 and resume at 30017 with
    /// EVT_MOREGAMES_CLICKTHROUGH_FEATURED.
    /// </summary>
    EVT_MAINMENU_TICKER_CLICK                           = 30012,
    EVT_INSTORE_BANNER_CLICK                            = 30013,
    EVT_INSTORE_TICKER_CLICK                            = 30014,
    EVT_FEATURED_BANNER_CLICK                           = 30015,
    EVT_MOREGAMES_CLICKTHROUGH_FEATURED                 = 30017,
    EVT_MOREGAMES_CLICKTHROUGH_SIDEBANNER               = 30018,

    //lite to true version IUM
    EVT_IPAD_UPSELL_MESSAGE_DISPLAYED                   = 30019,
    /// <summary>
    /// The upsell members take 30019 to 30023 in order, and EVT_USER_TRACKING_OPTOUT follows at
    /// 30024.
    /// </summary>
    EVT_IPAD_UPSELL_MESSAGE_NOTHANKS_CLICKED            = 30020,
    EVT_IPAD_UPSELL_MESSAGE_OK_CLICKED                  = 30021,
    EVT_IPAD_UPSELL_MESSAGE_LATER_CLICKED               = 30022,

    EVT_UPSELL_VIDEO_CLICKED                            = 30023,

    //Tracking Option Out
    EVT_USER_TRACKING_OPTOUT                            = 30024,

		// gameplay progression PM Event 3
		EVT_GAMEPLAY_PROGRESSION_SPGAME_START = 30025,

		/// <summary>
		/// The gameplay progression members run from 30025 to 30042 with no gaps, each one more
		/// than the member before it.
		/// </summary>
		EVT_GAMEPLAY_PROGRESSION_SPGAME_RESTART = 30026,
		EVT_GAMEPLAY_PROGRESSION_SPGAME_SAVE = 30027,
		EVT_GAMEPLAY_PROGRESSION_SPGAME_CONTINUE = 30028,
		EVT_GAMEPLAY_PROGRESSION_SPGAME_QUIT = 30029,
		EVT_GAMEPLAY_PROGRESSION_SPGAME_COMPLETE = 30030,
		EVT_GAMEPLAY_PROGRESSION_SPGAME_TIME_SPENT = 30031,
		EVT_GAMEPLAY_PROGRESSION_SPGAME_SCORE = 30032,
		EVT_GAMEPLAY_PROGRESSION_TUTORIAL_SKIP = 30033,
		EVT_GAMEPLAY_PROGRESSION_TUTORIAL_COMPLETE = 30034,
		EVT_GAMEPLAY_PROGRESSION_CUTSCENE_SKIP = 30035,
		EVT_GAMEPLAY_PROGRESSION_CONTROLSCHEME_USED = 30036,

		EVT_GAMEPLAY_PROGRESSION_CHARACTER = 30037,
		EVT_GAMEPLAY_PROGRESSION_MPGAME_START = 30038,
		EVT_GAMEPLAY_PROGRESSION_MPGAME_QUIT = 30039,
		EVT_GAMEPLAY_PROGRESSION_MPGAME_DISCONNECT = 30040,
		EVT_GAMEPLAY_PROGRESSION_MPGAME_COMPLETE = 30041,
		EVT_GAMEPLAY_PROGRESSION_MPGAME_TIME_SPENT = 30042,

    //Opt Multitasking
    EVT_MULTITASKING_USER_APP_MINIMIZED                 = 30043,
    /// <summary>
    /// Multitasking members continue the 30000 values at 30043 to 30045, straight after the
    /// gameplay run.
    /// </summary>
    EVT_MULTITASKING_USER_APP_RESUMED                   = 30044,
    EVT_MULTITASKING_USER_START_TUTORIAL                = 30045,

    //MTX Kpi
    EVT_MTXVIEW_ENTER                                   = 40000,
    /// <summary>
    /// MTX members count up by one from 40000 through 40032, then jump to 40038.
    /// </summary>
    EVT_MTXVIEW_GAMECATEGORY                            = 40001,
    EVT_MTXVIEW_ITEMSELECT                              = 40002,
    EVT_MTXVIEW_ITEMPURCHASE                            = 40003,
    EVT_MTXVIEW_ENTER_FROMCTX                           = 40004,
    EVT_MTXVIEW_FREEITEM_DOWNLOADED                     = 40005,
    EVT_MTXVIEW_ITEM_PURCHASED                          = 40006,
    EVT_IAC_MTX_ITEM_USED                               = 40007,
    EVT_MTXVIEW_ITEM_PURCHASED_REFERRERDATA             = 40008,
    EVT_MTXVIEW_ITEMPURCHASE_SLOTDATA                   = 40009,
    EVT_MTXVIEW_ITEDISPLAYED                            = 40010,
    EVT_IGE_FREE_CREDITS_EARNED                         = 40011,
    EVT_IGE_PAID_CREDITS_EARNED                         = 40012,
    EVT_IGE_GIFT_RECEIVED                               = 40013,
    EVT_IGE_GIFT_SENT                                   = 40014,
    EVT_IGE_FREE_CREDITS_ITEMS_CLICK                    = 40015,
    EVT_IGE_PAID_CREDITS_ITEMS_CLICK                    = 40016,
    EVT_IGE_STORE_VISIT                                 = 40017,
    EVT_IGE_PAID_CREDITS_PURCHASE_REVENUE               = 40018,
    EVT_IGE_PAID_CREDITS_PURCHASE_LEVEL                 = 40019,
    EVT_IGE_FREE_CREDITS_PURCHASE_REVENUE               = 40020,
    EVT_IGE_FREE_CREDITS_PURCHASE_LEVEL                 = 40021,
    EVT_IGE_GAME_START_CASH_DETAIL                      = 40022,
    EVT_OFFERWALL_ITEM_REDEEMED_STORE_EAL               = 40023,
    EVT_OFFERWALL_ITEM_REDEEMED_USER_LEVEL_EAL          = 40024,
    EVT_OFFERWALL_ITEM_CLICK_EAL                        = 40025,
    EVT_OFFERWALL_STORE_VISIT_EAL                       = 40026,
    EVT_INGAME_AD_CLICK                                 = 40027,
    EVT_INGAME_LEVEL_FREE_CREDITS_COUNT                 = 40028,
    EVT_INGAME_LEVEL_PAID_CREDITS_COUNT                 = 40029,
    EVT_USER_LEVEL_MTX_ITEM_PURCHASED                   = 40030,
    EVT_IGE_GAME_START_FREE_CREDIT                      = 40031,
    EVT_IGE_GAME_START_PAID_CREDIT                      = 40032,
    /// <summary>
    /// 40033 to 40037 are unnamed between EVT_IGE_GAME_START_PAID_CREDIT and this member.
    /// </summary>
    EVT_MTX_RECEIPT_VALIDATION                          = 40038,

    //Other Services
    //email
    EVT_INGAME_EMAIL_OPEN                               = 50001,
    /// <summary>
    /// The Other Services values begin at 50001 on the line above; 50000 itself is not a member.
    /// </summary>
    EVT_INGAME_EMAIL_SEND                               = 50002,
    EVT_INGAME_EMAIL_RECEIEVE                           = 50003,
    //Platform extension
    EVT_MEDIAPICKER_OPEN                                = 50004,
    //IPAD
    EVT_ACCESS_BT_MENU                                  = 50005,
    /// <summary>
    /// With EVT_ACCESS_BT_MENU above, the BT and WIFI members take 50005 to 50010, right after
    /// EVT_MEDIAPICKER_OPEN at 50004.
    /// </summary>
    EVT_BEGIN_BT_SESSION                                = 50006,
    EVT_COMPLETE_BT_SESSION                             = 50007,
    EVT_ACCESS_WIFI_MENU                                = 50008,
    EVT_BEGIN_WIFI_SESSION                              = 50009,
    EVT_COMPLETE_WIFI_SESSION                           = 50010,
    //Push Notifications
    EVT_USR_ISSUE_PUSH_NOTIFICATION_CHALLENGE           = 50011,

    //USER Profile
    EVT_LANGUAGE_SELECTED                               = 50012,

    // Dynamic menu
    EVT_MENU_PROGRESSION_MAINMENU_SELECTED              = 50013,
    /// <summary>
    /// Menu progression members take 50013 to 50016 in order.
    /// </summary>
    EVT_MENU_PROGRESSION_MAINMENU_SUBMENU_SELECTED      = 50014,
    EVT_MENU_PROGRESSION_GAMEMENU_SELECTED              = 50015,
    EVT_MENU_PROGRESSION_GAMEMENU_SUBMENU_SELECTED      = 50016,

    //IPAD
    EVT_DEVICE_ORIENTATION_CHANGED                      = 50017,

    //ipad bluetooth and wifi both selected
    EVT_ERROR_BLUETOOTH_WIFI_BOTH_ACTIVE                = 50018,

    //User Funnel
    EVT_ACCESS_INGAME_SCREEN                            = 60001,
    /// <summary>
    /// With EVT_ACCESS_INGAME_SCREEN above, user funnel values run 60001 to 60009 without gaps;
    /// 60000 is not a member.
    /// </summary>
    EVT_LEAVE_INGAME_SCREEN                             = 60002,
    EVT_USER_GAMEPLAY_FUNNEL_EAL                        = 60003,
    EVT_USER_TUTORIAL_FUNNEL_EAL                        = 60004,
    EVT_USER_TRANSACTION_FUNNEL                         = 60005,
    EVT_USER_MESSAGING_FUNNEL                           = 60006,
    EVT_USER_SIGNUP_FUNNEL                              = 60007,
    EVT_USER_GAME_LOAD_FUNNEL                           = 60008,
    EVT_USER_GAME_DOWNLOAD_FUNNEL                       = 60009,



    //Batch events
    EVT_EVENTS_PURGED                                   = 70000,

    //GP event
    EVT_GP_LEVEL_PROMOTION                              = 70005,
    /// <summary>
    /// After EVT_EVENTS_PURGED at 70000, 70001 to 70004 are skipped, and the GP members run 70005
    /// to 70010.
    /// </summary>
    EVT_GP_LEVEL_PROMOTION_GAMEPLAY_TIME_TOTAL_EAL      = 70006,
    EVT_GP_ACHIEVEMENTS_CHECKPOINTS_EAL                 = 70007,
    EVT_GP_XPGAIN_EVENT_EAL                             = 70008,
    EVT_GP_EVENT_USER_EAL                               = 70009,
    EVT_GP_APP_START_USER_LEVEL_EAL                     = 70010,


    //GP old
    EVT_NBR_FRIENDS                                     = 70016,

    //APM Event
    ACHIEVEMENT_OR_QUEST_STARTED                        = 70030,

    /// <summary>
    /// Begins the 80000 values at 80026 with no section comment, and 80027 to 80031 are skipped
    /// before EVT_EBISU_EMAIL_PROMPT.
    /// </summary>
    EVT_FB_SIGNON                                       = 80026,
    EVT_EBISU_EMAIL_PROMPT                              = 80032,
    EVT_EBISU_PROMPT_INPUT                              = 80033,
    EVT_EBISU_REGISTRATION_FUNNEL                       = 80034,
    EVT_EBISU_OPTIONAL_REGISTRATION_FIELDS              = 80035,
    EVT_EBISU_REGISTRATION_ERROR                        = 80036,
    EVT_EBISU_SIGNIN_FUNNEL                             = 80037,
    EVT_EBISU_SIGNIN_ERROR                              = 80038,
    EVT_EBISU_USER_SIGNIN                               = 80039,
    EVT_EBISU_USER_FRIENDS_COUNT                        = 80040,
    EVT_EBISU_ENTER_EBISUUI                             = 80041,
    EVT_EBISU_FRIENDS_VISIT                             = 80042,
    EVT_EBISU_FRIEND_SEARCH                             = 80043,
    EVT_EBISU_FRIEND_INVITE_SENT                        = 80044,
    EVT_EBISU_FRIEND_INVITE_ACCPTED                     = 80045,
    EVT_EBISU_NEWSFEED_VISIT                            = 80046,
    EVT_EBISU_NEWSFEED_TILE_BUTTON_CLICK                = 80047,
    EVT_EBISU_NEWSFEED_BANNER_CLICK                     = 80048,
    EVT_EBISU_NEWSFEED_UPDATES                          = 80049,
    EVT_EBISU_PROFILE_VISIT                             = 80050,
    EVT_EBISU_LOGO_YES_CLICK                            = 80051,
    EVT_EBISU_LOGO_NO_CLICK                             = 80052,
    EVT_EBISU_RECOVER_PASSWORD_FUNNEL                   = 80053,
    EVT_EBISU_USER_SIGNOUT                              = 80054,
    EVT_EBISU_LOAD_FAIL                                 = 80055,
    EVT_EBISU_FRIEND_PROFILE_BANNER_CLICK               = 80056,
    EVT_EBISU_FRIEND_PROFILE_GAME_ICON_CLICK            = 80057,
    EVT_EBISU_FRIEND_INVITE_REJECTED                    = 80058,

    /// <summary>
    /// The EVT_EBISU members run without gaps from 80032 through 80060.
    /// </summary>
    EVT_EBISU_PROFILE_BANNER_CLICK                      = 80059,
    EVT_EBISU_PROFILE_GAME_ICON_CLICK                   = 80060,

    //Antelope
    EVT_ANTELOPE_SOCIAL_GROUP_CREATED                   = 80070,
    /// <summary>
    /// Antelope members run 80070 to 80078; of 80061 to 80069, only 80064 and 80066 are used, by
    /// EVT_GC_SIGNON and EVT_GP_SIGNON further down.
    /// </summary>
    EVT_ANTELOPE_SOCIAL_GROUP_DELETED                   = 80071,
    EVT_ANTELOPE_MEMBER_ADDED_TO_GROUP                  = 80072,
    EVT_ANTELOPE_MEMBER_REMOVED_FROM_GROUP              = 80073,
    EVT_ANTELOPE_MEMBER_REQUEST_TO_GROUP                = 80074,
    EVT_ANTELOPE_MESSAGE_SENT_TO_GROUP_CHAT             = 80075,
    EVT_ANTELOPE_MESSAGE_SENT_TO_INBOX                  = 80076,
    EVT_ANTELOPE_MESSAGE_SENT_TO_WORLD_CHAT             = 80077,
    EVT_ANTELOPE_MESSAGE_SENT_TO_P2P_CHAT               = 80078,

    
    /// <summary>
    /// Declared out of numeric order: 80083 and 80084 here, then 80064 and 80066 below; with
    /// explicit values, declaration order has no effect on the ints or on comparisons.
    /// </summary>
    EVT_NEXUS_AUTHENTICATOR_LOGIN                       = 80083,
    EVT_NEXUS_AUTHENTICATOR_LOGOUT                      = 80084,
    EVT_GC_SIGNON                                       = 80064,
    EVT_GP_SIGNON                                       = 80066,

    //Error event
    EVT_GAME_ERROR_CONNECTIVITY                         = 90000,
    /// <summary>
    /// 90000 and 90001 are the highest values in the enum.
    /// </summary>
    EVT_GAME_ERROR_GAMEPLAY                             = 90001,


    /// <summary>
    /// From here on each member reuses a value assigned above. 10000 equals EVT_APP_START_NORMALLY,
    /// so the two compare equal, and a switch cannot list both as separate case labels, because
    /// that is a duplicate-case compile error.
    /// </summary>
    EVT_APPSTART_NORMALLY                       =      10000,
    /// <summary>
    /// Same value as EVT_APP_START_FROMPUSH, 10001.
    /// </summary>
    EVT_APPSTART_FROMPUSH                       =      10001,
    /// <summary>
    /// Same value as EVT_APP_START_AFTERINSTALL, 10002.
    /// </summary>
    EVT_APPSTART_AFTERINSTALL                   =      10002,
    /// <summary>
    /// Same value as EVT_APP_START_AFTERUPGRADE, 10003.
    /// </summary>
    EVT_APPSTART_AFTERUPGRADE                   =      10003,
    /// <summary>
    /// Shares 10004 with EVT_APP_RESUME_NORMALLY, though the two names are worded differently.
    /// </summary>
    EVT_APP_SESSION_START                       =      10004,
    /// <summary>
    /// Same value as EVT_APP_START_FROM_URL, 10009.
    /// </summary>
    EVT_APPSTART_FROM_URL                       =      10009,
    /// <summary>
    /// Same value as EVT_APP_RESUME_FROM_URL, 10010.
    /// </summary>
    EVT_APP_ENTER_FOREGROUND_FROM_URL =               10010,
    
    /// <summary>
    /// Same value as EVT_APP_END_NORMALLY, 20000.
    /// </summary>
    EVT_APPEND_NORMALLY                         =      20000,
    /// <summary>
    /// Same value as EVT_APP_END_ABNORMALLY, 20001.
    /// </summary>
    EVT_APPEND_ABNORMALLY                       =      20001,

    /// <summary>
    /// Same value as EVT_APP_RESUME_FROM_EBISU, 20004; the trailing comma after it is legal C#.
    /// </summary>
    EVT_APP_ENTER_FOREGROUND_FROM_EBISU =             20004,
}
