/*
 * Maps status ids to UserPresence entries. The constructor seeds it with Offline, Online and Busy,
 * plus an Unknown fallback. Lookups fall back to that default, and adds never overwrite an
 * existing id.
 */
using System.Collections.Generic;

namespace IxlaRia
{
	public class UserPresenceMap
	{
		public UserPresence	DefaultMeaning;
		
		public Dictionary<string, UserPresence> PresenceMap = new Dictionary<string, UserPresence>( );
		
		public int Count { get { return PresenceMap.Count; } }
		
		public UserPresenceMap()
		{
			CreateDefaults();
		}
		
		public void Add( UserPresence meaning )
		{
			if( !PresenceMap.ContainsKey( meaning.StatusID ) )
			{
				PresenceMap.Add( meaning.StatusID, meaning );
			}
		}
		
		public UserPresence Find( string statusID )
		{
			// An empty id is read as Offline; a null id makes TryGetValue throw
			// ArgumentNullException.
			if( statusID == string.Empty )
				statusID = UserPresenceStandardStatusID.Offline;

			UserPresence result;
			if( PresenceMap.TryGetValue( statusID, out result )	)
			{
				return result;
			}
			return DefaultMeaning;
		}
		
		/// <summary>
		/// Samples with replacement, so duplicates can occur: asking for 5 from the three defaults
		/// gives five entries drawn from those three. A count of zero or below returns an empty
		/// list.
		/// </summary>
		public List<UserPresence> GetRandomValues( int count )
		{
			List<UserPresence> allMeaning = new List<UserPresence>( PresenceMap.Values );
			List<UserPresence> result = new List<UserPresence>( );
			System.Random random = new System.Random();
			int size = allMeaning.Count;
			for( int i = 0; i < count; ++i )
                result.Add( allMeaning[ random.Next( size ) ] );
			return result;
		}
		
		public void CreateDefaults()
		{
			DefaultMeaning = UserPresence.CreateDefault_Unknown( );
			Add( UserPresence.CreateDefault_Offline() );
			Add( UserPresence.CreateDefault_Online() );
			Add( UserPresence.CreateDefault_Busy() );
		}
	}
}
