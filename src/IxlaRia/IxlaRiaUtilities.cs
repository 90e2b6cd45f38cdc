/*
 * Static helpers for the Nimble bridge: readable text dumps of personas, Nexus status, bridge
 * errors and friend users; an enum extension that reads DescriptionAttribute; a reflection call
 * that gets the Facebook bridge state; and mapping of bridge errors to display text. The error
 * helpers chain together: GetErrorDescriptionFromNimbleError tries the code table first and falls
 * back to parsing the reason string when that gives an empty result.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Text;

using UnityEngine;

namespace IxlaRia
{
    /*
        =============================================
        |   IxlaRiaUtilities
        =============================================
    */
    // Generic utilties that can be used across the code base.
    public static class IxlaRiaUtilities
    {
        //
        //  Methods
        //
        public static string PersonaToString(NimbleBridge_NexusPersona persona)
        {
            // Builds a multi-line dump with one indented "name: value" line per persona field;
            // AppendFormat prints a null field as an empty value.
            StringBuilder text = new StringBuilder("Persona:\n");
            text.AppendFormat(" personaId: {0}\n", persona.personaId);
            text.AppendFormat(" dateCreated: {0}\n", persona.dateCreated);
            text.AppendFormat(" displayName: {0}\n", persona.displayName);
            text.AppendFormat(" isVisible: {0}\n", persona.isVisible);
            text.AppendFormat(" lastAuthenticated: {0}\n", persona.lastAuthenticated);
            text.AppendFormat(" name: {0}\n", persona.name);
            text.AppendFormat(" namespaceName: {0}\n", persona.namespaceName);
            text.AppendFormat(" pidId: {0}\n", persona.pidId);
            text.AppendFormat(" privacyLevel: {0}\n", persona.privacyLevel);
            text.AppendFormat(" status: {0}\n", persona.status);
            text.AppendFormat(" statusReasonCode: {0}\n", persona.statusReasonCode);
            return text.ToString();
        }

        // Returns a human readable string from a Nexus status info
        public static string NexusStatusToString(NimbleBridge_NexusService.StatusInfo statusInfo)
        {
            StringBuilder text = new StringBuilder("NimbleNexus.GetStatusInfo:\n");
            text.AppendFormat(" status: {0}\n", statusInfo.status);
            text.AppendFormat(" hasPersonaConflict: {0}\n", statusInfo.hasPersonaConflict);
            // The last line has no trailing newline, so callers that append after it continue on
            // the same line.
            text.AppendFormat(" hasPersonaIdChanged: {0}", statusInfo.hasPersonaIdChanged);

            return text.ToString();
        }

        public static String BridgeErrorToString(NimbleBridge_Error response)
        {
            StringBuilder text = new StringBuilder("NimbleBridge_Error:\n");
            text.AppendFormat(" code: {0}\n", response.GetCode().ToString());
            // Neither the domain format nor the reason format ends in a newline, so the output
            // reads " domain: D reason: R" on a single line.
            text.AppendFormat(" domain: {0}", response.GetDomain());
            text.AppendFormat(" reason: {0}", response.GetReason());
            return text.ToString();
        }

        public static String FriendsUserToString(NimbleBridge_FriendsUser user)
        {
            StringBuilder text = new StringBuilder("FriendUser:\n");
            text.AppendFormat(" DisplayName: {0}\n", user.DisplayName);
            // The UserId and IsInvalid lines have no newline between them, so both print on one
            // line.
            text.AppendFormat(" UserId: {0}", user.UserId);
            text.AppendFormat(" IsInvalid: {0}", user.IsInvalid);

            return text.ToString();
        }

        // Retreives the enumerated description for the enumerated value supplied.
        public static string GetDescription(this Enum value)
        {
            // Enum.GetName returns null for a value that is not a named member, such as a combined
            // flag or a cast number, so such values fall through to the fallback text, as do
            // members without a DescriptionAttribute.
            Type type = value.GetType();
            string name = Enum.GetName(type, value);
            if (name != null)
            {
                FieldInfo field = type.GetField(name);
                if (field != null)
                {
                    DescriptionAttribute attr = Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) as DescriptionAttribute;
                    if (attr != null)
                    {
                        return attr.Description;
                    }
                }
            }
            return "invalid description";
        }

        // Gets the current state of the facebook bridge
        public static NimbleBridge_Facebook2.State GetState(this NimbleBridge_Facebook2 facebook)
        {
            Type type = typeof(NimbleBridge_Facebook2);

            // Calls a static non-public method by name through reflection, with no target and no
            // arguments; if no such method exists, InvokeMember throws MissingMethodException. The
            // boxed result is unboxed as int and then cast to State.
            object invokation = type.InvokeMember("NimbleBridge_Facebook2_getState",
                                                 BindingFlags.InvokeMethod | BindingFlags.Static | BindingFlags.NonPublic,
                                                 null,
                                                 null,
                                                 null);

            return ((NimbleBridge_Facebook2.State)(int)invokation);
        }

        /// <summary>
        /// Example: {"error":"x","error_description":"Bad token"} is cut to error_description":"Bad
        /// token"}, split at colons, cut at the first brace to "Bad token", and unquoted to Bad
        /// token. A colon inside the description cuts it short, and a key with no colon after it
        /// gives an empty string.
        /// </summary>
        public static string GetErrorDescriptionFromNimbleErrorReason(string reason)
        {
            // If the reason is empty or holds no error description, return it as is
            if (String.IsNullOrEmpty(reason) || reason.Contains("error_description") == false)
            {
                return reason;
            }

            // Get the substring in the string after the error descrioption
            String matchesSubstring = reason.Substring(reason.IndexOf("error_description"));

            if (!String.IsNullOrEmpty(matchesSubstring))
            {
                // Split the substring at the colon and get the value after it
                String[] matchSplit = matchesSubstring.Split(':');

                if (matchSplit != null && matchSplit.Length > 1)
                {
                    // Cut the value at the first closing brace
                    String[] ResponseStrippped = matchSplit[1].Split('}');

                    if (ResponseStrippped != null && ResponseStrippped.Length > 0)
                    {
                        // Strip Quotations and return the value
                        return ResponseStrippped[0].Replace("\"", String.Empty);
                    }
                }
            }

            // Return a blank string if nothing found
            return String.Empty;
        }

        /// <summary>
        /// Network codes map to NETWORK_ERROR, and selected Synergy, unknown and system codes map
        /// to NIMBLE_ERROR; every other code is checked again as a Nexus error code.
        /// </summary>
        public static String GetErrorDescriptionFromNimbleErrorCode(NimbleBridge_Error response)
        {
            //Network
            switch (response.GetCode())
            {
                case NimbleBridge_Error.Code.NETWORK_UNSUPPORTED_CONNECTION_TYPE:
                case NimbleBridge_Error.Code.NETWORK_NO_CONNECTION:
                case NimbleBridge_Error.Code.NETWORK_UNREACHABLE:
                case NimbleBridge_Error.Code.NETWORK_OVERSIZE_DATA:
                case NimbleBridge_Error.Code.NETWORK_OPERATION_CANCELLED:
                case NimbleBridge_Error.Code.NETWORK_INVALID_SERVER_RESPONSE:
                case NimbleBridge_Error.Code.NETWORK_TIMEOUT:
                    return "NETWORK_ERROR";
                case NimbleBridge_Error.Code.SYNERGY_SERVER_FULL:
                case NimbleBridge_Error.Code.SYNERGY_GET_DIRECTION_TIMED_OUT:
                case NimbleBridge_Error.Code.SYNERGY_GET_EA_DEVICE_ID_FAILURE:
                case NimbleBridge_Error.Code.SYNERGY_VALIDATE_EA_DEVICE_ID_FAILURE:
                case NimbleBridge_Error.Code.SYNERGY_GET_ANONYMOUS_ID_FAILURE:
                    return "NIMBLE_ERROR";
                case NimbleBridge_Error.Code.UNKNOWN:
                case NimbleBridge_Error.Code.SYSTEM_UNEXPECTED:
                {
                    return "NIMBLE_ERROR";
                }
                default:
                    break;
            }

            //Nexus
            NimbleBridge_NexusError.Code error = ((NimbleBridge_NexusError.Code)response.GetCode());
            switch (error)
            {
                case NimbleBridge_NexusError.Code.INVALID_ARGUMENT:
                    return response.GetReason();
                case NimbleBridge_NexusError.Code.INVALID_DATE_FORMAT:
                    return "Invalid date format.";
                case NimbleBridge_NexusError.Code.INVALID_EMAIL_FORMAT:
                    return "Invalid email format.";
                case NimbleBridge_NexusError.Code.INVALID_SERVER_REQUEST:
                {
                    return String.Empty;
                }
                default:
                    break;
            }

            return String.Empty;
        }

        public static String GetErrorDescriptionFromNimbleError(NimbleBridge_Error response)
        {
            String toReturn = String.Empty;

            // Try the description for the error code first
            toReturn = GetErrorDescriptionFromNimbleErrorCode(response);

            // If error description is not populated from the code parse the reason string
            if (String.IsNullOrEmpty(toReturn))
            {
                // Also reached when INVALID_ARGUMENT carries an empty or null reason; the parser
                // then returns that reason unchanged.
                toReturn = GetErrorDescriptionFromNimbleErrorReason(response.GetReason());
            }

            return toReturn;
        }
    }
}
