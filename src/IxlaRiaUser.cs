/*
 * Holds the player's identity, social and presence data, and builds the serialized presence
 * message. Most of the state lives in public static fields that any code may also write directly,
 * so a value set anywhere is visible through every instance. BuildUserPresenceMessage gathers the
 * presence state, compliance flag, config version and game meta into a dictionary and returns its
 * serialized form.
 */
using IxlaRia;
using System.Collections.Generic;

/// <summary>
/// Each instance property reads and writes static fields, so every IxlaRiaUser instance shares the
/// same player state.
/// </summary>
public class IxlaRiaUser
{
    public string PlayerFBId
    {
        get
        {
            return StaticPlayerFBId;
        }
        set
        {
            StaticPlayerFBId = value;
        }
    }

    /// <summary>
    /// Hands out the shared dictionary itself, so callers can add or remove entries. It is null
    /// until some code assigns the static field.
    /// </summary>
    public Dictionary<string, string> PersonaIDToFBNameMap
    {
        get
        {
            return StaticPersonaIDToFBNameMap;
        }
    }
    /// <summary>
    /// This property and the other getter-only properties below can be changed only by assigning
    /// their public static fields.
    /// </summary>
    public string PlayerFBName
    {
        get
        {
            return StaticPlayerFBName;
        }
    }
    public string PlayerFBPicUrl
    {
        get
        {
            return StaticPlayerFBPicUrl;
        }
    }
    /// <summary>
    /// An ordinary auto-property: each instance keeps its own value, not shared through a static
    /// field.
    /// </summary>
    public string LastPlayerPresence { get; set; }

    public UserPresence PlayerPresence
    {
        get { return StaticPlayerPresence; }
        set { StaticPlayerPresence = value; }
    }

    public string PersonaID
    {
        get { return StaticPersonaID; }
        set { StaticPersonaID = value; }
    }

    public string DisplayName
    {
        get { return StaticDisplayName; }
        set { StaticDisplayName = value; }
    }

    public bool IsCoppaCompliant
    {
        get { return StaticIsCoppaCompliant; }
        set { StaticIsCoppaCompliant = value; }
    }

    public bool IsUserLoggedIntoGameCenter
    {
        get
        {
            return StaticIsUserLoggedIntoGameCenter;
        }
    }

    public string PlayerGameCenterAlias
    {
        get
        {
            return StaticPlayerGameCenterAlias;
        }
    }

    public int InGameFriendsCount
    {
        get
        {
            return StaticInGameFriendsCount;
        }
    }

    public string PlayerEAEmailId
    {
        get { return StaticPlayerEAEmail; }
        set { StaticPlayerEAEmail = value; }
    }

    /// <summary>
    /// Uninitialized statics default to null, false or 0. Only the two fields with initializers
    /// below start otherwise.
    /// </summary>
    public static Dictionary<string, string> StaticPersonaIDToFBNameMap;
    public static string StaticPlayerFBName;
    public static string StaticPlayerFBPicUrl;
    public static string StaticPlayerFBId;
    public static string StaticPersonaID;
    public static string StaticDisplayName;
    public static bool StaticIsCoppaCompliant;
    public static bool StaticIsUserLoggedIntoGameCenter = false;
    public static string StaticPlayerGameCenterAlias;
    public static int StaticInGameFriendsCount;
    public static string StaticGamePresenceMeta;
    /// <summary>
    /// Set once when the type is first used, so the presence starts as the default online status
    /// until something replaces it.
    /// </summary>
    public static UserPresence StaticPlayerPresence = UserPresence.CreateDefault_Online();
    public static string StaticPlayerEAEmail;

    /// <summary>
    /// forceState overrides the stored status only when it is non-empty. Null or "" falls back to
    /// StaticPlayerPresence.StatusID.
    /// </summary>
    public string BuildUserPresenceMessage(string forceState = null)
    {
        Dictionary<string, object> messageDict = new Dictionary<string, object>();

        if (!string.IsNullOrEmpty(forceState))
        {
            messageDict.Add(UserPresenceMessageID.STATE, forceState);
        }
        else
        {
            messageDict.Add(UserPresenceMessageID.STATE, StaticPlayerPresence.StatusID);
        }

        // The remaining entries are always added, even when a value is null, for example
        // StaticGamePresenceMeta before anything sets it.
        messageDict.Add(UserPresenceMessageID.ISCOPPACOMPLIANT,   StaticIsCoppaCompliant);
        messageDict.Add(UserPresenceMessageID.IXLARIAVERSION,     IxlaRiaConfig.CurrentVersion.ToString());
        messageDict.Add(UserPresenceMessageID.CUSTOMGAMEMETA,     StaticGamePresenceMeta);

        UserPresenceMessage messageToSend = new UserPresenceMessage(messageDict);
        return messageToSend.Serialize();
    }
}
