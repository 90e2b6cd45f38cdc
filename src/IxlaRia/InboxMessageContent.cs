/*
 * Defines the shapes an inbox message body is parsed into: key/value sub-fields grouped in arrays,
 * actions, and a content object holding text, images and actions. InboxSubFieldArray looks up
 * values by key.
 */
using System;

namespace IxlaRia
{
	[Serializable]
	public class InboxSubField
	{
		public string Key;
		public string Value;

		public InboxSubField( )
		{
		}

		public InboxSubField( string key, string value )
		{
			Key = key;
			Value = value;
		}
	}

	[Serializable]
	public class InboxSubFieldArray
	{
		public InboxSubField[] Fields;

		public int Count
		{
			get { return Fields != null ? Fields.GetLength( 0 ) : 0; }
		}

		/// <summary>
		/// Scans linearly and the first matching key wins. With null Fields or no match it returns
		/// fallback: Fields [{title, Hi}] gives Hi for title and gives fallback for description.
		/// </summary>
		public string GetTextField( string field, string fallback = "" )
		{
			if( Fields != null )
			{
				for( int i = 0; i < Fields.Length; ++i )
				{
					if( Fields[i].Key == field )
					{
						return Fields[i].Value;
					}
				}
			}
			return fallback;
		}
	}

	[Serializable]
	public class InboxAction
	{
		public InboxSubFieldArray Attributes { get; private set; }
		public string Type;
		public string Label;
		public string Data;
		public string Description;

		public InboxAction( )
		{
			Attributes = new InboxSubFieldArray( );
		}

		public InboxAction( string type, string label, string data, string description ) : this( )
		{
			Type = type;
			Label = label;
			Data = data;
			Description = description;
		}
	}

	public class InboxMessageContent
	{
		public string TemplateId;
		public bool Is_Hidden;
		public string Format;
		public InboxSubFieldArray Text;
		public InboxAction[] Actions;
		public InboxSubFieldArray Images;

		/// <summary>
		/// Images and Text start as empty wrappers; Actions stays null.
		/// </summary>
		public InboxMessageContent( )
		{
			Images = new InboxSubFieldArray( );
			Text = new InboxSubFieldArray( );
		}
	}
}
