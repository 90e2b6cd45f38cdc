/*
 * Supplies a single Draper attribute, ScheduledEventBonusColors, holding the local user's bonus
 * card colors for the event configured at the current UTC time. The value is an empty string when
 * no event is active, the user has completed that event, or its bonus colors are CardColor.None.
 * Otherwise it is a pipe-delimited list of enum names built by testing every CardColor member
 * against the bonus mask.
 */
namespace BravoNor.Draper
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using Engine.Components;
    using ScheduledEvents;
    using strange.extensions.injector.api;

    public class ScheduledEventsDraperAttributesProvider : DraperAttributesProviderInterface
    {
        [Inject]
        public ScheduledEventsUtility ScheduledEventsUtility { private get; set; }

        private const char CONCATENATOR = '|';

        public virtual Dictionary<string, string> GetAttributes()
        {
            var attributes = new Dictionary<string, string>
            {
                { "ScheduledEventBonusColors", GetCurrentEventBonusColors() }
            };
            return attributes;
        }

        /// <summary>
        /// With two flag members A and B set in the mask, the result is "|A|B|", with a separator
        /// at both ends; the order follows Enum.GetValues, which sorts members by value.
        /// </summary>
        private string GetCurrentEventBonusColors()
        {
            var eventConfiguration = ScheduledEventsUtility.GetEventConfigurationForCurrentUtcTime();
            if (eventConfiguration == null || ScheduledEventsUtility.HasUserCompletedEvent(eventConfiguration.EventId))
            {
                return String.Empty;
            }
            var bonusCardColors = ScheduledEventsUtility.GetBonusColorsForLocalUserInEvent(eventConfiguration);
            if (bonusCardColors == CardColor.None)
            {
                return String.Empty;
            }

            // The leading separator means every name in the result is enclosed by pipes on both
            // sides, not just the names after the first.
            var builder = new StringBuilder().Append(CONCATENATOR);
            foreach (var bonusColor in (CardColor[])Enum.GetValues(typeof(CardColor)))
            {
                // A member whose value is zero can never pass this test. A member that shares any
                // bit with the mask is appended, so a combined member covering a set bit would be
                // listed too.
                if ((bonusCardColors & bonusColor) > 0)
                {
                    builder.Append(bonusColor).Append(CONCATENATOR);
                }
            }
            return builder.ToString();
        }
    }
}
