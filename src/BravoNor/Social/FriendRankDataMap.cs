/*
 * Holds friends' rank data keyed by persona id and saves or loads that dictionary through the
 * binary serialization helpers.
 */
using System.Collections.Generic;
using System.IO;
using FastJsonSerializer;

namespace BravoNor.Social {
  /// <summary>
  /// Friends' ranks by persona id, kept in the binary cache file. Adding a persona's rank again
  /// replaces the one held.
  /// </summary>
  public class FriendRankDataMap : IBinarySerializable {

    public Dictionary<string, FriendRankData> RanksByPersonaId = new Dictionary<string, FriendRankData>();

    public bool ContainsKey(string personaId) {
      // A null id returns false here instead of reaching Dictionary.ContainsKey, which throws on a
      // null key.
      return personaId != null && RanksByPersonaId.ContainsKey(personaId);
    }

    public FriendRankData this[string personaId] {
      // An unknown id throws KeyNotFoundException, so callers check ContainsKey first.
      get { return RanksByPersonaId[personaId]; }
    }

    public void Add(FriendRankData rankData) {
      // The indexer's set overwrites any earlier entry instead of throwing; a null PersonaId
      // throws ArgumentNullException.
      RanksByPersonaId[rankData.PersonaId] = rankData;
    }

#region IBinarySerializable implementation

    public virtual void Write(BinaryWriter writer) {
      BinarySerializationUtil.WriteDictionary(writer, BinarySerializationUtil.WriteString,
        BinarySerializationUtil.WriteObject, this.RanksByPersonaId);
    }

    public virtual void Read(BinaryReader reader) {
      // Reads in the same order Write uses and passes in the current dictionary as the target.
      this.RanksByPersonaId = BinarySerializationUtil.ReadDictionary(reader,
        BinarySerializationUtil.ReadString,
        BinarySerializationUtil.ReadObject<FriendRankData>,
        RanksByPersonaId);
    }

    public virtual int TypeCode {
      get {
        return (int) BinarySerializationUtil.BinarySerializationFactory
                                   .TypeCode.BravoNor_Social_FriendRankDataMap;
      }
    }
#endregion
  }
}
