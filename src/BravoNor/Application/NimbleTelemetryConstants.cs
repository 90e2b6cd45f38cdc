/*
 * Holds the string keys used to build telemetry parameter dictionaries: six numbered
 * keyType/keyValue pairs, from 01 to 06, plus two key-type values for enumeration and duration
 * entries. Because they are const, these values are compiled into each caller.
 */
namespace BravoNor.Application
{
    public class NimbleTelemetryConstants
    {
        public const string ENUMERATION_KEY_TYPE = "15";
        public const string DURATION_KEY_TYPE = "7";
        public const string KEY_TYPE_01 = "keyType01";
        public const string KEY_VALUE_01 = "keyValue01";
        public const string KEY_TYPE_02 = "keyType02";
        public const string KEY_VALUE_02 = "keyValue02";
        public const string KEY_TYPE_03 = "keyType03";
        public const string KEY_VALUE_03 = "keyValue03";
        public const string KEY_TYPE_04 = "keyType04";
        public const string KEY_VALUE_04 = "keyValue04";
        public const string KEY_TYPE_05 = "keyType05";
        public const string KEY_VALUE_05 = "keyValue05";
        public const string KEY_TYPE_06 = "keyType06";
        public const string KEY_VALUE_06 = "keyValue06";
    }
}
