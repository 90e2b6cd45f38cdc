/*
 * Inspector component for a tutorial message event. ToGameEventConfig turns its serialized fields
 * into a MessageEventConfig, and GenerateLocalizedStrings writes Text under a key derived from the
 * node id. Both use GetTextKey, so the config's TextKey matches the written string.
 */
using BravoNor.CopernicusEvents;
using UnityEngine;
using BravoNor.Core.Data;
using BravoNor.Engine;
using BravoNor.Utilities;
using System;

namespace BravoNor.Game
{
  [AddComponentMenu("Game Event - Message")]
  public class FTUEMessageEventComponent : GameEventDataComponent
  {
    public MessageViewType ViewType;
    public MessageNarrator Narrator;
    public CardEntry Card = new CardEntry();
    public GameEventTriggerType TriggerType;
    public int TurnNumber;
    public RecordType TriggerRecordType;
    public GameEventDismissType DismissType;
    public float TimeToWait;

    public CopernicusFunnelEventsVersionThree TelemetryEvent;
    public float Delay;
    public bool MustTapThrough;
    public Vector2 Position;

    [Multiline]
    public String Text;



    public override GameEventConfig ToGameEventConfig(string nodeId)
    {
      // The TriggerConfig and DismissConfig initializers set members on the objects those
      // properties already hold rather than assigning new ones, so MessageEventConfig must create
      // them itself.
      return new MessageEventConfig
      {
        TriggerConfig =
                {
                    Type = TriggerType,
                    CardId = Card.CardGuid,
                    TurnNumber = TurnNumber,
                    RecordType = TriggerRecordType
                },

        DismissConfig =
                {
                    Type = DismissType,
                    TimeToWait = TimeToWait
                },

        ViewType = ViewType,
        Delay = Delay,
        MustTapThrough = MustTapThrough,
        X = Position.x,
        Y = Position.y,
        TextKey = GetTextKey(nodeId),
        TelemetryEvent = (int)TelemetryEvent,
        Narrator = Narrator
      };
    }

    public override void GenerateLocalizedStrings(LocalizedStringWriter writer, string nodeId)
    {
      string message = GetTextKey(nodeId);

      writer.AddString(message, Text);
    }

    /// <summary>
    /// Builds the key from the node's base key returned by GetLocalizedStringBaseKey with
    /// "_MessageText" appended.
    /// </summary>
    private string GetTextKey(string nodeId)
    {
      string result = GetLocalizedStringBaseKey(nodeId);
      string suffix = "_MessageText";
      result += suffix;
      return result;
    }
  }
}
