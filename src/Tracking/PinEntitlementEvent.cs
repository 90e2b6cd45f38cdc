/*
 * Describes a tracking event named "entitlement". The constructor adds fifteen required values in
 * a fixed order: eight strings through addRequiredParameterAsString, and five longs and two bools
 * through the typed helpers with the flag true. The setters add further values with that flag
 * false, marking them optional.
 */
#pragma warning disable 1591

namespace Tracking
{
    class PinEntitlementEvent : PinEvent
    {
        public PinEntitlementEvent(string tag, string grantDate, string status, long useCount, string type, long entitlementId, long version, string dateCreated, string dateModified, string externalType, long externalId, bool managedLifecycle, bool consumable, long originPermissions, string deviceId)
            : base("entitlement")
        {
            addRequiredParameterAsString("tag", tag);
            addRequiredParameterAsString("grant_date", grantDate);
            addRequiredParameterAsString("status", status);
            // Non-string required values use the typed helpers with true, the same helpers the
            // setters call with false.
            addParameterAsLong("use_count", useCount, true);
            addRequiredParameterAsString("type", type);
            addParameterAsLong("entitlement_id", entitlementId, true);
            addParameterAsLong("version", version, true);
            addRequiredParameterAsString("date_created", dateCreated);
            addRequiredParameterAsString("date_modified", dateModified);
            addRequiredParameterAsString("external_type", externalType);
            addParameterAsLong("external_id", externalId, true);
            // Both booleans are required, as the true flag shows.
            addParameterAsBool("managed_lifecycle", managedLifecycle, true);
            addParameterAsBool("consumable", consumable, true);
            addParameterAsLong("origin_permissions", originPermissions, true);
            addRequiredParameterAsString("device_id", deviceId);
        }

        void setProductId(string productId)
        {
            // Every setter from here on passes false, so each of these values is optional.
            addParameterAsString("product_id", productId, false);
        }

        void setProjectId(long projectId)
        {
            // Long-valued optional field, as are persona and group_id below.
            addParameterAsLong("project_id", projectId, false);
        }

        void setTerminationDate(string terminationDate)
        {
            addParameterAsString("termination_date", terminationDate, false);
        }

        void setReasonCode(string reasonCode)
        {
            addParameterAsString("reason_code", reasonCode, false);
        }

        void setPersona(long persona)
        {
            addParameterAsLong("persona", persona, false);
        }

        void setSource(string source)
        {
            addParameterAsString("source", source, false);
        }

        void setGroupId(long groupId)
        {
            addParameterAsLong("group_id", groupId, false);
        }

        void setGroupName(string groupName)
        {
            addParameterAsString("group_name", groupName, false);
        }

        void setProductCatalog(string productCatalog)
        {
            addParameterAsString("product_catalog", productCatalog, false);
        }

        void setCreatedBy(string createdBy)
        {
            // String-valued optional field, as is modified_by below.
            addParameterAsString("created_by", createdBy, false);
        }

        void setModifiedBy(string modifiedBy)
        {
            addParameterAsString("modified_by", modifiedBy, false);
        }

    }
}
