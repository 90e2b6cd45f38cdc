/*
 * Stores inbox records in a dictionary keyed by each record's Key, so one message id is held at
 * most once. Both Add overloads insert only unseen keys and dispatch MessageAddedSignal only when
 * a record is actually inserted. Remove and Clear dispatch MessageRemovedSignal for each record
 * while it is still in the map. Find returns a list of zero or one record.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace IxlaRia
{
	[AddComponentMenu( "IxlaRia/Inbox Database" )]
	public class InboxDatabase
	{
		public List<InboxRecord> InboxRecords
		{
			// A new list is built on each get, so changing it leaves the map untouched.
			get { return new List<InboxRecord>( InboxMap.Values ); }
		}

		public int Count
		{
			get { return InboxMap.Count; }
		}

		public void Add( NimbleBridge_MessagingInboxMessage message )
		{
			this.Add( new InboxRecord( message ) );
		}

		public void Add( InboxRecord inboxRecord )
		{
			if( !InboxMap.ContainsKey( inboxRecord.Key ) )
			{
				InboxMap.Add( inboxRecord.Key, inboxRecord );
				MessageAddedSignal.Dispatch( inboxRecord );
			}
		}

		public void Remove( InboxRecord inboxRecord )
		{
			Remove( inboxRecord.Key );
		}

		public void Remove( string messageId )
		{
			if( InboxMap.ContainsKey( messageId ) )
			{
				var inboxRecord = InboxMap[messageId];
				// Dispatched before removal, so listeners can still Find the record.
				MessageRemovedSignal.Dispatch( inboxRecord );
				InboxMap.Remove( inboxRecord.Key );
			}
		}

		public void Clear()
		{
			foreach( InboxRecord inboxRecord in InboxMap.Values )
			{
				MessageRemovedSignal.Dispatch( inboxRecord );
			}
			InboxMap.Clear();
		}

		public List<ICarrotDatabaseElement> Find( string key )
		{
			if( InboxMap.ContainsKey( key ) )
				return new List<ICarrotDatabaseElement>( ) { InboxMap[key] };

			return new List<ICarrotDatabaseElement>( );
		}

		private Dictionary<string, InboxRecord> InboxMap = new Dictionary<string, InboxRecord>();
		public strange.extensions.signal.impl.Signal<InboxRecord> MessageAddedSignal = new strange.extensions.signal.impl.Signal<InboxRecord>();
		public strange.extensions.signal.impl.Signal<InboxRecord> MessageRemovedSignal = new strange.extensions.signal.impl.Signal<InboxRecord>();
	}
}
