/*
 * Base for text loaders: subclasses implement LoadFile, and the getters expose Text plus success
 * and failure signals. A subclass should fill Text before dispatching SuccessSignal, or listeners
 * read the old value.
 */
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Common
{
	public abstract class TextFileLoader
	{
		
		
		protected string Text;
		
		protected readonly Signal SuccessSignal = new Signal();
		
		protected readonly Signal<string> FailureSignal = new Signal<string>();

		protected TextFileLoader ()
		{
			
		}

		public abstract void LoadFile(string path);

		public virtual string GetText()
		{
			return Text;
		}
        
		public virtual Signal GetSuccessSignal()
		{
			return SuccessSignal;
		}
        
		public virtual Signal<string> GetFailureSignal()
		{
			return FailureSignal;
		}

	}
}
